/*
 * Turns a parsed Schedule into engine inputs and reads the remaining early dates back as
 * DateTimes. CalculationScheduleModule.Create checks for cycles with Kahn's algorithm and regroups
 * relationships by successor using prefix-sum offsets. It then converts dates to minutes since
 * midnight of the data date and packs everything into ScheduleInputs. CalculationSchedule holds
 * one set of output buffers, which each Calculate call refills through Engine.forwardPass.
 * EngineHelpers.DetectCycle, built on the same Successors lists, names the activities of one
 * cycle, whereas Create only reports that a cycle exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static Primavera.Scheduling.Calendars;
using static Primavera.Scheduling.Engine;

namespace Primavera.Scheduling
{
    public static class EngineHelpers
    {
        /// One cycle of the schedule's relationships, as the activities along it, if there is any.
        public static FSharpValueOption<Activity[]> DetectCycle(Schedule schedule)
        {
            var acts = schedule.Activities.rawArrayUnsafe;
            var successors = Successors(schedule);
            // state marks each activity, and path is an explicit depth-first stack of (activity,
            // index of the next successor to try), so long chains do not consume the call stack.
            var state = new int[acts.Length]; // 0 unvisited, 1 on the path, 2 done
            var path = new List<(int act, int next)>();
            // Each still-unvisited activity starts a new search, so disconnected parts of the
            // network are covered too.
            for (int root = 0; root < acts.Length; root++)
            {
                if (state[root] != 0) continue;
                path.Add((root, 0)); state[root] = 1;
                while (path.Count > 0)
                {
                    var (a, next) = path[path.Count - 1];
                    // Once all successors have been tried, the activity is marked done (2) and
                    // popped. Done activities are never entered again, so each edge is followed
                    // once.
                    if (next == successors[a].Count) { state[a] = 2; path.RemoveAt(path.Count - 1); continue; }
                    path[path.Count - 1] = (a, next + 1);
                    int s = successors[a][next];
                    // Reaching an activity still on the path closes a cycle, which is the path
                    // from that activity's entry to the top. Example: edges 0→1, 1→2 and 2→1 give
                    // path 0,1,2 when 2 reaches 1, so the result is activities 1 and 2.
                    if (state[s] == 1)
                        return FSharpValueOption<Activity[]>.NewValueSome(path.Skip(path.FindIndex(e => e.act == s)).Select(e => acts[e.act]).ToArray());
                    if (state[s] == 0) { state[s] = 1; path.Add((s, 0)); }
                }
            }
            return FSharpValueOption<Activity[]>.ValueNone;
        }

        internal static List<int>[] Successors(Schedule schedule)
        {
            var successors = new List<int>[schedule.Activities.rawArrayUnsafe.Length];
            for (int a = 0; a < successors.Length; a++) successors[a] = new List<int>();
            // Lists are indexed by predecessor, in relationship order. A duplicated relationship
            // appears twice, which matches Create's indegree count, since that also counts per
            // relationship.
            foreach (var rel in schedule.Relationships) successors[rel.Predecessor].Add(rel.Successor);
            return successors;
        }
    }

    /// Per activity: the start (actual, else remaining early; DateTime.MinValue for finish milestones) and the finish
    /// (actual, else remaining early; DateTime.MinValue for start milestones).
    public sealed record CalculatedDates(TypedIndexArray<DateTime> StartDates, TypedIndexArray<DateTime> FinishDates);

    /// One parsed schedule set up for the engine as P6 would calculate it at its data date. Activity ids are the indices of
    /// Schedule.Activities, rel ids the positions of the relationships grouped by successor, dates minutes since BaseDate.
    public sealed class CalculationSchedule
    {
        public Schedule Schedule { get; }
        public DateTime BaseDate { get; }
        public ScheduleInputs<Calendar> Inputs { get; }
        public ScheduleCalculationOutputs Outputs { get; }

        internal CalculationSchedule(Schedule schedule, DateTime baseDate, ScheduleInputs<Calendar> inputs)
        {
            Schedule = schedule; BaseDate = baseDate; Inputs = inputs;
            // Outputs are sized once from the inputs and reused; each Calculate overwrites them.
            Outputs = new ScheduleCalculationOutputs(inputs.activities.rawArrayUnsafe.Length, inputs.lags.rawArrayUnsafe.Length);
        }

        public CalculatedDates Calculate()
        {
            // Only the forward pass runs, without impulse data, which is why the shared empty
            // ImpulseData may be passed.
            forwardPass(false, Inputs, Outputs.buffers, Outputs.forwardPass, Impulse.None, ImpulseDataModule.empty);
            var acts = Inputs.activities.rawArrayUnsafe; var fp = Outputs.forwardPass;
            var starts = new DateTime[acts.Length]; var finishes = new DateTime[acts.Length];
            for (int a = 0; a < acts.Length; a++)
            {
                // The low three bits hold the activity type; the bits above them hold the
                // predecessor offset.
                var type = (ActivityType)(acts[a].predsOffset_activityType & 7);
                // An absent actual date is int.MaxValue, in which case the forward pass's
                // remaining early date is used. Minutes are added to BaseDate, so 510 is 08:30 on
                // the data date's day.
                int start = acts[a].actualStart != int.MaxValue ? acts[a].actualStart : fp.actRemStarts.rawArrayUnsafe[a];
                int finish = acts[a].actualFinish != int.MaxValue ? acts[a].actualFinish : fp.actRemFinishes.rawArrayUnsafe[a];
                // Each milestone has one side set to DateTime.MinValue: finish milestones have no
                // start, start milestones no finish.
                starts[a] = type == ActivityType.FinishMilestone ? DateTime.MinValue : BaseDate.AddMinutes(start);
                finishes[a] = type == ActivityType.StartMilestone ? DateTime.MinValue : BaseDate.AddMinutes(finish);
            }
            return new CalculatedDates(new TypedIndexArray<DateTime>(starts), new TypedIndexArray<DateTime>(finishes));
        }
    }

    public static class CalculationScheduleModule
    {
        /// Sets the schedule up for the engine; an error when its relationships form a cycle.
        public static FSharpResult<CalculationSchedule, string> Create(Schedule schedule)
        {
            var acts = schedule.Activities.rawArrayUnsafe; int n = acts.Length;
            // Minute 0 is midnight of the data date. A data date of 08:30 becomes the engine's
            // data date of minute 510, passed at the end of the inputs.
            var baseDate = schedule.DataDate.Date;
            var calendars = schedule.Calendars.rawArrayUnsafe.Select(c => new ProcessedCalendar(c, baseDate)).ToArray();
            // The value is rounded down, so a time 30 seconds before the base date gives -1.
            int Minute(DateTime d) => (int)Math.Floor((d - baseDate).TotalMinutes);
            // int.MaxValue matches the engine's Max, meaning there is no actual date.
            int Actual(FSharpValueOption<DateTime> d) => d.IsSome ? Minute(d.Value) : int.MaxValue;

            // topological order (Kahn)
            var successors = EngineHelpers.Successors(schedule);
            // Kahn's algorithm: topo doubles as the queue. Each activity is appended when its last
            // incoming relationship has been counted off.
            var indegree = new int[n];
            foreach (var rel in schedule.Relationships) indegree[rel.Successor]++;
            var topo = new List<int>(n);
            for (int a = 0; a < n; a++) if (indegree[a] == 0) topo.Add(a);
            for (int i = 0; i < topo.Count; i++)
                foreach (int s in successors[topo[i]]) if (--indegree[s] == 0) topo.Add(s);
            // Fewer than n ordered activities means some kept a positive indegree, which only a
            // cycle causes. Example: 0→1 and 1→0 leave both at indegree 1 and topo empty.
            if (topo.Count < n) return FSharpResult<CalculationSchedule, string>.NewError("The relationships form a cycle.");

            // relationships grouped by successor
            var byPred = schedule.Relationships.rawArrayUnsafe;
            // OrderBy is stable, so relationships with the same successor keep their input order.
            // These positions become the relationship ids that lags share.
            var rels = byPred.OrderBy(r => r.Successor).ToArray();
            // These are prefix-sum offsets per successor. Example: successors [2,0,2] over 3
            // activities count to [0,1,0,2], which sums to [0,1,1,3]. Activity 0 owns ids 0..0,
            // activity 1 none, and activity 2 ids 1..2.
            var predOffsets = new int[n + 1];
            foreach (var rel in rels) predOffsets[rel.Successor + 1]++;
            for (int a = 0; a < n; a++) predOffsets[a + 1] += predOffsets[a];

            // Only started, unfinished activities with a suspend date are entered. A missing
            // resume date is stored as int.MinValue, which the forward pass checks for.
            var suspendResume = new Dictionary<int, (int, int)>();
            var activities = new ActivityInputs[n];
            for (int a = 0; a < n; a++)
            {
                var act = acts[a];
                int actualStart = Actual(act.ActualStart), actualFinish = Actual(act.ActualFinish);
                bool suspended = act.SuspendDate.IsSome && actualStart != int.MaxValue && actualFinish == int.MaxValue;
                if (suspended) suspendResume[a] = (Actual(act.SuspendDate), act.ResumeDate.IsSome ? Actual(act.ResumeDate) : int.MinValue);
                // A finished activity gets zero remaining duration. The exists bit is set on every
                // activity built here.
                activities[a] = new ActivityInputs(a, ActivityInputs.pack(predOffsets[a], act.ActivityType), Helpers.mapActivityConstraint(baseDate, act.Constraint),
                    actualStart, actualFinish, actualFinish != int.MaxValue ? 0 : act.RemainingDuration, act.Calendar,
                    (byte)(ActivityInputs.ExistsBit | (suspended ? ActivityInputs.HasSuspensionBit : 0)));
            }
            var wbs = schedule.WbsNodes.rawArrayUnsafe;
            // Lags follow the successor-grouped relationship order. The cloned copy gives the
            // second lag array its own storage, so writes to one do not reach the other.
            var lags = rels.Select(r => r.Lag).ToArray();
            // The relationship list grouped by successor stores predecessor ids, and a second list
            // ordered by predecessor stores successor ids. The ALAP list keeps topological order,
            // and the data date is given as its minute offset.
            var inputs = new ScheduleInputs<Calendar>(
                new TypedIndexArray<ActivityInputs>(activities),
                new TypedIndexArray<ActivityConstraint>(acts.Select(a => a.Constraint).ToArray()),
                new TypedIndexArray<int>(Enumerable.Range(0, n).ToArray()),
                new TypedIndexArray<int>(acts.Select(a => a.Wbs).ToArray()),
                suspendResume,
                new TypedIndexArray<ProcessedCalendar>(calendars),
                new TypedIndexArray<Calendar>(schedule.Calendars.rawArrayUnsafe),
                new TypedIndexArray<RelationshipInputs>(rels.Select(r => RelationshipInputs.create(true, r.Lag != 0, r.Type, r.Predecessor)).ToArray()),
                rels.OrderBy(r => r.Predecessor).Select(r => RelationshipInputs.create(true, r.Lag != 0, r.Type, r.Successor)).ToArray(),
                new TypedIndexArray<int>(lags), new TypedIndexArray<int>((int[])lags.Clone()),
                new TypedIndexArray<bool>(wbs.Select(_ => true).ToArray()),
                new TypedIndexArray<int>(Enumerable.Range(0, wbs.Length).ToArray()),
                new TypedIndexArray<int>(wbs.Select(w => w.Parent).ToArray()),
                topo.ToArray(),
                topo.Where(a => acts[a].Constraint.IsAsLateAsPossible).ToList(),
                0, Minute(schedule.DataDate), 0, ForwardPassMode.P6);
            // Success carries the schedule, its base date and the packed inputs, with outputs not
            // yet computed.
            return FSharpResult<CalculationSchedule, string>.NewOk(new CalculationSchedule(schedule, baseDate, inputs));
        }
    }
}
