/*
 * Computes P6-style remaining early dates, then late dates and total floats, over packed
 * ScheduleInputs whose dates are integer minutes. forwardPass walks activities in topological
 * order, deriving each start and finish from the data date, predecessor relationships with their
 * lags, and the constraint. Separate passes then settle ALAP activities, levels of effort and WBS
 * summaries, reusing a successor index held in ScheduleCalculationBuffers. BackwardPass walks the
 * same order in reverse, pushing late bounds to predecessors through Tighten. schedule and
 * scheduleWithImpulse run both passes, in that order, on the same buffers.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Primavera.Scheduling.Calendars;

namespace Primavera.Scheduling
{
    /// P6's critical path method on ScheduleInputs (retained logic, SS lag from early start, lag on the predecessor's calendar).
    /// Start dates are working minutes (NextWorkingMinute), finish dates ends of working minutes (PreviousWorkingMinuteEnd);
    /// dates on different calendars are compared in the working time of the calendar they are applied on.
    public static class Engine
    {
        /// The backward pass measures float against the project finish or against one activity's finish.
        public abstract record BackwardPassTarget : IStructuralEquatable, IStructuralComparable, IComparable
        {
            public static class Tags { public const int ProjectFinish = 0, Activity = 1; }
            public abstract int Tag { get; }
            internal virtual object Field => null;
            /// <summary>
            /// A single shared instance stands for every project-finish target; each NewActivity
            /// call builds a new activity target.
            /// </summary>
            public static BackwardPassTarget ProjectFinish { get; } = new _ProjectFinish();
            public static BackwardPassTarget NewActivity(int item) => new Activity(item);
            public bool IsProjectFinish => Tag == 0;
            public bool IsActivity => Tag == 1;
            /// <summary>
            /// The structural overloads ignore the comparer and fall back to the record's own
            /// equality and hash code.
            /// </summary>
            public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
            public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
            /// <summary>
            /// Tag 0 is the project finish and tag 1 an activity. Field is the activity id, or null
            /// for the project finish, and the tag and field of both sides are handed to
            /// Union.Compare.
            /// </summary>
            public int CompareTo(object other, IComparer comparer) => Union.Compare(comparer, Tag, Field, ((BackwardPassTarget)other).Tag, ((BackwardPassTarget)other).Field);
            public int CompareTo(object other) => CompareTo(other, LanguagePrimitives.GenericComparer);
            internal sealed record _ProjectFinish : BackwardPassTarget { public override int Tag => 0; }
            public sealed record Activity(int Item) : BackwardPassTarget { public override int Tag => 1; internal override object Field => Item; }
        }

        /// What changed since the last call. The engine always recalculates everything, so this is only a hint.
        public sealed class Impulse
        {
            /// <summary>
            /// The constructor is private, so the three static instances with tags 0 to 2 are the
            /// only values. NotProvided and NewSoftDependenciesChanged return existing instances.
            /// </summary>
            Impulse(int tag) { Tag = tag; }
            public int Tag { get; }
            public static Impulse None { get; } = new Impulse(0);
            public static Impulse NotProvided => None;
            public static Impulse ShiftingChanged { get; } = new Impulse(1);
            public static Impulse SoftDependenciesChanged { get; } = new Impulse(2);
            /// The spelling src/Da/Simulation.Intervals.cs uses.
            public static Impulse NewSoftDependenciesChanged => SoftDependenciesChanged;
        }

        /// Real minutes from the data date until the remaining dates next change other than by following the data date:
        /// an activity's remaining start is reached by the data date (IsShifting change), a data-date-driven start jumps
        /// over a non-working period (start jump), or a data-date-driven finish jumps over one (finish jump).
        /// int.MaxValue: none.
        public sealed class ImpulseData
        {
            /// <summary>
            /// These are public mutable fields because FillImpulseData overwrites all three on the
            /// instance it is given, so one instance can be refilled on every call.
            /// </summary>
            public int minUntilNextPotentialIsShiftingChange, minUntilNextStartJump, minUntilNextFinishJump;
            public ImpulseData(int minUntilNextPotentialIsShiftingChange, int minUntilNextStartJump, int minUntilNextFinishJump)
            {
                this.minUntilNextPotentialIsShiftingChange = minUntilNextPotentialIsShiftingChange;
                this.minUntilNextStartJump = minUntilNextStartJump;
                this.minUntilNextFinishJump = minUntilNextFinishJump;
            }
        }

        public static class ImpulseDataModule
        {
            /// Shared; only pass it with computeImpulseData = false.
            public static ImpulseData empty { get; } = new ImpulseData(int.MaxValue, int.MaxValue, int.MaxValue);
        }

        /// <summary>
        /// Max marks an absent actual date or an unbounded late bound. Min marks an absent finish
        /// floor or resume date.
        /// </summary>
        const int Max = int.MaxValue, Min = int.MinValue;

        /// <summary>
        /// An activity without the exists bit gets -1 dates from the forward pass and is skipped by
        /// every later step.
        /// </summary>
        static bool Exists(ActivityInputs a) => (a.exists_hasSuspension & ActivityInputs.ExistsBit) != 0;
        static ActivityType TypeOf(ActivityInputs a) => (ActivityType)(a.predsOffset_activityType & 7);
        static bool IsSpanning(ActivityType t) => t == ActivityType.LevelOfEffort || t == ActivityType.WbsSummary;
        /// <summary>
        /// The packed field holds the type in its low three bits and the first predecessor
        /// relationship id above them, so 42 decodes to offset 5 and type bits 2.
        /// </summary>
        static int PredsStart(ActivityInputs a) => a.predsOffset_activityType >> 3;
        /// <summary>
        /// An activity's predecessor relationships run up to the next activity's offset, so offsets
        /// must not decrease with activity id, as Create's prefix sums ensure. The last activity's
        /// run ends at relCount.
        /// </summary>
        static int PredsEnd(ActivityInputs[] acts, int id, int relCount) => id + 1 < acts.Length ? PredsStart(acts[id + 1]) : relCount;
        /// <summary>
        /// FS and SS bind the successor's start, FF and SF its finish. SS and SF measure from the
        /// predecessor's start, FS and FF from its finish.
        /// </summary>
        static bool DrivesStart(RelationshipType t) => t == RelationshipType.FinishStart || t == RelationshipType.StartStart;
        static bool FromStart(RelationshipType t) => t == RelationshipType.StartStart || t == RelationshipType.StartFinish;
        static int Minutes(ProcessedCalendar cal, DateTime date) => dateTimeToMin(cal, date);
        /// <summary>
        /// Zero lag and the Max sentinel pass through unchanged, so an unbounded date never turns
        /// into a working minute. A negative lag subtracts working minutes.
        /// </summary>
        static int AddLag(ProcessedCalendar cal, int date, int lag) => lag == 0 || date == Max ? date : cal.AddWorkingMinutes(date, lag);

        /// The secondary constraint of a primary "on or after"/"on or before" constraint: (date, onFinish, isLate).
        static FSharpValueOption<(DateTime, bool, bool)> Secondary(ActivityConstraint c) => c switch
        {
            ActivityConstraint.EarlyDate e when e.Item.Item2.IsSome => FSharpValueOption<(DateTime, bool, bool)>.NewValueSome((e.Item.Item2.Item.Item, e.Item.Item2.Item.IsFinishOnOrBefore, true)),
            ActivityConstraint.LateDate l when l.Item.Item2.IsSome => FSharpValueOption<(DateTime, bool, bool)>.NewValueSome((l.Item.Item2.Item.Item, l.Item.Item2.Item.IsFinishOnOrAfter, false)),
            _ => FSharpValueOption<(DateTime, bool, bool)>.ValueNone,
        };

        /// The remaining lag of rel (an entry of predecessorRelationships among activity's predecessors): the lag still to run
        /// from the data date once the predecessor's driving date is actual, else the whole lag.
        public static int computeRemainingLag<T>(ScheduleInputs<T> inputs, ActivityInputs activity, RelationshipInputs rel)
        {
            // rel's position is found by linear search in the activity's predecessor run, taking
            // the first equal entry, because lags are indexed by that position.
            var rels = inputs.predecessorRelationships.rawArrayUnsafe;
            int end = PredsEnd(inputs.activities.rawArrayUnsafe, activity.id, rels.Length), relId = PredsStart(activity);
            while (relId < end && !rels[relId].Equals(rel)) relId++;
            if (relId == end) throw new ArgumentException("the relationship is not one of the activity's predecessors", nameof(rel));
            var pred = inputs.activities.rawArrayUnsafe[rel.OtherActivityId];
            // The driving date is the predecessor's actual start for SS and SF, and its actual
            // finish for FS and FF.
            return RemainingLag(inputs, inputs.lags.rawArrayUnsafe[relId], pred, FromStart(rel.RelType) ? pred.actualStart : pred.actualFinish);
        }

        /// <summary>
        /// Without an actual driving date the whole lag applies. Otherwise the working time elapsed
        /// on the predecessor's calendar between that date and the data date is used up. Example: a
        /// 480-minute lag with 300 minutes elapsed leaves 180, and with 600 elapsed it leaves 0.
        /// </summary>
        static int RemainingLag<T>(ScheduleInputs<T> inputs, int lag, ActivityInputs pred, int actualDrivingDate) =>
            actualDrivingDate == Max ? lag
            : lag <= 0 ? 0
            : Math.Max(0, lag - inputs.calendars.rawArrayUnsafe[pred.calendarId].GetWorkingMinutesBetween(actualDrivingDate, inputs.dataDate));

        /// Forward pass from the data date: statuses, remaining early dates (ALAP activities placed, levels of effort and
        /// WBS summaries spanned), projectFinish, remLags; and, when computeImpulseData, impulseData.
        public static void forwardPass<T>(bool computeImpulseData, ScheduleInputs<T> inputs, ScheduleCalculationBuffers buffers,
            ForwardPassOutput output, Impulse impulse, ImpulseData impulseData)
        {
            // Topological order guarantees each predecessor's es and ef are written before any
            // successor reads them.
            var acts = inputs.activities.rawArrayUnsafe; var rels = inputs.predecessorRelationships.rawArrayUnsafe;
            var cals = inputs.calendars.rawArrayUnsafe; var lags = inputs.lags.rawArrayUnsafe; var remLags = inputs.remLags.rawArrayUnsafe;
            var es = output.actRemStarts.rawArrayUnsafe; var ef = output.actRemFinishes.rawArrayUnsafe; var st = output.actStatuses.rawArrayUnsafe;
            int dd = inputs.dataDate; bool sda = inputs.currentForwardPassMode.IsSDA;
            bool anyLoe = false, anyWbs = false;
            foreach (int a in inputs.topoSortedActivityIds)
            {
                var act = acts[a];
                if (!Exists(act)) { st[a] = ActivityStatus.Waiting; es[a] = ef[a] = -1; continue; }
                if (act.actualFinish != Max)
                {
                    // Completed activities keep their actual dates, and without an actual start
                    // the start falls back to the actual finish.
                    st[a] = ActivityStatus.Completed; es[a] = act.actualStart != Max ? act.actualStart : act.actualFinish; ef[a] = act.actualFinish;
                    continue;
                }
                var type = TypeOf(act); var cal = cals[act.calendarId];
                bool started = act.actualStart != Max;
                st[a] = started ? ActivityStatus.Executing : ActivityStatus.Waiting;
                // startFloor begins at the data date, so remaining work never starts before it. A
                // finishFloor of Min and mandatory dates of Max mean no bound yet.
                int startFloor = dd, finishFloor = Min, mandatoryStart = Max, mandatoryFinish = Max;
                // A started, suspended activity with a resume date cannot continue before that
                // resume date.
                if (started && (act.exists_hasSuspension & ActivityInputs.HasSuspensionBit) != 0
                    && inputs.activitySuspendResumeDates.TryGetValue(a, out var suspendResume) && suspendResume.Item2 != Min)
                    startFloor = Math.Max(startFloor, suspendResume.Item2);
                // retained logic: predecessors hold back the remaining work (SS no longer applies once started); SDA: not for started ones
                if (!(started && sda))
                    for (int r = PredsStart(act), end = PredsEnd(acts, a, rels.Length); r < end; r++)
                    {
                        var rel = rels[r];
                        // Inactive relationships bind nothing.
                        if (!rel.IsActive) continue;
                        int p = rel.OtherActivityId; var pred = acts[p]; var relType = rel.RelType;
                        // Levels of effort and WBS summaries drive no successor, and a started
                        // activity ignores SS because its start is already fixed.
                        if (!Exists(pred) || IsSpanning(TypeOf(pred)) || (started && relType == RelationshipType.StartStart)) continue;
                        bool fromStart = FromStart(relType);
                        int actual = fromStart ? pred.actualStart : pred.actualFinish, date;
                        // When the driving date is actual, the lag still to run is stored in
                        // remLags and counted from the data date. Example: 180 remaining minutes
                        // put the bound 180 working minutes of the predecessor's calendar after
                        // the data date.
                        if (actual != Max)
                        {
                            remLags[r] = RemainingLag(inputs, lags[r], pred, actual);
                            date = AddLag(cals[pred.calendarId], dd, remLags[r]);
                        }
                        else
                        {
                            // When the driving date is not actual, the full lag counts from the
                            // predecessor's remaining early start or finish.
                            remLags[r] = lags[r];
                            date = AddLag(cals[pred.calendarId], fromStart ? es[p] : ef[p], lags[r]);
                        }
                        // FS and SS raise the start floor; FF and SF raise the finish floor.
                        if (DrivesStart(relType)) startFloor = Math.Max(startFloor, date); else finishFloor = Math.Max(finishFloor, date);
                    }
                // activityConstraint packs a kind in its low three bits, a flag in bit 3 and a
                // minute date from bit 4 up. The start-side branches below are skipped once the
                // activity has started.
                int code = act.activityConstraint, constraintDate = code >> 4;
                switch (code & 7)
                {
                    case 1: if (!started) startFloor = Math.Max(startFloor, constraintDate); break;
                    case 2: finishFloor = Math.Max(finishFloor, constraintDate); break;
                    // Mandatory dates are not floors: the type switch below uses them in place of
                    // the floors.
                    case 3: if (!started) mandatoryStart = constraintDate; break;
                    case 4: mandatoryFinish = constraintDate; break;
                    case 6:
                        if ((code & 8) != 0) finishFloor = Math.Max(finishFloor, constraintDate);
                        else if (!started) startFloor = Math.Max(startFloor, constraintDate);
                        break;
                    case 7:
                        // This kind takes its date from the secondary constraint, converted with
                        // the activity's calendar base, and the secondary's flag selects the
                        // finish side or the start side.
                        var secondary = Secondary(inputs.activityConstraints.rawArrayUnsafe[a]);
                        if (secondary.IsSome && secondary.Item.Item2) finishFloor = Math.Max(finishFloor, Minutes(cal, secondary.Item.Item1));
                        else if (secondary.IsSome && !started) startFloor = Math.Max(startFloor, Minutes(cal, secondary.Item.Item1));
                        break;
                }
                int d = act.remainingDuration, s;
                switch (type)
                {
                    case ActivityType.StartMilestone:
                        // A start milestone takes the earlier mandatory date if there is one, or
                        // else the later floor. It is then held at the data date and moved to the
                        // next working minute, with start equal to finish.
                        s = mandatoryStart != Max || mandatoryFinish != Max ? Math.Min(mandatoryStart, mandatoryFinish) : Math.Max(startFloor, finishFloor);
                        es[a] = ef[a] = cal.NextWorkingMinute(Math.Max(s, dd));
                        break;
                    case ActivityType.FinishMilestone:
                        // A finish milestone snaps back to the end of the preceding working minute
                        // instead, and is then held at the data date without further snapping.
                        s = mandatoryStart != Max || mandatoryFinish != Max ? Math.Min(mandatoryStart, mandatoryFinish) : cal.PreviousWorkingMinuteEnd(Math.Max(startFloor, finishFloor));
                        es[a] = ef[a] = Math.Max(s, dd);
                        break;
                    case ActivityType.LevelOfEffort:
                        anyLoe = true;
                        // A level of effort gets only its start here. Its finish floor is saved
                        // for SpanLevelsOfEffort, which sets ef once its successors are placed.
                        es[a] = cal.NextWorkingMinute(startFloor);
                        buffers.loeFinishFloors[a] = finishFloor;
                        break;
                    case ActivityType.WbsSummary:
                        // WBS summaries are dated entirely by SpanWbsSummaries.
                        anyWbs = true;
                        break;
                    default:
                        // A mandatory finish, or otherwise the finish floor, backs the remaining
                        // duration off to find a start; the later of that and the start floor is
                        // used. Example on round-the-clock time: d 120, startFloor 400 and
                        // finishFloor 600 give s = max(400, 480) = 480 and ef 600.
                        if (mandatoryStart != Max) s = cal.NextWorkingMinute(Math.Max(mandatoryStart, dd));
                        else if (mandatoryFinish != Max) s = cal.NextWorkingMinute(Math.Max(cal.AddWorkingMinutes(mandatoryFinish, -d), dd));
                        else
                        {
                            s = cal.NextWorkingMinute(startFloor);
                            if (finishFloor != Min) s = Math.Max(s, cal.NextWorkingMinute(cal.AddWorkingMinutes(finishFloor, -d)));
                        }
                        es[a] = s; ef[a] = cal.AddWorkingMinutes(s, d);
                        break;
                }
            }
            // This first project finish leaves out levels of effort and WBS summaries, whose dates
            // are not set yet. PlaceAlapActivities uses it for activities without successors; the
            // final value, recomputed after spanning, includes them.
            output.projectFinish = ProjectFinish(acts, es, ef, true);
            // The successor index is built only when ALAP placement or level-of-effort spanning
            // will read it.
            if (inputs.topoSortedAlapActivityIds.Count > 0 || anyLoe) BuildSuccessors(acts, rels, buffers);
            PlaceAlapActivities(inputs, buffers, output);
            if (anyLoe) SpanLevelsOfEffort(inputs, buffers, output);
            if (anyWbs) SpanWbsSummaries(inputs, buffers, output);
            output.projectFinish = ProjectFinish(acts, es, ef, false);
            if (computeImpulseData) FillImpulseData(inputs, output, impulseData);
        }

        /// <summary>
        /// Returns the latest remaining finish over existing activities, or Min when there are
        /// none.
        /// </summary>
        static int ProjectFinish(ActivityInputs[] acts, int[] es, int[] ef, bool skipSpanning)
        {
            int finish = Min;
            for (int a = 0; a < acts.Length; a++)
                if (Exists(acts[a]) && !(skipSpanning && IsSpanning(TypeOf(acts[a])))) finish = Math.Max(finish, ef[a]);
            return finish;
        }

        // successor index: succRels[succOffsets[a] ..< succOffsets[a + 1]] are the active rel ids whose predecessor is a
        static void BuildSuccessors(ActivityInputs[] acts, RelationshipInputs[] rels, ScheduleCalculationBuffers b)
        {
            // This is a counting sort: counts go into offsets shifted by one, are prefix-summed,
            // and each active relationship id is placed at its predecessor's cursor. relSuccessors
            // maps an id back to its successor. Example: id 0 with predecessor 2 and id 1 with
            // predecessor 0 give offsets [0,1,1,2].
            var offsets = b.succOffsets; System.Array.Clear(offsets);
            for (int a = 0; a < acts.Length; a++)
                for (int r = PredsStart(acts[a]), end = PredsEnd(acts, a, rels.Length); r < end; r++)
                    if (rels[r].IsActive) { offsets[rels[r].OtherActivityId + 1]++; b.relSuccessors[r] = a; }
            for (int a = 0; a < acts.Length; a++) offsets[a + 1] += offsets[a];
            // Cursors use a copy so that offsets keep each run's start.
            var fill = (int[])offsets.Clone();
            for (int r = 0; r < rels.Length; r++)
                if (rels[r].IsActive) b.succRels[fill[rels[r].OtherActivityId]++] = r;
        }

        // as late as possible without delaying any successor (or, without successors, the project finish); reverse topological order
        static void PlaceAlapActivities<T>(ScheduleInputs<T> inputs, ScheduleCalculationBuffers b, ForwardPassOutput o)
        {
            var acts = inputs.activities.rawArrayUnsafe; var rels = inputs.predecessorRelationships.rawArrayUnsafe; var lags = inputs.lags.rawArrayUnsafe;
            var es = o.actRemStarts.rawArrayUnsafe; var ef = o.actRemFinishes.rawArrayUnsafe; var st = o.actStatuses.rawArrayUnsafe;
            var alap = inputs.topoSortedAlapActivityIds;
            // Reverse topological order places successors first, including ALAP successors already
            // moved later.
            for (int i = alap.Count - 1; i >= 0; i--)
            {
                int a = alap[i]; var act = acts[a];
                // Only waiting activities of constraint kind 5 move; started and completed ones
                // keep their forward-pass dates.
                if (!Exists(act) || st[a] != ActivityStatus.Waiting || (act.activityConstraint & 7) != 5 || IsSpanning(TypeOf(act))) continue;
                var cal = inputs.calendars.rawArrayUnsafe[act.calendarId];
                int startBound = Max, finishBound = Max; bool any = false;
                for (int k = b.succOffsets[a]; k < b.succOffsets[a + 1]; k++)
                {
                    int r = b.succRels[k], s = b.relSuccessors[r]; var relType = rels[r].RelType;
                    if (!Exists(acts[s]) || IsSpanning(TypeOf(acts[s])) || st[s] == ActivityStatus.Completed) continue;
                    if (st[s] == ActivityStatus.Executing && relType == RelationshipType.StartStart) continue;
                    // Each successor bounds this activity by its remaining early start (FS, SS) or
                    // finish (FF, SF) minus the lag on this activity's calendar. Completed and
                    // spanning successors, and SS into started ones, add no bound.
                    int bound = AddLag(cal, DrivesStart(relType) ? es[s] : ef[s], -lags[r]);
                    if (FromStart(relType)) startBound = Math.Min(startBound, bound); else finishBound = Math.Min(finishBound, bound);
                    any = true;
                }
                // With no bounding successor, the project finish caps the activity.
                if (!any) finishBound = o.projectFinish;
                var (ls, lf, _) = LatePoint(cal, TypeOf(act), act.remainingDuration, startBound, false, finishBound, false, false);
                // An activity only ever moves later than its forward-pass start.
                if (ls != Max && ls > es[a]) { es[a] = ls; ef[a] = lf; }
            }
        }

        // a level of effort starts with its start-driving predecessors and finishes with its finish-driving predecessors and
        // the successors it leads into (FS: their start, FF: their finish); it drives nothing
        static void SpanLevelsOfEffort<T>(ScheduleInputs<T> inputs, ScheduleCalculationBuffers b, ForwardPassOutput o)
        {
            var acts = inputs.activities.rawArrayUnsafe; var rels = inputs.predecessorRelationships.rawArrayUnsafe; var lags = inputs.lags.rawArrayUnsafe;
            var es = o.actRemStarts.rawArrayUnsafe; var ef = o.actRemFinishes.rawArrayUnsafe; var st = o.actStatuses.rawArrayUnsafe;
            for (int a = 0; a < acts.Length; a++)
            {
                var act = acts[a];
                if (!Exists(act) || TypeOf(act) != ActivityType.LevelOfEffort || st[a] == ActivityStatus.Completed) continue;
                var cal = inputs.calendars.rawArrayUnsafe[act.calendarId];
                // The finish is the latest of the activity's own finish floor and, for each FS or
                // FF successor, that successor's start or finish minus the lag. Each value is
                // snapped back to the end of a working minute, and SS and SF successors are
                // skipped.
                int floor = b.loeFinishFloors[a], finish = floor == Min ? Min : cal.PreviousWorkingMinuteEnd(floor);
                for (int k = b.succOffsets[a]; k < b.succOffsets[a + 1]; k++)
                {
                    int r = b.succRels[k], s = b.relSuccessors[r]; var relType = rels[r].RelType;
                    if (!Exists(acts[s]) || IsSpanning(TypeOf(acts[s])) || FromStart(relType)) continue;
                    finish = Math.Max(finish, cal.PreviousWorkingMinuteEnd(AddLag(cal, relType == RelationshipType.FinishStart ? es[s] : ef[s], -lags[r])));
                }
                // With none of these, the finish is the start plus the remaining duration; in
                // every case it never precedes the start.
                ef[a] = finish == Min ? cal.AddWorkingMinutes(es[a], act.remainingDuration) : Math.Max(es[a], finish);
            }
        }

        // a WBS summary spans the activities of its WBS node's subtree
        static void SpanWbsSummaries<T>(ScheduleInputs<T> inputs, ScheduleCalculationBuffers b, ForwardPassOutput o)
        {
            var acts = inputs.activities.rawArrayUnsafe; var nodes = inputs.activityWbsNodes.rawArrayUnsafe; var parents = inputs.wbsNodeParents.rawArrayUnsafe;
            var es = o.actRemStarts.rawArrayUnsafe; var ef = o.actRemFinishes.rawArrayUnsafe; var st = o.actStatuses.rawArrayUnsafe;
            // Buffers grow to the node count when too small. They are reset to Max and Min, the
            // neutral values for taking a minimum and a maximum.
            if (b.wbsStarts.Length < parents.Length) { b.wbsStarts = new int[parents.Length]; b.wbsFinishes = new int[parents.Length]; }
            System.Array.Fill(b.wbsStarts, Max); System.Array.Fill(b.wbsFinishes, Min);
            for (int a = 0; a < acts.Length; a++)
            {
                if (!Exists(acts[a]) || TypeOf(acts[a]) == ActivityType.WbsSummary) continue;
                // A completed activity widens the finish but not the start, so a summary's
                // remaining start ignores finished work.
                int start = st[a] == ActivityStatus.Completed ? Max : es[a];
                // Dates fold into the activity's node and every ancestor, and the walk stops at a
                // negative parent. Example: with parents[3]=1 and parents[1]=-1, an activity in
                // node 3 updates nodes 3 and 1.
                for (int node = nodes[a]; node >= 0; node = parents[node])
                {
                    b.wbsStarts[node] = Math.Min(b.wbsStarts[node], start); b.wbsFinishes[node] = Math.Max(b.wbsFinishes[node], ef[a]);
                }
            }
            for (int a = 0; a < acts.Length; a++)
            {
                var act = acts[a];
                if (!Exists(act) || TypeOf(act) != ActivityType.WbsSummary || st[a] == ActivityStatus.Completed) continue;
                // A summary with no node, or no remaining start below it, starts at the first
                // working minute at or after the data date. With no node it also finishes there;
                // otherwise it finishes no earlier than the latest finish below it.
                int node = nodes[a], start = node < 0 || b.wbsStarts[node] == Max
                    ? inputs.calendars.rawArrayUnsafe[act.calendarId].NextWorkingMinute(inputs.dataDate) : b.wbsStarts[node];
                es[a] = start; ef[a] = node < 0 ? start : Math.Max(start, b.wbsFinishes[node]);
            }
        }

        static void FillImpulseData<T>(ScheduleInputs<T> inputs, ForwardPassOutput o, ImpulseData data)
        {
            var acts = inputs.activities.rawArrayUnsafe; var es = o.actRemStarts.rawArrayUnsafe; var ef = o.actRemFinishes.rawArrayUnsafe;
            // Each candidate is a real-minute distance kept at its minimum over all activities,
            // and stays Max when no activity supplies one.
            int dd = inputs.dataDate, shifting = Max, startJump = Max, finishJump = Max;
            for (int a = 0; a < acts.Length; a++)
            {
                var act = acts[a]; var status = o.actStatuses.rawArrayUnsafe[a];
                if (!Exists(act) || status == ActivityStatus.Completed || IsSpanning(TypeOf(act))) continue;
                // A remaining start after the data date is reached as the data date advances. That
                // distance is a shifting candidate, and the jump checks do not apply.
                if (es[a] > dd) { shifting = Math.Min(shifting, es[a] - dd); continue; }
                var cal = inputs.calendars.rawArrayUnsafe[act.calendarId];
                // This is the real minutes until the working interval holding the data date ends.
                // It is 0 when the data date is non-working, and then no jump is recorded.
                int untilNonworking = cal.GetRealTimeDistanceToNextNonworkingPeriodUnsafe(dd);
                if (status == ActivityStatus.Waiting && untilNonworking > 0) startJump = Math.Min(startJump, untilNonworking);
                if (act.remainingDuration > 0 && untilNonworking > 0)
                {
                    // ef-1 is the finish's last worked minute, so its distance to the interval
                    // end, minus one, counts the working minutes after the finish within that
                    // interval. Example: interval [480,1020) with ef 1020 gives 0, raised to 1, so
                    // the finish jumps after one working minute.
                    int workingLeftInFinishPeriod = cal.GetRealTimeDistanceToNextNonworkingPeriodUnsafe(ef[a] - 1) - 1;
                    finishJump = Math.Min(finishJump, cal.AddWorkingMinutes(dd, Math.Max(1, workingLeftInFinishPeriod)) - dd);
                }
            }
            data.minUntilNextPotentialIsShiftingChange = shifting; data.minUntilNextStartJump = startJump; data.minUntilNextFinishJump = finishJump;
        }

        /// <summary>
        /// Tighten keeps the earliest bound. A strictly earlier date replaces the weak flag, while
        /// an equal date leaves it weak only if both are weak. Example: 500 weak, then 500 strong,
        /// leaves 500 strong.
        /// </summary>
        static void Tighten(int[] dates, bool[] weak, int i, int date, bool dateIsWeak)
        {
            if (date < dates[i]) { dates[i] = date; weak[i] = dateIsWeak; }
            else if (date == dates[i]) weak[i] &= dateIsWeak;
        }

        // latest (start, finish) of an activity from its start and finish bounds, and whether the binding bound is weak
        static (int, int, bool) LatePoint(ProcessedCalendar cal, ActivityType type, int duration, int startBound, bool startWeak, int finishBound, bool finishWeak, bool started)
        {
            // Milestones snap each bound on its own side, with no duration. Other activities reach
            // a finish either through the start bound plus the duration (except started ones) or
            // directly through the finish bound, and the earlier wins. Example on round-the-clock
            // time: duration 60, bounds 500 and 600 give finish 560 and start 500.
            int viaStart, viaFinish;
            switch (type)
            {
                case ActivityType.StartMilestone:
                    viaStart = startBound == Max ? Max : cal.NextWorkingMinute(startBound); viaFinish = finishBound == Max ? Max : cal.NextWorkingMinute(finishBound);
                    break;
                case ActivityType.FinishMilestone:
                    viaStart = startBound == Max ? Max : cal.PreviousWorkingMinuteEnd(startBound); viaFinish = finishBound == Max ? Max : cal.PreviousWorkingMinuteEnd(finishBound);
                    break;
                default:
                    viaStart = startBound == Max || started ? Max : cal.AddWorkingMinutes(cal.NextWorkingMinute(startBound), duration);
                    viaFinish = finishBound == Max ? Max : cal.PreviousWorkingMinuteEnd(finishBound);
                    break;
            }
            int finish = Math.Min(viaStart, viaFinish);
            // The weak flag follows whichever side binds; on a tie, both sides must be weak.
            bool weak = viaFinish < viaStart ? finishWeak : viaStart < viaFinish ? startWeak : startWeak && finishWeak;
            bool milestone = type == ActivityType.StartMilestone || type == ActivityType.FinishMilestone;
            // An unbounded finish stays Max for the start too; for milestones the start equals the
            // finish.
            return (finish == Max || milestone ? finish : cal.AddWorkingMinutes(finish, -duration), finish, weak);
        }

        static void BackwardPass<T>(BackwardPassTarget target, ScheduleInputs<T> inputs, ScheduleCalculationBuffers b, ForwardPassOutput o, BackwardPassOutput output)
        {
            var acts = inputs.activities.rawArrayUnsafe; var rels = inputs.predecessorRelationships.rawArrayUnsafe;
            var cals = inputs.calendars.rawArrayUnsafe; var lags = inputs.lags.rawArrayUnsafe;
            var es = o.actRemStarts.rawArrayUnsafe; var ef = o.actRemFinishes.rawArrayUnsafe; var st = o.actStatuses.rawArrayUnsafe;
            var ls = b.lateStarts; var lf = b.lateFinishes; var lsWeak = b.lateStartWeak; var lfWeak = b.lateFinishWeak;
            var startFloats = output.actStartTotalFloats.rawArrayUnsafe; var finishFloats = output.actFinishTotalFloats.rawArrayUnsafe;
            var startWeak = output.actStartIsWeaklyCritical.rawArrayUnsafe; var finishWeak = output.actFinishIsWeaklyCritical.rawArrayUnsafe;
            bool sda = inputs.currentForwardPassMode.IsSDA;
            // For the project-finish target, late finishes start at the project finish. For an
            // activity target they start unbounded, except the target itself, which is pinned to
            // its own remaining early finish.
            System.Array.Fill(ls, Max); System.Array.Fill(lf, target.IsProjectFinish ? o.projectFinish : Max);
            System.Array.Clear(lsWeak); System.Array.Clear(lfWeak);
            if (target is BackwardPassTarget.Activity activityTarget) lf[activityTarget.Item] = ef[activityTarget.Item];
            var topo = inputs.topoSortedActivityIds;
            // Reverse topological order means every successor has pushed its bounds before a
            // predecessor is finalised.
            for (int k = topo.Length - 1; k >= 0; k--)
            {
                int a = topo[k]; var act = acts[a]; var type = TypeOf(act);
                // Skipped activities keep Max floats and are not marked weak.
                startFloats[a] = finishFloats[a] = Max; startWeak[a] = finishWeak[a] = false;
                if (!Exists(act) || st[a] == ActivityStatus.Completed || IsSpanning(type)) continue;
                var cal = cals[act.calendarId];
                bool started = st[a] == ActivityStatus.Executing;
                int code = act.activityConstraint, constraintDate = code >> 4;
                // Constraint bounds are never weak; the start-side branches are skipped for
                // started activities.
                switch (code & 7)
                {
                    case 1: case 3: if (!started) Tighten(ls, lsWeak, a, constraintDate, false); break;
                    case 2: case 4: Tighten(lf, lfWeak, a, constraintDate, false); break;
                    case 7:
                        if ((code & 8) != 0) Tighten(lf, lfWeak, a, constraintDate, false);
                        else if (!started) Tighten(ls, lsWeak, a, constraintDate, false);
                        break;
                    case 6:
                        var secondary = Secondary(inputs.activityConstraints.rawArrayUnsafe[a]);
                        if (secondary.IsSome && secondary.Item.Item2) Tighten(lf, lfWeak, a, Minutes(cal, secondary.Item.Item1), false);
                        else if (secondary.IsSome && !started) Tighten(ls, lsWeak, a, Minutes(cal, secondary.Item.Item1), false);
                        break;
                }
                var (lateStart, lateFinish, weak) = LatePoint(cal, type, act.remainingDuration, ls[a], lsWeak[a], lf[a], lfWeak[a], started);
                ls[a] = lateStart; lf[a] = lateFinish;
                // Floats are working minutes of the activity's calendar between early and late
                // dates, and go negative when the late date is earlier. A started activity has no
                // start float.
                if (lateFinish != Max) finishFloats[a] = cal.GetWorkingMinutesBetweenUnsafe(ef[a], lateFinish);
                if (lateStart != Max && !started) startFloats[a] = cal.GetWorkingMinutesBetweenUnsafe(es[a], lateStart);
                startWeak[a] = finishWeak[a] = weak;
                // An unbounded activity, or a started one in SDA mode, pushes nothing to its
                // predecessors.
                if (lateFinish == Max || (started && sda)) continue;
                // Bounds pushed from a started, suspended activity are marked weak as well.
                bool pushWeak = weak || (started && (act.exists_hasSuspension & ActivityInputs.HasSuspensionBit) != 0);
                for (int r = PredsStart(act), end = PredsEnd(acts, a, rels.Length); r < end; r++)
                {
                    var rel = rels[r]; var relType = rel.RelType; int p = rel.OtherActivityId; var pred = acts[p];
                    if (!rel.IsActive || !Exists(pred) || st[p] == ActivityStatus.Completed || IsSpanning(TypeOf(pred))) continue;
                    if (started && relType == RelationshipType.StartStart) continue;
                    // FS and SS predecessors are bounded from this activity's late start, FF and
                    // SF from its late finish, minus the lag on the predecessor's calendar. The
                    // bound lands on the predecessor's start for SS and SF, and on its finish for
                    // FS and FF.
                    int bound = AddLag(cals[pred.calendarId], DrivesStart(relType) ? lateStart : lateFinish, -lags[r]);
                    if (FromStart(relType)) Tighten(ls, lsWeak, p, bound, pushWeak); else Tighten(lf, lfWeak, p, bound, pushWeak);
                }
            }
        }

        /// Forward pass, then a backward pass to target: total floats and weak criticality.
        public static void schedule<T>(BackwardPassTarget target, ScheduleInputs<T> inputs, ScheduleCalculationBuffers buffers,
            ForwardPassOutput forwardPassOutput, BackwardPassOutput backwardPassOutput)
        {
            // The backward pass reads the forward pass's statuses and dates, so the order is
            // fixed. No impulse data is computed here, so the shared empty instance is passed.
            forwardPass(false, inputs, buffers, forwardPassOutput, Impulse.None, ImpulseDataModule.empty);
            BackwardPass(target, inputs, buffers, forwardPassOutput, backwardPassOutput);
        }

        /// schedule, also filling impulseData.
        public static void scheduleWithImpulse<T>(Impulse impulse, ImpulseData impulseData, BackwardPassTarget target, ScheduleInputs<T> inputs,
            ScheduleCalculationBuffers buffers, ForwardPassOutput forwardPassOutput, BackwardPassOutput backwardPassOutput)
        {
            // The forward pass fills impulseData before the backward pass runs on the same
            // outputs.
            forwardPass(true, inputs, buffers, forwardPassOutput, impulse, impulseData);
            BackwardPass(target, inputs, buffers, forwardPassOutput, backwardPassOutput);
        }
    }
}
