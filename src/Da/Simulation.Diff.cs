/*
 * Simulates one period between a diff's before and after snapshots, writing into the shared
 * schedule inputs and recording a list of events. It first applies the actuals on or before the
 * period start, schedules once in P6 mode for the initial target finish, then switches to SDA
 * mode, lets simulateIntervals step through the period when it has length, switches back to P6 at
 * the period finish, and applies the synthetic batches in instant order. Every event records the
 * change in target finish since the one before, through the shared currTargetFinish.
 * forecastDurationChanges feeds the default batch, and maxFloat measures the largest float at the
 * start and at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;
using UtilFs.Collections;
using static Primavera.Scheduling.Calendars;

namespace Da;

public static partial class Simulation
{
    /// Simulates one diff on its schedule inputs, which start at the diff's before snapshot. The events are: the switch to
    /// the SDA forward pass, the progress of the period ("go": intervals, jumps and early actuals from the before snapshot's
    /// data date to the after snapshot's), the switch back to P6, then one revision per synthetic batch; the default batch
    /// also revises the remaining durations to the after snapshot's.
    internal static DiffSimulation simulateDiff(CancellationToken token, FSharpFunc<double, Unit> reportFraction,
        Types.UnifiedSchedule<ProcessedCalendar> unified, TypedIndexArray<Types.ScheduleSnapshot> snapshots,
        TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures, SimulationParameters parameters,
        ScheduleInputs<Types.UnifiedCalendarVersion> inputs, Customization.CustomizedDiff diff)
    {
        // The activity inputs are changed in place from here on, so the caller's inputs end in the
        // state after the last revision.
        var acts = inputs.activities.rawArrayUnsafe;
        // periodFinish is clamped to periodStart, so an after data date earlier than the before
        // one gives an empty period with no go events.
        int n = acts.Length, periodStart = diff.before.dataDate, periodFinish = Math.Max(periodStart, diff.after.dataDate);
        var outputs = new ScheduleCalculationOutputs(n, inputs.lags.rawArrayUnsafe.Length);
        var fp = outputs.forwardPass;
        // Both backward pass buffers sit in refs because they are handed to simulateIntervals; the
        // code after it reads bpA.contents.
        var bpA = new FSharpRef<BackwardPassOutput>(outputs.backwardPass);
        var bpB = new FSharpRef<BackwardPassOutput>(new BackwardPassOutput(n));
        var getTargetFinish = new TargetFinishPostStructureChange(inputs, parameters.target);
        // Starts at int.MinValue so the first schedule always raises it.
        var maxProjectFinish = new FSharpRef<int>(int.MinValue);
        var events = new List<SimulationEvent>();

        // actuals on the period start belong to the starting state
        var upcomingStarts = new Queue<ActivityStartedEvent>(diff.actualStarts);
        var upcomingFinishes = new Queue<ActivityFinishedEvent>(diff.actualFinishes);
        var remainingUpdate = new RemainingDurationUpdate(inputs, diff);
        var minRemainingBeforeStall = new Dictionary<int, int>();
        while (upcomingStarts.Count > 0 && upcomingStarts.Peek().actualStart <= periodStart)
        {
            var start = upcomingStarts.Dequeue();
            acts[start.actId].actualStart = start.actualStart;
        }
        // An activity finished by the period start is closed at the period start itself, not at
        // its real finish, with no remaining duration; without a start it also starts there.
        while (upcomingFinishes.Count > 0 && upcomingFinishes.Peek().actualFinish <= periodStart)
        {
            var act = acts[upcomingFinishes.Dequeue().actId];
            if (act.actualStart == int.MaxValue) act.actualStart = periodStart;
            act.actualFinish = periodStart;
            act.remainingDuration = 0;
        }
        // Activities in progress at the period start, and those starting exactly then, get one
        // remaining-duration update each while unfinished; the key check stops an activity found
        // in both lists from being added twice.
        foreach (int a in diff.inProgressActsAtPeriodStart.Concat(diff.actualStarts.Select(e => e.actId).Where(a => acts[a].actualStart == periodStart)))
            if (acts[a].actualFinish == int.MaxValue && !minRemainingBeforeStall.ContainsKey(a))
            {
                var update = remainingUpdate.Invoke(a);
                minRemainingBeforeStall.Add(update.Item1, update.Item2);
            }

        inputs.dataDate = periodStart;
        inputs.currentForwardPassMode = ForwardPassMode.P6;
        // The starting schedule in P6 mode at the period start gives the initial target finish and
        // the float baseline.
        Engine.schedule(parameters.target, inputs, outputs.buffers, fp, bpA.contents);
        updateMaxProjectFinish(maxProjectFinish, fp);
        var currTargetFinish = new FSharpRef<int>(getTargetFinish.Invoke(fp));
        int initialTargetFinish = currTargetFinish.contents;
        int maxActivityFloat = maxFloat(inputs, fp, bpA.contents, 0);

        // Reschedules under the new mode and records an instant event holding the target finish
        // change, then makes that finish current; returns the event's index.
        int switchMode(ForwardPassMode mode, int at)
        {
            inputs.currentForwardPassMode = mode;
            Engine.schedule(parameters.target, inputs, outputs.buffers, fp, bpA.contents);
            updateMaxProjectFinish(maxProjectFinish, fp);
            int targetFinish = getTargetFinish.Invoke(fp);
            events.Add(new SimulationEvent(events.Count, at, at, targetFinish - currTargetFinish.contents, SimulationEventDetail.NewForwardPassModeChangedTo(mode)));
            currTargetFinish.contents = targetFinish;
            return events.Count - 1;
        }

        int switchToSDAModeEventIdx = switchMode(ForwardPassMode.SDA, periodStart);
        int firstGoEventIdx = events.Count;
        var goEvents = new List<SimulationEvent>();
        var consumptionIntervals = new List<DurationConsumptionInterval>();
        // For a period of 250 minutes the fraction per minute is 1/250 and the step passed is 2;
        // for periods under 200 minutes the step is 1.
        if (periodFinish > periodStart)
        {
            int length = periodFinish - periodStart;
            // every activity counts as following the data date, so the data date never jumps past a critical one
            var actIsShifting = new TypedIndexArray<bool>(Enumerable.Repeat(true, n).ToArray());
            simulateIntervals(token, reportFraction, parameters, inputs, diff, goEvents, periodStart, periodFinish, 1.0 / length, Math.Max(1, length / 100),
                outputs.buffers, fp, upcomingStarts, upcomingFinishes, minRemainingBeforeStall,
                new TypedIndexArray<int>(new int[inputs.calendars.rawArrayUnsafe.Length]), new TypedIndexArray<bool>(new bool[n]), new TypedIndexArray<bool>(new bool[n]),
                actIsShifting, new HashSet<int>(), new Engine.ImpulseData(int.MaxValue, int.MaxValue, int.MaxValue), getTargetFinish, new int[n],
                new List<int>(), new List<int>(), new List<int>(), new HashSet<int>(), new List<int>(), new List<int>(), new HashSet<(int, int)>(), new HashSet<(int, int)>(),
                new List<int>(), new HashSet<int>(), new List<StartJump>(), new List<FinishJump>(), new List<ActivityInterval>(), new List<EarlyActual>(),
                consumptionIntervals, bpA, bpB, maxProjectFinish, currTargetFinish, new FSharpRef<int>(int.MaxValue), new FSharpRef<bool>(false),
                new FSharpRef<int>(0), new FSharpRef<int>(periodStart + Math.Max(1, length / 100)), periodStart);
        }
        // Normalized go events are renumbered after the events already listed, so each event's id
        // equals its position.
        foreach (var e in normalizeSimEvents(goEvents.ToArray()))
            events.Add(new SimulationEvent(events.Count, e.start, e.finish, e.targetFinishDelta, e.detail));
        int numGoEvents = events.Count - firstGoEventIdx;
        int targetFinishAfterGo = currTargetFinish.contents;
        // The data date moves to the period finish before the switch back, so that pass schedules
        // from the after snapshot's date.
        inputs.dataDate = periodFinish;
        int switchToP6ModeEventIdx = switchMode(ForwardPassMode.P6, periodFinish);

        var revisions = new List<(int, ScheduleRevisionBatch)>();
        // Seeded with the diff id, so the same diff applies its synthetic events the same way on
        // every run.
        var rand = new Random(diff.id);
        foreach (var batch in diff.syntheticBatches.OrderBy(b => b.instant))
        {
            token.ThrowIfCancellationRequested();
            // ToList applies the batch's own events before the forecast below reads the inputs, so
            // forecast changes are measured against the remaining durations after them.
            var annotated = batch.events.Select(e => applyAndAnnotateSyntheticEvent(unified, snapshots, structures, inputs, rand, e)).ToList();
            var generated = batch.isDefaultBatch ? forecastDurationChanges(inputs, diff.after, minRemainingBeforeStall) : System.Array.Empty<SyntheticEvent>();
            annotated.AddRange(generated.Select(e => applyAndAnnotateSyntheticEvent(unified, snapshots, structures, inputs, rand, e)));
            Engine.schedule(parameters.target, inputs, outputs.buffers, fp, bpA.contents);
            updateMaxProjectFinish(maxProjectFinish, fp);
            int targetFinish = getTargetFinish.Invoke(fp), delta = targetFinish - currTargetFinish.contents;
            // The delta is split into an increase and a decrease part: a delta of -5 gives 0 and
            // 5.
            var revision = new ScheduleRevisionBatch(batch, generated, annotated.ToArray(), Math.Max(0, delta), Math.Max(0, -delta));
            revisions.Add((events.Count, revision));
            events.Add(new SimulationEvent(events.Count, batch.instant, batch.instant, delta, SimulationEventDetail.NewRevision(revision)));
            currTargetFinish.contents = targetFinish;
        }
        // The final float is combined with the starting one, so the result is the larger of the
        // two.
        maxActivityFloat = maxFloat(inputs, fp, bpA.contents, maxActivityFloat);
        // consecutive consumption intervals of the same activities consume as one
        var consumption = new List<DurationConsumptionInterval>();
        // Intervals merge only when one ends exactly where the next starts and their activity ids
        // match in the same order: [10, 20) and [20, 30) give [10, 30).
        foreach (var c in consumptionIntervals)
            if (consumption.Count > 0 && consumption[^1].finish == c.start && consumption[^1].activityIds.AsSpan().SequenceEqual(c.activityIds))
                consumption[^1] = new DurationConsumptionInterval(consumption[^1].start, c.finish, c.activityIds);
            else consumption.Add(c);
        return new DiffSimulation(diff, new TypedIndexArray<SimulationEvent>(events.ToArray()), firstGoEventIdx, numGoEvents, revisions.ToArray(),
            switchToSDAModeEventIdx, switchToP6ModeEventIdx, initialTargetFinish, targetFinishAfterGo, currTargetFinish.contents, maxProjectFinish.contents,
            maxActivityFloat, consumption.ToArray());
    }

    /// The remaining durations the after snapshot gives the existing, unfinished activities, where they differ from the simulated ones.
    static SyntheticEvent[] forecastDurationChanges(ScheduleInputs<Types.UnifiedCalendarVersion> inputs, Types.ScheduleSnapshot after, Dictionary<int, int> minRemainingBeforeStall) =>
        inputs.activities.rawArrayUnsafe
            .Where(act => (act.exists_hasSuspension & ActivityInputs.ExistsBit) != 0 && act.actualFinish == int.MaxValue
                && act.remainingDuration != after.activityRemainingDuration.rawArrayUnsafe[act.id])
            .Select(act => SyntheticEvent.NewForecastDurationChanged(new ForecastDurationChangedEvent(act.id, act.actualStart != int.MaxValue,
                minRemainingBeforeStall.TryGetValue(act.id, out int available) ? available : 0, act.remainingDuration, after.activityRemainingDuration.rawArrayUnsafe[act.id])))
            .ToArray();

    /// The largest finite total float of the existing, unfinished activities (at least atLeast).
    static int maxFloat(ScheduleInputs<Types.UnifiedCalendarVersion> inputs, ForwardPassOutput fp, BackwardPassOutput bp, int atLeast)
    {
        // Starting from atLeast lets a second call keep the larger of the earlier and current
        // results.
        int max = atLeast;
        for (int a = 0; a < inputs.activities.rawArrayUnsafe.Length; a++)
        {
            // Missing and completed activities are skipped.
            if ((inputs.activities.rawArrayUnsafe[a].exists_hasSuspension & ActivityInputs.ExistsBit) == 0 || fp.actStatuses.rawArrayUnsafe[a] == ActivityStatus.Completed) continue;
            // An activity's float is the smaller of its start and finish total floats;
            // int.MaxValue marks no finite float and is ignored.
            int f = Math.Min(bp.actStartTotalFloats.rawArrayUnsafe[a], bp.actFinishTotalFloats.rawArrayUnsafe[a]);
            if (f != int.MaxValue) max = Math.Max(max, f);
        }
        return max;
    }
}
