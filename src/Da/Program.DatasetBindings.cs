/*
 * Builds the Elmish.WPF bindings for the dataset part of the main window, where each binding sees
 * a pair of the whole Program.Model and the loaded DatasetModel and sends Program.Msg. Most
 * bindings wrap compiled closures directly; three local adapters handle the closures that return
 * ValueOption, because cmdParamIf expects an Option and WPF shows a missing value as null. The
 * rest are helpers that the bindings and the update call. They turn the timeline's period roots
 * into dates, find a node's visible neighbours in the timeline list, and map a network double
 * click to a Gantt activity. They also provide the WBS legend and revision sort-key accessors and
 * build the sort keys a new timeline starts with.
 */
using System;
using System.Collections.Generic;
using Controls;
using Da.Shared;
using Elmish.WPF;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Da.WbsTrees;
using DatasetVm = System.Tuple<Da.Program.Model, Da.Annotations.DatasetModel>;

namespace Da;

public static partial class Program
{
    /// The bindings of the Dataset sub-model (the main window's dataset part), over the compiled closures mn…pt.
    public static FSharpList<Binding<DatasetVm, Msg>> datasetBindings() => ListModule.OfArray(new[]
    {
        // timeline screen
        Binding.oneWay<DatasetVm, DateTime, Msg>(TimelineMinDate.Instance).Invoke("TimelineMinDate"),
        Binding.oneWay<DatasetVm, DateTime, Msg>(TimelineMaxDate.Instance).Invoke("TimelineMaxDate"),
        Binding.oneWay<DatasetVm, double, Msg>(PushPullScale.Instance).Invoke("PushPullScale"),
        Binding.oneWay<DatasetVm, TimelinePartitionScheme[], Msg>(AllPartitionSchemes.Instance).Invoke("PartitionSchemes"),
        Binding.twoWay<DatasetVm, int, Msg>(SelectedPartitionSchemeIndex.Instance, PartitionSchemeIndexSelected.Instance, null).Invoke("SelectedPartitionSchemeIdx"),
        Binding.cmd<DatasetVm, Msg>(SelectPreviousTimelineNode.Instance, null).Invoke("PrevTimelineNodeCommand"),
        Binding.cmd<DatasetVm, Msg>(SelectNextTimelineNode.Instance, null).Invoke("NextTimelineNodeCommand"),
        Binding.subModelOpt<DatasetVm, TimelineModule.RevisionSortKeys, Msg>(
            FuncConvert.FromFunc<DatasetVm, FSharpValueOption<TimelineModule.RevisionSortKeys>>(m => FSharpValueOption<TimelineModule.RevisionSortKeys>.NewValueSome(DatasetRevisionSortKeys.Instance.Invoke(m))),
            MakeRevisionSortKeyBindings.Instance, null).Invoke("RevisionSortKeys"),
        Binding.oneWay<DatasetVm, GeometryCalloutData, Msg>(TimelineCalloutDataOrEmpty.Instance).Invoke("TimelineCalloutData"),
        Binding.oneWay<DatasetVm, ITimelineNodeDetails, Msg>(CurrentTimelineNodeDetails.Instance).Invoke("TimelineNodeDetails"),
        cmdParam(ShowActivity.Instance).Invoke("ShowActivityCommand"),
        // report screen
        Binding.oneWay<DatasetVm, Report.ReportData, Msg>(DatasetReportData.Instance).Invoke("ReportData"),
        Binding.oneWay<DatasetVm, ReportSectionType, Msg>(LoadedReportSectionType.Instance).Invoke("ReportSectionType"),
        Binding.oneWay<DatasetVm, object, Msg>(LoadedReportSectionData.Instance).Invoke("ReportSection"),
        cmdParamIfV(GoToReportSectionIfIdle.Instance).Invoke("GoToReportSectionCommand"),
        // Gantt screen
        Binding.oneWay<DatasetVm, GanttRenderInputs, Msg>(DatasetGanttRenderInputs.Instance).Invoke("GanttRenderInputs"),
        cmdParamIfV(GanttBarClicked.Instance).Invoke("GanttBarClickCommand"),
        cmdParamIfV(GoToGanttActivityByCodeIfIdle.Instance).Invoke("GoToGanttActivityByCodeCommand"),
        cmdParam(SetCurrentInstant.Instance).Invoke("SetCurrentInstantCommand"),
        cmdParam(MoveCurrentInstant.Instance).Invoke("MoveCurrentInstantCommand"),
        // network screen
        Binding.oneWay<DatasetVm, NetworkRenderInputs, Msg>(DatasetNetworkRenderInputs.Instance).Invoke("NetworkRenderInputs"),
        Binding.oneWay<DatasetVm, LabelsMode[], Msg>(AllLabelsModes.Instance).Invoke("LabelsModes"),
        Binding.twoWay<DatasetVm, int, Msg>(SelectedLabelsModeIndex.Instance, LabelsModeIndexSelected.Instance, null).Invoke("SelectedLabelsModeIdx"),
        Binding.twoWay<DatasetVm, bool, Msg>(IsLegendPaneExpanded.Instance, LegendPaneExpandedChanged.Instance, null).Invoke("IsLegendPaneExpanded"),
        Binding.oneWay<DatasetVm, bool, Msg>(HasColors.Instance).Invoke("HasColors"),
        Binding.oneWay<DatasetVm, ColorsMode[], Msg>(AllColorsModes.Instance).Invoke("ColorsModes"),
        Binding.twoWay<DatasetVm, int, Msg>(SelectedColorsModeIndex.Instance, ColorsModeIndexSelected.Instance, null).Invoke("SelectedColorsModeIdx"),
        Binding.oneWay<DatasetVm, Annotations.DatasetModel, Msg>(DatasetAsVertexHoverLookup.Instance).Invoke("VertexHoverDataLookup"),
        cmdParamIfV(NetworkNodeClicked.Instance).Invoke("NodeClickCommand"),
        Binding.cmdParamIf<DatasetVm, Msg>(GoToGanttActivityIfIdle.Instance, null, null).Invoke("GoToGanttActivityCommand"),
        Binding.twoWay<DatasetVm, bool, Msg>(ShowsNearCritical.Instance, ShowNearCriticalChanged.Instance, null).Invoke("ShowNearCritical"),
        Binding.twoWay<DatasetVm, double, Msg>(NearCriticalThresholdDays.Instance, NearCriticalThresholdDaysChanged.Instance, null).Invoke("NearCriticalThresholdDays"),
        Binding.oneWay<DatasetVm, double, Msg>(NearCriticalThresholdMaxDays.Instance).Invoke("NearCriticalThresholdMaxDays"),
        Binding.oneWay<DatasetVm, bool, Msg>(IsWbsColors.Instance).Invoke("IsWbsColors"),
        Binding.oneWay<DatasetVm, bool, Msg>(IsCalendarColors.Instance).Invoke("IsCalendarColors"),
        Binding.oneWay<DatasetVm, bool, Msg>(IsConstraintColors.Instance).Invoke("IsConstraintColors"),
        Binding.oneWay<DatasetVm, bool, Msg>(IsDateColors.Instance).Invoke("IsDateColors"),
        Binding.twoWay<DatasetVm, bool, Msg>(AreDelayAnnotationsShown.Instance, SetShowDelayAnnotationsIfNetwork.Instance, null).Invoke("ShowDelayAnnotations"),
        Binding.cmd<DatasetVm, Msg>(ToggleDelayAnnotationsIfNetwork.Instance, null).Invoke("ToggleDelayAnnotationsCommand"),
        twoWayVOpt<AnnotationPage[]>(GetAnnotationPages.Instance, SetAnnotationPagesIfAny.Instance).Invoke("AnnotationPages"),
        Binding.oneWay<DatasetVm, int, Msg>(GetSelectedAnnotationPageIdx.Instance).Invoke("SelectedAnnotationPageIdx"),
        Binding.oneWay<DatasetVm, int, Msg>(GetAnnotationPageNumber.Instance).Invoke("AnnotationPageNumber"),
        Binding.oneWay<DatasetVm, AnnotationPage, Msg>(GetCurrentAnnotationPage.Instance).Invoke("CurrentAnnotationPage"),
        Binding.cmd<DatasetVm, Msg>(PrevAnnotationPageMsg.Instance, null).Invoke("PrevAnnotationPageCommand"),
        Binding.cmd<DatasetVm, Msg>(NextAnnotationPageMsg.Instance, null).Invoke("NextAnnotationPageCommand"),
        // backward-pass target and near-critical maximum
        Binding.twoWay<DatasetVm, ElementHandle, Msg>(GetTargetActivityHandle.Instance, SetTargetActivityHandle.Instance, null).Invoke("TargetActivityHandle"),
        Binding.oneWay<DatasetVm, bool, Msg>(IsEditingNearCritical.Instance).Invoke("IsEditingNearCritical"),
        Binding.twoWay<DatasetVm, double, Msg>(GetNearCriticalMaxDays.Instance, EditNearCriticalMaxDays.Instance, null).Invoke("NearCriticalMaxDays"),
        Binding.cmd<DatasetVm, Msg>(StartNearCriticalEditMsg.Instance, null).Invoke("StartNearCriticalEditCommand"),
        Binding.cmd<DatasetVm, Msg>(CancelNearCriticalEditMsg.Instance, null).Invoke("CancelNearCriticalEditCommand"),
        Binding.cmd<DatasetVm, Msg>(SubmitNearCriticalEditMsg.Instance, null).Invoke("SubmitNearCriticalEditCommand"),
        Binding.cmd<DatasetVm, Msg>(ClearNearCriticalMsg.Instance, null).Invoke("ClearNearCriticalCommand"),
        // legend
        Binding.subModelSeq<DatasetVm, WbsNodeView[], WbsNodeView, int, Msg>(GetWbsRootNodes.Instance, GetWbsNodeId.Instance, WbsNodeBindingsThunk.Instance).Invoke("WbsRootNodes"),
        Binding.oneWay<DatasetVm, Annotations.ActivityConstraintView[], Msg>(GetConstraintViews.Instance).Invoke("ConstraintViews"),
        Binding.oneWay<DatasetVm, Types.CalendarView[], Msg>(GetCalendarViews.Instance).Invoke("CalendarViews"),
        Binding.oneWay<DatasetVm, Annotations.TimeRangeView[], Msg>(GetYearViews.Instance).Invoke("YearViews"),
        Binding.oneWay<DatasetVm, Annotations.GlobalActivityViews, Msg>(GetActivityViews.Instance).Invoke("ActivityViews"),
        // find box
        Binding.oneWay<DatasetVm, bool, Msg>(GetOpenFindSearchAutomatically.Instance).Invoke("OpenFindSearchAutomatically"),
        Binding.twoWay<DatasetVm, bool, Msg>(IsFindActive.Instance, SetFindActive.Instance, null).Invoke("IsFindActive"),
        Binding.cmd<DatasetVm, Msg>(ToggleFindIfIdle.Instance, null).Invoke("ToggleFindCommand"),
        twoWayVOpt<ElementHandle>(GetActivityToFindHandle.Instance, SetActivityToFindHandle.Instance).Invoke("ActivityToFind"),
        Binding.oneWay<DatasetVm, Screen, Msg>(GetDatasetScreen.Instance).Invoke("Screen"),
    });

    // Elmish.WPF's cmdParam, the ValueOption forms of cmdParamIf and twoWayOpt, over the binding functions at hand.
    static FSharpFunc<string, Binding<DatasetVm, Msg>> cmdParam(FSharpFunc<object, FSharpFunc<DatasetVm, Msg>> exec) =>
        Binding.cmdParamIf<DatasetVm, Msg>(FuncConvert.FromFunc<object, DatasetVm, FSharpOption<Msg>>(
            (p, m) => FSharpOption<Msg>.Some(FSharpFunc<object, DatasetVm>.InvokeFast(exec, p, m))), null, null);

    /// <summary>
    /// Turns a ValueOption result into the Option that cmdParamIf expects: ValueSome msg becomes
    /// Some msg, and ValueNone becomes null, which is F# None. In Elmish.WPF a None result makes
    /// the command unable to execute for that parameter, so the command is also disabled.
    /// </summary>
    static FSharpFunc<string, Binding<DatasetVm, Msg>> cmdParamIfV(FSharpFunc<object, FSharpFunc<DatasetVm, FSharpValueOption<Msg>>> exec) =>
        Binding.cmdParamIf<DatasetVm, Msg>(FuncConvert.FromFunc<object, DatasetVm, FSharpOption<Msg>>((p, m) =>
            FSharpFunc<object, DatasetVm>.InvokeFast(exec, p, m) is { IsSome: true } msg ? FSharpOption<Msg>.Some(msg.Item) : null), null, null);

    /// A two-way binding of an optional value: ValueNone shows as null, and null sets ValueNone.
    static FSharpFunc<string, Binding<DatasetVm, Msg>> twoWayVOpt<A>(FSharpFunc<DatasetVm, FSharpValueOption<A>> get,
        FSharpFunc<FSharpValueOption<A>, FSharpFunc<DatasetVm, Msg>> set) where A : class =>
        Binding.twoWay<DatasetVm, A, Msg>(FuncConvert.FromFunc<DatasetVm, A>(m => get.Invoke(m) is { IsSome: true } v ? v.Item : null),
            FuncConvert.FromFunc<A, DatasetVm, Msg>((a, m) => FSharpFunc<FSharpValueOption<A>, DatasetVm>.InvokeFast(set,
                a == null ? FSharpValueOption<A>.ValueNone : FSharpValueOption<A>.NewValueSome(a), m)), null);

    /// The instants the timeline spans: the start of its first period to the finish of its last.
    internal static CoordinateInterval timelineInstantBounds(Annotations.DatasetModel dataset)
    {
        // Indexing element 0 means the timeline needs at least one period root; with an empty
        // array the next line throws IndexOutOfRangeException.
        var periods = dataset.partitioned.timeline.periodRoots.rawArrayUnsafe;
        // Only the first and last roots are read, so the roots in between never widen or narrow
        // the interval.
        return new CoordinateInterval(TimelineModule.getStartInstant(periods[0]), TimelineModule.getFinishInstant(periods[periods.Length - 1]));
    }

    /// <summary>
    /// The instant is added as minutes to the schedule's base date. For example, a Start of 480
    /// gives eight hours past baseDate. Each call computes the bounds again.
    /// </summary>
    internal static DateTime timelineStartDate(Annotations.DatasetModel dataset) =>
        dataset.unifiedSchedule.baseDate.AddMinutes(timelineInstantBounds(dataset).Start);

    /// <summary>
    /// Same conversion as timelineStartDate, applied to Finish, with its own call to
    /// timelineInstantBounds.
    /// </summary>
    internal static DateTime timelineFinishDate(Annotations.DatasetModel dataset) =>
        dataset.unifiedSchedule.baseDate.AddMinutes(timelineInstantBounds(dataset).Finish);

    /// Up to two nodes next to nodePtr's row among the visible rows of listBox, nearest first (step -1: above, 1: below);
    /// the column-header rows of the revision groups (no node) are passed over.
    static TimelineNode[] visibleNeighbours(SuperListBoxController listBox, TimelineNodePtr nodePtr, int step)
    {
        // The search runs over the rows the list box is showing now, not over all timeline nodes.
        var rows = listBox.VisibleItems;
        // Linear search for the row whose Id is the node's id. If no visible row matches, i ends
        // equal to rows.Count.
        int i = 0;
        while (i < rows.Count && rows[i].Id != nodePtr.nodeId) i++;
        // The list collects at most two nodes, in the order the rows are met.
        var nodes = new List<TimelineNode>();
        // The i < rows.Count test yields an empty result when the node is not visible. Otherwise k
        // walks outward from the node's row, stopping at the list's edge or after two nodes. For
        // example, with the node at row 3 and step -1, rows 2, 1 and 0 are tried. A header row
        // such as row 2 has a null lookup entry, so the result holds rows 1 and 0, nearest first.
        for (int k = i + step; i < rows.Count && nodes.Count < 2 && k >= 0 && k < rows.Count; k += step)
            if (nodePtr.timeline.nodesLookup.rawArrayUnsafe[rows[k].Id] is { } node) nodes.Add(node);
        // Returns zero, one or two nodes; callers get an empty array at either edge of the list.
        return nodes.ToArray();
    }

    /// A double click on a network vertex: the Gantt bar of its activity (the vertices are those of the schedule
    /// structure at the selected timeline node).
    internal static FSharpValueOption<Msg> networkNodeDoubleClicked(Annotations.DatasetModel state, NodeClickParameters click, FSharpValueOption<TimelineNodePtr> node)
    {
        // Reads node.Item without checking, so the caller must pass a ValueSome node.
        var ptr = TimelineDetails.getEventPtr(node.Item);
        // The structure index is copied out inside a using block, so the inputs checked out of the
        // schedule cache are disposed as soon as the index has been read.
        int structure;
        using (var inputs = DelayCalculation.checkOutByPtr(state.scheduleCache, ptr, state.partitioned, null))
            structure = inputs.inputs.structure;
        // The structure's visual tree is optional; a structure without one yields no message
        // below.
        var visual = state.partitioned.analyzed.structures.rawArrayUnsafe[structure].visual;
        // The click's nodeId is range-checked against nodesById before indexing, and only an
        // Activity node gives a result. Its item becomes the GoToGanttActivity target; for
        // example, a click on vertex 7 whose node is Activity 42 sends GoToGanttActivity(ValueSome
        // 42).
        if (visual.IsSome && click.nodeId >= 0 && click.nodeId < visual.Item.tree.nodesById.rawArrayUnsafe.Length
            && visual.Item.tree.nodesById.rawArrayUnsafe[click.nodeId].nodeType is Trees.NodeType.Activity activity)
            return FSharpValueOption<Msg>.NewValueSome(Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(activity.item)));
        // Reached for a missing visual tree, an out-of-range id such as -1, or a node that is not
        // an activity.
        return FSharpValueOption<Msg>.ValueNone;
    }

    // WBS legend node accessors (wbsNodeBindings); expanding or collapsing a node is Msg.SetNodeExpansion(node id, value).
    static FSharpFunc<Tuple<a, WbsNodeView>, R> wbsNodeGet<a, R>(Func<WbsNodeView, R> f) => FuncConvert.FromFunc<Tuple<a, WbsNodeView>, R>(t => f(t.Item2));
    /// <summary>
    /// Every WBS accessor drops the first item of the pair (the parent model) through wbsNodeGet
    /// and reads only the WbsNodeView.
    /// </summary>
    static FSharpFunc<Tuple<a, WbsNodeView>, string> wbsNodeCode<a>() => wbsNodeGet<a, string>(n => n.code);
    static FSharpFunc<Tuple<a, WbsNodeView>, bool> wbsNodeIsExpanded<a>() => wbsNodeGet<a, bool>(n => n.isExpanded);
    /// <summary>
    /// The setter ignores the view's current flag and sends whatever value the binding supplies,
    /// keyed by the node's id.
    /// </summary>
    static FSharpFunc<bool, FSharpFunc<Tuple<a, WbsNodeView>, Msg>> wbsNodeSetIsExpanded<a>() =>
        FuncConvert.FromFunc<bool, Tuple<a, WbsNodeView>, Msg>((isExpanded, t) => Msg.NewSetNodeExpansion(t.Item2.id, isExpanded));
    /// <summary>
    /// The toggle negates the view's current flag: a node with isExpanded true sends
    /// SetNodeExpansion(id, false).
    /// </summary>
    static FSharpFunc<Tuple<a, WbsNodeView>, Msg> wbsNodeToggleExpansion<a>() => wbsNodeGet<a, Msg>(n => Msg.NewSetNodeExpansion(n.id, !n.isExpanded));
    /// <summary>
    /// Exposes the node's mutable view model as the object it holds, not a fresh one.
    /// </summary>
    static FSharpFunc<Tuple<a, WbsNodeView>, WbsNodeViewModel> wbsNodeViewModel<a>() => wbsNodeGet<a, WbsNodeViewModel>(n => n.mutableVm);
    static FSharpFunc<Tuple<a, WbsNodeView>, int> wbsNodeDepth<a>() => wbsNodeGet<a, int>(n => n.depth);
    /// <summary>
    /// Returns the same id that the expansion messages carry.
    /// </summary>
    static FSharpFunc<Tuple<a, WbsNodeView>, int> wbsNodeChildId<a>() => wbsNodeGet<a, int>(n => n.id);
    /// <summary>
    /// Only children with isVisible set get through, so a node whose children are all hidden yields
    /// an empty list.
    /// </summary>
    static FSharpFunc<Tuple<a, WbsNodeView>, FSharpList<WbsNodeView>> wbsNodeChildren<a>() =>
        wbsNodeGet<a, FSharpList<WbsNodeView>>(n => ListModule.Filter(FuncConvert.FromFunc<WbsNodeView, bool>(c => c.isVisible), n.children));
    /// <summary>
    /// Pairs the outer model's first item with the child view, so a child has the same Tuple&lt;a,
    /// WbsNodeView&gt; shape as its parent and can take the same bindings.
    /// </summary>
    static FSharpFunc<Tuple<Tuple<a, WbsNodeView>, WbsNodeView>, Tuple<a, WbsNodeView>> wbsNodeChildModel<a>() =>
        FuncConvert.FromFunc<Tuple<Tuple<a, WbsNodeView>, WbsNodeView>, Tuple<a, WbsNodeView>>(t => Tuple.Create(t.Item1.Item1, t.Item2));
    /// <summary>
    /// The int that comes paired with a child's message is dropped. The message itself already
    /// names its node through SetNodeExpansion's id.
    /// </summary>
    static FSharpFunc<Tuple<int, Msg>, Msg> wbsNodeChildMsg { get; } = FuncConvert.FromFunc<Tuple<int, Msg>, Msg>(t => t.Item2);
    /// <summary>
    /// The Unit argument delays the call to wbsNodeBindings until the closure is invoked, rather
    /// than building the list when the closure is created.
    /// </summary>
    static FSharpFunc<Unit, FSharpList<Binding<Tuple<a, WbsNodeView>, Msg>>> wbsNodeChildBindings<a>() =>
        FuncConvert.FromFunc<Unit, FSharpList<Binding<Tuple<a, WbsNodeView>, Msg>>>(_ => wbsNodeBindings<a>());

    // Revision sort keys (revisionSortKeyBindings): the Program.SortKeyFunctions.cs functions as closures, and the closures of
    // the groups that have none (network and calendar-definition revisions).
    static FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, R> sortKeyGet<a, b, R>(Func<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, R> f) =>
        FuncConvert.FromFunc(f);

    /// <summary>
    /// The setter closures take the new value first and the binding's model second, and all of
    /// these setters ignore the model.
    /// </summary>
    static FSharpFunc<V, FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>> sortKeySet<a, b, V>(Func<V, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg> f) =>
        FuncConvert.FromFunc(f);

    /// <summary>
    /// The labels are fixed when the closure is built and returned for every model.
    /// </summary>
    static FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[]> revisionKeyLabelsGet<a, b>(string[] labels) =>
        sortKeyGet<a, b, string[]>(_ => labels);

    /// <summary>
    /// Slots are 1-based: slot 1 reads entry 0 of the key array for the event kind, and
    /// SortKeyIndex takes that entry together with the keys offered.
    /// </summary>
    static FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int> revisionKeyIndexGet<a, b>(SyntheticEventKind kind, int slot, RevisionKey[] keys) =>
        sortKeyGet<a, b, int>(t => SortKeyIndex(keys, TimelineModule.getKeyArray(kind, t.Item2)[slot - 1]));

    /// <summary>
    /// A negative index, which a selector reports when nothing is selected, becomes Msg.NoOp.
    /// Otherwise index 2 sends keys[2] for the same 1-based slot.
    /// </summary>
    static FSharpFunc<int, FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>> revisionKeyIndexSet<a, b>(SyntheticEventKind kind, int slot, RevisionKey[] keys) =>
        sortKeySet<a, b, int>((idx, _) => idx < 0 ? Msg.NoOp : Msg.NewChangeRevisionSortKey(kind, slot, keys[idx]));

    /// <summary>
    /// Same 1-based slot lookup as revisionKeyIndexGet, but it reports the entry's direction
    /// instead of its key.
    /// </summary>
    static FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool> revisionKeyIsAscendingGet<a, b>(SyntheticEventKind kind, int slot) =>
        sortKeyGet<a, b, bool>(t => IsAscending(TimelineModule.getKeyArray(kind, t.Item2)[slot - 1]));

    /// <summary>
    /// The bool becomes a direction through ToDirection, and the message carries it for the kind
    /// and slot.
    /// </summary>
    static FSharpFunc<bool, FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>> revisionKeyIsAscendingSet<a, b>(SyntheticEventKind kind, int slot) =>
        sortKeySet<a, b, bool>((isAsc, _) => Msg.NewChangeRevisionSortKeyDirection(kind, slot, ToDirection(isAsc)));

    /// The sort keys a new timeline starts with: each group's first keys, in their default directions.
    public static TimelineModule.RevisionSortKeys defaultRevisionSortKeys
    {
        // The getter builds a new RevisionSortKeys on every access.
        get
        {
            // These arrays must hold at least three keys for net, fc and lag, two for act, and one
            // for cal, or the indexing below throws.
            RevisionKey[] net = networkRevisedKeys, cal = calendarDefinitionRevisedKeys, act = activityBeforeAfterFloatKeys, fc = forecastDurationChangedKeys, lag = lagChangedKeys;
            // Pairs keys[i] with the direction TimelineModule gives as that key's default.
            static (RevisionKey, RevisionKeyDirection) k(RevisionKey[] keys, int i) => (keys[i], TimelineModule.getDefaultKeyDirection(keys[i]));
            // There are 26 positional arguments: 3 network, 1 calendar, 8 activity pairs of keys 0
            // and 1, 3 forecast-duration and 3 lag. Their order must match the constructor's
            // parameters.
            return new TimelineModule.RevisionSortKeys(k(net, 0), k(net, 1), k(net, 2), k(cal, 0), k(act, 0), k(act, 1), k(act, 0), k(act, 1),
                k(act, 0), k(act, 1), k(act, 0), k(act, 1), k(act, 0), k(act, 1), k(fc, 0), k(fc, 1), k(fc, 2), k(act, 0), k(act, 1),
                k(act, 0), k(act, 1), k(act, 0), k(act, 1), k(lag, 0), k(lag, 1), k(lag, 2));
        }
    }
}
