/*
 * Turns a series of simulations into one tree of timeline nodes and shows its rows in a list box.
 * Each simulation becomes a period root with a start-of-period instant, then one node per
 * partition of its events. A partition is a run of event indices with a minute span, made by a
 * daily, compressed or weekly scheme. A revised-event partition also gets one group node per
 * revision kind, with its revisions below. Each node carries target-finish stats summed from event
 * deltas, with intervals counted pro rata by minutes; every node's id is its index in one shared
 * list, and setListBoxItems then walks the finished tree depth-first into the list box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static Da.Simulation;

namespace Da;

/// Building the timeline of a simulated dataset: periods, their events partitioned by the partition scheme, the
/// revisions of each revised event grouped by kind, and the rows of the timeline list.
public static partial class TimelineModule
{
    /// <summary>
    /// The four detail cases counted as progress; any other case (revisions, engine events and the
    /// rest) is non-progress, which the daily scheme keeps as a partition of its own and the stats
    /// count as synthetic.
    /// </summary>
    internal static bool isProgressEvent(SimulationEvent e) =>
        e.detail is SimulationEventDetail.StartJumps or SimulationEventDetail.FinishJumps
            or SimulationEventDetail.EarlyActuals or SimulationEventDetail.Interval;

    /// <summary>
    /// Builds a SameWeekProgressEvents for this base date and simulation and applies it to the two
    /// partitions.
    /// </summary>
    internal static bool isSameWeek(DateTime baseDate, DiffSimulation simulation, SimulationEventPartition previous, SimulationEventPartition next) =>
        new SameWeekProgressEvents(baseDate, simulation).Invoke(previous, next);

    /// Each non-progress event alone; the progress events grouped by calendar day, an interval that crosses
    /// midnight cut there (it then belongs to both days).
    internal static SimulationEventPartition[] partitionSimulationDaily(DateTime baseDate, DiffSimulation simulation)
    {
        var events = simulation.events.rawArrayUnsafe;
        var partitions = new List<SimulationEventPartition>();
        // start and finish are the open partition's minute span and first and last its event
        // indices; first < 0 means no partition is open.
        int start = 0, finish = 0, first = -1, last = 0;
        // The calendar date of the open partition; each new piece's date is compared against it.
        DateTime day = default;
        // Emits the open partition, if there is one, and marks none open; with nothing open it
        // does nothing, so it can be called at every boundary.
        void close()
        {
            if (first >= 0) partitions.Add(new SimulationEventPartition(start, finish, first, last));
            first = -1;
        }
        for (int i = 0; i < events.Length; i++)
        {
            var e = events[i];
            // A non-progress event ends any open day run, so partitions stay in event order, and
            // it becomes a partition of its own over its own minutes.
            if (!isProgressEvent(e))
            {
                close();
                partitions.Add(new SimulationEventPartition(e.start, e.finish, i, i));
                continue;
            }
            // Walks the event one calendar day per pass, where t is the current piece's start
            // minute.
            for (int t = e.start; ; )
            {
                // Minutes are offsets from baseDate, so the piece's day is the date of baseDate
                // plus t.
                var d = baseDate.AddMinutes(t).Date;
                if (first >= 0 && d != day) close();
                if (first < 0) (first, start, finish, day) = (i, t, t, d);
                last = i;
                // dayEnd is the offset of the next midnight: with baseDate at 08:00 and t = 900
                // (23:00 the same day), d is that day and dayEnd = 16 h = 960.
                int dayEnd = (int)(d.AddDays(1) - baseDate).TotalMinutes;
                // Max keeps the farthest finish of any event in the run, with this piece clipped
                // at midnight.
                finish = Math.Max(finish, Math.Min(e.finish, dayEnd));
                // Continuing the example, an event over 900..1020 closes the first day's partition
                // at 960. It then restarts at t = 960 and opens the next day's partition at
                // 960..1020, so event i is in both.
                if (e.finish <= dayEnd) break;
                close();
                t = dayEnd;
            }
        }
        // Emits the last open run.
        close();
        return partitions.ToArray();
    }

    /// The daily partitions with each run of progress partitions merged into one.
    internal static SimulationEventPartition[] partitionSimulationCompressed(DateTime baseDate, DiffSimulation simulation)
    {
        var events = simulation.events.rawArrayUnsafe;
        // The predicate says whether two neighbouring daily partitions both begin with a progress
        // event. Each chunk is merged into one partition running from its first part's start and
        // first index to its last part's finish and last index, so an interval cut at midnight is
        // covered once again.
        return UtilFs.Collections.Array.chunk(
                FuncConvert.FromFunc<SimulationEventPartition, SimulationEventPartition, bool>(
                    (previous, next) => isProgressEvent(events[previous.firstIdx]) && isProgressEvent(events[next.firstIdx])),
                partitionSimulationDaily(baseDate, simulation))
            .Select(run => new SimulationEventPartition(run[0].start, run[run.Length - 1].finish, run[0].firstIdx, run[run.Length - 1].lastIdx))
            .ToArray();
    }

    /// <summary>
    /// Any tag other than Daily or Weekly gives the compressed scheme.
    /// </summary>
    internal static SimulationEventPartition[] partitionSimulation(TimelinePartitionScheme scheme, DateTime baseDate, DiffSimulation simulation) =>
        scheme.Tag switch
        {
            TimelinePartitionScheme.Tags.Daily => partitionSimulationDaily(baseDate, simulation),
            TimelinePartitionScheme.Tags.Weekly => partitionSimulationWeekly(baseDate, simulation),
            _ => partitionSimulationCompressed(baseDate, simulation),
        };

    // the share of an event's target-finish delta inside [start, finish]: intervals pro rata, other events whole
    static int deltaWithin(SimulationEvent e, int start, int finish) =>
        e.detail is SimulationEventDetail.Interval && e.finish > e.start
            ? (int)((long)e.targetFinishDelta * Math.Max(0, Math.Min(finish, e.finish) - Math.Max(start, e.start)) / (e.finish - e.start))
            : e.targetFinishDelta;

    /// The target finish before the partition and its pushes and pulls (progress versus revision and engine events).
    internal static TargetFinishStats getPartitionTargetFinishStats(DiffSimulation simulation, SimulationEventPartition partition)
    {
        var events = simulation.events.rawArrayUnsafe;
        // The target finish before the partition is the simulation's initial value plus the whole
        // delta of each event before the partition's first event.
        int initial = simulation.initialTargetFinish;
        for (int i = 0; i < partition.firstIdx && i < events.Length; i++) initial += events[i].targetFinishDelta;
        // An interval that began before partition.start, cut at midnight, has its earlier share
        // applied already. For example, delta 60 over minutes 0..120 with partition.start 90 adds
        // 60*90/120 = 45. The bound checks let a period with no events (firstIdx 0, lastIdx -1)
        // give just the initial value.
        if (partition.firstIdx < events.Length && events[partition.firstIdx].detail is SimulationEventDetail.Interval)
            initial += deltaWithin(events[partition.firstIdx], events[partition.firstIdx].start, partition.start);
        int progressPush = 0, syntheticPush = 0, progressPull = 0, syntheticPull = 0, largestPush = 0, largestPull = 0;
        for (int i = partition.firstIdx; i <= partition.lastIdx; i++)
        {
            // Each event counts only its share inside the partition's span. For example, delta 60
            // over minutes 0..120 in a partition 90..200 gives 60*30/120 = 15; the long product
            // keeps delta times minutes from overflowing.
            int delta = deltaWithin(events[i], partition.start, partition.finish);
            bool isProgress = isProgressEvent(events[i]);
            // A positive share is a push and any other share a pull, so zero adds nothing;
            // progress events go to the progress totals, all others to the synthetic ones.
            if (delta > 0) { if (isProgress) progressPush += delta; else syntheticPush += delta; }
            else { if (isProgress) progressPull -= delta; else syntheticPull -= delta; }
            // The largest single push and pull among the events' shares, 0 when there is none.
            largestPush = Math.Max(largestPush, delta);
            largestPull = Math.Max(largestPull, -delta);
        }
        // net is the total pushes minus the total pulls, which equals the sum of the shares.
        return new TargetFinishStats(initial, progressPush, syntheticPush, progressPull, syntheticPull,
            progressPush + syntheticPush - progressPull - syntheticPull, largestPush, largestPull);
    }

    static PushPullSummary toPushPullSummary(TargetFinishStats stats) => new PushPullSummary(stats.net, stats.TotalPush, stats.TotalPull);

    /// <summary>
    /// The same fragments serve as both the short and the detailed text.
    /// </summary>
    static TimelineNodeDescription describe(params TextFragment[] fragments) => new TimelineNodeDescription(fragments, null, fragments);

    /// <summary>
    /// A node's id is its index in nodes, taken before the add. Its sibling index is the parent's
    /// child count at that moment, and a root (null parent) takes rootIndex instead. The node goes
    /// into both the flat list and the parent's child list, a List created here, which the cast
    /// relies on.
    /// </summary>
    static TimelineNode addNode(List<TimelineNode> nodes, TimelineNodeType nodeType, TimelineNode parent, int rootIndex = 0)
    {
        var siblings = (List<TimelineNode>)parent?.childNodes;
        var node = new TimelineNode(nodes.Count, nodeType,
            parent == null ? FSharpValueOption<TimelineNode>.ValueNone : FSharpValueOption<TimelineNode>.NewValueSome(parent),
            siblings?.Count ?? rootIndex, new List<TimelineNode>());
        nodes.Add(node);
        siblings?.Add(node);
        return node;
    }

    /// A revised event and under it one group per revision kind (with its column-header row id) holding the revisions.
    static TimelineNode addRevisedEvent<T>(List<TimelineNode> nodes, TimelineNode periodNode, Types.UnifiedSchedule<T> unifiedSchedule,
        Customization.CustomizedDiff diff, int timelineEventIdx, ScheduleRevisionBatch batch, SimulationEventPartition partition, TargetFinishStats stats)
    {
        var revisions = batch.annotatedEvents;
        var label = new[] { new TextFragment("Schedule Revised", TextFragmentEmphasis.Emphasized), new TextFragment($" ({revisions.Length})", TextFragmentEmphasis.Plain) };
        // The detail text is the partition's start date and time, a low dash, then the label.
        var detail = Da.Shared.Helpers.getNiceDateTimeFragments(unifiedSchedule.baseDate.AddMinutes(partition.start)).Append(lowDash).Concat(label).ToArray();
        var node = addNode(nodes, TimelineNodeType.NewScheduleRevisedEvent(new ScheduleRevisedEventProps(
            timelineEventIdx, batch.inputBatch.id, revisions.Length, new TimelineNodeDescription(label, null, detail), partition, stats, toPushPullSummary(stats))), periodNode);
        // Revisions are grouped by kind, with the groups ordered by the kind's union tag.
        foreach (var kindRevisions in revisions.GroupBy(AnnotatedSyntheticEventModule.getKind).OrderBy(g => g.Key.Tag))
        {
            int numRevisions = kindRevisions.Count();
            // nodes.Count + 1 is the index the null slot added next will take, because the group
            // itself takes nodes.Count. The header row's id therefore matches a slot in nodes, and
            // the later node ids stay equal to their indices.
            var group = addNode(nodes, TimelineNodeType.NewScheduleRevisionGroup(new ScheduleRevisionGroupProps(
                nodes.Count + 1, kindRevisions.Key, numRevisions, getRevisionGroupDescription(numRevisions, kindRevisions.Key))), node);
            nodes.Add(null); // the group's column-header row
            foreach (var revision in kindRevisions)
                addNode(nodes, TimelineNodeType.NewScheduleRevision(new ScheduleRevisionProps(
                    revision, getRevisionTargetProps(unifiedSchedule, diff.before, diff.after, revision))), group);
        }
        return node;
    }

    /// The timeline of the simulations (one period each) under the partition scheme; fills listBox with its rows,
    /// the revision groups collapsed.
    public static Timeline createTimeline<T>(CancellationToken token, SuperListBoxController listBox, TimelinePartitionScheme scheme,
        Types.UnifiedSchedule<T> unifiedSchedule, TypedIndexArray<DiffSimulation> simulations)
    {
        var nodes = new List<TimelineNode>();
        var sims = simulations.rawArrayUnsafe;
        var periodRoots = new TimelineNode[sims.Length];
        var eventNodesByPeriod = new PeriodTimelineEventNodes[sims.Length];
        var baseDate = unifiedSchedule.baseDate;
        // The largest total push or pull of any single partition across all periods; period totals
        // are not counted.
        int maxPushPullSize = 0;
        for (int periodId = 0; periodId < sims.Length; periodId++)
        {
            // Cancellation is checked once per period.
            token.ThrowIfCancellationRequested();
            var simulation = sims[periodId];
            var diff = simulation.diff;
            var events = simulation.events.rawArrayUnsafe;
            // The period partition spans the data dates before and after and holds every event
            // index; with no events lastIdx is -1.
            var periodPartition = new SimulationEventPartition(diff.before.dataDate, diff.after.dataDate, 0, events.Length - 1);
            var periodStats = getPartitionTargetFinishStats(simulation, periodPartition);
            DateTime startDt = baseDate.AddMinutes(diff.before.dataDate), finishDt = baseDate.AddMinutes(diff.after.dataDate);
            // Roots take their period index as sibling index, and the displayed number is 1-based.
            var root = periodRoots[periodId] = addNode(nodes, TimelineNodeType.NewTimelinePeriod(new TimelinePeriodProps(
                periodId, periodId + 1, startDt, finishDt,
                describe(new TextFragment($"Period {periodId + 1}", TextFragmentEmphasis.Emphasized), lowDash,
                    new TextFragment($"{startDt:M/d/yyyy} to {finishDt:M/d/yyyy}", TextFragmentEmphasis.Plain)),
                periodPartition, periodStats, toPushPullSummary(periodStats))), null, periodId);
            // Every period's event list starts with a start-of-period instant at index 0, holding
            // the initial target finish and no pushes or pulls, so partition nodes take indices
            // from 1.
            var eventNodes = new List<TimelineNode>
            {
                addNode(nodes, TimelineNodeType.NewTimelineInstant(new TimelineInstantProps(0, diff.before.dataDate, FSharpValueOption<int>.ValueNone,
                    new TargetFinishStats(periodStats.initial, 0, 0, 0, 0, 0, 0, 0), startOfPeriodInstantDesc)), root),
            };
            foreach (var partition in partitionSimulation(scheme, baseDate, simulation))
            {
                var stats = getPartitionTargetFinishStats(simulation, partition);
                maxPushPullSize = Math.Max(maxPushPullSize, Math.Max(stats.TotalPush, stats.TotalPull));
                // The node kind is chosen by the partition's first event alone.
                var detail = events[partition.firstIdx].detail;
                // The node's position in this period's event list.
                int idx = eventNodes.Count;
                if (detail is SimulationEventDetail.Revision revision)
                    eventNodes.Add(addRevisedEvent(nodes, root, unifiedSchedule, diff, idx, revision.Item, partition, stats));
                else if (detail is SimulationEventDetail.ForwardPassModeChangedTo)
                    eventNodes.Add(addNode(nodes, TimelineNodeType.NewEngineEvent(new EngineEventProps(
                        idx, getEngineEventDescription(detail), partition, stats, toPushPullSummary(stats))), root));
                else
                {
                    // Every detail other than Revision and ForwardPassModeChangedTo, including
                    // other non-progress cases, becomes a progress interval.
                    var (description, durationType) = getProgressEventDescription(unifiedSchedule, scheme, partition);
                    eventNodes.Add(addNode(nodes, TimelineNodeType.NewProgressInterval(new ProgressIntervalProps(
                        idx, durationType, description, partition, stats, toPushPullSummary(stats))), root));
                }
            }
            // The period's event nodes filtered by node-type tag, keeping their order.
            TimelineNode[] ofType(int tag) => eventNodes.Where(n => n.nodeType.Tag == tag).ToArray();
            eventNodesByPeriod[periodId] = new PeriodTimelineEventNodes(new TypedIndexArray<TimelineNode>(eventNodes.ToArray()),
                ofType(1), ofType(2), ofType(3), ofType(4));
        }
        // Each call gets a fresh Guid as the timeline id.
        var timeline = new Timeline
        {
            timelineEventNodesByPeriod = new TypedIndexArray<PeriodTimelineEventNodes>(eventNodesByPeriod),
            periodRoots = new TypedIndexArray<TimelineNode>(periodRoots),
            partitionScheme = scheme,
            nodesLookup = new TypedIndexArray<TimelineNode>(nodes.ToArray()),
            maxPushPullSize = maxPushPullSize,
            listBox = listBox,
            id = Guid.NewGuid(),
        };
        // The first fill collapses the revision groups only, with no sort keys.
        setListBoxItems(timeline, listBox, node => node.nodeType is TimelineNodeType.ScheduleRevisionGroup, null);
        return timeline;
    }

    /// <summary>
    /// The cast throws for a non-revision node; it is used only on group children, which
    /// addRevisedEvent fills with revision nodes only.
    /// </summary>
    static ScheduleRevisionProps revisionPropsOf(TimelineNode node) => ((TimelineNodeType.ScheduleRevision)node.nodeType).Item;

    /// Fills listBox with the rows of the timeline in display order (every node, and each revision group's
    /// column-header row); sorts the revisions of each group by keys when given.
    internal static void setListBoxItems(Timeline timeline, SuperListBoxController listBox, Func<TimelineNode, bool> isCollapsed, RevisionSortKeys keys)
    {
        // A per-call dictionary, handed with each group's revision kind to
        // getKeyArrayFromDictionary.
        var keyArrays = new Dictionary<SyntheticEventKind, List<(RevisionKey, RevisionKeyDirection)>>();
        lock (addToListBoxBuf) // one staging buffer for the whole module: timelines may be partitioned on several threads
        {
        // Clears any rows still in the shared buffer.
        addToListBoxBuf.Clear();
        // Pre-order walk, each row before its children, so the buffer is in display order; roots
        // get parentId -1.
        void add(TimelineNode node, int parentId)
        {
            IEnumerable<TimelineNode> children = node.childNodes;
            switch (node.nodeType)
            {
                case TimelineNodeType.ScheduleRevision:
                    // A revision row takes its data and template from typeToColorUtopiaBrush, and
                    // its children are not visited.
                    var (data, templateId, _) = typeToColorUtopiaBrush(node.nodeType);
                    addToListBoxBuf.Add(new SuperListBoxItem(node.id, data, parentId, templateId, false, false, false, false, false));
                    return;
                case TimelineNodeType.ScheduleRevisionGroup group:
                    // A group row is collapsed when isCollapsed says so, whatever its child count.
                    addToListBoxBuf.Add(new SuperListBoxItem(node.id, node, parentId, group.Tag, false, false, false, isCollapsed(node), false));
                    AddScheduleRevisionGroupToListBox(node, node.nodeType, null);
                    // Revisions are sorted only when keys are given and give a non-empty key list
                    // for this kind. OrderBy is stable, so revisions with equal keys keep their
                    // insertion order; compareByKey starts at key index 0.
                    var keyArray = keys == null ? null : getKeyArrayFromDictionary(keys, keyArrays, group.Item.revisionKind);
                    if (keyArray is { Count: > 0 })
                        children = children.OrderBy(child => child, Comparer<TimelineNode>.Create((a, b) =>
                            compareByKey(keyArray, 0, (a, revisionPropsOf(a)), (b, revisionPropsOf(b)))));
                    break;
                default:
                    // Any other row is collapsed only if it has children and isCollapsed says so.
                    addToListBoxBuf.Add(new SuperListBoxItem(node.id, node, parentId, node.nodeType.Tag, false, false, false,
                        node.childNodes.Count > 0 && isCollapsed(node), false));
                    break;
            }
            foreach (var child in children) add(child, node.id);
        }
        // Roots are walked in period order.
        foreach (var root in timeline.periodRoots.rawArrayUnsafe) add(root, -1);
        // The rows are copied out before SetItems, and the buffer is cleared afterwards so it
        // holds no rows between calls.
        listBox.SetItems(addToListBoxBuf.ToArray());
        addToListBoxBuf.Clear();
        }
    }
}
