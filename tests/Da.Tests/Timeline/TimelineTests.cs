/*
 * Checks the delay timeline built from one hand-made simulation over a three-activity schedule.
 * Schedule, Snapshot and Simulation build the inputs, and Build passes them through
 * TimelineModule.createTimeline into a fresh SuperListBoxController. The tests then read the
 * layout back from the controller's visible items by node id, so the fixed ids, parent ids and
 * collapsed groups 3 and 6 are what the assertions rely on. Times are minute offsets from
 * BaseDate, counted in Day units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Controls;
using Da;
using Da.Shared;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Xunit;
using static Da.Simulation;

namespace Da.Tests.Timeline;

public class TimelineTests
{
    /// <summary>
    /// Minutes in a day, so 2 * Day is Wed 1/3 00:00 and 6 * Day is Sun 1/7 00:00 counted from
    /// BaseDate.
    /// </summary>
    const int Day = 1440;
    static readonly DateTime BaseDate = new DateTime(2024, 1, 1); // a Monday

    static TypedIndexArray<T> Arr<T>(params T[] items) => new TypedIndexArray<T>(items);

    /// <summary>
    /// Only the data date and the activity count vary: the n-long arrays hold default values and
    /// one holds 0..n-1 in order. The diff pairs two of these, at data dates 0 and 8 * Day.
    /// </summary>
    static Types.ScheduleSnapshot Snapshot(int dataDate, int n) =>
        new Types.ScheduleSnapshot(1, null, Guid.Empty, dataDate, FSharpValueOption<int>.ValueNone, Arr<bool>(), Arr<int>(),
            Arr<Types.UnifiedCalendarVersion>(), Arr(new bool[n]), Arr(new int[n]), Arr(new Primavera.ActivityType[n]),
            Arr(new Primavera.ActivityConstraint[n]), Arr(new int[n]), Arr(new int[n]), Arr(new int[n]), Arr(new int[n]), Arr(new int[n]),
            Arr(Enumerable.Range(0, n).ToArray()), new Dictionary<int, (int, int)>(), new int[0], Arr<bool>(), Arr<int>());

    // three activities A0..A2 named "Activity i"; one calendar "Standard" (weekdays 8-16)
    static Types.UnifiedSchedule<global::Primavera.Scheduling.Calendars.ProcessedCalendar> Schedule()
    {
        var codes = new[] { "A0", "A1", "A2" };
        // The code lookup maps each code to its index, so A0 is 0, and the names become "Activity
        // A0" and so on, which the first test reads back from a revision row.
        var network = new Types.UnifiedNetwork(3, 0, Arr<Types.UnifiedRel>(), Arr<Types.UnifiedRel>(), new Types.UnifiedRel[0], Arr<int>(),
            Arr<Types.RelsHandle>(), Arr<Types.RelsHandle>(), Arr(codes), codes.Select((c, i) => (c, i)).ToDictionary(p => p.c, p => p.i),
            Arr(codes.Select(c => "Activity " + c).ToArray()), Arr(new int[3]));
        // One shift from minute 480 to minute 960 of the day, which is 08:00 to 16:00.
        var weekday = new[] { new Primavera.WorkShift(480, 960) };
        // Seven day entries with the first and last empty; the partition test counts 15 working
        // intervals over Jan 1-21, which holds only if those two empty days are the weekends.
        var calendar = new Primavera.Calendar(0, "Standard", null, new[] { new Primavera.WorkShift[0], weekday, weekday, weekday, weekday, weekday, new Primavera.WorkShift[0] }, new Primavera.CalendarException[0], "");
        var calendars = new Types.UnifiedCalendars<global::Primavera.Scheduling.Calendars.ProcessedCalendar>(
            Arr(new Types.UnifiedCalendar(0, "Standard", Arr(0))), Arr<Types.UnifiedCalendarVersion>(),
            Arr(new global::Primavera.Scheduling.Calendars.ProcessedCalendar(calendar, BaseDate)));
        return new Types.UnifiedSchedule<global::Primavera.Scheduling.Calendars.ProcessedCalendar>(BaseDate, network, calendars, null);
    }

    /// <summary>
    /// The change is after - before: +5 for A0, -20 for A1 and +10 for A2 below, the values the
    /// sort test ranks.
    /// </summary>
    static AnnotatedSyntheticEvent DurationChanged(int actId, int before, int after) =>
        AnnotatedSyntheticEvent.NewAnnotatedForecastDurationChanged(new DurationOrNameFloatChange<int, int, ForecastDurationChangedEvent>(0, 0,
            new ForecastDurationChangedEvent(actId, true, 0, before, after)));

    static SimulationEvent Event(int idx, int start, int finish, int delta, SimulationEventDetail detail) => new SimulationEvent(idx, start, finish, delta, detail);

    static ActivityInterval[] Delaying(int actId, IntervalStatus status) => new[] { new ActivityInterval(actId, status, Criticality.Critical) };

    /// One period, Mon 1/1 to Tue 1/9: a revision batch at the data date (a calendar edit and three remaining-duration
    /// changes of +5, -20, +10), A0 postponing Mon-Tue, A1's start jump and the switch to SDA mode on Wed, A1 stalling
    /// Wed-Sat and Sun-Mon.
    static DiffSimulation Simulation()
    {
        // One batch of four revisions: three duration changes plus a calendar edit counted against
        // three activities. So the revised-event node reports 4 and the duration group reports 3.
        var revisions = new[]
        {
            DurationChanged(0, 100, 105),
            AnnotatedSyntheticEvent.NewAnnotatedCalendarEdited(new EventWithActivityCount<CalendarEditedEvent, int>(new CalendarEditedEvent(0, 0, 0, 1, 1), 3)),
            DurationChanged(1, 100, 80),
            DurationChanged(2, 100, 110),
        };
        // Batch id 7 is the value getScheduleRevisedEventNodeWithSyntheticBatchId is asked to
        // find.
        var batch = new ScheduleRevisionBatch(new SyntheticBatch(7, 0, false, new SyntheticEvent[0]), new SyntheticEvent[0], revisions, 0, 0);
        // Each idx matches the event's position. The deltas sum to 600 + 2*Day + 60 - 30 + 4*Day +
        // 2*Day = 8*Day + 630 minutes.
        var events = new[]
        {
            Event(0, 0, 0, 600, SimulationEventDetail.NewRevision(batch)),
            Event(1, 0, 2 * Day, 2 * Day, SimulationEventDetail.NewInterval(Delaying(0, IntervalStatus.Postponing))),
            Event(2, 2 * Day, 2 * Day, 60, SimulationEventDetail.NewStartJumps(new[] { new StartJump(1, false, false) })),
            Event(3, 2 * Day, 2 * Day, -30, SimulationEventDetail.NewForwardPassModeChangedTo(global::Primavera.Scheduling.ForwardPassMode.SDA)),
            Event(4, 2 * Day, 6 * Day, 4 * Day, SimulationEventDetail.NewInterval(Delaying(1, IntervalStatus.Stalling))),
            Event(5, 6 * Day, 8 * Day, 2 * Day, SimulationEventDetail.NewInterval(Delaying(1, IntervalStatus.Stalling))),
        };
        // The period runs between the two snapshot data dates, 0 (Mon 1/1) and 8 * Day (Tue 1/9).
        var diff = new Customization.CustomizedDiff(0, Snapshot(0, 3), Snapshot(8 * Day, 3), null, null, null, null, null, null);
        // 10 * Day is what the first test reads as the period's initial target finish. 20 * Day
        // lands on Sun 1/21, where the working-interval count ends.
        return new DiffSimulation(diff, Arr(events), 0, 0, new (int, ScheduleRevisionBatch)[] { (0, batch) }, 3, 6, 10 * Day, 10 * Day, 20 * Day, 20 * Day, 0, new DurationConsumptionInterval[0]);
    }

    static (Da.Timeline, SuperListBoxController) Build(TimelinePartitionScheme scheme)
    {
        var listBox = new SuperListBoxController();
        // The controller is returned with the timeline so tests can read, expand and collapse its
        // rows.
        return (TimelineModule.createTimeline(default, listBox, scheme, Schedule(), Arr(Simulation())), listBox);
    }

    /// <summary>
    /// Single throws when the row is hidden under a collapsed parent, so only visible nodes can be
    /// fetched this way.
    /// </summary>
    static TimelineNode NodeOf(SuperListBoxController listBox, int id) => (TimelineNode)listBox.VisibleItems.Single(i => i.Id == id).Data;

    [Fact]
    public void CreateTimelineLaysOutThePeriodItsEventsAndTheRevisionRowsWithGroupsCollapsed()
    {
        var (timeline, listBox) = Build(TimelinePartitionScheme.Compressed);

        // period 0, start instant 1, revised event 2, groups 3 (calendar edited, header row 4, revision 5) and
        // 6 (remaining durations, header row 7, revisions 8-10), progress Mon-Wed 11, engine event 12, progress Wed-Tue 13
        Assert.Equal(new[] { 0, 1, 2, 3, 6, 11, 12, 13 }, listBox.VisibleItems.Select(i => i.Id));
        // Revision groups 3 and 6 sit under revised event 2; every other row sits under the
        // period, whose parent is -1.
        Assert.Equal(new[] { -1, 0, 0, 2, 2, 0, 0, 0 }, listBox.VisibleItems.Select(i => i.ParentId));
        var period = (TimelineNodeType.TimelinePeriod)NodeOf(listBox, 0).nodeType;
        // Worked: initial 10 * Day plus the 8 * Day + 630 minutes of event deltas gives the final
        // 18 * Day + 630.
        Assert.Equal((1, 10 * Day, 18 * Day + 630), (period.Item.periodNumber, period.Item.targetFinishStats.initial, period.Item.targetFinishStats.Final));
        var revised = (TimelineNodeType.ScheduleRevisedEvent)NodeOf(listBox, 2).nodeType;
        Assert.Equal((7, 4), (revised.Item.batchId, revised.Item.numRevisions));
        var group = (TimelineNodeType.ScheduleRevisionGroup)NodeOf(listBox, 6).nodeType;
        Assert.Equal((7, 3), (group.Item.columnHeaderNodeId, group.Item.numRevisions));
        Assert.True(group.Item.revisionKind.IsForecastDurationChangedKind);

        // Expanding group 6 shows its header row (template 700) and then one 710 row per duration
        // revision in the order they were added, so A0 comes first.
        listBox.SetIsCollapsed(6, false);
        var rows = listBox.VisibleItems.Where(i => i.ParentId == 6).ToArray();
        Assert.Same(TimelineModule.forecastDurationChangedHeaders, rows[0].Data);
        Assert.Equal(new[] { 700, 710, 710, 710 }, rows.Select(r => r.TemplateId));
        var target = (RevisionTargetProps.Activity)((ScheduleRevisionProps)rows[1].Data).targetProps;
        Assert.Equal(("A0", "Activity A0"), (target.Item.code, target.Item.name));

        // the hidden calendar revision shows as its collapsed group; the instant is before any event, the engine event its own
        Assert.Equal(3, TimelineModule.bubbleUpCollapsed(timeline, NodeOf(listBox, 3).childNodes[0]).id);
        var sims = Arr(Simulation());
        Assert.True(TimelineModule.convertToSimPtr(sims, new TimelineEventPtr(timeline, 0, 0, 0)).idx.IsNone);
        Assert.Equal(3, TimelineModule.convertToSimPtr(sims, new TimelineEventPtr(timeline, 0, 3, 2 * Day)).idx.Item);

        // the queries that find nodes again in a rebuilt timeline
        Assert.Equal(2, TimelineModule.getScheduleRevisedEventNodeWithSyntheticBatchId(0, 7, timeline).Item.id);
        // Row 11 ends at 2 * Day and row 13 starts there, so an instant on that boundary
        // intersects both; engine event 12 is not a progress row.
        Assert.Equal(new[] { 11, 13 }, TimelineModule.getProgressIntervalNodesIntersectingInstant(2 * Day, timeline).Select(n => n.id));
        // Searching from revised event node 2 for the duration kind returns group 6.
        Assert.Equal(6, TimelineModule.getScheduleRevisionGroupNodeOfKind(SyntheticEventKind.ForecastDurationChangedKind, NodeOf(listBox, 2)).Item.id);
    }

    [Fact]
    public void PartitionDatasetAddsEachActivitysTimelineIntervalsAndTheCalendarsWorkingIntervals()
    {
        var schedule = Schedule();
        var unified = new DelayCalculation.UnifiedDataset(schedule, Arr(Snapshot(0, 3), Snapshot(8 * Day, 3)), TimeSpan.Zero);
        var simulated = new DelayCalculation.SimulatedDataset(null, null, null, unified, null, Arr(Simulation()), TimeSpan.Zero);
        var listBox = new SuperListBoxController();

        // This uses the same Compressed scheme as Build, so the controller shows the same eight
        // rows as the first test.
        var partitioned = DelayCalculation.partitionDataset(default, listBox, TimelinePartitionScheme.Compressed, simulated);

        Assert.Equal(8, listBox.VisibleItems.Count);
        var activities = partitioned.activityTimelineIntervalsAndInstants;
        Assert.Equal(new[] { new ActivityTimelineInterval(0, 2 * Day) }, activities.intervals.rawArrayUnsafe[0].ToArray());
        Assert.Equal(new[] { new ActivityTimelineInterval(2 * Day, 8 * Day) }, activities.intervals.rawArrayUnsafe[1].ToArray()); // two stalls, merged
        // A1's start jump at 2 * Day is recorded as an instant, not as an interval.
        Assert.Equal(new[] { new ActivityTimelineInstant(2 * Day) }, activities.instants.rawArrayUnsafe[1].ToArray());
        // A2 has no delaying interval and no start jump.
        Assert.True(activities.intervals.rawArrayUnsafe[2].IsEmpty);
        // weekdays 8:00-16:00 from the first data date to the latest project finish (Sun 1/21): three working weeks
        var working = partitioned.calendarWorkingIntervals.rawArrayUnsafe[0].ToArray();
        // Jan 1-5, 8-12 and 15-19 give 15 weekday shifts; Jan 20-21 are a weekend. The first shift
        // is minutes 480-960 of Monday 1/1.
        Assert.Equal(15, working.Length);
        Assert.Equal(new CalendarWorkingInterval(480, 960), working[0]);
    }

    /// <summary>
    /// Each group of four numbers is one progress row. Daily cuts at every midnight, so A0's
    /// postponing from 0 to 2 * Day becomes rows 0-1 and 1-2, and the start jump gets its own
    /// zero-length row 2-2. Weekly breaks at day 6 (Sunday 1/7). Compressed runs events 4 and 5 as
    /// a single row from 2 to 8, and no row includes event 3.
    /// </summary>
    [Theory]
    [InlineData("Daily", new[] { 0, 1, 1, 1, 1, 2, 1, 1, 2, 2, 2, 2, 2, 3, 4, 4, 3, 4, 4, 4, 4, 5, 4, 4, 5, 6, 4, 4, 6, 7, 5, 5, 7, 8, 5, 5 })]
    [InlineData("Weekly", new[] { 0, 2, 1, 2, 2, 6, 4, 4, 6, 8, 5, 5 })]
    [InlineData("Compressed", new[] { 0, 2, 1, 2, 2, 8, 4, 5 })]
    public void PartitionSchemesCutProgressAtMidnightAndSundayAndStopAtOtherEvents(string scheme, int[] expected)
    {
        // Any other name falls through to Compressed.
        var partitionScheme = scheme switch { "Daily" => TimelinePartitionScheme.Daily, "Weekly" => TimelinePartitionScheme.Weekly, _ => TimelinePartitionScheme.Compressed };
        var (_, listBox) = Build(partitionScheme);

        // (start day, finish day, first event, last event) of each progress row, in order
        var progress = listBox.VisibleItems.Select(i => i.Data).OfType<TimelineNode>()
            .Select(n => n.nodeType).OfType<TimelineNodeType.ProgressInterval>().Select(p => p.Item.simulationPartition)
            .SelectMany(p => new[] { p.start / Day, p.finish / Day, p.firstIdx, p.lastIdx });
        // Integer division turns the start and finish minutes into day numbers, so 2 * Day reads
        // as 2.
        Assert.Equal(expected, progress);
    }

    [Fact]
    public void SortRevisionKindOrdersTheKindsRevisionRowsByItsFirstKeyAndDirection()
    {
        var (timeline, listBox) = Build(TimelinePartitionScheme.Compressed);
        var floatBefore = (RevisionKey.FloatBefore, RevisionKeyDirection.Ascending);
        // All key slots are FloatBefore ascending except one FloatAfter ascending and one
        // AbsoluteMagnitude descending, which the assertions below read back as the
        // remaining-duration keys.
        var keys = new TimelineModule.RevisionSortKeys(floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore,
            floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore,
            (RevisionKey.FloatAfter, RevisionKeyDirection.Ascending), floatBefore, (RevisionKey.AbsoluteMagnitude, RevisionKeyDirection.Descending),
            floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore, floatBefore);
        var kind = SyntheticEventKind.ForecastDurationChangedKind;

        // Magnitude replaces its equivalent AbsoluteMagnitude (keeping its direction) as the first key
        keys = TimelineModule.updateRevisionKey(kind, 1, RevisionKey.Magnitude, keys);
        // AbsoluteMagnitude's slot is dropped and its Descending direction moves to Magnitude.
        // FloatAfter shifts down to the second key and FloatBefore to the third.
        Assert.Equal((RevisionKey.Magnitude, RevisionKeyDirection.Descending), keys.RemainingDurationRevised1);
        Assert.Equal((RevisionKey.FloatAfter, RevisionKeyDirection.Ascending), keys.RemainingDurationRevised2);
        Assert.Equal(floatBefore, keys.RemainingDurationRevised3);
        // Keys of other revision kinds are left as they were.
        Assert.Equal(floatBefore, keys.LagRevised1);

        int[] RevisedActivities()
        {
            // Expands group 6 again before each read, skips its header row and returns each
            // revision row's activity id in display order.
            listBox.SetIsCollapsed(6, false);
            return listBox.VisibleItems.Where(i => i.ParentId == 6).Skip(1)
                .Select(i => ((ForecastDurationChangedEvent)((AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)((ScheduleRevisionProps)i.Data).revision).Item.@event).actId).ToArray();
        }
        // Magnitude descending on the signed changes gives +10 (A2), +5 (A0), -20 (A1); ordering
        // by absolute size would have put A1's 20 first.
        TimelineModule.sortRevisionKind(listBox, kind, keys, timeline);
        Assert.Equal(new[] { 2, 0, 1 }, RevisedActivities()); // +10, +5, -20
        Assert.True(listBox.GetIsCollapsed(3)); // other rows keep their state

        // Switching the first key to Ascending reverses the order to -20, +5, +10.
        keys = TimelineModule.updateRevisionKeyDirection(kind, 1, RevisionKeyDirection.Ascending, keys);
        TimelineModule.sortRevisionKind(listBox, kind, keys, timeline);
        Assert.Equal(new[] { 1, 0, 2 }, RevisedActivities());
    }
}
