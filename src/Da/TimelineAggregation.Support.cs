/*
 * Turns per-activity progress accumulators into day-based stats, supplies the field-by-field
 * comparison and equality those records use, and compiles a simulation's event stream into
 * per-activity timeline intervals and instants. The two accessors put each record's fields into a
 * fixed-order array, and compareFrom and equalFrom walk those arrays from a starting index, so the
 * order of the array literals sets comparison precedence. Invoke makes one pass over the events
 * and builds both dictionaries and their counts together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Da.Shared;
using Microsoft.FSharp.Core;
using static Da.Simulation;

namespace Da;

public static partial class TimelineAggregation
{
    /// <summary>
    /// The seven minute counts in the order that sets comparison precedence; reordering them
    /// changes how accumulators sort.
    /// </summary>
    static int[] accumulatorFields(ActivityProgressStatsAccumulator a) =>
        [a._criticalDelay, a._nearCriticalDelay, a._nonCriticalDelay, a._ooss, a._earlyFinish, a._delayImpact, a._accelImpact];

    /// <summary>
    /// The nine day values in field order; index 0 is _criticalDelayDays, which the "remaining"
    /// comparisons and equality skip by starting at 1.
    /// </summary>
    static double[] statsFields(ActivityProgressStats s) =>
        [s._criticalDelayDays, s._nearCriticalDelayDays, s._nonCriticalDelayDays, s._totalDelayDays, s._prematureStart,
         s._earlyFinish, s._delayImpactDays, s._accelImpactDays, s._netImpactDays];

    /// <summary>
    /// Lexicographic comparison from index start: the first unequal element decides, and 0 means
    /// every element from start on is equal. y must be at least as long as x; each caller passes
    /// two arrays from the same accessor, so their lengths match.
    /// </summary>
    static int compareFrom<T>(T[] x, T[] y, int start) where T : IComparable<T>
    {
        for (int i = start; i < x.Length; i++)
        {
            int c = x[i].CompareTo(y[i]);
            if (c != 0) return c;
        }
        return 0;
    }

    static bool equalFrom(double[] x, double[] y, int start)
    {
        // NaN counts as equal to NaN here, unlike plain ==, so two records with NaN in the same
        // field still compare equal; 0.0 and -0.0 also count as equal.
        for (int i = start; i < x.Length; i++)
            if (!(x[i] == y[i] || (double.IsNaN(x[i]) && double.IsNaN(y[i])))) return false;
        return true;
    }

    // ActivityProgressStatsAccumulator and ActivityProgressStats comparison and equality, field by field in order,
    // past the fields their members compare themselves
    internal static int compareAccumulatorFields(ActivityProgressStatsAccumulator @this, ActivityProgressStatsAccumulator obj, Unit unitVar) =>
        compareFrom(accumulatorFields(@this), accumulatorFields(obj), 0);

    /// <summary>
    /// A null counterpart sorts before this instance: the result is 1 without reading any field.
    /// </summary>
    internal static int compareAccumulatorToObject(ActivityProgressStatsAccumulator @this, object obj, ActivityProgressStatsAccumulator obj2, Unit unitVar) =>
        obj2 == null ? 1 : compareAccumulatorFields(@this, obj2, unitVar);

    /// <summary>
    /// Starting at index 1 means two stats that differ only in _criticalDelayDays compare as 0.
    /// </summary>
    internal static int compareRemainingStatsFields(ActivityProgressStats @this, ActivityProgressStats obj, Unit unitVar) =>
        compareFrom(statsFields(@this), statsFields(obj), 1);

    internal static int compareRemainingStatsFieldsWith(IComparer comp, ActivityProgressStats @this, ActivityProgressStats obj, Unit unitVar) =>
        compareRemainingStatsFields(@this, obj, unitVar);

    /// <summary>
    /// Checks all nine values and tolerates NaN; remainingStatsFieldsEqual below skips index 0,
    /// like compareRemainingStatsFields.
    /// </summary>
    internal static bool statsFieldsEqual(ActivityProgressStats @this, ActivityProgressStats obj, Unit unitVar) =>
        equalFrom(statsFields(@this), statsFields(obj), 0);

    internal static bool remainingStatsFieldsEqual(ActivityProgressStats @this, ActivityProgressStats obj, Unit unitVar) =>
        equalFrom(statsFields(@this), statsFields(obj), 1);

    /// An activity's accumulated minutes as days: delays by criticality and their total, out-of-sequence (premature)
    /// starts and early finishes, and its impacts on the target finish (net = delay + acceleration, which is negative).
    internal static ActivityProgressStats toProgressStats(ActivityProgressStatsAccumulator a) =>
        new ActivityProgressStats(
            a._criticalDelay / 1440.0, a._nearCriticalDelay / 1440.0, a._nonCriticalDelay / 1440.0,
            (a._criticalDelay + a._nearCriticalDelay + a._nonCriticalDelay) / 1440.0,
            a._ooss / 1440.0, a._earlyFinish / 1440.0,
            a._delayImpact / 1440.0, a._accelImpact / 1440.0, (a._delayImpact + a._accelImpact) / 1440.0);

    internal sealed partial class SimulationTimelineCompilation
    {
        /// Per activity: the intervals it was postponing or stalling (adjacent ones merged) and the instants of its
        /// start/finish jumps and early actuals; with the number of each.
        public override (Dictionary<int, List<ActivityTimelineInterval>>, Dictionary<int, List<ActivityTimelineInstant>>, int, int) Invoke(DiffSimulation simulation)
        {
            // Keyed by activity id; an activity gets an entry only once it has at least one
            // interval or instant, so a missing key means none.
            var intervals = new Dictionary<int, List<ActivityTimelineInterval>>();
            var instants = new Dictionary<int, List<ActivityTimelineInstant>>();
            // numIntervals counts intervals after merging; numInstants counts every instant,
            // including several for one activity at the same minute.
            int numIntervals = 0, numInstants = 0;
            void addInstant(int activityId, int instant)
            {
                // Creates the activity's list on first use; the out variable is reassigned so the
                // new list is the one that receives the instant.
                if (!instants.TryGetValue(activityId, out var list)) instants.Add(activityId, list = new List<ActivityTimelineInstant>());
                list.Add(new ActivityTimelineInstant(instant));
                numInstants++;
            }
            // The merge below looks only at an activity's last interval, so it joins intervals
            // only when their events arrive in time order and touch exactly.
            foreach (var e in simulation.events.rawArrayUnsafe)
            {
                switch (e.detail)
                {
                    // Start jumps, finish jumps and early actuals are all recorded at the event's
                    // start minute; event kinds not matched here add nothing.
                    case SimulationEventDetail.StartJumps jumps:
                        foreach (var jump in jumps.item) addInstant(jump.activityId, e.start);
                        break;
                    case SimulationEventDetail.FinishJumps jumps:
                        foreach (var jump in jumps.item) addInstant(jump.activityId, e.start);
                        break;
                    case SimulationEventDetail.EarlyActuals actuals:
                        foreach (var actual in actuals.item) addInstant(actual.activityId, e.start);
                        break;
                    case SimulationEventDetail.Interval interval:
                        foreach (var activityInterval in interval.item)
                        {
                            // Only postponing and stalling statuses become intervals; other
                            // statuses of the same activity are skipped.
                            if (activityInterval.status != IntervalStatus.Postponing && activityInterval.status != IntervalStatus.Stalling) continue;
                            if (!intervals.TryGetValue(activityInterval.activityId, out var list))
                                intervals.Add(activityInterval.activityId, list = new List<ActivityTimelineInterval>());
                            // Example: a stored [100, 200] and an event [200, 350] become the
                            // single interval [100, 350] and numIntervals stays 1; an event
                            // starting at 210 would add a second interval instead.
                            if (list.Count > 0 && list[list.Count - 1].Finish == e.start)
                                list[list.Count - 1] = new ActivityTimelineInterval(list[list.Count - 1].Start, e.finish);
                            else
                            {
                                list.Add(new ActivityTimelineInterval(e.start, e.finish));
                                numIntervals++;
                            }
                        }
                        break;
                }
            }
            return (intervals, instants, numIntervals, numInstants);
        }
    }
}
