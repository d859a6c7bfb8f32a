/*
 * Holds the function objects that the Elmish update step applies to the current dataset when the
 * user changes the backward-pass target, edits the near-critical threshold, or moves through
 * network annotations. Most take an Annotations.DatasetModel and return the next Program.Model
 * paired with a command list. Each rebuilds the immutable model and dataset field by field,
 * swapping out one part. Changes that alter the analysis switch processingDisplay to
 * CalculationProgress and start an async reanalysis, whose result small stateless mappers turn
 * back into a Msg, while plain edits return an empty command list. Near-critical values are held
 * as days in the settings and as whole minutes in the simulation parameters, converted at 1440
 * minutes per day.
 */
using Da.Shared;
using Da.Views;
using Controls;
using Elmish;
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;
using static Primavera.Scheduling.Engine;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class SetTargetActivityViewUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit> , Unit>>>>
        {
          /// <summary>
          /// Looks up the activity chosen by handle, turns it into a backward-pass target, stores
          /// it in the settings and starts a reanalysis toward it, with the progress display shown
          /// until the command reports back.
          /// </summary>
          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            Types.GlobalActivityView globalActView = dataset.scheduleElementViews.activityViews.GetActivityView(handle);
            FSharpValueOption<int> activityId = globalActView.id;
            // An activity view without an id falls back to ProjectFinish, so a view with no id
            // still yields a target.
            BackwardPassTarget graphTarget = activityId.IsSome ? BackwardPassTarget.NewActivity(activityId.Item) : BackwardPassTarget.ProjectFinish;
            // Only target and targetHandle change; the edit flag and nearCriticalMaxDays carry
            // over, so a pending near-critical edit stays as it was.
            Annotations.SimulationSettings settings = new Annotations.SimulationSettings(graphTarget, handle, dataset.simulationSettings.isEditingNearCritical, dataset.simulationSettings.nearCriticalMaxDays);
            Annotations.DatasetModel dataset2 = new Annotations.DatasetModel(dataset.id, dataset.name, settings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            // The model keeps every field except processingDisplay and the dataset.
            // Cmd.OfAsync.either runs StartReanalysisWithTarget with null as the F# unit argument,
            // maps a result through TargetReanalysisFinished, which holds the incoming dataset,
            // and maps an exception through TargetReanalysisFailed. The task receives the incoming
            // model and dataset, with graphTarget passed as its own argument.
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, Program.ProcessingDisplay.CalculationProgress, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset2), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(new Program.StartReanalysisWithTarget(appCtx, model, dataset, graphTarget), null, new Program.TargetReanalysisFinished(dataset), Program.TargetReanalysisFailed.Instance));
          }
        }

        /// <summary>
        /// Enters near-critical edit mode by setting isEditingNearCritical to true; target, handle
        /// and the current day value are kept, nothing else in the model changes and no command is
        /// issued.
        /// </summary>
        internal sealed class StartNearCriticalEditUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          /// <summary>
          /// Model captured when the message was handled; every field except the dataset is copied
          /// from it into the result.
          /// </summary>
          public Program.Model model;

          internal StartNearCriticalEditUpdate(Program.Model model)
          {
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, true, dataset.simulationSettings.nearCriticalMaxDays), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        /// <summary>
        /// Stores an in-progress day value without validation or reanalysis; rounding to minutes
        /// and clamping at zero happen only in SubmitNearCriticalEditUpdate.
        /// </summary>
        internal sealed class EditNearCriticalUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;
          /// <summary>
          /// Raw day count as given; it may still be fractional or negative at this point.
          /// </summary>
          public double days;

          internal EditNearCriticalUpdate(Program.Model model, double days)
          {
            this.model = model;
            this.days = days;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, dataset.simulationSettings.isEditingNearCritical, days), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        /// <summary>
        /// Leaves edit mode and discards the typed value by reloading it from the simulation that
        /// was last computed.
        /// </summary>
        internal sealed class CancelNearCriticalEditUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal CancelNearCriticalEditUpdate(Program.Model model)
          {
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            // nearCriticalMax is held in minutes, so dividing by 1440 minutes per day gives the
            // day value back; for example 2880 minutes becomes 2.0 days and 720 minutes becomes
            // 0.5.
            double days = dataset.partitioned.simulated.simulationParameters.nearCriticalMax / (double)1440;
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, false, days), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        /// <summary>
        /// Adapts the task-returning reanalyseWithNearCriticalMaxAsync to an F# async so
        /// Cmd.OfAsync.either can run it; everything the call needs is captured here because the
        /// command runs after the update has returned.
        /// </summary>
        internal sealed class StartReanalysisWithNearCriticalMax : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>>
        {
          public Types.ApplicationContext appCtx;
          public Program.Model model;
          public Annotations.DatasetModel dataset;
          /// <summary>
          /// Threshold already rounded up to whole minutes and clamped at zero by
          /// SubmitNearCriticalEditUpdate.
          /// </summary>
          public int nearCriticalMaxMinutes;

          internal StartReanalysisWithNearCriticalMax(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel dataset, int nearCriticalMaxMinutes)
          {
            this.appCtx = appCtx;
            this.model = model;
            this.dataset = dataset;
            this.nearCriticalMaxMinutes = nearCriticalMaxMinutes;
          }

          public override FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>> Invoke(Unit x)
          {
            // x is the unit value the command passes in; it is forwarded unchanged as the last
            // argument.
            return FSharpAsync.AwaitTask<Types.Cancellable<DelayCalculation.PartitionedDataset>>(Program.reanalyseWithNearCriticalMaxAsync(appCtx, model, dataset, nearCriticalMaxMinutes, x));
          }
        }

        /// <summary>
        /// Maps the outcome of a near-critical reanalysis back to a message; it holds no state, so
        /// the one shared Instance is reused.
        /// </summary>
        internal sealed class NearCriticalReanalysisFinished : FSharpFunc<Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>
        {
          internal static readonly Program.NearCriticalReanalysisFinished Instance = new Program.NearCriticalReanalysisFinished();

          internal NearCriticalReanalysisFinished()
          {
          }

          public override Program.Msg Invoke(Types.Cancellable<DelayCalculation.PartitionedDataset> partitioned)
          {
            // Complete carries the new partitioned dataset into
            // ReanalysisCompletedAfterNearCriticalEdit; any other Cancellable case is treated as
            // cancelled and asks for dataset processing to be cancelled with
            // RestoreNearCriticalMax as the restoration step.
            return partitioned is Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete ? Program.Msg.NewReanalysisCompletedAfterNearCriticalEdit(((Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete)partitioned).item) : Program.Msg.NewCancelDatasetProcessing(Program.RestorationStep.RestoreNearCriticalMax);
          }
        }

        /// <summary>
        /// Turns any exception thrown by the reanalysis into ErrorOccurred; stateless, so the
        /// shared Instance is reused.
        /// </summary>
        internal sealed class NearCriticalReanalysisFailed : FSharpFunc<System.Exception, Program.Msg>
        {
          internal static readonly Program.NearCriticalReanalysisFailed Instance = new Program.NearCriticalReanalysisFailed();

          internal NearCriticalReanalysisFailed()
          {
          }

          public override Program.Msg Invoke(System.Exception exn)
          {
            return Program.Msg.NewErrorOccurred(exn);
          }
        }

        /// <summary>
        /// Commits the typed near-critical value: rounds it up to whole minutes, clamps it at zero
        /// and leaves edit mode, reanalysing only when the resulting minutes differ from those the
        /// current simulation used.
        /// </summary>
        internal sealed class SubmitNearCriticalEditUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Types.ApplicationContext appCtx;
          public Program.Model model;

          internal SubmitNearCriticalEditUpdate(Types.ApplicationContext appCtx, Program.Model model)
          {
            this.appCtx = appCtx;
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            // Math.Ceiling rounds any part of a minute up, so 0.001 days (1.44 minutes) becomes 2
            // minutes, while 1.5 days gives exactly 2160.
            int requestedMinutes = (int)Math.Ceiling(dataset.simulationSettings.nearCriticalMaxDays * 1440.0);
            // Negative input is clamped to zero: -0.5 days gives -720 minutes and then 0.
            int nearCriticalMaxMinutes = 0 > requestedMinutes ? 0 : requestedMinutes;
            // Days are recomputed from the rounded minutes so the settings show the value actually
            // submitted; 2 minutes is stored back as 2/1440, about 0.00139 days.
            double days = nearCriticalMaxMinutes / 1440.0;
            // isEditingNearCritical is cleared here whichever branch below is taken.
            Annotations.DatasetModel dataset2 = new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, false, days), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            // When the minutes match the simulation's nearCriticalMax nothing needs recomputing,
            // so the updated dataset is returned with processingDisplay unchanged and no command.
            // Otherwise the progress display is switched on and the reanalysis runs with the
            // incoming dataset and the new minute value, its result and errors going through
            // NearCriticalReanalysisFinished and NearCriticalReanalysisFailed.
            return nearCriticalMaxMinutes == dataset.partitioned.simulated.simulationParameters.nearCriticalMax ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset2), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, Program.ProcessingDisplay.CalculationProgress, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset2), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(new Program.StartReanalysisWithNearCriticalMax(appCtx, model, dataset, nearCriticalMaxMinutes), null, Program.NearCriticalReanalysisFinished.Instance, Program.NearCriticalReanalysisFailed.Instance));
          }
        }

        /// <summary>
        /// Resets the near-critical value to zero days, keeping the edit flag, and follows it with
        /// a SubmitNearCriticalEdit message.
        /// </summary>
        internal sealed class ClearNearCriticalUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal ClearNearCriticalUpdate(Program.Model model)
          {
            this.model = model;
          }
          
          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            // Cmd.OfFunc.result dispatches SubmitNearCriticalEdit after this update, so the submit
            // step sees a model whose value is already 0.0 rather than this update starting any
            // reanalysis itself.
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, dataset.simulationSettings.isEditingNearCritical, 0.0), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), Cmd.OfFunc.result<Program.Msg>(Program.Msg.SubmitNearCriticalEdit));
          }
        }
        
        /// <summary>
        /// Projects a simulation to its maxActivityFloat; stateless, so one shared Instance serves
        /// every caller.
        /// </summary>
        internal sealed class MaxActivityFloatOfSimulation : FSharpFunc<Simulation.DiffSimulation, int>
        {
            internal static readonly Program.MaxActivityFloatOfSimulation Instance = new Program.MaxActivityFloatOfSimulation();

            internal MaxActivityFloatOfSimulation()
            {
            }

            public override int Invoke(Simulation.DiffSimulation s)
            {
                return s.maxActivityFloat;
            }
        }
        
        /// <summary>
        /// Builds a list-box selection that scrolls a timeline node to the center, wrapping the
        /// node's dataDate in ValueSome and keeping its nodeId.
        /// </summary>
        internal sealed class CenteredSelectionOfNodePtr : FSharpFunc<TimelineNodePtr, TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>
        {
            internal static readonly Program.CenteredSelectionOfNodePtr Instance = new Program.CenteredSelectionOfNodePtr();
            

            internal CenteredSelectionOfNodePtr()
            {
            }

            public override TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode> Invoke(TimelineNodePtr nodePtr)
            {
                return new TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.NewValueSome(nodePtr.dataDate), nodePtr.nodeId, SuperListBoxSelectionOffsetMode.Center);
            }
        }
        
        internal sealed partial class ReanalysisCompletedAfterTargetChangedUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            /// <summary>
            /// Context, model and finished partitioned dataset are captured at construction for use
            /// when the update runs on a dataset.
            /// </summary>
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DelayCalculation.PartitionedDataset partitioned;

            internal ReanalysisCompletedAfterTargetChangedUpdate(Types.ApplicationContext appCtx, Program.Model model, DelayCalculation.PartitionedDataset partitioned)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.partitioned = partitioned;
            }
        }
        
        internal sealed partial class ReanalysisCompletedAfterNearCriticalEditUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            /// <summary>
            /// Same captured state as ReanalysisCompletedAfterTargetChangedUpdate, here for a
            /// result produced after a near-critical edit.
            /// </summary>
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DelayCalculation.PartitionedDataset partitioned;

            internal ReanalysisCompletedAfterNearCriticalEditUpdate(Types.ApplicationContext appCtx, Program.Model model, DelayCalculation.PartitionedDataset partitioned)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.partitioned = partitioned;
            }
        }
        
        /// <summary>
        /// Selects a network node only while a timeline node is selected; with no selection the
        /// model comes back unchanged and no command is issued.
        /// </summary>
        internal sealed class SelectNetworkNodeUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            public int nodeId;

            internal SelectNetworkNodeUpdate(Program.Model model, int nodeId)
            {
                this.model = model;
                this.nodeId = nodeId;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
            {
                FSharpValueOption<TimelineNodePtr> positionOpt = dataset.timelineState.selectedNode;
                // The selected-node option, already known to be ValueSome, is passed on to
                // selectNetworkNode with null as the unit argument.
                return positionOpt.IsNone ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : Program.selectNetworkNode(model, nodeId, dataset, positionOpt, null);
            }
        }
        
        /// <summary>
        /// Finds the annotation page last remembered for a timeline node, keyed by its nodeId;
        /// yields ValueNone when nothing is cached for that node.
        /// </summary>
        internal sealed class CachedAnnotationPageOfNode : FSharpFunc<TimelineNodePtr, FSharpValueOption<int>>
        {
            public Annotations.DatasetModel dataset;

            internal CachedAnnotationPageOfNode(Annotations.DatasetModel dataset)
            {
                this.dataset = dataset;
            }

            public override FSharpValueOption<int> Invoke(TimelineNodePtr nodePtr)
            {
                return UtilFs.General.tryGetValue<int, int>(this.dataset.networkView.annotations.cachedSelectedPageByTimelineNode, nodePtr.nodeId);
            }
        }
        
        /// <summary>
        /// Replaces the annotation pages shown in the network view and picks the selected page,
        /// restoring the page cached for the selected timeline node.
        /// </summary>
        internal sealed class SetAnnotationPagesUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            public AnnotationPage[] annotationPages;

            internal SetAnnotationPagesUpdate(Program.Model model, AnnotationPage[] annotationPages)
            {
                this.model = model;
                this.annotationPages = annotationPages;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
            {
                // ValueOption.Bind runs the cache lookup only when a node is selected, and
                // getOrElse turns either miss into 0: node 7 with page 2 cached gives 2, while no
                // selection or no entry for the node gives the first page.
                int selectedPageIdx = UtilFs.ValueOption.getOrElse<int>(0, Microsoft.FSharp.Core.ValueOption.Bind<TimelineNodePtr, int>(new Program.CachedAnnotationPageOfNode(dataset), dataset.timelineState.selectedNode));
                Annotations.NetworkViewState networkViewState1 = dataset.networkView;
                Annotations.AnnotationState annotationState1 = networkViewState1.annotations;
                // show, setId and the per-node page cache are kept; only the page array and the
                // selected index are replaced.
                Annotations.AnnotationState annotationState2 = new Annotations.AnnotationState(annotationState1.show, annotationState1.setId, annotationPages, selectedPageIdx, annotationState1.cachedSelectedPageByTimelineNode);
                // The network view and then the dataset are rebuilt around the new annotation
                // state, copying every other field, because these records change only by
                // constructing new ones.
                Annotations.NetworkViewState networkViewState2 = new Annotations.NetworkViewState(networkViewState1.isLegendPaneExpanded, networkViewState1.colorsMode, networkViewState1.labelsMode, networkViewState1.showNearCritical, networkViewState1.nearCriticalThreshold, networkViewState1.nearCriticalThresholdMax, annotationState2, networkViewState1.renderInputs, networkViewState1.chainCodeOnlyLabelCache, networkViewState1.chainCodeAndNameLabelCache);
                Annotations.DatasetModel dataset1 = new Annotations.DatasetModel(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, networkViewState2, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset1), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
            }
      }
        
        
        /// <summary>
        /// Steps back one annotation page, but only when a timeline node is selected; otherwise
        /// returns the model unchanged with no command.
        /// </summary>
        internal sealed class PrevAnnotationPageUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            internal PrevAnnotationPageUpdate(Program.Model model)
            {
                this.model = model;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
            {
                FSharpValueOption<TimelineNodePtr> selected = dataset.timelineState.selectedNode;
                // prevAnnotationPage receives the selected-node option already checked to be
                // ValueSome, plus null as the unit argument.
                return selected.IsNone ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : Program.prevAnnotationPage(model, dataset, selected, null);
            }
        }
        
        internal sealed partial class NextAnnotationPageUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            /// <summary>
            /// Holds only the model; the dataset is supplied when the update runs.
            /// </summary>
            public Program.Model model;
            internal NextAnnotationPageUpdate(Model model)
            {
                this.model = model;
            }
        }
    }
}
