/*
 * Closures for the model-update step, each over a captured Model and a few values. Most take an
 * Annotations.Dataset and return a new Model with that dataset rebuilt (one part swapped) and
 * wrapped in ValueSome, plus a command list; the shown Invoke methods other than the delegating
 * branches return Commands.Empty. Records are rebuilt by passing every field positionally, but
 * some closures also mutate view models held by the dataset (highlighted vertex and bar) before
 * building the result. The rest chain a re-analysis: ReanalyseWithTarget produces an async result,
 * ToReanalysisMsg turns it into a Msg, and ToErrorMsg turns a thrown exception into one.
 */
using System;
using Da.Shared;
using DelayCalculation;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Primavera.Scheduling.Engine;
using Commands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;

namespace Da;

public static partial class Program
{
    internal sealed partial class ApplyActivitySelection : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        /// <summary>
        /// Builds the dataset in one of two ways, then wraps it in the same Model rebuild. With
        /// props set, the work goes to applySelection. Without props, the activity list selection,
        /// the highlighted timeline node and the annotation pages are reset together.
        /// </summary>
        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            // Assigned on both branches below, so the shared return path always has a dataset to
            // store.
            Annotations.Dataset updated;

            if (props.IsSome)
            {
                // The last argument is passed as null; the returned dataset is used as is.
                updated = applySelection(model, props, dataset, null);
            }
            else
            {
                // A direct call on the list control held by the model, made outside the returned
                // record. It passes no selection and offset mode None, so the view is not scrolled
                // to any row.
                model.ActivityList.Select(null, Controls.SuperListBoxSelectionOffsetMode.None);

                // Both are read once so the nested constructors below can copy the fields that
                // stay the same.
                var networkViewState = dataset.NetworkViewState;
                var annotations = networkViewState.Annotations;

                // Only TimelineState and NetworkViewState change. The timeline loses its
                // highlighted node (ValueNone), both times become DateTime.MinValue and its node
                // details become Empty, while the global configuration is kept. In the annotation
                // state, pages become an empty array and the selected page index is -1, which
                // cannot index any page. Visibility, display mode and settings are kept.
                updated = new Annotations.Dataset(
                    dataset.DatasetId,
                    dataset.DatasetName,
                    dataset.SimulationSettings,
                    dataset.Schedule,
                    dataset.PartitionedDataset,
                    new Annotations.TimelineState(
                        FSharpValueOption<TimelineNodePtr>.ValueNone,
                        DateTime.MinValue,
                        DateTime.MinValue,
                        dataset.TimelineState.GlobalTimelineConfiguration,
                        Annotations.TimelineNodeDetailsModule.Empty),
                    dataset.ScheduleInputsOutputs,
                    dataset.ReportData,
                    new Annotations.NetworkViewState(
                        networkViewState.IsExpanded,
                        networkViewState.IndexOfViewedPartitionPage,
                        networkViewState.ScaleManager,
                        networkViewState.IsShown,
                        networkViewState.FlowThreshold,
                        networkViewState.FlowLimit,
                        new Annotations.AnnotationState(
                            annotations.IsVisible,
                            annotations.DisplayMode,
                            Array.Empty<AnnotationPage>(),
                            -1,
                            annotations.Settings),
                        networkViewState.NetworkViewModels,
                        networkViewState.OffScreenAnnotations,
                        networkViewState.ShowOffScreenAnnotationsPanel),
                    dataset.TimelineViewState,
                    dataset.ReportWindowState,
                    dataset.ActivityFindState);
            }

            // Model arguments are positional and several share a type, so swapping two bool or
            // number arguments still compiles but puts values in the wrong fields. The same order
            // is repeated in every closure here.
            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(updated),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    /// <summary>
    /// Replaces only the dataset's ReportData with the result of moving to the captured section id.
    /// All other dataset and model fields are copied.
    /// </summary>
    [Serializable]
    internal sealed class GoToReportSection : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        /// <summary>
        /// Captured at construction and read only inside Invoke.
        /// </summary>
        public Model model;
        public int sectionId;

        internal GoToReportSection(Model model, int sectionId)
        {
            this.model = model;
            this.sectionId = sectionId;
        }

        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            // The report settings come from the captured model, not from the dataset, while the
            // report data comes from the dataset passed in.
            var reportData = Report.goToSection(model.ReportSettings, dataset.ReportData, sectionId);

            // reportData takes the eighth Annotations.Dataset slot, the position ReportData has in
            // every rebuild in this file.
            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(
                        new Annotations.Dataset(
                            dataset.DatasetId,
                            dataset.DatasetName,
                            dataset.SimulationSettings,
                            dataset.Schedule,
                            dataset.PartitionedDataset,
                            dataset.TimelineState,
                            dataset.ScheduleInputsOutputs,
                            reportData,
                            dataset.NetworkViewState,
                            dataset.TimelineViewState,
                            dataset.ReportWindowState,
                            dataset.ActivityFindState)),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    [Serializable]
    internal sealed partial class SetLabelsMode : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        /// <summary>
        /// State captured for this closure: the model to rebuild and the LabelsMode value it was
        /// created with.
        /// </summary>
        public Model model;
        public LabelsMode mode;

        internal SetLabelsMode(Model model, LabelsMode mode)
        {
            this.model = model;
            this.mode = mode;
        }
    }

    /// <summary>
    /// Sets only NetworkViewState.IsExpanded. That is a separate flag from IsShown, which
    /// SetNetworkViewShown changes.
    /// </summary>
    [Serializable]
    internal sealed class SetNetworkViewExpanded : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        public Model model;
        public bool isExpanded;

        internal SetNetworkViewExpanded(Model model, bool isExpanded)
        {
            this.model = model;
            this.isExpanded = isExpanded;
        }

        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            var current = dataset.NetworkViewState;
            // isExpanded is taken as given with no check against the current value, so setting the
            // same value still yields a new record.
            var networkViewState = new Annotations.NetworkViewState(
                isExpanded,
                current.IndexOfViewedPartitionPage,
                current.ScaleManager,
                current.IsShown,
                current.FlowThreshold,
                current.FlowLimit,
                current.Annotations,
                current.NetworkViewModels,
                current.OffScreenAnnotations,
                current.ShowOffScreenAnnotationsPanel);

            // The rebuilt network view state goes into the ninth dataset slot; every other dataset
            // and model field is copied.
            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(
                        new Annotations.Dataset(
                            dataset.DatasetId,
                            dataset.DatasetName,
                            dataset.SimulationSettings,
                            dataset.Schedule,
                            dataset.PartitionedDataset,
                            dataset.TimelineState,
                            dataset.ScheduleInputsOutputs,
                            dataset.ReportData,
                            networkViewState,
                            dataset.TimelineViewState,
                            dataset.ReportWindowState,
                            dataset.ActivityFindState)),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    [Serializable]
    internal sealed partial class SetColorsMode : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        /// <summary>
        /// State captured for this closure: the model to rebuild and the ColorsMode value it was
        /// created with.
        /// </summary>
        public Model model;
        public ColorsMode mode;

        internal SetColorsMode(Model model, ColorsMode mode)
        {
            this.model = model;
            this.mode = mode;
        }
    }

    /// <summary>
    /// Turns a timeline node pointer into a list selection request. It has no fields, so one shared
    /// Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class ToSelectionRequest
        : FSharpFunc<TimelineNodePtr, SelectionRequest<FSharpValueOption<int>, int, Controls.SuperListBoxSelectionOffsetMode>>
    {
        internal ToSelectionRequest()
        {
        }

        /// <summary>
        /// The node index is wrapped in ValueSome, the row index is passed through, and the offset
        /// mode is Center. For example, NodeIndex 7 and RowIndex 3 give a request of (ValueSome 7,
        /// 3, Center).
        /// </summary>
        public override SelectionRequest<FSharpValueOption<int>, int, Controls.SuperListBoxSelectionOffsetMode> Invoke(
            TimelineNodePtr nodePtr) =>
            new SelectionRequest<FSharpValueOption<int>, int, Controls.SuperListBoxSelectionOffsetMode>(
                FSharpValueOption<int>.NewValueSome(nodePtr.NodeIndex),
                nodePtr.RowIndex,
                Controls.SuperListBoxSelectionOffsetMode.Center);

        /// <summary>
        /// Reusable because the closure holds no state. Being a static initializer, it is created
        /// before the class is first used.
        /// </summary>
        internal static readonly ToSelectionRequest Instance = new ToSelectionRequest();
    }

    [Serializable]
    internal sealed partial class SetPartitionScheme : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        /// <summary>
        /// State captured for this closure: the model to rebuild and the TimelinePartitionScheme it
        /// was created with.
        /// </summary>
        public Model model;
        public TimelinePartitionScheme scheme;

        internal SetPartitionScheme(Model model, TimelinePartitionScheme scheme)
        {
            this.model = model;
            this.scheme = scheme;
        }
    }

    /// <summary>
    /// Changes only the IsVisible flag of the annotation state, which sits two levels down inside
    /// NetworkViewState.
    /// </summary>
    [Serializable]
    internal sealed class SetAnnotationsVisible : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        public Model model;
        public bool show;

        internal SetAnnotationsVisible(Model model, bool show)
        {
            this.model = model;
            this.show = show;
        }

        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            var current = dataset.NetworkViewState.Annotations;
            // Pages and SelectedPageIndex are kept. Hiding and showing annotations therefore keeps
            // the current page, unlike the props-less path of ApplyActivitySelection, which
            // empties the pages.
            var annotations = new Annotations.AnnotationState(
                show,
                current.DisplayMode,
                current.Pages,
                current.SelectedPageIndex,
                current.Settings);

            // Read again so every other network view field can be copied around the new annotation
            // state.
            var networkViewState = dataset.NetworkViewState;

            var updated = new Annotations.Dataset(
                dataset.DatasetId,
                dataset.DatasetName,
                dataset.SimulationSettings,
                dataset.Schedule,
                dataset.PartitionedDataset,
                dataset.TimelineState,
                dataset.ScheduleInputsOutputs,
                dataset.ReportData,
                new Annotations.NetworkViewState(
                    networkViewState.IsExpanded,
                    networkViewState.IndexOfViewedPartitionPage,
                    networkViewState.ScaleManager,
                    networkViewState.IsShown,
                    networkViewState.FlowThreshold,
                    networkViewState.FlowLimit,
                    annotations,
                    networkViewState.NetworkViewModels,
                    networkViewState.OffScreenAnnotations,
                    networkViewState.ShowOffScreenAnnotationsPanel),
                dataset.TimelineViewState,
                dataset.ReportWindowState,
                dataset.ActivityFindState);

            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(updated),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    /// <summary>
    /// Sets only NetworkViewState.IsShown; IsExpanded and the annotation state are copied
    /// unchanged.
    /// </summary>
    [Serializable]
    internal sealed class SetNetworkViewShown : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        public Model model;
        public bool show;

        internal SetNetworkViewShown(Model model, bool show)
        {
            this.model = model;
            this.show = show;
        }

        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            var networkViewState = dataset.NetworkViewState;

            // show takes the fourth NetworkViewState slot. Passing it in the first slot would
            // change IsExpanded instead, with no compile error.
            var updated = new Annotations.Dataset(
                dataset.DatasetId,
                dataset.DatasetName,
                dataset.SimulationSettings,
                dataset.Schedule,
                dataset.PartitionedDataset,
                dataset.TimelineState,
                dataset.ScheduleInputsOutputs,
                dataset.ReportData,
                new Annotations.NetworkViewState(
                    networkViewState.IsExpanded,
                    networkViewState.IndexOfViewedPartitionPage,
                    networkViewState.ScaleManager,
                    show,
                    networkViewState.FlowThreshold,
                    networkViewState.FlowLimit,
                    networkViewState.Annotations,
                    networkViewState.NetworkViewModels,
                    networkViewState.OffScreenAnnotations,
                    networkViewState.ShowOffScreenAnnotationsPanel),
                dataset.TimelineViewState,
                dataset.ReportWindowState,
                dataset.ActivityFindState);

            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(updated),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    /// <summary>
    /// Stores a flow threshold clamped to the range 0 to FlowLimit. FlowLimit itself is not changed
    /// here.
    /// </summary>
    [Serializable]
    internal sealed class SetFlowThreshold : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        public Model model;
        public int threshold;

        internal SetFlowThreshold(Model model, int threshold)
        {
            this.model = model;
            this.threshold = threshold;
        }

        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            // The lower bound is applied first and the upper bound second, so if the two conflict
            // the limit wins. Examples with FlowLimit 40: a threshold of -5 gives 0, 55 gives 40
            // and 12 gives 12.
            var thr = threshold < 0 ? 0 : threshold;
            var limit = dataset.NetworkViewState.FlowLimit;
            var flowThreshold = thr < limit ? thr : limit;

            // The clamped value goes in the FlowThreshold slot; every other network view field is
            // copied from this state.
            var networkViewState = dataset.NetworkViewState;

            var updated = new Annotations.Dataset(
                dataset.DatasetId,
                dataset.DatasetName,
                dataset.SimulationSettings,
                dataset.Schedule,
                dataset.PartitionedDataset,
                dataset.TimelineState,
                dataset.ScheduleInputsOutputs,
                dataset.ReportData,
                new Annotations.NetworkViewState(
                    networkViewState.IsExpanded,
                    networkViewState.IndexOfViewedPartitionPage,
                    networkViewState.ScaleManager,
                    networkViewState.IsShown,
                    flowThreshold,
                    networkViewState.FlowLimit,
                    networkViewState.Annotations,
                    networkViewState.NetworkViewModels,
                    networkViewState.OffScreenAnnotations,
                    networkViewState.ShowOffScreenAnnotationsPanel),
                dataset.TimelineViewState,
                dataset.ReportWindowState,
                dataset.ActivityFindState);

            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(updated),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    [Serializable]
    internal sealed partial class SetTimelineCaptionExpanded : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        /// <summary>
        /// State captured for this closure: the model, the requested expanded flag and the id of
        /// the caption it applies to.
        /// </summary>
        public Model model;
        public bool isExpanded;
        public int id;

        internal SetTimelineCaptionExpanded(Model model, bool isExpanded, int id)
        {
            this.model = model;
            this.isExpanded = isExpanded;
            this.id = id;
        }
    }

    /// <summary>
    /// Switches the activity-find state on or off and makes the highlights match. The view models
    /// are changed in place only when the flag actually changes.
    /// </summary>
    [Serializable]
    internal sealed class SetActivityFindActive : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        public Model model;
        public bool openSearchAutomatically;
        public bool isActive;

        internal SetActivityFindActive(Model model, bool openSearchAutomatically, bool isActive)
        {
            this.model = model;
            this.openSearchAutomatically = openSearchAutomatically;
            this.isActive = isActive;
        }

        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            // Active to inactive: clears the highlighted vertex and the highlighted bar on both
            // view models. If the state stays active or stays inactive, neither branch runs and no
            // view model is touched.
            if (dataset.ActivityFindState.IsActive && !isActive)
            {
                dataset.NetworkViewState.NetworkViewModels.SetHighlightedVertex(FSharpValueOption<int>.ValueNone, true);
                dataset.TimelineViewState.TimelineViewModel.SetHighlightedBar(FSharpValueOption<int>.ValueNone, true);
            }
            else if (!dataset.ActivityFindState.IsActive && isActive)
            {
                // Inactive to active: the remembered ActivityToFind, if any, is highlighted again.
                var activityToFind = dataset.ActivityFindState.ActivityToFind;

                if (activityToFind.IsSome)
                {
                    var info = activityToFind.Value;

                    // The network vertex is highlighted only while the network diagram is active.
                    // The timeline bar below is highlighted either way.
                    if (model.IsNetworkDiagramActive)
                        dataset.NetworkViewState.NetworkViewModels.SetHighlightedVertex(info.VertexIndex, true);

                    dataset.TimelineViewState.TimelineViewModel.SetHighlightedBar(info.TimelineRowIndex, true);
                }
            }

            // ActivityToFind is carried over, so after turning find off and on again the same
            // activity is highlighted again by the branch above.
            var findState = new Annotations.ActivityFindState(
                isActive,
                openSearchAutomatically,
                dataset.ActivityFindState.ActivityToFind);

            // Only ActivityFindState is swapped. NetworkViewState and TimelineViewState are copied
            // as references, so the in-place highlight changes above remain visible through them.
            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(
                        new Annotations.Dataset(
                            dataset.DatasetId,
                            dataset.DatasetName,
                            dataset.SimulationSettings,
                            dataset.Schedule,
                            dataset.PartitionedDataset,
                            dataset.TimelineState,
                            dataset.ScheduleInputsOutputs,
                            dataset.ReportData,
                            dataset.NetworkViewState,
                            dataset.TimelineViewState,
                            dataset.ReportWindowState,
                            findState)),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    /// <summary>
    /// Sets or clears the highlighted element handle of the highlighted timeline node.
    /// </summary>
    [Serializable]
    internal sealed class SetHighlightedHandle : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        public Model model;
        public FSharpValueOption<ElementHandle> handle;

        internal SetHighlightedHandle(Model model, FSharpValueOption<ElementHandle> handle)
        {
            this.model = model;
            this.handle = handle;
        }

        public override UpdateResult Invoke(Annotations.Dataset dataset)
        {
            // This node is the one ApplyActivitySelection resets to ValueNone.
            var nodePtr = dataset.TimelineState.HighlightedTimelineNode;

            // With both a node and a handle present, the whole result comes from
            // highlightNodeHandle and is returned directly, skipping the find-state reset below.
            if (nodePtr.IsSome && handle.IsSome)
                return highlightNodeHandle(model, dataset, nodePtr.Value, handle.Value, null);

            // In every other case, an active find loses its highlights on both view models.
            if (dataset.ActivityFindState.IsActive)
            {
                dataset.NetworkViewState.NetworkViewModels.SetHighlightedVertex(FSharpValueOption<int>.ValueNone, true);
                dataset.TimelineViewState.TimelineViewModel.SetHighlightedBar(FSharpValueOption<int>.ValueNone, true);
            }

            var current = dataset.ActivityFindState;
            // ActivityToFind is cleared whether or not find is active. IsActive and
            // OpenSearchAutomatically are kept, so a later activation through
            // SetActivityFindActive has nothing to highlight again.
            var findState = new Annotations.ActivityFindState(
                current.IsActive,
                current.OpenSearchAutomatically,
                FSharpValueOption<Annotations.ActivityToFind>.ValueNone);

            return new UpdateResult(
                new Model(
                    model.AppCtx,
                    model.Window,
                    FSharpValueOption<Annotations.Dataset>.NewValueSome(
                        new Annotations.Dataset(
                            dataset.DatasetId,
                            dataset.DatasetName,
                            dataset.SimulationSettings,
                            dataset.Schedule,
                            dataset.PartitionedDataset,
                            dataset.TimelineState,
                            dataset.ScheduleInputsOutputs,
                            dataset.ReportData,
                            dataset.NetworkViewState,
                            dataset.TimelineViewState,
                            dataset.ReportWindowState,
                            findState)),
                    model.ActivityList,
                    model.ReportSettings,
                    model.Loading,
                    model.IsActivityFindActive,
                    model.IsNetworkDiagramActive,
                    model.SplitterPosition,
                    model.ActivityFindViewWidthPx,
                    model.TimelineScaleManager,
                    model.LastError),
                Commands.Empty);
        }
    }

    /// <summary>
    /// A deferred re-analysis step that takes a unit argument.
    /// </summary>
    [Serializable]
    internal sealed class ReanalyseWithTarget : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<PartitionedDataset>>>
    {
        public Types.ApplicationContext appCtx;
        public Model model;
        public Annotations.Dataset dataset;
        public BackwardPassTarget newTarget;

        internal ReanalyseWithTarget(
            Types.ApplicationContext appCtx,
            Model model,
            Annotations.Dataset dataset,
            BackwardPassTarget newTarget)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.dataset = dataset;
            this.newTarget = newTarget;
        }

        /// <summary>
        /// reanalyseWithTargetAsync is called only when Invoke runs. AwaitTask then wraps the task
        /// it returns, so the async result completes with that task's Cancellable value.
        /// </summary>
        public override FSharpAsync<Types.Cancellable<PartitionedDataset>> Invoke(Unit unit) =>
            FSharpAsync.AwaitTask(reanalyseWithTargetAsync(appCtx, model, dataset, newTarget, unit));
    }

    /// <summary>
    /// Maps a re-analysis outcome to the next message, using the dataset captured at construction
    /// for the canceled case.
    /// </summary>
    [Serializable]
    internal sealed class ToReanalysisMsg : FSharpFunc<Types.Cancellable<PartitionedDataset>, Msg>
    {
        public Annotations.Dataset dataset;

        internal ToReanalysisMsg(Annotations.Dataset dataset)
        {
            this.dataset = dataset;
        }

        public override Msg Invoke(Types.Cancellable<PartitionedDataset> partitioned)
        {
            // Any value that is not _Canceled is cast to Complete, so the cast relies on
            // Cancellable having only those two cases; any other case would throw
            // InvalidCastException.
            if (partitioned is not Types.Cancellable<PartitionedDataset>._Canceled)
            {
                var complete = (Types.Cancellable<PartitionedDataset>.Complete)partitioned;
                // The partitioned dataset from Complete becomes the payload of the completion
                // message.
                return Msg.NewReanalysisCompletedAfterTargetChanged(complete.Item);
            }

            // On cancellation, the backward pass target and target date from the captured
            // dataset's simulation settings are sent in a RestoreBackwardPassTarget step.
            return Msg.NewCancelDatasetProcessing(
                RestorationStep.NewRestoreBackwardPassTarget(
                    dataset.SimulationSettings.BackwardPassTarget,
                    dataset.SimulationSettings.BackwardPassTargetDate));
        }
    }

    /// <summary>
    /// Wraps any exception in an ErrorOccurred message. It has no fields, so one shared Instance
    /// serves every call.
    /// </summary>
    [Serializable]
    internal sealed class ToErrorMsg : FSharpFunc<Exception, Msg>
    {
        internal ToErrorMsg()
        {
        }

        public override Msg Invoke(Exception exception) => Msg.NewErrorOccurred(exception);

        internal static readonly ToErrorMsg Instance = new ToErrorMsg();
    }

    [Serializable]
    internal sealed partial class AdjustNodePosition : FSharpFunc<Annotations.Dataset, UpdateResult>
    {
        /// <summary>
        /// State captured for this closure: the application context, the model and the element
        /// handle it was created with.
        /// </summary>
        public Types.ApplicationContext appCtx;
        public Model model;
        public ElementHandle handle;

        internal AdjustNodePosition(Types.ApplicationContext appCtx, Model model, ElementHandle handle)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.handle = handle;
        }
    }
}
