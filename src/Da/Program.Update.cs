/*
 * Applies the messages of the Elmish update loop to the application model, and starts and finishes
 * the background reanalyses. The copy helpers build every new model: an argument left null keeps
 * the old field, so most handlers change one field and return an empty command list. Most handlers
 * are FSharpFunc<DatasetModel, UpdateResult> closures that hold the model and the message
 * arguments and are invoked with the open dataset. Work on a drawn network first checks out the
 * cached inputs and outputs at a timeline node and disposes them once it is done. Reanalyses run
 * on the thread pool inside a cancellation session; their results come back as messages that
 * adoptPartitioned applies, or as a CancelDatasetProcessing that restores the previous settings.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Controls;
using Da.Shared;
using TaskBuilder = FSharp.Control.Tasks.TaskBuilder;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Da.Annotations;
using static Primavera.Scheduling.Engine;
using Cmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
using UpdateResult = System.Tuple<Da.Program.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;

namespace Da;

// The update cases of messages 5-19 and the closures and tasks of the update (Program.UpdateDispatch.cs has the dispatch on the tags).
public static partial class Program
{
    /// <summary>
    /// The curried update function (message, then model); the returned closure holds the
    /// application context.
    /// </summary>
    public static FSharpFunc<Msg, FSharpFunc<Model, UpdateResult>> update(Types.ApplicationContext appCtx) => new UpdateClosure(appCtx);

    // record copies ({ x with ... })
    internal static Model modelWith(Model m, ProcessingDisplay processing = null, DatasetModel dataset = null,
        bool? isNetworkScreenEnabled = null) =>
        new Model(m.title, processing ?? m.processingDisplay, dataset == null ? m.dataset : FSharpValueOption<DatasetModel>.NewValueSome(dataset),
            m.timelineListBox, m.reportTableOfContentsListBox, m.ganttGridListBox, m.screen, isNetworkScreenEnabled ?? m.isNetworkScreenEnabled,
            m.openProjectModel, m.isShuttingDown, m.cancellationSessionManager, m.calculationProgressVM);

    /// <summary>
    /// A null argument keeps the old field, so this helper cannot set a field to null. The id,
    /// name, unified schedule, schedule cache and Gantt view are always carried over unchanged.
    /// </summary>
    internal static DatasetModel datasetWith(DatasetModel d, SimulationSettings simulationSettings = null, DelayCalculation.PartitionedDataset partitioned = null,
        TimelineState timelineState = null, Report.ReportData reportView = null, NetworkViewState networkView = null, ActivityFindState activityFind = null,
        ScheduleElementViews scheduleElementViews = null) =>
        new DatasetModel(d.id, d.name, simulationSettings ?? d.simulationSettings, d.unifiedSchedule, partitioned ?? d.partitioned, timelineState ?? d.timelineState,
            d.scheduleCache, reportView ?? d.reportView, networkView ?? d.networkView, d.ganttView, scheduleElementViews ?? d.scheduleElementViews, activityFind ?? d.activityFind);

    /// <summary>
    /// The render inputs and both label caches are always carried over; showTimelineNode builds
    /// NetworkViewState directly when the rendering itself must change.
    /// </summary>
    internal static NetworkViewState networkWith(NetworkViewState n, bool? isLegendPaneExpanded = null, ColorsMode colorsMode = null, LabelsMode labelsMode = null,
        bool? showNearCritical = null, int? nearCriticalThreshold = null, int? nearCriticalThresholdMax = null, AnnotationState annotations = null) =>
        new NetworkViewState(isLegendPaneExpanded ?? n.isLegendPaneExpanded, colorsMode ?? n.colorsMode, labelsMode ?? n.labelsMode,
            showNearCritical ?? n.showNearCritical, nearCriticalThreshold ?? n.nearCriticalThreshold, nearCriticalThresholdMax ?? n.nearCriticalThresholdMax,
            annotations ?? n.annotations, n.renderInputs, n.chainCodeOnlyLabelCache, n.chainCodeAndNameLabelCache);

    /// <summary>
    /// A new model with no command to run.
    /// </summary>
    static UpdateResult result(Model model) => new UpdateResult(model, Cmd.Empty);

    /// <summary>
    /// Replaces only the network view state and redraws nothing; handlers whose change must show in
    /// the drawing call redrawNetwork before this.
    /// </summary>
    static UpdateResult withNetwork(Model model, DatasetModel d, NetworkViewState network) =>
        result(modelWith(model, dataset: datasetWith(d, networkView: network)));

    /// The inputs and outputs of the schedule at a timeline node (dispose to check them back in).
    static DelayCalculation.CachedScheduleInputsAndOutputs checkOut(DatasetModel d, TimelineNodePtr ptr) =>
        DelayCalculation.checkOutWithOutputs(d.scheduleCache, TimelineDetails.getEventPtr(ptr), d.partitioned, d.simulationSettings.target, null);

    /// <summary>
    /// The analysed structure is looked up by the index the checked-out inputs hold, so it must be
    /// a valid index into the current analysis's structure array.
    /// </summary>
    static ScheduleStructure.ScheduleStructureInfo structureOf(DatasetModel d, DelayCalculation.CachedScheduleInputsAndOutputs io) =>
        d.partitioned.analyzed.structures.rawArrayUnsafe[io.inputs.structure];

    /// Relabels and recolours the network drawn at the selected node after a change of the network view state.
    static void redrawNetwork(DatasetModel d, NetworkViewState network)
    {
        // With no timeline node selected, no network is drawn and there is nothing to update.
        if (d.timelineState.selectedNode.IsNone) return;
        // The checkout is disposed when the method returns, after both updates below have read
        // from it.
        using var io = checkOut(d, d.timelineState.selectedNode.Item);
        var visual = structureOf(d, io).visual;
        // A structure without a rendering is not drawn, so only the stored state changes.
        if (visual.IsNone || visual.Item.rendering == null) return;
        // Labels and colours are both recomputed from the new view state; the colours also take
        // the element views, which hold the WBS tree that WBS colouring reads.
        updateVertexLabels(d.unifiedSchedule, network, visual.Item, io);
        updateVertexColors(d.unifiedSchedule, network, d.scheduleElementViews, visual.Item, io);
    }

    /// <summary>
    /// The finish, in minutes from the schedule's base date, of what the backward pass targets: the
    /// project or a single activity.
    /// </summary>
    static int targetFinishOf(DelayCalculation.CachedScheduleInputsAndOutputs io, BackwardPassTarget target)
    {
        // A project target uses the project finish of the forward pass.
        if (target is not BackwardPassTarget.Activity activity) return io.outputs.forwardPass.projectFinish;
        // int.MaxValue marks an activity with no actual finish.
        int actualFinish = io.inputs.activities.rawArrayUnsafe[activity.Item].actualFinish;
        // An activity with an actual finish uses that finish; otherwise its remaining finish is
        // used. For example, if actualFinish is int.MaxValue and actRemFinishes holds 5000 for it,
        // the target finish is 5000 minutes after the base date.
        return actualFinish != int.MaxValue ? actualFinish : io.outputs.forwardPass.actRemFinishes.rawArrayUnsafe[activity.Item];
    }

    /// Shows the schedule at a timeline node: the network of its structure (labelled and coloured), its details and dates.
    static UpdateResult showTimelineNode(Model model, DatasetModel d, TimelineNodePtr ptr)
    {
        // Held until the method returns, because the labels, colours, details and target finish
        // all read these inputs and outputs.
        using var io = checkOut(d, ptr);
        var visual = structureOf(d, io).visual;
        var a = d.networkView.annotations;
        var n = d.networkView;
        // no rendering: the network is too large to draw (or WPF is absent); the network screen is off
        var rendering = visual.IsSome ? visual.Item.rendering : null;
        // The annotation pages are reset to none with page 0 selected, while the show flag, set id
        // and per-node page cache are kept. The render inputs become this structure's rendering,
        // or null when it has none.
        var network = new NetworkViewState(n.isLegendPaneExpanded, n.colorsMode, n.labelsMode, n.showNearCritical, n.nearCriticalThreshold, n.nearCriticalThresholdMax,
            new AnnotationState(a.show, a.setId, new AnnotationPage[0], 0, a.cachedSelectedPageByTimelineNode), rendering, n.chainCodeOnlyLabelCache, n.chainCodeAndNameLabelCache);
        // Labels and colours exist only for a drawn network.
        if (rendering != null)
        {
            updateVertexLabels(d.unifiedSchedule, network, visual.Item, io);
            updateVertexColors(d.unifiedSchedule, network, d.scheduleElementViews, visual.Item, io);
        }
        // The details read the annotation set and the new render inputs, so the network state has
        // to be built before this call.
        var details = TimelineDetails.getForNode(d.scheduleElementViews, d.partitioned, io, a.setId, network.renderInputs, ptr);
        var baseDate = d.unifiedSchedule.baseDate;
        // The selected node's data date and the target finish are both minute offsets from the
        // base date; the revision sort keys are kept.
        var state = new TimelineState(FSharpValueOption<TimelineNodePtr>.NewValueSome(ptr), baseDate.AddMinutes(ptr.dataDate),
            baseDate.AddMinutes(targetFinishOf(io, d.simulationSettings.target)), d.timelineState.revisionSortKeys, details);
        // The network screen is enabled only when this node's structure has a rendering.
        return result(modelWith(model, dataset: datasetWith(d, timelineState: state, networkView: network), isNetworkScreenEnabled: rendering != null));
    }

    /// A new analysis of the open dataset (another partition scheme, target or near-critical maximum): the timeline rows,
    /// report and near-critical range follow it, and the node that corresponds to the selected one is selected.
    static UpdateResult adoptPartitioned(Model model, DatasetModel d, DelayCalculation.PartitionedDataset partitioned)
    {
        // The list box is refilled from the new timeline, with the current revision sort keys,
        // before any node is selected in it.
        TimelineModule.setListBoxItems(partitioned.timeline, model.timelineListBox,
            node => node.nodeType is TimelineNodeType.ScheduleRevisionGroup, d.timelineState.revisionSortKeys);
        // The matching node is looked up while d still refers to the old analysis.
        var selection = getCorrespondingNodeInNewTimeline(d, partitioned);
        // The report is rebuilt and the near-critical maximum is taken from the new analysis. The
        // timeline selection is cleared, so the dataset shows nothing selected when no node
        // corresponds.
        var d2 = datasetWith(d, partitioned: partitioned, reportView: createReport(model, d.name, partitioned),
            networkView: networkWith(d.networkView, nearCriticalThresholdMax: maxActivityFloat(partitioned)),
            timelineState: new TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone, DateTime.MinValue, DateTime.MinValue,
                d.timelineState.revisionSortKeys, TimelineNodeDetailsModule.emptyNodeDetails));
        // The processing display is cleared here because the reanalysis that produced this dataset
        // is over.
        var model2 = modelWith(model, processing: ProcessingDisplay.NoProcessing, dataset: d2);
        // A corresponding node is selected centred, against the new dataset d2.
        return selection.IsNone ? result(model2)
            : new SelectTimelineNodeUpdate(model2, FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(CenteredSelectionOfNodePtr.Instance.Invoke(selection.Item))).Invoke(d2);
    }

    internal sealed partial class SelectTimelineNodeUpdate
    {
        /// <summary>
        /// Selects a timeline node from the list-box selection in props, or clears the selection
        /// when props is none.
        /// </summary>
        public override UpdateResult Invoke(DatasetModel dataset)
        {
            var timeline = dataset.partitioned.timeline;
            // With no selection, the list box selection and the timeline state are both cleared:
            // no node, MinValue dates and empty details.
            if (props.IsNone)
            {
                model.timelineListBox.Select(null, SuperListBoxSelectionOffsetMode.None);
                var s = dataset.timelineState;
                return result(modelWith(model, dataset: datasetWith(dataset, timelineState: new TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone,
                    DateTime.MinValue, DateTime.MinValue, s.revisionSortKeys, TimelineNodeDetailsModule.emptyNodeDetails))));
            }
            var selection = props.Item;
            // An id outside the node lookup, or one with a null entry, has no node.
            var node = selection.nodeId < 0 || selection.nodeId >= timeline.nodesLookup.rawArrayUnsafe.Length ? null : timeline.nodesLookup.rawArrayUnsafe[selection.nodeId];
            if (node == null) return result(model); // a column-header row (no node)
            // The list box is moved only when an offset mode is given; mode None leaves its
            // current selection and scroll position alone.
            if (selection.offsetMode != SuperListBoxSelectionOffsetMode.None) model.timelineListBox.Select(node.id, selection.offsetMode);
            // With no explicit data date, the node is shown at its finish instant.
            int dataDate = selection.dataDate.IsSome ? selection.dataDate.Item : TimelineModule.getFinishInstant(node);
            return showTimelineNode(model, dataset, new TimelineNodePtr(timeline, node.id, dataDate));
        }
    }

    /// <summary>
    /// Moves the report to a section. Report.goToSection receives the table-of-contents list box
    /// and returns the new report view, which replaces the old one.
    /// </summary>
    internal sealed class GoToReportSectionUpdate(Model model, int sectionId) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d) =>
            result(modelWith(model, dataset: datasetWith(d, reportView: Report.goToSection(model.reportTableOfContentsListBox, d.reportView, sectionId))));
    }

    /// <summary>
    /// Changes how vertices are labelled.
    /// </summary>
    internal sealed class SetLabelsModeUpdate(Model model, LabelsMode mode) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d)
        {
            // The drawing is updated from the new state before that state is stored.
            var network = networkWith(d.networkView, labelsMode: mode);
            redrawNetwork(d, network);
            return withNetwork(model, d, network);
        }
    }

    /// <summary>
    /// Changes how vertices are coloured; it follows the same redraw-then-store order as the labels
    /// mode.
    /// </summary>
    internal sealed class SetColorsModeUpdate(Model model, ColorsMode mode) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d)
        {
            var network = networkWith(d.networkView, colorsMode: mode);
            redrawNetwork(d, network);
            return withNetwork(model, d, network);
        }
    }

    /// <summary>
    /// Expanding the legend pane changes no vertex, so nothing is redrawn.
    /// </summary>
    internal sealed class SetIsLegendPaneExpandedUpdate(Model model, bool isExpanded) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d) => withNetwork(model, d, networkWith(d.networkView, isLegendPaneExpanded: isExpanded));
    }

    /// <summary>
    /// Repartitions the existing simulation in this call, without cancellation, and adopts the
    /// result as a new analysis.
    /// </summary>
    internal sealed class SetPartitionSchemeUpdate(Model model, TimelinePartitionScheme scheme) : FSharpFunc<DatasetModel, UpdateResult>
    {
        /// <summary>
        /// CancellationToken.None: this partitioning runs without a cancellation session.
        /// </summary>
        public override UpdateResult Invoke(DatasetModel d) =>
            adoptPartitioned(model, d, DelayCalculation.partitionDataset(CancellationToken.None, model.timelineListBox, scheme, d.partitioned.simulated));
    }

    /// <summary>
    /// Only the show flag changes; the pages and the selected page are kept.
    /// </summary>
    internal sealed class SetShowDelayAnnotationsUpdate(Model model, bool show) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d)
        {
            var a = d.networkView.annotations;
            return withNetwork(model, d, networkWith(d.networkView,
                annotations: new AnnotationState(show, a.setId, a.pages, a.selectedPageIdx, a.cachedSelectedPageByTimelineNode)));
        }
    }

    /// <summary>
    /// Only the stored flag changes; no redraw is made here.
    /// </summary>
    internal sealed class SetShowNearCriticalUpdate(Model model, bool show) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d) => withNetwork(model, d, networkWith(d.networkView, showNearCritical: show));
    }

    /// <summary>
    /// Only the stored threshold changes; no redraw is made here.
    /// </summary>
    internal sealed class SetNearCriticalThresholdUpdate(Model model, int threshold) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d) => withNetwork(model, d, networkWith(d.networkView, nearCriticalThreshold: threshold));
    }

    /// Expands or collapses a node of the WBS legend (a collapsed node lends its colour to its subtree).
    internal sealed class SetNodeExpansionUpdate(Model model, bool isExpanded, int nodeId) : FSharpFunc<DatasetModel, UpdateResult>
    {
        /// <summary>
        /// Rebuilds the element views with a WBS tree whose node nodeId has the new expansion
        /// state; every other view is kept.
        /// </summary>
        public override UpdateResult Invoke(DatasetModel d)
        {
            var v = d.scheduleElementViews;
            var d2 = datasetWith(d, scheduleElementViews: new ScheduleElementViews(v.activityViews, v.calendarViews, v.constraintViews, v.sortedCalendarViews,
                v.wbsNodeViews, WbsTrees.setIsExpanded(nodeId, isExpanded, v.rootWbsNodeView), v.timeColorer));
            // Only WBS colouring depends on the tree, and the redraw uses d2 so that the colours
            // see the new expansion state.
            if (d.networkView.colorsMode.IsWbsColors) redrawNetwork(d2, d2.networkView);
            return result(modelWith(model, dataset: d2));
        }
    }

    /// <summary>
    /// Opens or closes the activity search; the activity to find is kept.
    /// </summary>
    internal sealed class SetIsFindActiveUpdate(Model model, bool openSearchAutomatically, bool isActive) : FSharpFunc<DatasetModel, UpdateResult>
    {
        public override UpdateResult Invoke(DatasetModel d) =>
            result(modelWith(model, dataset: datasetWith(d, activityFind: new ActivityFindState(isActive, openSearchAutomatically, d.activityFind.activity))));
    }

    /// The activity to find: its vertex in the network at the selected node and its Gantt bar, shown on the current screen.
    internal sealed class SetActivityToFindUpdate(Model model, FSharpValueOption<ElementHandle> handle) : FSharpFunc<DatasetModel, UpdateResult>
    {
        /// <summary>
        /// Records the activity to find, looks up its network vertex and Gantt bar, and brings them
        /// into view.
        /// </summary>
        public override UpdateResult Invoke(DatasetModel d)
        {
            var find = d.activityFind;
            // With no handle or no selected node there is nothing to look up, so the activity to
            // find is cleared.
            if (handle.IsNone || d.timelineState.selectedNode.IsNone)
                return result(modelWith(model, dataset: datasetWith(d, activityFind: new ActivityFindState(find.isActive, find.openFindSearchAutomatically, FSharpValueOption<ActivityToFind>.ValueNone))));
            using var io = checkOut(d, d.timelineState.selectedNode.Item);
            var structure = structureOf(d, io);
            // An element handle may have no activity id; the else branch below handles that case.
            var actId = d.scheduleElementViews.activityViews.GetActivityView(handle.Item).id;
            var bars = d.ganttView.wbsActivityUnificationTree.barLookup.rawArrayUnsafe;
            // barId is assigned on both branches below.
            FSharpValueOption<int> vertexId = FSharpValueOption<int>.ValueNone, barId;
            if (actId.IsSome)
            {
                // A vertex is found only when the structure is drawn and its geometry lookup holds
                // the activity.
                if (structure.visual.IsSome && structure.visual.Item.tree.activityGeometryLookup.TryGetValue(actId.Item, out var geometry))
                    vertexId = FSharpValueOption<int>.NewValueSome(ActivityGeometryNodeId.Instance.Invoke(geometry));
                // A bar of the activity inside its own WBS node is preferred; otherwise the first
                // bar of the activity anywhere is used. TryFindIndex returns an F# option, and
                // null stands for none.
                var bar = ArrayModule.TryFindIndex(new IsActivityBarInWbsNode(actId.Item, io.inputs.activityWbsNodes.rawArrayUnsafe[actId.Item]), bars) ?? ArrayModule.TryFindIndex(new IsActivityBar(actId.Item), bars);
                barId = bar == null ? FSharpValueOption<int>.ValueNone : FSharpValueOption<int>.NewValueSome(bar.Value);
            }
            else
            {
                // Without an activity id, the master sink vertex and the last Gantt bar are used.
                if (structure.visual.IsSome) vertexId = FSharpValueOption<int>.NewValueSome(structure.visual.Item.tree.masterSink.nodeId);
                barId = FSharpValueOption<int>.NewValueSome(d.ganttView.renderInputs.BarData.Length - 1);
            }
            var d2 = datasetWith(d, activityFind: new ActivityFindState(find.isActive, find.openFindSearchAutomatically,
                FSharpValueOption<ActivityToFind>.NewValueSome(new ActivityToFind(handle.Item, actId, vertexId, barId))));
            // The view is focused using d2, before the new model is returned.
            new FocusFoundActivity(model, d2, structure, vertexId, barId).Invoke();
            return result(modelWith(model, dataset: d2));
        }
    }

    /// DatasetInitialized: the analysed dataset becomes the model's, at its last period.
    static UpdateResult updateAnalysis(Msg msg, Model model, Unit unitVar)
    {
        // This handler is called only for DatasetInitialized messages.
        var initialized = (Msg.DatasetInitialized)msg;
        var d = createDatasetModel(model, initialized.item2, initialized.item3, initialized.item4, initialized.item5);
        TimelineModule.setListBoxItems(d.partitioned.timeline, model.timelineListBox, // the revisions in the order of the sort keys shown
            node => node.nodeType is TimelineNodeType.ScheduleRevisionGroup, d.timelineState.revisionSortKeys);
        // Each period has a root node in the timeline.
        var roots = d.partitioned.timeline.periodRoots.rawArrayUnsafe;
        var model2 = modelWith(model, processing: ProcessingDisplay.NoProcessing, dataset: d);
        // A timeline with no periods leaves the selection empty. Otherwise the last period's root
        // is selected centred, with no data date, so it is shown at its finish instant.
        return roots.Length == 0 ? result(model2) : new SelectTimelineNodeUpdate(model2, FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
            new TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.ValueNone, roots[roots.Length - 1].id, SuperListBoxSelectionOffsetMode.Center))).Invoke(d);
    }

    /// CancelDatasetProcessing(RestoreBackwardPassTarget): the target the canceled reanalysis replaced.
    static UpdateResult restoreDataset(Model model, RestorationStep step, Unit unitVar)
    {
        // item1 and item2 are the target and the target handle; the near-critical editing settings
        // are kept.
        var restore = (RestorationStep.RestoreBackwardPassTarget)step;
        var m = modelWith(model, processing: ProcessingDisplay.NoProcessing);
        // With no dataset open, only the processing display is cleared.
        if (model.dataset.IsNone) return result(m);
        var d = model.dataset.Item;
        var s = d.simulationSettings;
        return result(modelWith(m, dataset: datasetWith(d, simulationSettings: new SimulationSettings(restore.item1, restore.item2, s.isEditingNearCritical, s.nearCriticalMaxDays))));
    }

    /// CancelDatasetProcessing(RestoreNearCriticalMax): the maximum the current analysis was made with.
    static UpdateResult restoreNearCriticalMax(Model model, Unit unitVar)
    {
        // The processing display is cleared first, and the near-critical edit is then cancelled
        // against that model.
        var m = modelWith(model, processing: ProcessingDisplay.NoProcessing);
        return model.dataset.IsNone ? result(m) : new CancelNearCriticalEditUpdate(m).Invoke(model.dataset.Item);
    }

    // SetTargetActivityView
    internal sealed partial class SetTargetActivityViewUpdate
    {
        public Types.ApplicationContext appCtx;
        public Model model;
        public ElementHandle handle;

        internal SetTargetActivityViewUpdate(Types.ApplicationContext appCtx, Model model, ElementHandle handle)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.handle = handle;
        }
    }

    /// <summary>
    /// Wraps the reanalysis task as an F# async for the command that starts it.
    /// </summary>
    internal sealed class StartReanalysisWithTarget(Types.ApplicationContext appCtx, Model model, DatasetModel dataset, BackwardPassTarget newTarget)
        : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>>
    {
        public override FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>> Invoke(Unit x) =>
            FSharpAsync.AwaitTask(reanalyseWithTargetAsync(appCtx, model, dataset, newTarget, x));
    }

    /// <summary>
    /// Turns the outcome of a target reanalysis into the next message.
    /// </summary>
    internal sealed class TargetReanalysisFinished(DatasetModel dataset) : FSharpFunc<Types.Cancellable<DelayCalculation.PartitionedDataset>, Msg>
    {
        /// <summary>
        /// A canceled run restores the target and target handle that the dataset had when the run
        /// began, because this closure holds that dataset.
        /// </summary>
        public override Msg Invoke(Types.Cancellable<DelayCalculation.PartitionedDataset> partitioned) =>
            partitioned is Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete complete
                ? Msg.NewReanalysisCompletedAfterTargetChanged(complete.item)
                : Msg.NewCancelDatasetProcessing(RestorationStep.NewRestoreBackwardPassTarget(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle));
    }

    /// <summary>
    /// A single shared instance; every exception becomes an ErrorOccurred message.
    /// </summary>
    internal sealed class TargetReanalysisFailed : FSharpFunc<Exception, Msg>
    {
        internal static readonly TargetReanalysisFailed Instance = new TargetReanalysisFailed();

        public override Msg Invoke(Exception exn) => Msg.NewErrorOccurred(exn);
    }

    // ReanalysisCompletedAfterTargetChanged
    internal sealed partial class ReanalysisCompletedAfterTargetChangedUpdate
    {
        /// <summary>
        /// The new analysis is adopted like any other: timeline, report, near-critical range and a
        /// corresponding selection.
        /// </summary>
        public override UpdateResult Invoke(DatasetModel dataset) => adoptPartitioned(model, dataset, partitioned);
    }

    // ReanalysisCompletedAfterNearCriticalEdit
    internal sealed partial class ReanalysisCompletedAfterNearCriticalEditUpdate
    {
        /// <summary>
        /// The new analysis is adopted the same way as after a target change.
        /// </summary>
        public override UpdateResult Invoke(DatasetModel dataset) => adoptPartitioned(model, dataset, partitioned);
    }

    // SelectNetworkNode: the activity of the vertex (the first of a chain) becomes the activity to find.
    internal static UpdateResult selectNetworkNode(Model model, int nodeId, DatasetModel dataset, FSharpValueOption<TimelineNodePtr> positionOpt, Unit unitVar)
    {
        // A position must be given; its node is the one whose network holds nodeId.
        using var io = checkOut(dataset, positionOpt.Item);
        var visual = structureOf(dataset, io).visual;
        // An undrawn structure or an id outside the vertex array leaves the model unchanged.
        if (visual.IsNone || nodeId < 0 || nodeId >= visual.Item.tree.nodesById.rawArrayUnsafe.Length) return result(model);
        var nodeType = visual.Item.tree.nodesById.rawArrayUnsafe[nodeId].nodeType;
        // Only activity and simple-chain vertices lead to an activity.
        if (!nodeType.IsActivity && !nodeType.IsSimpleChain) return result(model);
        // For a chain, the first activity of the chain is the one found.
        var handle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(
            FSharpValueOption<int>.NewValueSome(Annotations.VertexHoverData.chainFirstActivity(visual.Item.tree.nodesById.rawArrayUnsafe[nodeId])));
        // The lookup is sent on as a SetActivityToFind message instead of being done here, so
        // SetActivityToFindUpdate finds the vertex and bar.
        return new UpdateResult(model, Elmish.Cmd.OfFunc.result(Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.NewValueSome(handle))));
    }

    static UpdateResult moveAnnotationPage(Model model, DatasetModel d, TimelineNodePtr selected, int delta)
    {
        var a = d.networkView.annotations;
        // Clamped to the page range. For example, with 3 pages at index 2 and delta +1, the result
        // is min(3, 2) = 2. With no pages, min gives -1 and max lifts it to 0.
        int idx = Math.Max(0, Math.Min(a.selectedPageIdx + delta, a.pages.Length - 1));
        // The cache is written in place, and the new state shares the same cache object, so the
        // old state sees the write too.
        a.cachedSelectedPageByTimelineNode[selected.nodeId] = idx;
        return withNetwork(model, d, networkWith(d.networkView, annotations: new AnnotationState(a.show, a.setId, a.pages, idx, a.cachedSelectedPageByTimelineNode)));
    }

    // PrevAnnotationPage / NextAnnotationPage
    internal static UpdateResult prevAnnotationPage(Model model, DatasetModel dataset, FSharpValueOption<TimelineNodePtr> selected, Unit unitVar) =>
        moveAnnotationPage(model, dataset, selected.Item, -1);

    /// <summary>
    /// Like prevAnnotationPage, it needs a selected node.
    /// </summary>
    internal static UpdateResult nextAnnotationPage(Model model, DatasetModel dataset, FSharpValueOption<TimelineNodePtr> selected, Unit unitVar) =>
        moveAnnotationPage(model, dataset, selected.Item, 1);

    // the calculations, each in a cancellation session, off the UI thread
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>> initialCalculationAsync(Types.ApplicationContext appCtx, Model model, DelayCalculation.LoadedDataset loadedDataset,
        Guid datasetId, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Progress<DelayCalculation.CalculationProgress> progress, Unit unitVar) =>
        startCalculation(appCtx, model, loadedDataset, datasetId, inputsOutputsCache, progress, unitVar);

    /// <summary>
    /// Runs on the thread pool. The Progress is created here, on the calling thread, so its handler
    /// is posted to the synchronization context captured at that point.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>> reanalyseWithTargetAsync(Types.ApplicationContext appCtx, Model model,
        DatasetModel dataset, BackwardPassTarget newTarget, Unit unitVar) =>
        Task.Run(new RunResimulationWithTarget(appCtx, model, dataset, newTarget, new Progress<DelayCalculation.CalculationProgress>(new ShowTargetReanalysisProgress(model).Invoke)).Invoke);

    /// <summary>
    /// Runs on the thread pool like the target reanalysis; only the near-critical maximum, in
    /// minutes, changes.
    /// </summary>
    internal static Task<Types.Cancellable<DelayCalculation.PartitionedDataset>> reanalyseWithNearCriticalMaxAsync(Types.ApplicationContext appCtx, Model model, DatasetModel dataset,
        int nearCriticalMaxMinutes, Unit unitVar) =>
        Task.Run(new RunResimulationWithNearCriticalMax(appCtx, model, dataset, nearCriticalMaxMinutes, new Progress<DelayCalculation.CalculationProgress>(new ShowNearCriticalReanalysisProgress(model).Invoke)).Invoke);

    internal sealed partial class RunInitialPipeline
    {
        /// <summary>
        /// The session lasts for the pipeline and ends when it returns, whatever the outcome.
        /// </summary>
        internal Types.Cancellable<DelayCalculation.PartitionedDataset> Invoke()
        {
            using var session = model.cancellationSessionManager.BeginSession();
            // A dataset that is already open keeps its partition scheme; otherwise Compressed is
            // used.
            var scheme = model.dataset.IsSome ? model.dataset.Item.partitioned.timeline.partitionScheme : TimelinePartitionScheme.Compressed;
            return DelayCalculation.initialPipeline(session.Token, progress, appCtx, inputsOutputsCache, FSharpValueOption<string>.ValueNone, 0,
                model.timelineListBox, scheme, loadedDataset);
        }
    }

    internal sealed partial class RunResimulationWithTarget
    {
        /// <summary>
        /// The new target is simulated with the previous simulation's near-critical maximum and the
        /// current partition scheme.
        /// </summary>
        internal Types.Cancellable<DelayCalculation.PartitionedDataset> Invoke()
        {
            using var session = model.cancellationSessionManager.BeginSession();
            return DelayCalculation.resimulationPipeline(session.Token, progress, appCtx, dataset.scheduleCache, newTarget,
                dataset.partitioned.simulated.simulationParameters.nearCriticalMax, model.timelineListBox, dataset.partitioned.timeline.partitionScheme, dataset.partitioned.customized);
        }
    }

    internal sealed partial class RunResimulationWithNearCriticalMax
    {
        /// <summary>
        /// The current target is kept and only the near-critical maximum changes.
        /// </summary>
        internal Types.Cancellable<DelayCalculation.PartitionedDataset> Invoke()
        {
            using var session = model.cancellationSessionManager.BeginSession();
            return DelayCalculation.resimulationPipeline(session.Token, progress, appCtx, dataset.scheduleCache, dataset.simulationSettings.target,
                nearCriticalMaxMinutes, model.timelineListBox, dataset.partitioned.timeline.partitionScheme, dataset.partitioned.customized);
        }
    }

    // FlushLogs
    internal static Task<int> flushLogsAsync(Types.ApplicationContext appCtx, Unit unitVar) => Task.Run(new FlushLogsJob(appCtx).Invoke);

    // Exit: waits for the analysis sets still being saved
    internal static Task<Unit> awaitPendingSavesAsync(Types.ApplicationContext appCtx, Unit unitVar) => TaskBuilder.run(new AwaitPendingSaves(appCtx));

    internal sealed partial class AwaitPendingSaves
    {
        /// <summary>
        /// Waits for both save debouncers to finish processing.
        /// </summary>
        public override TaskBuilder.Step<Unit> Invoke(Unit unitVar)
        {
            var savesAwaiter = Task.WhenAll(DatasetManagement.saveDatasetDebouncer.Processing, DatasetManagement.saveStoredDatasetDebouncer.Processing).GetAwaiter();
            // When the saves are already done, the continuation runs at once; otherwise the
            // builder awaits them first.
            return savesAwaiter.IsCompleted ? new AfterPendingSavesAwaited(savesAwaiter).Invoke(null) : TaskBuilder.Step<Unit>.NewAwait(savesAwaiter, new AfterPendingSavesAwaited(savesAwaiter));
        }
    }

    // the geometry of a structure-change batch: its relationships' edges are shown (added) or hidden (removed)
    static void setBatchEdgeVisibility(VertexData[] vertices, EdgeStyle[] edgeStyles, bool[] edgeVisibility, System.Collections.Generic.Dictionary<int, Trees.ActivityGeometry> actGeoLookup,
        System.Collections.Generic.Dictionary<int, Trees.RelationshipGeometry> relGeoLookup, ScheduleStructure.StructureChangeBatch batch)
    {
        // A relationship with no geometry, or with geometry that is neither a tree edge nor a
        // non-tree edge, has no edge and is skipped. Both edge kinds index the same visibility and
        // style arrays.
        void show(int relId, bool visible)
        {
            if (!relGeoLookup.TryGetValue(relId, out var geometry)) return;
            int edgeId = geometry is Trees.RelationshipGeometry.TreeEdge tree ? tree.treeEdgeId
                : geometry is Trees.RelationshipGeometry.NonTreeEdge nonTree ? nonTree.nonTreeEdgeId : -1;
            if (edgeId < 0) return;
            edgeVisibility[edgeId] = visible;
            // Any edge shown or hidden here gets the normal style back.
            edgeStyles[edgeId] = EdgeStyle.Normal;
        }
        // Covers each fragnet's internal relationships and its external predecessor and successor
        // relationships.
        void showFragnets(ScheduleStructure.Fragnet[] fragnets, bool visible)
        {
            foreach (var f in fragnets)
                foreach (var rels in new[] { f.internalRelationships, f.externalPredRelationships, f.externalSuccRelationships })
                    foreach (int relId in rels) show(relId, visible);
        }
        // Added relationships are applied first and removed ones last, so a relationship listed on
        // both sides ends hidden.
        showFragnets(batch.addedFragnets, true);
        showFragnets(batch.removedFragnets, false);
        foreach (int relId in batch.addedSingleRelationships) show(relId, true);
        foreach (int relId in batch.removedSingleRelationships) show(relId, false);
    }
}
