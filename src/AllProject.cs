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
		public static UpdateResult update(
			Types.ApplicationContext appCtx, Program.Msg msg, Program.Model model)
		{
			if (model.IsExiting)
			{
				if (msg.Equals(Program.Msg.ShutDown, LanguagePrimitives.GenericEqualityComparer) == false)
				{
					return new UpdateResult(model, MsgCmd.Empty);
				}
			}

			switch (msg.Tag)
			{
				case Program.Msg.Tags.Init:
				{
					Program.Msg nextMsg;

					if (appCtx.LicenseService.CheckLicense(appCtx.DialogOwner, false, true))
					{
					    nextMsg = Program.Msg.OpenDataset;
					}
					else
					{
					    nextMsg = Program.Msg.Exit;
					}

					return new UpdateResult(model, Elmish.Cmd.OfFunc.result<Program.Msg>(nextMsg));
				}

				case Program.Msg.Tags.ShowLicenseDialog:
				{
					bool isLicensed = appCtx.LicenseService.CheckLicense(appCtx.DialogOwner, true, false);

					return new UpdateResult(model, MsgCmd.Empty);
				}

				case Program.Msg.Tags.ShowTelemetryPrompt:
				{
					appCtx.LicenseService.ShowTelemetryPrompt(appCtx.DialogOwner);

					return new UpdateResult(model, MsgCmd.Empty);
				}

				case Program.Msg.Tags.OpenDataset:
				{
					if (appCtx.LicenseService.CheckLicense(appCtx.DialogOwner, false, true))
					{
					}
					else
					{
						return new UpdateResult(model, Elmish.Cmd.OfFunc.result<Program.Msg>(Program.Msg.Exit));
					}

					var projectModelMaybe = model.OpenProject;

					if (projectModelMaybe.IsSome)
					{
						return new UpdateResult(model, MsgCmd.Empty);
					}

					return new UpdateResult(
						new Program.Model(model.Title, model.Processing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, FSharpValueOption<DatasetManagement.OpenProjectModel>.NewValueSome(DatasetManagement.emptyOpenProjectModel), model.IsExiting, model.FindState, model.ReportSection),
						Elmish.Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewDatasetManagement(DatasetManagement.Msg.LoadDialog)));
				}

				case Program.Msg.Tags.DatasetManagement:
				{
					DatasetManagement.Msg dmMsg = ((Program.Msg.DatasetManagement)msg).item;
					var projectModelMaybe = model.OpenProject;

					if (projectModelMaybe.IsNone)
					{
						return new UpdateResult(model, MsgCmd.Empty);
					}

					DatasetManagement.OpenProjectModel projectModel = projectModelMaybe.Item;

					if (dmMsg is DatasetManagement.Msg.External external)
					{
						DatasetManagement.ExternalMsg externalMsg = external.item;

						Dispatcher.CurrentDispatcher.BeginInvoke(
							new Action(new Program.RefreshAfterExternalMessage(appCtx).Invoke),
							DispatcherPriority.Background);

						if (externalMsg is DatasetManagement.ExternalMsg.DatasetLoaded datasetLoaded)
						{
							DelayCalculation.LoadedDataset delayAnalysisData = datasetLoaded.item3;
							string datasetName = datasetLoaded._datasetName;
							Guid datasetId = datasetLoaded._datasetId;
							DelayCalculation.ScheduleInputsOutputsCache scheduleCache = new DelayCalculation.ScheduleInputsOutputsCache();

							Progress<DelayCalculation.CalculationProgress> progress = new Progress<DelayCalculation.CalculationProgress>(
								new Action<DelayCalculation.CalculationProgress>(new Program.ReportCalculationProgress(model).Invoke));

							MsgCmd calculationCmd = Elmish.Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(
								new Program.CalculateLoadedDataset(appCtx, model, delayAnalysisData, datasetId, scheduleCache, progress),
								null,
								new Program.LoadedDatasetCalculated(model, delayAnalysisData, datasetName, datasetId, scheduleCache),
								Program.LoadedDatasetCalculationFailed.Instance);

							string title = string.Format("Belrovel Delay Analyzer {0}  ♢  {1}", "0.14.0", datasetName);

							return new UpdateResult(
								new Program.Model(title, Program.ProcessingDisplay.CalculationProgress, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, model.IsExiting, model.FindState, model.ReportSection),
								calculationCmd);
						}
						else if (externalMsg is DatasetManagement.ExternalMsg.ErrorOccurred errorOccurred)
						{
							Exception error = errorOccurred.item;

							return new UpdateResult(
								new Program.Model(model.Title, model.Processing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, model.IsExiting, model.FindState, model.ReportSection),
								Elmish.Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewErrorOccurred(error)));
						}
						else
						{
							return new UpdateResult(
								new Program.Model(model.Title, model.Processing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, model.IsExiting, model.FindState, model.ReportSection),
								MsgCmd.Empty);
						}
					}

					var x = DatasetManagement.update(appCtx, dmMsg, projectModel);

					DatasetManagement.OpenProjectModel updatedProjectModel = x.Item1;
					var projectCmd = x.Item2;

					return new UpdateResult(
						new Program.Model(model.Title, model.Processing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, FSharpValueOption<DatasetManagement.OpenProjectModel>.NewValueSome(updatedProjectModel), model.IsExiting, model.FindState, model.ReportSection),
						Elmish.Cmd.map<DatasetManagement.Msg, Program.Msg>(Program.WrapDatasetManagementMsg.Instance, projectCmd));
				}

				case Program.Msg.Tags.Analysis:
					return updateAnalysis(msg, model, null);

				case Program.Msg.Tags.CancelDatasetProcessing:
				{
					Program.RestorationStep step = ((Program.Msg.CancelDatasetProcessing)msg).item;

					switch (step.Tag)
					{
						case Program.RestorationStep.Tags.RestorePrevTitle:
						{
							string title = ((Program.RestorationStep.RestorePrevTitle)step).item;

							return new UpdateResult(
								new Program.Model(title, Program.ProcessingDisplay.NoProcessing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, model.OpenProject, model.IsExiting, model.FindState, model.ReportSection),
								MsgCmd.Empty);
						}
						case Program.RestorationStep.Tags.SetModelToNoDataset:
							return restoreDataset(model, step, null);
						case Program.RestorationStep.Tags.CancelWithoutChange:
							return cancelProcessing(model, null);
						default:
							return new UpdateResult(
								new Program.Model(model.Title, Program.ProcessingDisplay.NoProcessing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, model.OpenProject, model.IsExiting, model.FindState, model.ReportSection),
								MsgCmd.Empty);
					}
				}

				case Program.Msg.Tags.SelectTimelineNode:
				{
					var selection = ((Program.Msg.SelectTimelineNode)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.SelectTimelineNodeUpdate(model, selection), model);
				}

				case Program.Msg.Tags.SelectScreen:
				{
					Da.Shared.Screen screen = ((Program.Msg.SelectScreen)msg).item;

					return new UpdateResult(
						new Program.Model(model.Title, model.Processing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, screen, model.Dataset, model.OpenProject, model.IsExiting, model.FindState, model.ReportSection),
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

					return ifDatasetExists<Program.Msg>(new Program.SetTargetActivityViewUpdate(appCtx, model, targetActivityViewEntity), model);
				}

				case Program.Msg.Tags.ClearTargetActivityView:
					return ifDatasetExists<Program.Msg>(new Program.ClearTargetActivityViewUpdate(model), model);

				case Program.Msg.Tags.EditNearCritical:
				{
					double nearCriticalValue = ((Program.Msg.EditNearCritical)msg).item;

					return ifDatasetExists<Program.Msg>(new Program.EditNearCriticalUpdate(model, nearCriticalValue), model);
				}

				case Program.Msg.Tags.CancelNearCriticalEdit:
					return ifDatasetExists<Program.Msg>(new Program.CancelNearCriticalEditUpdate(model), model);

				case Program.Msg.Tags.CommitNearCriticalEdit:
					return ifDatasetExists<Program.Msg>(new Program.CommitNearCriticalEditUpdate(appCtx, model), model);

				case Program.Msg.Tags.ResetNearCritical:
					return ifDatasetExists<Program.Msg>(new Program.ResetNearCriticalUpdate(model), model);

				case Program.Msg.Tags.ReanalysisCompletedAfterTargetChanged:
				{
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

				case Program.Msg.Tags.ExportReport:
					return ifDatasetExists<Program.Msg>(new Program.ExportReportUpdate(model), model);

				case Program.Msg.Tags.OpenExportFolder:
					return ifDatasetExists<Program.Msg>(new Program.OpenExportFolderUpdate(model), model);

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

				case Program.Msg.Tags.SendLogs:
					return new UpdateResult(
						new Program.Model(model.Title, Program.ProcessingDisplay.NewSimpleMessage("Sending Logs"), model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, model.OpenProject, model.IsExiting, model.FindState, model.ReportSection),
						Elmish.Cmd.OfAsync.perform<Unit, int, Program.Msg>(new Program.SendLogsOperation(appCtx), null, Program.LogsSentMsg.Instance));

				case Program.Msg.Tags.LogsSent:
					return new UpdateResult(
						new Program.Model(model.Title, Program.ProcessingDisplay.NoProcessing, model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, model.OpenProject, model.IsExiting, model.FindState, model.ReportSection),
						MsgCmd.Empty);

				case Program.Msg.Tags.Exit:
					return new UpdateResult(
						new Program.Model(model.Title, Program.ProcessingDisplay.NewSimpleMessage("Saving"), model.Settings, model.LabelsMode, model.ColorsMode, model.PartitionScheme, model.Screen, model.Dataset, model.OpenProject, true, model.FindState, model.ReportSection),
						Elmish.Cmd.OfAsync.perform<Unit, Unit, Program.Msg>(new Program.SaveBeforeExitOperation(appCtx), null, Program.SavedBeforeExitMsg.Instance));

				case Program.Msg.Tags.ShutDown:
					System.Windows.Application.Current.Shutdown();

					return new UpdateResult(model, MsgCmd.Empty);

				case Program.Msg.Tags.ErrorOccurred:
				{
					Exception firstErrorCasted = ((Program.Msg.ErrorOccurred)msg).item;
					var result = System.Windows.MessageBox.Show(firstErrorCasted.ToString());

					return new UpdateResult(model, MsgCmd.Empty);
				}

				default:
					return new UpdateResult(model, MsgCmd.Empty);
			}
		}

		public static Da.Shared.ElementHandle emptyHandle
		{
			get
			{
				return ProgramDefaults.EmptyHandle;
			}
		}

		public static Da.Shared.LabelsMode[] labelModes
		{
			get
			{
				return ProgramDefaults.LabelModes;
			}
		}

		public static Da.Shared.ColorsMode[] colorModes
		{
			get
			{
				return ProgramDefaults.ColorModes;
			}
		}

		public static Da.Shared.TimelinePartitionScheme[] partitionSchemes
		{
			get
			{
				return ProgramDefaults.PartitionSchemes;
			}
		}
	}
}
