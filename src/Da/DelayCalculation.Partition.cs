using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Da.Shared;
using Primavera.Scheduling;
using UtilFs.Collections;

namespace Da;

public static partial class DelayCalculation
{
    /// The working intervals of each processed calendar that overlap the analysis: from the first data date to the
    /// last data date or the latest simulated project finish.
    internal static TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>> getCalendarWorkingIntervals(SimulatedDataset simulated)
    {
        var dataDates = simulated.unified.snapshots.rawArrayUnsafe.Select(s => s.dataDate).DefaultIfEmpty(0).ToArray();
        int windowStart = dataDates.Min();
        int windowFinish = Math.Max(dataDates.Max(), simulated.simulations.rawArrayUnsafe.Select(s => s.maxProjectFinish).DefaultIfEmpty(0).Max());
        return new TypedIndexArray<ReadOnlyMemory<CalendarWorkingInterval>>(
            simulated.unified.schedule.calendars.processedCalendars.rawArrayUnsafe
                .Select(calendar => new ReadOnlyMemory<CalendarWorkingInterval>(calendar.WorkingIntervals
                    .Where(w => w.Finish > windowStart && w.Start < windowFinish)
                    .Select(w => new CalendarWorkingInterval(w.Start, w.Finish)).ToArray()))
                .ToArray());
    }

    /// Lays the simulated dataset out as a timeline under the partition scheme (filling the controller's rows),
    /// with each activity's timeline intervals and instants and the calendars' working intervals.
    public static PartitionedDataset partitionDataset(CancellationToken token, Controls.SuperListBoxController controller,
        TimelinePartitionScheme partitionScheme, SimulatedDataset simulated)
    {
        var sw = Stopwatch.StartNew();
        var schedule = simulated.unified.schedule;
        var timeline = TimelineModule.createTimeline(token, controller, partitionScheme, schedule, simulated.simulations);
        // the controller shows this timeline now: not cancelled past here, so that the rows stay those of the model's timeline
        var intervalsAndInstants = TimelineAggregation.compileActivityTimelineIntervalsAndInstants(schedule, simulated.simulations);
        return new PartitionedDataset(simulated, simulated.customized, simulated.analyzed, simulated.diffed, simulated.unified,
            timeline, intervalsAndInstants, getCalendarWorkingIntervals(simulated), sw.Elapsed);
    }
}
