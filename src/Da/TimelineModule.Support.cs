/*
 * Provides support code for the timeline. It defines two small record types, and it compares,
 * tests equality and hashes the 26-slot revision sort-key record and the 12-string column-header
 * record by walking each one as an array from a start index. getKeyArray cuts the sort-key array
 * into one slice per revision kind. The remaining helpers describe day-long partitions, build
 * sequences of visible rows, search the node tree for revision, progress and revised-event nodes,
 * and turn a timeline event into a simulation pointer. They share only the Timeline, the list box
 * and the node tree passed in, and none of them keeps state of its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da;

/// <summary>{| groups; periods; revisedEvents |}: the collapsed revision groups (batch id, kind), periods (period id)
/// and revised events (batch id) of <c>TimelineModule.IsCollapsedChoice.NodesInSetsAreCollapsed</c>.</summary>
[Serializable]
public sealed class CollapsedNodeSets<TGroups, TPeriods, TRevisedEvents>(TGroups groups, TPeriods periods, TRevisedEvents revisedEvents) : AnonymousRecord {
    public TGroups groups { get; } = groups;
    public TPeriods periods { get; } = periods;
    public TRevisedEvents revisedEvents { get; } = revisedEvents;
    protected override object[] fields => [groups, periods, revisedEvents];
}

/// <summary>{| label; toolTip |}: the header of the single column of a revision group.</summary>
[Serializable]
public sealed class ColumnHeaderInfo<TLabel, TToolTip>(TLabel label, TToolTip toolTip) : AnonymousRecord {
    public TLabel label { get; } = label;
    public TToolTip toolTip { get; } = toolTip;
    protected override object[] fields => [label, toolTip];
}

public static partial class TimelineModule
{
    public sealed partial class RevisionSortKeys
    {
        /// <summary>
        /// Each field is a (key, direction) pair, grouped by revision kind with one to three slots
        /// each. The fields array lists them in declaration order, so index 0-2 is network, 3 is
        /// calendar definition, 4-5 is calendar assignment, and so on up to 23-25 for lag.
        /// getKeyArray depends on this exact order.
        /// </summary>
        internal (RevisionKey, RevisionKeyDirection) _networkRevised1, _networkRevised2, _networkRevised3, _calendarDefinitionRevised1,
            _calendarAssignmentRevised1, _calendarAssignmentRevised2, _activityTypeRevised1, _activityTypeRevised2,
            _constraintRevised1, _constraintRevised2, _actualStartRevised1, _actualStartRevised2, _actualFinishRevised1,
            _actualFinishRevised2, _remainingDurationRevised1, _remainingDurationRevised2, _remainingDurationRevised3,
            _suspedResumeRevised1, _suspedResumeRevised2, _wbsAssignmentRevised1, _wbsAssignmentRevised2,
            _activityRenamed1, _activityRenamed2, _lagRevised1, _lagRevised2, _lagRevised3;

        public (RevisionKey, RevisionKeyDirection) NetworkRevised1 => _networkRevised1;
        public (RevisionKey, RevisionKeyDirection) NetworkRevised2 => _networkRevised2;
        public (RevisionKey, RevisionKeyDirection) NetworkRevised3 => _networkRevised3;
        public (RevisionKey, RevisionKeyDirection) CalendarDefinitionRevised1 => _calendarDefinitionRevised1;

        /// The 26 keys in field order.
        internal (RevisionKey, RevisionKeyDirection)[] fields =>
        [
            _networkRevised1, _networkRevised2, _networkRevised3, _calendarDefinitionRevised1, _calendarAssignmentRevised1,
            _calendarAssignmentRevised2, _activityTypeRevised1, _activityTypeRevised2, _constraintRevised1, _constraintRevised2,
            _actualStartRevised1, _actualStartRevised2, _actualFinishRevised1, _actualFinishRevised2, _remainingDurationRevised1,
            _remainingDurationRevised2, _remainingDurationRevised3, _suspedResumeRevised1, _suspedResumeRevised2,
            _wbsAssignmentRevised1, _wbsAssignmentRevised2, _activityRenamed1, _activityRenamed2, _lagRevised1, _lagRevised2, _lagRevised3,
        ];
    }

    /// <summary>
    /// Compares lexicographically over the 26 pairs from start onward, and the first non-zero
    /// result decides. For example, if the pairs match up to index 4 and differ at index 5, the
    /// result is the comparison at index 5. If every pair from start on is equal, the result is 0.
    /// Both arrays always have 26 entries, so the indices stay in range.
    /// </summary>
    static int compareSortKeysFrom(IComparer comp, RevisionSortKeys a, RevisionSortKeys b, int start)
    {
        var x = a.fields; var y = b.fields;
        for (int i = start; i < x.Length; i++)
        {
            // Uses F# structural comparison with the given comparer, so a pair compares its
            // RevisionKey first and its direction only when the keys tie.
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x[i], y[i]);
            if (c != 0) return c;
        }
        return 0;
    }

    /// <summary>
    /// Stops at the first pair that differs. Pairs before start are ignored, so two records that
    /// differ only there count as equal.
    /// </summary>
    static bool equalSortKeysFrom(IEqualityComparer comp, RevisionSortKeys a, RevisionSortKeys b, int start)
    {
        var x = a.fields; var y = b.fields;
        for (int i = start; i < x.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, x[i], y[i])) return false;
        return true;
    }

    /// <summary>
    /// Starts at index 1, so _networkRevised1 plays no part in the result. Two records that differ
    /// only in that slot compare as 0.
    /// </summary>
    internal static int CompareRemainingSortKeys(RevisionSortKeys @this, RevisionSortKeys obj, Unit unitVar) =>
        compareSortKeysFrom(LanguagePrimitives.GenericComparer, @this, obj, 1);

    internal static int CompareRemainingSortKeysWith(IComparer comp, RevisionSortKeys @this, RevisionSortKeys obj, Unit unitVar) =>
        compareSortKeysFrom(comp, @this, obj, 1);

    /// <summary>
    /// Starts at index 2, so the first two network slots are ignored for equality, whereas
    /// comparison skips only the first slot.
    /// </summary>
    internal static bool EqualsRemainingSortKeys(RevisionSortKeys @this, RevisionSortKeys obj, Unit unitVar) =>
        equalSortKeysFrom(LanguagePrimitives.GenericEqualityERComparer, @this, obj, 2);

    internal static bool EqualsRemainingSortKeysWith(RevisionSortKeys @this, RevisionSortKeys obj, IEqualityComparer comp, Unit unitVar) =>
        equalSortKeysFrom(comp, @this, obj, 2);

    /// <summary>
    /// Folds all 26 pairs in order: each step adds the pair's hash to the previous hash shifted
    /// left by 6 plus the previous hash shifted right by 2, then adds the constant. Because of
    /// this, swapping two pairs normally changes the hash.
    /// </summary>
    internal static int HashSortKeys(IEqualityComparer comp, RevisionSortKeys @this, Unit unitVar)
    {
        int hash = 0;
        foreach (var key in @this.fields)
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, key) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// The sort keys of one revision kind, in key order (the reverse of setKeyArray); empty for kinds without keys.
    internal static List<(RevisionKey, RevisionKeyDirection)> getKeyArray(SyntheticEventKind kind, RevisionSortKeys sortKeys)
    {
        // Each kind owns a contiguous slice (first, count) of the 26 slots. For example,
        // ConstraintChangedKind takes (8, 2), which gives _constraintRevised1 and
        // _constraintRevised2. The structure-changed and structure-inverted kinds share slots 0-2.
        // Any kind not listed gets (0, 0), which yields an empty list.
        var k = sortKeys.fields;
        (int first, int count) = kind.Tag switch
        {
            SyntheticEventKind.Tags.StructureChangedKind or SyntheticEventKind.Tags.StructureInvertedKind => (0, 3),
            SyntheticEventKind.Tags.CalendarEditedKind => (3, 1),
            SyntheticEventKind.Tags.CalendarReassignedKind => (4, 2),
            SyntheticEventKind.Tags.ActivityTypeChangedKind => (6, 2),
            SyntheticEventKind.Tags.ConstraintChangedKind => (8, 2),
            SyntheticEventKind.Tags.ActualStartImproperlyChangedKind => (10, 2),
            SyntheticEventKind.Tags.ActualFinishImproperlyChangedKind => (12, 2),
            SyntheticEventKind.Tags.ForecastDurationChangedKind => (14, 3),
            SyntheticEventKind.Tags.SuspendResumeChangedKind => (17, 2),
            SyntheticEventKind.Tags.ActivityWbsNodeChangedKind => (19, 2),
            SyntheticEventKind.Tags.ActivityNameChangedKind => (21, 2),
            SyntheticEventKind.Tags.LagChangedKind => (23, 3),
            _ => (0, 0),
        };
        // A new List is built on every call, so a caller can change it without touching the
        // record's fields.
        return new List<(RevisionKey, RevisionKeyDirection)>(k.Skip(first).Take(count));
    }

    /// Floats and dates sort the most critical / earliest first; counts and magnitudes the largest first.
    internal static RevisionKeyDirection getDefaultKeyDirection(RevisionKey key) => key.Tag switch
    {
        RevisionKey.Tags.FloatBefore or RevisionKey.Tags.FloatAfter or RevisionKey.Tags.DateTime
            or RevisionKey.Tags.PriorRevisionDateTime or RevisionKey.Tags.Short or RevisionKey.Tags.Name => RevisionKeyDirection.Ascending,
        _ => RevisionKeyDirection.Descending,
    };

    /// The date a revision sets (or, with prior, the date it replaces): actual start/finish and suspend dates.
    static FSharpValueOption<int> getRevisionDate(AnnotatedSyntheticEvent revision, bool prior) => revision switch
    {
        AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged e => prior ? e.Item.@event.beforeActualStart : e.Item.@event.afterActualStart,
        AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged e => prior ? e.Item.@event.beforeActualFinish : e.Item.@event.afterActualFinish,
        AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged e => prior ? e.Item.@event.beforeSuspend : e.Item.@event.afterSuspend,
        _ => FSharpValueOption<int>.ValueNone,
    };

    /// <summary>
    /// When both revisions carry a date, the integer dates decide. Otherwise the IsSome flags are
    /// compared, so a revision without a date sorts before one with a date. For example, None
    /// against Some 5 gives false.CompareTo(true) = -1, and two Nones give 0. Revision kinds other
    /// than actual start, actual finish and suspend/resume never carry a date.
    /// </summary>
    static int compareRevisionDates(ScheduleRevisionProps revisionProps1, ScheduleRevisionProps revisionProps2, bool prior)
    {
        var d1 = getRevisionDate(revisionProps1.revision, prior);
        var d2 = getRevisionDate(revisionProps2.revision, prior);
        return d1.IsSome && d2.IsSome ? d1.Item.CompareTo(d2.Item) : d1.IsSome.CompareTo(d2.IsSome);
    }

    /// <summary>
    /// Compares the dates the revisions set (the after values).
    /// </summary>
    internal static int compareDates(ScheduleRevisionProps revisionProps1, ScheduleRevisionProps revisionProps2) =>
        compareRevisionDates(revisionProps1, revisionProps2, false);

    /// <summary>
    /// Compares the dates the revisions replace (the before values).
    /// </summary>
    internal static int comparePriorRevisionDates(ScheduleRevisionProps revisionProps1, ScheduleRevisionProps revisionProps2) =>
        compareRevisionDates(revisionProps1, revisionProps2, true);

    /// <summary>
    /// The order alternates label and tooltip for columns 0 to 5. So index 2 is column1Label, index
    /// 3 is column1ToolTip and index 11 is column5ToolTip. The start indices used below depend on
    /// this order.
    /// </summary>
    static string[] headerFields(RevisionGroup6ColumnHeaders h) =>
        [h.column0Label, h.column0ToolTip, h.column1Label, h.column1ToolTip, h.column2Label, h.column2ToolTip,
         h.column3Label, h.column3ToolTip, h.column4Label, h.column4ToolTip, h.column5Label, h.column5ToolTip];

    /// <summary>
    /// Uses ordinal, case-sensitive comparison, where a null string sorts before any non-null one.
    /// The first differing position from start decides, and the result is 0 if none differs.
    /// </summary>
    static int compareHeadersFrom(RevisionGroup6ColumnHeaders a, RevisionGroup6ColumnHeaders b, int start)
    {
        string[] x = headerFields(a), y = headerFields(b);
        for (int i = start; i < x.Length; i++)
        {
            int c = string.CompareOrdinal(x[i], y[i]);
            if (c != 0) return c;
        }
        return 0;
    }

    /// <summary>
    /// Compares with StringComparer.Ordinal, which treats two nulls as equal and a null and a
    /// string as different.
    /// </summary>
    static bool equalHeadersFrom(RevisionGroup6ColumnHeaders a, RevisionGroup6ColumnHeaders b, int start) =>
        headerFields(a).Skip(start).SequenceEqual(headerFields(b).Skip(start), StringComparer.Ordinal);

    // RevisionGroup6ColumnHeaders comparison, hash and equality past the fields its members compare themselves
    internal static int CompareHeadersAfterColumn1Label(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, int column1Result, Unit unitVar) =>
        column1Result != 0 ? column1Result : compareHeadersFrom(@this, obj, 3);

    /// <summary>
    /// Gives the same result as CompareHeadersAfterColumn1Label. It takes no comparer, so ordinal
    /// comparison applies here too.
    /// </summary>
    internal static int CompareHeadersAfterColumn1LabelWith(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, int column1Result, Unit unitVar) =>
        CompareHeadersAfterColumn1Label(@this, obj, column1Result, unitVar);

    /// <summary>
    /// Mixes the 12 strings in the same way as HashSortKeys, with a null string counting as 0.
    /// </summary>
    internal static int HashHeaders(RevisionGroup6ColumnHeaders @this, Unit unitVar)
    {
        int hash = 0;
        foreach (var field in headerFields(@this))
            hash = -1640531527 + ((field?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Only column1ToolTip through column5ToolTip (indices 3-11) are checked.
    /// </summary>
    internal static bool EqualsHeadersAfterColumn1Label(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, Unit unitVar) => equalHeadersFrom(@this, obj, 3);

    /// <summary>
    /// Starts one slot earlier than EqualsHeadersAfterColumn1Label, so column1Label is checked as
    /// well.
    /// </summary>
    internal static bool EqualsHeadersAfterColumn0ToolTip(RevisionGroup6ColumnHeaders @this, RevisionGroup6ColumnHeaders obj, Unit unitVar) => equalHeadersFrom(@this, obj, 2);

    /// <summary>
    /// Builds a weekday-and-date label only for an exact calendar day: start at midnight and finish
    /// exactly one day later. Any other span, such as midnight to 23:00 or 06:00 to 06:00 on the
    /// next day, goes to getDayAlignmentDescription together with both alignment flags. The format
    /// strings use no format provider, so the weekday name and date order follow the current
    /// culture.
    /// </summary>
    internal static (TimelineNodeDescription, TimelineEventDurationType) getDailyPartitionDescription(DateTime startDt, DateTime finishDt, Unit unitVar)
    {
        bool startDtIsDayAligned = startDt.Date.Equals(startDt), finishDtIsDayAligned = finishDt.Date.Equals(finishDt);
        if (!(startDtIsDayAligned && finishDt.Equals(startDt.AddDays(1))))
            return getDayAlignmentDescription(startDt, finishDt, startDtIsDayAligned, finishDtIsDayAligned, null);
        TextFragment[] description =
        [
            new TextFragment(startDt.ToString("ddd, "), TextFragmentEmphasis.Subdued),
            new TextFragment(startDt.ToString("M/d"), TextFragmentEmphasis.Emphasized),
        ];
        return (new TimelineNodeDescription(description, null, description), TimelineEventDurationType.Day);
    }

    /// The visible rows under node in display order: the node itself when it is collapsed or has no children,
    /// otherwise the visible rows of its children.
    public static IEnumerable<TimelineNode> ThisAndPartitionSameYearSiblings(SuperListBoxController listBox, TimelineNode node) =>
        new VisibleChildrenSequence(listBox, node, null, null, 0, null);

    /// The visible rows after node (from node itself when includeSelf), up through its ancestors' following siblings
    /// and the following periods.
    public static IEnumerable<TimelineNode> FollowingSiblings(Timeline timeline, SuperListBoxController listBox, bool includeSelf, TimelineNode node) =>
        new FollowingSiblingsSequence(timeline, listBox, includeSelf, node, null, null, null, null, null, 0, null);

    /// The visible rows from current on.
    internal sealed partial class TimelineNodesSequence
    {
        /// <summary>
        /// A one-shot generator. The first call switches state to 1, sets next to the
        /// following-siblings sequence that starts at current, and returns 2, so enumeration
        /// carries on with that sequence. Any later call returns 0, which ends it.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<TimelineNode> next)
        {
            if (state != 0) return 0;
            state = 1;
            next = FollowingSiblings(timeline, listBox, true, current);
            return 2;
        }

        /// <summary>
        /// Sets the same finished state, so GenerateNext stops at once after Close.
        /// </summary>
        public override void Close() => state = 1;

        /// <summary>
        /// Reports that there is nothing to dispose, because the sequence holds no resources of its
        /// own.
        /// </summary>
        public override bool CheckClose => false;

        public override TimelineNode LastGenerated => current0;

        /// <summary>
        /// Copies timeline, current and listBox into a new instance whose state starts at its
        /// default, so each enumeration replays from current.
        /// </summary>
        public override IEnumerator<TimelineNode> GetFreshEnumerator() =>
            new TimelineNodesSequence { timeline = timeline, current = current, listBox = listBox };
    }

    /// The revision node under node (a period or a revised event) with the same kind and target as revision.
    public static FSharpValueOption<TimelineNode> getScheduleRevisionNodeWithKindAndTarget(AnnotatedSyntheticEvent revision, TimelineNode node)
    {
        // A depth-first, pre-order search: the node itself is tested before its children, and
        // children are searched in order. The first match is returned, so where two nodes match,
        // the one nearer the top of the tree and earlier among its siblings wins.
        if (node.nodeType is TimelineNodeType.ScheduleRevision r && AnnotatedSyntheticEventModule.haveSameKindAndTarget(r.Item.revision, revision))
            return FSharpValueOption<TimelineNode>.NewValueSome(node);
        foreach (var child in node.childNodes)
        {
            var found = getScheduleRevisionNodeWithKindAndTarget(revision, child);
            if (found.IsSome) return found;
        }
        return FSharpValueOption<TimelineNode>.ValueNone;
    }

    /// The row that shows node in the list: its highest collapsed ancestor, else node itself.
    public static TimelineNode bubbleUpCollapsed(Timeline timeline, TimelineNode node)
    {
        // Walks every ancestor up to the root and overwrites shown at each collapsed one. The last
        // one assigned is therefore the highest. For example, with the grandparent and the parent
        // both collapsed, the grandparent is returned. The node's own collapse flag is not
        // consulted.
        var shown = node;
        for (var parent = node.parentNode; parent.IsSome; parent = parent.Item.parentNode)
            if (timeline.listBox.GetIsCollapsed(parent.Item.id)) shown = parent.Item;
        return shown;
    }

    /// The simulation state a timeline event stands for: the events of its period up to its last one, at its data date.
    public static Simulation.SimulationPtr convertToSimPtr(TypedIndexArray<Simulation.DiffSimulation> simulations, TimelineEventPtr ptr)
    {
        // ptr.period selects both the period's event nodes and the simulation below, and
        // ptr.eventIdx selects within that period. Indices out of range throw from the raw arrays.
        var node = ptr.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[ptr.period].all.rawArrayUnsafe[ptr.eventIdx];
        // A negative last index becomes ValueNone, and 0 or above is passed on as ValueSome.
        int lastIdx = getLastEventIdx(node);
        return new Simulation.SimulationPtr(
            simulations.rawArrayUnsafe[ptr.period],
            lastIdx < 0 ? FSharpValueOption<int>.ValueNone : FSharpValueOption<int>.NewValueSome(lastIdx),
            ptr.dataDate);
    }

    /// The stretch of the timeline a node covers (an instant: that minute; a group or revision: its revised event's).
    static SimulationEventPartition getPartition(TimelineNode node) => node.nodeType switch
    {
        TimelineNodeType.TimelineInstant i => new SimulationEventPartition(i.Item.instant, i.Item.instant, 0, -1),
        TimelineNodeType.TimelinePeriod p => p.Item.simulationPartition,
        TimelineNodeType.ProgressInterval p => p.Item.simulationPartition,
        TimelineNodeType.ScheduleRevisedEvent r => r.Item.simulationPartition,
        TimelineNodeType.EngineEvent e => e.Item.simulationPartition,
        _ => getPartition(node.parentNode.Item),
    };

    /// <summary>
    /// Each of these three accessors resolves the partition again on every call, climbing to
    /// ancestors for node types that have none. An instant node gives start = finish = its instant.
    /// </summary>
    public static int getStartInstant(TimelineNode node) => getPartition(node).start;

    public static int getFinishInstant(TimelineNode node) => getPartition(node).finish;

    public static int getLength(TimelineNode node) => getPartition(node).LengthInMinutes;

    /// <summary>
    /// Lists revised-event nodes period by period, in the order of timelineEventNodesByPeriod.
    /// </summary>
    static IEnumerable<TimelineNode> revisedEventNodes(Timeline timeline) =>
        timeline.timelineEventNodesByPeriod.rawArrayUnsafe.SelectMany(period => period.revision);

    public static TimelineNode[] getProgressIntervalNodesIntersectingInstant(int instant, Timeline timeline) =>
        timeline.timelineEventNodesByPeriod.rawArrayUnsafe.SelectMany(period => period.progress).Where(new ContainsInstantFilter1(instant).Invoke).ToArray();

    /// <summary>
    /// Searches only the revision nodes of periodId. A periodId outside the period array throws.
    /// </summary>
    public static FSharpValueOption<TimelineNode> getScheduleRevisedEventNodeWithSyntheticBatchId(int periodId, int batchId, Timeline timeline) =>
        UtilFs.Collections.Array.tryFindv(new BatchFilter(batchId), timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId].revision);

    public static FSharpValueOption<TimelineNode> getFirstScheduleRevisedEventNodeAtInstant(int instant, Timeline timeline) =>
        UtilFs.Collections.Array.tryFindv(new RevisedEventAtInstantFilter1(instant), revisedEventNodes(timeline).ToArray());

    /// <summary>
    /// Reversing the flattened list and taking the first match yields the last match in forward
    /// order, the counterpart of the function above.
    /// </summary>
    public static FSharpValueOption<TimelineNode> getLastScheduleRevisedEventNodeAtInstant(int instant, Timeline timeline) =>
        UtilFs.Collections.Array.tryFindv(new RevisedEventAtInstantFilter2(instant), revisedEventNodes(timeline).Reverse().ToArray());

    /// <summary>
    /// Searches only the direct children of revisedEventNode, not deeper descendants.
    /// </summary>
    public static FSharpValueOption<TimelineNode> getScheduleRevisionGroupNodeOfKind(SyntheticEventKind kind, TimelineNode revisedEventNode) =>
        UtilFs.Collections.Array.tryFindv(new RevisionGroupKindFilter(kind), revisedEventNode.childNodes.ToArray());

    /// Re-sorts the revision rows of kind (and, as the keys hold every kind's order, keeps the others') in listBox,
    /// keeping each row's collapse state.
    public static void sortRevisionKind(SuperListBoxController listBox, SyntheticEventKind kind, RevisionSortKeys keys, Timeline timeline) =>
        setListBoxItems(timeline, listBox, node => listBox.GetIsCollapsed(node.id), keys);
}
