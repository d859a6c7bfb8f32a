/*
 * Implements the application's Elmish-style update step: `update` takes the current immutable
 * `Model` and one `Msg`, and returns a new `Model` together with a list of commands whose messages
 * are later fed back into `update`. License checks lead to `OpenDataset` or `Exit`.
 * Dataset-management messages are forwarded to the child `DatasetManagement.update` until it
 * reports an external result, and a loaded dataset starts an async partitioning run with progress
 * reporting. Most view messages are wrapped in small update objects and passed to
 * `ifDatasetExists`. Shutdown is a fixed chain: `Exit`, then pending saves are awaited, then
 * `ShutDown`.
 */
using System;
using System.Windows.Threading;
using Da.Cs;
using Microsoft.FSharp.Collections;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;


namespace Da
{
	using Microsoft.FSharp.Core;
	
	public static partial class Program
	{
		/// <summary>
		/// Every branch builds a fresh `Model` by copying all twelve constructor arguments in
		/// order, changing only the ones it must. A wrong argument position compiles if the types
		/// match but silently swaps state, so keep the order aligned with the `Model` constructor.
		/// </summary>
		public static UpdateResult update(
			Types.ApplicationContext appCtx, Program.Msg msg, Program.Model model)
		{
			// Once `Exit` has set `isShuttingDown`, only `ShutDown` is processed; every other
			// message returns the model unchanged with no command. Late results, such as an async
			// calculation finishing during shutdown, therefore cannot reopen dialogs or change the
			// screen.
			if (model.isShuttingDown)
			{
				// F# generic structural equality is used because `Msg` is an F# union; `ShutDown`
				// is compared as a case value.
				if (msg.Equals(Program.Msg.ShutDown, LanguagePrimitives.GenericEqualityComparer) == false)
				{
					return new UpdateResult(model, MsgCmd.Empty);
				}
			}

			switch (msg.Tag)
			{
				case Program.Msg.Tags.CheckLicense:
				{
					Program.Msg nextMsg;

					// On success the follow-up message is `OpenDataset`, otherwise `Exit`.
					// `Cmd.OfFunc.result` dispatches that message as the next update, so the model
					// itself is not touched here.
					if (checkLicense(appCtx, false, true))
					{
					    nextMsg = Program.Msg.OpenDataset;
					}
					else
					{
					    nextMsg = Program.Msg.Exit;
					}

					return new UpdateResult(model, Elmish.Cmd.OfFunc.result<Program.Msg>(nextMsg));
				}

				case Program.Msg.Tags.ManageLicense:
				{
					// The check runs with the flags swapped compared with `CheckLicense`. Its
					// result does not affect the outcome: no message is produced either way.
					bool isLicensed = checkLicense(appCtx, true, false);

					return new UpdateResult(model, MsgCmd.Empty);
				}

				case Program.Msg.Tags.ChangeReportingSetting:
				{
					// Runs entirely as a side effect through `appCtx`; the model is returned
					// unchanged.
					changeReportingSettingOf(appCtx);

					return new UpdateResult(model, MsgCmd.Empty);
				}

				case Program.Msg.Tags.OpenDataset:
				{
					// The license is re-checked before any dialog opens. A failed check ends in
					// `Exit` rather than opening the dataset dialog.
					if (checkLicense(appCtx, false, true))
					{
					}
					else
					{
						return new UpdateResult(model, Elmish.Cmd.OfFunc.result<Program.Msg>(Program.Msg.Exit));
					}

					var projectModelMaybe = model.openProjectModel;

					// A present project model means the dataset dialog is already active, so a
					// repeated `OpenDataset` is ignored rather than resetting the dialog's state.
					if (projectModelMaybe.IsSome)
					{
						return new UpdateResult(model, MsgCmd.Empty);
					}

					// Installs an empty project model and then sends `LoadDialog` through the
					// `DatasetManagement` wrapper. The next update therefore finds
					// `openProjectModel` set and forwards the message to the child.
					return new UpdateResult(
						new Program.Model(model.title, model.processingDisplay, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, FSharpValueOption<DatasetManagement.OpenProjectModel>.NewValueSome(DatasetManagement.emptyOpenProjectModel), model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
						Elmish.Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewDatasetManagement(DatasetManagement.Msg.LoadDialog)));
				}

				case Program.Msg.Tags.DatasetManagement:
				{
					DatasetManagement.Msg dmMsg = ((Program.Msg.DatasetManagement)msg).item;
					var projectModelMaybe = model.openProjectModel;

					// Child messages that arrive after the dialog was closed, when
					// `openProjectModel` is `ValueNone`, are dropped.
					if (projectModelMaybe.IsNone)
					{
						return new UpdateResult(model, MsgCmd.Empty);
					}

					DatasetManagement.OpenProjectModel projectModel = projectModelMaybe.Item;

					// External messages are the child's way of reporting a final result. They are
					// handled here and never reach `DatasetManagement.update`, and each of the
					// three branches below clears `openProjectModel`, closing the dialog.
					if (dmMsg is DatasetManagement.Msg.External external)
					{
						DatasetManagement.ExternalMsg externalMsg = external.item;

						// Called before the branches, so focus is requested for every external
						// result, including errors.
						focusMainViewLater(appCtx);

						if (externalMsg is DatasetManagement.ExternalMsg.DatasetLoaded datasetLoaded)
						{
							DelayCalculation.LoadedDataset delayAnalysisData = datasetLoaded.item3;
							string datasetName = datasetLoaded._datasetName;
							Guid datasetId = datasetLoaded._datasetId;
							// The same cache instance is given to both the calculation and its
							// success handler, so whatever the calculation stores in it is visible
							// when the partitioned result is turned into a message.
							DelayCalculation.ScheduleInputsOutputsCache scheduleCache = new DelayCalculation.ScheduleInputsOutputsCache();

							// `Progress<T>` posts each report to the synchronization context that
							// was current when it was constructed, so the callback built from
							// `model` runs there rather than on the calculation's thread.
							Progress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(
								ReportCalculationProgress(model));

							// Passing `null` supplies the F# unit argument. On success the
							// cancellable partitioned dataset is mapped to a message by
							// `DatasetPartitioned`, and any exception becomes an `ErrorOccurred`
							// message.
							MsgCmd calculationCmd = Elmish.Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(
								PartitionDataset(appCtx, model, delayAnalysisData, datasetId, scheduleCache, progress),
								null,
								DatasetPartitioned(model, delayAnalysisData, datasetName, datasetId, scheduleCache),
								ErrorOccurredMsg);

							// The window title combines fixed product text with the loaded
							// dataset's name, separated by a diamond; `datasetName` fills `{1}`.
							string title = string.Format("Belrovel Delay Analyzer {0}  ♢  {1}", "0.14.0", datasetName);

							// Switches the display to `CalculationProgress` while the async
							// command runs. The previous title is not stored in the model here.
							return new UpdateResult(
								new Program.Model(title, Program.ProcessingDisplay.CalculationProgress, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
								calculationCmd);
						}
						else if (externalMsg is DatasetManagement.ExternalMsg.ErrorOccurred errorOccurred)
						{
							Exception error = errorOccurred.item;

							// The child's exception is re-dispatched as a top-level
							// `ErrorOccurred`, so it is shown by the same handler as other errors,
							// which also resets the processing display.
							return new UpdateResult(
								new Program.Model(model.title, model.processingDisplay, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
								Elmish.Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewErrorOccurred(error)));
						}
						else
						{
							// Any other external result simply closes the dialog without a
							// follow-up command.
							return new UpdateResult(
								new Program.Model(model.title, model.processingDisplay, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
								MsgCmd.Empty);
						}
					}

					// Internal dialog messages are delegated. The child returns its new model and
					// its own commands as a tuple.
					var x = DatasetManagement.update(appCtx, dmMsg, projectModel);

					DatasetManagement.OpenProjectModel updatedProjectModel = x.Item1;
					var projectCmd = x.Item2;

					// `Cmd.map` wraps each message the child's commands produce with
					// `DatasetManagementMsg`, so they come back through this same case.
					return new UpdateResult(
						new Program.Model(model.title, model.processingDisplay, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, FSharpValueOption<DatasetManagement.OpenProjectModel>.NewValueSome(updatedProjectModel), model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
						Elmish.Cmd.map<DatasetManagement.Msg, Program.Msg>(DatasetManagementMsg, projectCmd));
				}

				case Program.Msg.Tags.DatasetInitialized:
					// Delegated with a `null` third argument.
					return updateAnalysis(msg, model, null);

				case Program.Msg.Tags.CancelDatasetProcessing:
				{
					Program.RestorationStep step = ((Program.Msg.CancelDatasetProcessing)msg).item;

					// Each cancellation step restores a different part of the state. Only the
					// title step and the default case are resolved here; the other two have their
					// own helpers.
					switch (step.Tag)
					{
						case Program.RestorationStep.Tags.RestorePrevTitle:
						{
							string title = ((Program.RestorationStep.RestorePrevTitle)step).item;

							// The previous title carried in the step replaces the current one, and
							// the progress display is cleared in the same model update.
							return new UpdateResult(
								new Program.Model(title, Program.ProcessingDisplay.NoProcessing, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
								MsgCmd.Empty);
						}
						case Program.RestorationStep.Tags.RestoreBackwardPassTarget:
							return restoreDataset(model, step, null);
						case Program.RestorationStep.Tags.RestoreNearCriticalMax:
							return restoreNearCriticalMax(model, null);
						default:
							// Any other step only clears the processing display and keeps the
							// title.
							return new UpdateResult(
								new Program.Model(model.title, Program.ProcessingDisplay.NoProcessing, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
								MsgCmd.Empty);
					}
				}

				case Program.Msg.Tags.SelectTimelineNode:
				{
					var selection = ((Program.Msg.SelectTimelineNode)msg).item;

					// This and the similar cases below capture the model and the message payload
					// in an update object, and leave it to `ifDatasetExists` to decide what is
					// returned.
					return ifDatasetExists<Program.Msg>(new Program.SelectTimelineNodeUpdate(model, selection), model);
				}

				case Program.Msg.Tags.SelectScreen:
				{
					Da.Shared.Screen screen = ((Program.Msg.SelectScreen)msg).item;

					// Unlike most view changes, screen selection is not routed through
					// `ifDatasetExists`; it replaces `screen` directly.
					return new UpdateResult(
						new Program.Model(model.title, model.processingDisplay, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
						MsgCmd.Empty);
				}

				case Program.Msg.Tags.GoToReportSection:
				{
					int sectionId = ((Program.Msg.GoToReportSection)msg)._sectionId;

					return ifDatasetExists<Program.Msg>(new Program.GoToReportSectionUpdate(model, sectionId), model);
				}

				case Program.Msg.Tags.SetLabelsMode:
				{
					Da.Shared.LabelsMode labelsMode = ((Program.Msg.SetLabelsMode)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetLabelsModeUpdate(model, labelsMode), model);
				}

				case Program.Msg.Tags.SetColorsMode:
				{
					Da.Shared.ColorsMode colorsMode = ((Program.Msg.SetColorsMode)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetColorsModeUpdate(model, colorsMode), model);
				}

				case Program.Msg.Tags.SetIsLegendPaneExpanded:
				{
					bool isExpanded = ((Program.Msg.SetIsLegendPaneExpanded)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetIsLegendPaneExpandedUpdate(model, isExpanded), model);
				}

				case Program.Msg.Tags.SetPartitionScheme:
				{
					Da.Shared.TimelinePartitionScheme partitionScheme = ((Program.Msg.SetPartitionScheme)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetPartitionSchemeUpdate(model, partitionScheme), model);
				}

				case Program.Msg.Tags.SetShowDelayAnnotations:
				{
					bool showDelayAnnotations = ((Program.Msg.SetShowDelayAnnotations)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetShowDelayAnnotationsUpdate(model, showDelayAnnotations), model);
				}

				case Program.Msg.Tags.SetShowNearCritical:
				{
					bool showNearCritical = ((Program.Msg.SetShowNearCritical)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetShowNearCriticalUpdate(model, showNearCritical), model);
				}

				case Program.Msg.Tags.SetNearCriticalThreshold:
				{
					int threshold = ((Program.Msg.SetNearCriticalThreshold)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetNearCriticalThresholdUpdate(model, threshold), model);
				}

				case Program.Msg.Tags.SetNodeExpansion:
				{
					// The payload fields are read separately, and the update object takes them in
					// the order `isExpanded`, then `nodeId`, which differs from the message's
					// field order.
					var nodeExpansion = ((Program.Msg.SetNodeExpansion)msg);
					bool isExpanded = nodeExpansion.item2;
					int nodeId = nodeExpansion.item1;

					return ifDatasetExists<Program.Msg>(new Program.SetNodeExpansionUpdate(model, isExpanded, nodeId), model);
				}

				case Program.Msg.Tags.SetIsFindActive:
				{
					var findActive = ((Program.Msg.SetIsFindActive)msg);
					bool openSearchAutomatically = findActive._openSearchAutomatically;
					bool isActive = findActive._isActive;

					return ifDatasetExists<Program.Msg>(new Program.SetIsFindActiveUpdate(model, openSearchAutomatically, isActive), model);
				}

				case Program.Msg.Tags.SetActivityToFind:
				{
					FSharpValueOption<Da.Shared.ElementHandle> eh = ((Program.Msg.SetActivityToFind)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetActivityToFindUpdate(model, eh), model);
				}

				case Program.Msg.Tags.SetTargetActivityView:
				{
					Da.Shared.ElementHandle targetActivityViewEntity = ((Program.Msg.SetTargetActivityView)msg).item;

					// This and the near-critical submit and reanalysis updates also receive
					// `appCtx`, unlike the purely view-level updates.
					return ifDatasetExists<Program.Msg>(new Program.SetTargetActivityViewUpdate(appCtx, model, targetActivityViewEntity), model);
				}

				case Program.Msg.Tags.StartNearCriticalEdit:
					return ifDatasetExists<Program.Msg>(new Program.StartNearCriticalEditUpdate(model), model);

				case Program.Msg.Tags.EditNearCritical:
				{
					double nearCriticalValue = ((Program.Msg.EditNearCritical)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.EditNearCriticalUpdate(model, nearCriticalValue), model);
				}

				case Program.Msg.Tags.CancelNearCriticalEdit:
					return ifDatasetExists<Program.Msg>(new Program.CancelNearCriticalEditUpdate(model), model);

				case Program.Msg.Tags.SubmitNearCriticalEdit:
					return ifDatasetExists<Program.Msg>(new Program.SubmitNearCriticalEditUpdate(appCtx, model), model);

				case Program.Msg.Tags.ClearNearCritical:
					return ifDatasetExists<Program.Msg>(new Program.ClearNearCriticalUpdate(model), model);

				case Program.Msg.Tags.ReanalysisCompletedAfterTargetChanged:
				{
					// Reanalysis results come back as separate message cases, depending on whether
					// a target change or a near-critical edit started them, and each has its own
					// update object.
					DelayCalculation.PartitionedDataset partitionedDataset = ((Program.Msg.ReanalysisCompletedAfterTargetChanged)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.ReanalysisCompletedAfterTargetChangedUpdate(appCtx, model, partitionedDataset), model);
				}

				case Program.Msg.Tags.ReanalysisCompletedAfterNearCriticalEdit:
				{
					DelayCalculation.PartitionedDataset partitionedDataset = ((Program.Msg.ReanalysisCompletedAfterNearCriticalEdit)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.ReanalysisCompletedAfterNearCriticalEditUpdate(appCtx, model, partitionedDataset), model);
				}

				case Program.Msg.Tags.SelectNetworkNode:
				{
					int nodeId = ((Program.Msg.SelectNetworkNode)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SelectNetworkNodeUpdate(model, nodeId), model);
				}

				case Program.Msg.Tags.SetAnnotationPages:
				{
					Da.Shared.AnnotationPage[] annotationPages = ((Program.Msg.SetAnnotationPages)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SetAnnotationPagesUpdate(model, annotationPages), model);
				}

				case Program.Msg.Tags.PrevAnnotationPage:
					return ifDatasetExists<Program.Msg>(new Program.PrevAnnotationPageUpdate(model), model);

				case Program.Msg.Tags.NextAnnotationPage:
					return ifDatasetExists<Program.Msg>(new Program.NextAnnotationPageUpdate(model), model);

				case Program.Msg.Tags.GoToNetworkActivity:
				{
					FSharpValueOption<int> activity = ((Program.Msg.GoToNetworkActivity)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.GoToNetworkActivityUpdate(model, activity), model);
				}

				case Program.Msg.Tags.GoToGanttActivity:
				{
					FSharpValueOption<int> activity = ((Program.Msg.GoToGanttActivity)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.GoToGanttActivityUpdate(model, activity), model);
				}

				case Program.Msg.Tags.ChangeRevisionSortKey:
				{
					var sortKeyMsg = ((Program.Msg.ChangeRevisionSortKey)msg);
					// The sort-key messages carry three fields: event kind, key number and either
					// a key or a direction.
					SyntheticEventKind eventKind = sortKeyMsg.item1;
					int keyNumber = sortKeyMsg._keyNumber;
					Da.Shared.RevisionKey revisionKey = sortKeyMsg.item3;

					return ifDatasetExists<Program.Msg>(new Program.ChangeRevisionSortKeyUpdate(model, eventKind, keyNumber, revisionKey), model);
				}

				case Program.Msg.Tags.ChangeRevisionSortKeyDirection:
				{
					var sortKeyDirectionMsg = ((Program.Msg.ChangeRevisionSortKeyDirection)msg);
					SyntheticEventKind eventKind = sortKeyDirectionMsg.item1;
					int keyNumber = sortKeyDirectionMsg._keyNumber;
					Da.Shared.RevisionKeyDirection direction = sortKeyDirectionMsg.item3;

					return ifDatasetExists<Program.Msg>(new Program.ChangeRevisionSortKeyDirectionUpdate(model, eventKind, keyNumber, direction), model);
				}

				case Program.Msg.Tags.FlushLogs:
					// Shows a "Sending Logs" message while `FlushLogsAsync` runs. Its integer
					// result is discarded by `FlushLogsCompletedMsg`, and a failure becomes
					// `ErrorOccurred`, which also clears the display.
					return new UpdateResult(
						new Program.Model(model.title, Program.ProcessingDisplay.NewSimpleMessage("Sending Logs"), model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
						Elmish.Cmd.OfAsync.either<Unit, int, Program.Msg>(new Program.FlushLogsAsync(appCtx), null, Program.FlushLogsCompletedMsg.Instance, ErrorOccurredMsg));

				case Program.Msg.Tags.FlushLogsCompleted:
					// Ends the log flush by clearing the processing display.
					return new UpdateResult(
						new Program.Model(model.title, Program.ProcessingDisplay.NoProcessing, model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM),
						MsgCmd.Empty);

				case Program.Msg.Tags.Exit:
					// Sets `isShuttingDown` to true and shows "Saving". `Cmd.OfAsync.perform` has
					// no error mapping here, so `ShutDown` is dispatched only when
					// `AwaitPendingSavesAsync` completes.
					return new UpdateResult(
						new Program.Model(model.title, Program.ProcessingDisplay.NewSimpleMessage("Saving"), model.dataset, model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, true, model.cancellationSessionManager, model.calculationProgressVM),
						Elmish.Cmd.OfAsync.perform<Unit, Unit, Program.Msg>(new Program.AwaitPendingSavesAsync(appCtx), null, Program.ShutDownMsg.Instance));

				case Program.Msg.Tags.ShutDown:
					// The model is returned unchanged after the shutdown call; `ShutDown` is the
					// only message the shutdown gate above lets through.
					shutDownApplication();

					return new UpdateResult(model, MsgCmd.Empty);

				case Program.Msg.Tags.ErrorOccurred:
				{
					Exception firstErrorCasted = ((Program.Msg.ErrorOccurred)msg).item;
					// The error is shown first, then the processing display is cleared so no
					// progress or "Saving"-style message stays on screen after a failure.
					showErrorMessage(firstErrorCasted);

					return new UpdateResult(modelWith(model, processing: Program.ProcessingDisplay.NoProcessing), MsgCmd.Empty);
				}

				default:
					// Unhandled message cases leave the model as it is and schedule nothing.
					return new UpdateResult(model, MsgCmd.Empty);
			}
		}

		/// <summary>
		/// This and the following properties expose values defined in `Da.Startup.Program` through
		/// this class; each getter returns that module's value directly.
		/// </summary>
		public static Da.Shared.ElementHandle emptyHandle
		{
			get
			{
				return Da.Startup.Program.emptyElementHandle;
			}
		}

		/// <summary>
		/// Returns the label modes array from the startup module.
		/// </summary>
		public static Da.Shared.LabelsMode[] labelModes
		{
			get
			{
				return Da.Startup.Program.labelsModes;
			}
		}

		/// <summary>
		/// Returns the color modes array from the startup module.
		/// </summary>
		public static Da.Shared.ColorsMode[] colorModes
		{
			get
			{
				return Da.Startup.Program.colorsModes;
			}
		}

		/// <summary>
		/// Returns the timeline partition schemes array from the startup module.
		/// </summary>
		public static Da.Shared.TimelinePartitionScheme[] partitionSchemes
		{
			get
			{
				return Da.Startup.Program.timelinePartitionSchemes;
			}
		}
	}
}
