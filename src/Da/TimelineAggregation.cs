/*
 * Turns per-simulation event streams into per-activity timelines and per-activity delay and impact
 * summaries. compileActivityTimelineIntervalsAndInstants maps every simulation in parallel to
 * per-activity interval and instant lists. It then packs each activity's entries into shared flat
 * arrays and hands out ReadOnlyMemory slices indexed by activity id. computeProgressImpacts and
 * computeProgressStats each walk one inclusive index range of a simulation's events and switch on
 * the event detail (start jumps, finish jumps, early actuals, intervals), folding each into
 * per-activity totals. The first writes immutable Impacts structs into a caller-owned dictionary;
 * the second mutates ActivityProgressStatsAccumulator objects in place through DelayAccumulation,
 * then filters and sorts the results by earliest recorded impact time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Da.Shared;
using static Da.Simulation;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using UtilFs.Collections;
using FSharp.Collections.ParallelSeq;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using static UtilFs.General;

namespace Da {
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class TimelineAggregation {
        /// <summary>
        /// Mutable per-activity running totals used by computeProgressStats. Instances are held by
        /// reference in a dictionary and updated in place, so changes made through
        /// DelayAccumulation or direct property sets persist without being written back. Every
        /// instance created in this module starts with all seven counters at zero; ooss and
        /// earlyFinish only ever decrease there.
        /// </summary>
        [Serializable] [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ActivityProgressStatsAccumulator : IEquatable<ActivityProgressStatsAccumulator>,
        System.Collections.IStructuralEquatable, IComparable<ActivityProgressStatsAccumulator>, IComparable,
        System.Collections.IStructuralComparable {
        /// <summary>
        /// Renders the record through F# structured "%+A" printf formatting.
        /// </summary>
        public override string ToString() {
            return PrintFormatToString<FSharpFunc<ActivityProgressStatsAccumulator, string>>(new PrintfFormat<
                FSharpFunc<ActivityProgressStatsAccumulator, string>, Unit, string, string,
                ActivityProgressStatsAccumulator>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders null before any non-null instance; two non-null instances are ordered by
        /// compareAccumulatorFields.
        /// </summary>
        public int CompareTo(ActivityProgressStatsAccumulator obj) {
            return ((this == null) ? ((obj == null) ? 0 : (-1)) :
                (obj == null) ? 1 :
                compareAccumulatorFields(this, obj, null));
        }

        public int CompareTo(object obj) {
            return CompareTo((ActivityProgressStatsAccumulator) obj);
        }

        /// <summary>
        /// The cast runs first, so a non-null argument of another type throws InvalidCastException
        /// before any comparison.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            ActivityProgressStatsAccumulator obj2 = (ActivityProgressStatsAccumulator) obj;
            return ((this == null) ? ((obj == null) ? 0 : (-1)) :
                compareAccumulatorToObject(this, obj, obj2, null));
        }

        /// <summary>
        /// Folds the seven counters into one hash, starting from zero, visiting accelImpact first
        /// and criticalDelay last. Each step adds the counter to the previous value shifted left 6
        /// plus the previous value shifted right 2, then adds a fixed constant.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this == null)
                return 0;
            int num = 0;
            // With num still 0 both shifts are 0, so the first step yields just the constant plus
            // accelImpact.
            num = -1640531527 + (_accelImpact + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_delayImpact + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_earlyFinish + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_ooss + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_nonCriticalDelay + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_nearCriticalDelay + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_criticalDelay + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Uses the F# generic equality comparer, so this and the comparer overload produce the
        /// same hash.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Does not consult comp; a matching type defers to the typed Equals, so equality is plain
        /// integer comparison of the counters.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            return (this == null)
                ? (obj == null)
                : ((obj is ActivityProgressStatsAccumulator other) && Equals(other));
        }

        /// <summary>
        /// Equal only when all seven counters match; a null argument never equals a non-null
        /// instance.
        /// </summary>
        public bool Equals(ActivityProgressStatsAccumulator obj) {
            if (this == null)
                return obj == null;
            return (obj != null)
                   && _criticalDelay == obj._criticalDelay
                   && _nearCriticalDelay == obj._nearCriticalDelay
                   && _nonCriticalDelay == obj._nonCriticalDelay
                   && _ooss == obj._ooss
                   && _earlyFinish == obj._earlyFinish
                   && _delayImpact == obj._delayImpact
                   && _accelImpact == obj._accelImpact;
        }

        /// <summary>
        /// A null argument or one of another type fails the as-cast and yields false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var obj2 = obj as ActivityProgressStatsAccumulator;
            return (obj2 != null) && Equals(obj2);
        }
        /// <summary>
        /// Backing field for criticalDelay: sum of clipped overlap days from critical postponing or
        /// stalling intervals. Critical jumps add zero here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int _criticalDelay;
        /// <summary>
        /// Sum of clipped overlaps from near-critical postponing or stalling intervals;
        /// partial-driver jumps reach this counter but add zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int _nearCriticalDelay;
        /// <summary>
        /// Sum of clipped overlaps from postponing or stalling intervals that are neither critical
        /// nor near-critical.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int _nonCriticalDelay;
        /// <summary>
        /// Lowered by forecast minus event start for each early actual that is a start; forecast 20
        /// and start 15 lower it by 5.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int _ooss;
        /// <summary>
        /// Lowered the same way as _ooss, but for early actuals that are finishes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int _earlyFinish;
        /// <summary>
        /// Sum of targetFinishDelta over full-driver jumps and critical postponing or stalling
        /// intervals.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int _delayImpact;
        /// <summary>
        /// Sum of targetFinishDelta over early actuals that have impact.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int _accelImpact;
        /// <summary>
        /// Setters write straight to the backing fields, which is how computeProgressStats and
        /// DelayAccumulation update the shared instance.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int criticalDelay { get => _criticalDelay; set => _criticalDelay = value; }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int nearCriticalDelay { get => _nearCriticalDelay; set => _nearCriticalDelay = value; }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int nonCriticalDelay { get => _nonCriticalDelay; set => _nonCriticalDelay = value; }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int ooss { get => _ooss; set => _ooss = value; }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int earlyFinish { get => _earlyFinish; set => _earlyFinish = value; }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int delayImpact { get => _delayImpact; set => _delayImpact = value; }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int accelImpact { get => _accelImpact; set => _accelImpact = value; }
        /// <summary>
        /// Every caller in this module passes seven zeros and then accumulates into the new
        /// instance.
        /// </summary>
        public ActivityProgressStatsAccumulator(int criticalDelay, int nearCriticalDelay, int nonCriticalDelay,
        int ooss, int earlyFinish, int delayImpact, int accelImpact) {
            _criticalDelay = criticalDelay;
            _nearCriticalDelay = nearCriticalDelay;
            _nonCriticalDelay = nonCriticalDelay;
            _ooss = ooss;
            _earlyFinish = earlyFinish;
            _delayImpact = delayImpact;
            _accelImpact = accelImpact;
        }
    }
        /// <summary>
        /// Hashes all nine ActivityProgressStats fields through the supplied comparer, from
        /// netImpactDays first to criticalDelayDays last. It uses the same shift-and-add mixing as
        /// the accumulator hash, with the final step returned directly.
        /// </summary>
        internal static int hashActivityProgressStats(System.Collections.IEqualityComparer comp,
        ActivityProgressStats @this, Unit unitVar) {
            int num = 0;
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._netImpactDays) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._accelImpactDays) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._delayImpactDays) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._earlyFinish) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._prematureStart) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._totalDelayDays) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._nonCriticalDelayDays) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._nearCriticalDelayDays) + ((num << 6) + (num >> 2)));
            return -1640531527 + (GenericHashWithComparerIntrinsic(comp, @this._criticalDelayDays) + ((num << 6) + (num >> 2)));
        }

        /// <summary>
        /// Builds per-activity timeline views across all simulations. Each simulation is compiled
        /// to per-activity interval and instant lists plus two counts, and the counts size two
        /// shared arrays. Each activity's entries from every simulation are copied into one
        /// contiguous run of those arrays, and the result maps the activity id to ReadOnlyMemory
        /// slices over that run. Ids with no entries keep a default, empty slice, and activity ids
        /// must be below unifiedSchedule.network.numActivities or the final indexing throws.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1 })]
        public static ActivityTimelineIntervalsAndInstants compileActivityTimelineIntervalsAndInstants<a>(
            Types.UnifiedSchedule<a> unifiedSchedule, TypedIndexArray<DiffSimulation> simulations) {
            // PSeq.ordered keeps the parallel results in input order, so source[i] belongs to
            // simulation i and the simulation ranges recorded below line up with the simulation
            // array.
            var source = SeqModule.ToArray(PSeqModule.map(SimulationTimelineCompilation.Instance,
                PSeqModule.ordered(simulations.rawArrayUnsafe)));
            // Per activity id, this holds the first and last simulation index in which the
            // activity has any interval or instant. The copy loop is bounded by it, so simulations
            // outside the range are never probed for that activity.
            var activitySimulationRanges =
                new Dictionary<int, (int, int)>();
            // Because index only increases, the first index is set once and the last is
            // overwritten on every later hit. For an activity seen in simulations 0 and 2 the
            // range ends as (0, 2).
            for (int index = 0; index < source.Length; index++) {
                var valueTuple = source[index];
                var intervals = valueTuple.Item1;
                var instants = valueTuple.Item2;
                // Only the keys matter in this pass; the lists themselves are read again during
                // copying.
                foreach (var keyValuePair in intervals) {
                    FSharpValueOption<(int, int)> valueOption =
                        tryGetValue(activitySimulationRanges, keyValuePair.Key);
                    if (valueOption.IsNone) {
                        activitySimulationRanges[keyValuePair.Key] = (index, index);
                    } else {
                        var valueTuple2 = valueOption.Item;
                        int firstIndex = valueTuple2.Item1;
                        activitySimulationRanges[keyValuePair.Key] = (firstIndex, index);
                    }
                }

                // Instants widen the same range as intervals, so an activity that has only
                // instants in a simulation still includes that simulation.
                foreach (var keyValuePair in instants) {
                    FSharpValueOption<(int, int)> valueOption =
                        tryGetValue(activitySimulationRanges, keyValuePair.Key);
                    if (valueOption.IsNone) {
                        activitySimulationRanges[keyValuePair.Key] = (index, index);
                    } else {
                        var valueTuple2 = valueOption.Item;
                        int item1 = valueTuple2.Item1;
                        activitySimulationRanges[keyValuePair.Key] = (item1, index);
                    }
                }
            }

            // Item3 of each compiled simulation is summed as the total interval count; checked
            // makes an overflowing total throw OverflowException instead of wrapping.
            int intervalCount = 0;
            for (int seqState = 0; seqState < source.Length; seqState++)
                intervalCount = checked(intervalCount + source[seqState].Item3);

            // Item4 is summed the same way to size the instant array.
            int instantCount = 0;
            for (int seqState = 0; seqState < source.Length; seqState++)
                instantCount = checked(instantCount + source[seqState].Item4);

            // One flat backing array per kind; every activity's slice points into these, so no
            // per-activity arrays are allocated.
            var allIntervals = new ActivityTimelineInterval[intervalCount];
            var allInstants = new ActivityTimelineInstant[instantCount];
            int intervalsWritten = 0;
            int instantsWritten = 0;
            // Indexed directly by activity id, so its length sets the upper bound on ids this
            // method accepts.
            var intervalsByActivity =
                new TypedIndexArray<ReadOnlyMemory<ActivityTimelineInterval>>(new
                    ReadOnlyMemory<ActivityTimelineInterval>[unifiedSchedule.network.numActivities]);
            var instantsByActivity =
                new TypedIndexArray<ReadOnlyMemory<ActivityTimelineInstant>>(new
                    ReadOnlyMemory<ActivityTimelineInstant>[unifiedSchedule.network.numActivities]);
            // Dictionary iteration order only decides where each activity's block sits in the flat
            // arrays. Slices are recorded by offset and length, so consumers see the same contents
            // either way.
            foreach (KeyValuePair<int, (int, int)> keyValuePair in activitySimulationRanges) {
                int key = keyValuePair.Key;
                var valueTuple = keyValuePair.Value;
                int firstSimulation = valueTuple.Item1;
                int lastSimulation = valueTuple.Item2;
                // Snapshot of the write cursors before this activity's copies; each slice length
                // is the cursor's advance. An activity with intervals but no instants gets a
                // zero-length instant slice at the current cursor.
                int intervalsOffset = intervalsWritten;
                int instantsOffset = instantsWritten;
                // The upper bound includes lastSimulation. A simulation inside the range that
                // lacks this activity contributes nothing, e.g. simulation 1 for the range (0, 2).
                for (int index = firstSimulation; index < lastSimulation + 1; index++) {
                    var valueTuple1 = source[index];
                    var intervals = valueTuple1.Item1;
                    var instants = valueTuple1.Item2;
                    // Entries are appended in simulation order and, within one simulation, in list
                    // order, so each slice is grouped by simulation index.
                    FSharpValueOption<List<ActivityTimelineInterval>> valueOption1 =
                        tryGetValue(intervals, key);
                    if (valueOption1.IsSome) {
                        foreach (var timelineInterval in valueOption1.Item) {
                            allIntervals[intervalsWritten] = timelineInterval;
                            intervalsWritten++;
                        }
                    }

                    FSharpValueOption<List<ActivityTimelineInstant>> valueOption2 =
                        tryGetValue(instants, key);
                    if (valueOption2.IsSome) {
                        foreach (var timelineInstant in valueOption2.Item) {
                            allInstants[instantsWritten] = timelineInstant;
                            instantsWritten++;
                        }
                    }
                }

                // Writes through rawArrayUnsafe, so the key is used as a plain array index.
                intervalsByActivity.rawArrayUnsafe[key] =
                    new ReadOnlyMemory<ActivityTimelineInterval>(allIntervals, intervalsOffset, intervalsWritten - intervalsOffset);
                instantsByActivity.rawArrayUnsafe[key] =
                    new ReadOnlyMemory<ActivityTimelineInstant>(allInstants, instantsOffset, instantsWritten - instantsOffset);
            }

            // Both arrays share length numActivities, so the same id indexes intervals and
            // instants.
            return new ActivityTimelineIntervalsAndInstants(intervalsByActivity, instantsByActivity);
        }

        /// <summary>
        /// Passes the window bounds and two accessor closures that read a calendar interval's start
        /// and finish to getOverlappingSlice, which produces the returned memory from source.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static ReadOnlyMemory<CalendarWorkingInterval> windowCalendarWorkingIntervals(int windowStart,
        int windowFinish,
        ReadOnlyMemory<CalendarWorkingInterval> source) {
            return getOverlappingSlice<int, int, CalendarWorkingInterval>(windowStart, windowFinish,
                CalendarIntervalStart.Instance, CalendarIntervalFinish.Instance, source);
        }

        /// <summary>
        /// Same as the calendar variant but for activity timeline intervals, reading their Start
        /// and Finish properties.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static ReadOnlyMemory<ActivityTimelineInterval> windowActivityTimelineIntervals(int windowStart,
        int windowFinish,
        ReadOnlyMemory<ActivityTimelineInterval> source) {
            return getOverlappingSlice<int, int, ActivityTimelineInterval>(windowStart, windowFinish,
                TimelineIntervalStart.Instance, TimelineIntervalFinish.Instance, source);
        }

        /// <summary>
        /// Fills output with per-activity Impacts for the events from partition.firstIdx through
        /// partition.lastIdx inclusive. Impacts is a struct, so each update builds a new value and
        /// stores it back under the activity id. An activity's first hit creates its entry with the
        /// earliest time set to the event start. Delay comes from full-driver jumps and critical
        /// postponing or stalling intervals, recovery comes from early actuals with impact, and
        /// type flags are OR-ed from every contributing record.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static void computeProgressImpacts(DiffSimulation simulation, SimulationEventPartition partition,
        Dictionary<int, Impacts> output) {
            // The dictionary belongs to the caller and is cleared here, so it can be reused across
            // partitions; entries from a previous call are discarded.
            output.Clear();
            var rawArrayUnsafe = simulation.events.rawArrayUnsafe;
            for (int index = partition.firstIdx; index <= partition.lastIdx; index++) {
                SimulationEvent simulationEvent = rawArrayUnsafe[index];
                switch (simulationEvent.detail) {
                // Postponement or Stall is chosen per jump and merged into any flags already
                // recorded for the activity.
                case SimulationEventDetail.StartJumps startJumps: {
                    foreach (StartJump startJump in startJumps.item) {
                        ImpactTypeFlags typeFlags =
                            startJump.isPostponement ? ImpactTypeFlags.Postponement : ImpactTypeFlags.Stall;
                        // A partial driver only records that the activity was touched: delay stays
                        // unchanged, the earliest time drops to the event start if that is
                        // earlier, and the flags are merged.
                        if (startJump.isPartialDriver) {
                            FSharpValueOption<Impacts> valueOption1 = tryGetValue(output,
                                startJump.activityId);
                            if (valueOption1.IsSome) {
                                Impacts existing = valueOption1.Item;
                                output[startJump.activityId] = new Impacts(existing._delay, existing._recovery,
                                    (existing._earliestImpact < simulationEvent.start ? existing._earliestImpact : simulationEvent.start),
                                    existing._typeFlags | typeFlags);
                            } else {
                                output.Add(startJump.activityId,
                                    new Impacts(0, 0, simulationEvent.start, typeFlags));
                            }
                        } else {
                            // A full driver adds the event's targetFinishDelta to delay. On an
                            // existing entry the earliest time is left as it was; only a new entry
                            // takes the event start.
                            FSharpValueOption<Impacts> valueOption1 = tryGetValue(output,
                                startJump.activityId);
                            if (valueOption1.IsSome) {
                                Impacts obj = valueOption1.Item;
                                output[startJump.activityId] = new Impacts(obj._delay + simulationEvent.targetFinishDelta,
                                    obj._recovery, obj._earliestImpact, obj._typeFlags | typeFlags);
                            } else {
                                output.Add(startJump.activityId,
                                    new Impacts(simulationEvent.targetFinishDelta, 0, simulationEvent.start, typeFlags));
                            }
                        }
                    }

                    break;
                }
                // Finish jumps follow the start-jump rules exactly: partial drivers touch only
                // flags and earliest time, while full drivers add targetFinishDelta to delay.
                case SimulationEventDetail.FinishJumps finishJumps: {
                    foreach (FinishJump finishJump in finishJumps.item) {
                        ImpactTypeFlags typeFlags =
                            finishJump.isPostponement ? ImpactTypeFlags.Postponement : ImpactTypeFlags.Stall;
                        if (finishJump.isPartialDriver) {
                            FSharpValueOption<Impacts> valueOption1 = tryGetValue(output,
                                finishJump.activityId);
                            if (valueOption1.IsSome) {
                                Impacts obj = valueOption1.Item;
                                output[finishJump.activityId] = new Impacts(obj._delay, obj._recovery,
                                    (obj._earliestImpact < simulationEvent.start ? obj._earliestImpact : simulationEvent.start),
                                    obj._typeFlags | typeFlags);
                            } else {
                                output.Add(finishJump.activityId,
                                    new Impacts(0, 0, simulationEvent.start, typeFlags));
                            }
                        } else {
                            FSharpValueOption<Impacts> valueOption1 = tryGetValue(output,
                                finishJump.activityId);
                            if (valueOption1.IsSome) {
                                Impacts obj = valueOption1.Item;
                                output[finishJump.activityId] = new Impacts(obj._delay + simulationEvent.targetFinishDelta,
                                    obj._recovery, obj._earliestImpact, obj._typeFlags | typeFlags);
                            } else {
                                output.Add(finishJump.activityId,
                                    new Impacts(simulationEvent.targetFinishDelta, 0, simulationEvent.start, typeFlags));
                            }
                        }
                    }

                    break;
                }
                // Early actuals are flagged PrematureStart when they are starts and EarlyFinish
                // otherwise.
                case SimulationEventDetail.EarlyActuals earlyActuals: {
                    foreach (EarlyActual earlyActual in earlyActuals.item) {
                        ImpactTypeFlags typeFlags = earlyActual.isStart
                            ? ImpactTypeFlags.PrematureStart
                            : ImpactTypeFlags.EarlyFinish;
                        // Only early actuals with impact are recorded; the others leave output
                        // unchanged.
                        if (earlyActual.hasImpact) {
                            FSharpValueOption<Impacts> valueOption = tryGetValue(output,
                                earlyActual.activityId);
                            if (valueOption.IsSome) {
                                Impacts obj = valueOption.Item;
                                // Recovery is reduced by targetFinishDelta, so a delta of -4
                                // raises recovery by 4 and lowers Net by 4.
                                output[earlyActual.activityId] = new Impacts(obj._delay,
                                    obj._recovery - simulationEvent.targetFinishDelta,
                                    (obj._earliestImpact < simulationEvent.start ? obj._earliestImpact : simulationEvent.start),
                                    obj._typeFlags | typeFlags);
                            } else {
                                // A new entry starts with recovery equal to the negated delta,
                                // which matches what the update branch would produce from zero.
                                output.Add(earlyActual.activityId,
                                    new Impacts(0, -simulationEvent.targetFinishDelta, simulationEvent.start, typeFlags));
                            }
                        }
                    }

                    break;
                }
                // The event's span is clipped to the partition: start becomes the later of the two
                // starts and finish the earlier of the two finishes.
                case SimulationEventDetail.Interval intervalDetail: {
                    int start = partition.start < simulationEvent.start ? simulationEvent.start : partition.start;
                    int finish = partition.finish < simulationEvent.finish ? partition.finish : simulationEvent.finish;
                    // The clipped length takes the sign of targetFinishDelta. For example,
                    // partition 10 to 20, event 15 to 30 and delta -3 give start 15, finish 20 and
                    // signedOverlap -5; a zero delta gives 0.
                    int signedOverlap = Math.Sign(simulationEvent.targetFinishDelta) * (finish - start);
                    foreach (ActivityInterval activityInterval in intervalDetail.item) {
                        // Only postponing or stalling activities contribute; intervals with any
                        // other status are skipped.
                        if (activityInterval.status == IntervalStatus.Postponing ||
                            activityInterval.status == IntervalStatus.Stalling) {
                            ImpactTypeFlags typeFlags = activityInterval.status == IntervalStatus.Postponing
                                ? ImpactTypeFlags.Postponement
                                : ImpactTypeFlags.Stall;
                            // Critical activities add signedOverlap to delay. Near-critical ones
                            // below only update the earliest time and flags, and any other
                            // criticality is ignored.
                            if (activityInterval.criticality.Equals(Criticality.Critical,
                                LanguagePrimitives.GenericEqualityComparer)) {
                                FSharpValueOption<Impacts> valueOption1 = tryGetValue(output,
                                    activityInterval.activityId);
                                if (valueOption1.IsSome) {
                                    Impacts obj = valueOption1.Item;
                                    output[activityInterval.activityId] = new Impacts(obj._delay + signedOverlap,
                                        obj._recovery,
                                        (obj._earliestImpact < simulationEvent.start ? obj._earliestImpact : simulationEvent.start),
                                        obj._typeFlags | typeFlags);
                                } else {
                                    output.Add(activityInterval.activityId,
                                        new Impacts(signedOverlap, 0, simulationEvent.start, typeFlags));
                                }
                            } else if (activityInterval.criticality.Equals(Criticality.NearCritical,
                                LanguagePrimitives.GenericEqualityComparer)) {
                                FSharpValueOption<Impacts> valueOption1 = tryGetValue(output,
                                    activityInterval.activityId);
                                if (valueOption1.IsSome) {
                                    Impacts obj = valueOption1.Item;
                                    output[activityInterval.activityId] = new Impacts(obj._delay, obj._recovery,
                                        (obj._earliestImpact < simulationEvent.start ? obj._earliestImpact : simulationEvent.start),
                                        obj._typeFlags | typeFlags);
                                } else {
                                    output.Add(activityInterval.activityId,
                                        new Impacts(0, 0, simulationEvent.start, typeFlags));
                                }
                            }
                        }
                    }

                    break;
                }
                default:
                    break;
                }
            }
        }

        /// <summary>
        /// Summarises delays and early-actual effects per activity for one inclusive event range,
        /// then keeps and orders activities according to criticalityThreshold. Accumulators are
        /// created lazily with all counters at zero and mutated in place. A second dictionary
        /// tracks, per activity, the earliest event start at which the activity was hit by a jump,
        /// an impacting early actual, or a critical or near-critical postponing or stalling
        /// interval. Every branch that records such a time also ensures an accumulator in the same
        /// step, and the final filtering relies on this.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static List<(int, ActivityProgressStats)> computeProgressStats(Criticality criticalityThreshold,
        DiffSimulation simulation, SimulationEventPartition partition) {
            // Accumulators are shared by reference, so updating one never needs a reinsert.
            var progressStatsAccumulatorDictionary = new Dictionary<int, ActivityProgressStatsAccumulator>();
            // Maps activity id to the smallest qualifying event start; it serves both as the
            // filter for reported activities and as the sort key.
            var earliestCriticalImpacts = new Dictionary<int, int>();
            var rawArrayUnsafe = simulation.events.rawArrayUnsafe;
            // Same inclusive range as computeProgressImpacts, written as < lastIdx + 1.
            for (int index = partition.firstIdx; index < partition.lastIdx + 1; index++) {
                SimulationEvent simulationEvent = rawArrayUnsafe[index];
                switch (simulationEvent.detail) {
                case SimulationEventDetail.StartJumps startJumps: {
                    foreach (StartJump startJump in startJumps.item) {
                        // Partial drivers count as near-critical and full drivers as critical.
                        var activityEventCriticality = startJump.isPartialDriver
                            ? ActivityEventCriticality.NearCritical
                            : ActivityEventCriticality.Critical;
                        int activityId1 = startJump.activityId;
                        int eventStart = simulationEvent.start;
                        // Keeps the minimum: a later event never raises a recorded time.
                        FSharpValueOption<int> valueOption1 =
                            tryGetValue(earliestCriticalImpacts, activityId1);
                        if (valueOption1.IsSome) {
                            int earliest = valueOption1.Item;
                            if (eventStart < earliest)
                                earliestCriticalImpacts[activityId1] = eventStart;
                        } else
                            earliestCriticalImpacts[activityId1] = eventStart;

                        int activityId2 = startJump.activityId;
                        ActivityProgressStatsAccumulator accumulator;
                        FSharpValueOption<ActivityProgressStatsAccumulator> valueOption =
                            tryGetValue(progressStatsAccumulatorDictionary, activityId2);
                        if (valueOption.IsSome)
                            accumulator = valueOption.Item;
                        else {
                            accumulator = new ActivityProgressStatsAccumulator(0, 0, 0, 0, 0, 0, 0);
                            progressStatsAccumulatorDictionary.Add(activityId2, accumulator);
                        }

                        // Amount 0 means jumps add no overlap days. A critical jump adds
                        // targetFinishDelta to delayImpact, while a near-critical jump changes no
                        // counter and only guarantees that the accumulator exists.
                        accumulateDelay(activityEventCriticality, 0, simulationEvent.targetFinishDelta).Invoke(accumulator);
                    }

                    break;
                }
                case SimulationEventDetail.FinishJumps finishJumps: {
                    foreach (FinishJump finishJump in finishJumps.item) {
                        var activityEventCriticality = finishJump.isPartialDriver
                            ? ActivityEventCriticality.NearCritical
                            : ActivityEventCriticality.Critical;
                        int activityId1 = finishJump.activityId;
                        int clo = simulationEvent.start;
                        FSharpValueOption<int> valueOption1 =
                            tryGetValue(earliestCriticalImpacts, activityId1);
                        if (valueOption1.IsSome) {
                            int num2 = valueOption1.Item;
                            if (clo < num2)
                                earliestCriticalImpacts[activityId1] = clo;
                        } else
                            earliestCriticalImpacts[activityId1] = clo;

                        int activityId2 = finishJump.activityId;
                        ActivityProgressStatsAccumulator accumulator;
                        FSharpValueOption<ActivityProgressStatsAccumulator> valueOption =
                            tryGetValue(progressStatsAccumulatorDictionary, activityId2);
                        if (valueOption.IsSome)
                            accumulator = valueOption.Item;
                        else {
                            accumulator = new ActivityProgressStatsAccumulator(0, 0, 0, 0, 0, 0, 0);
                            progressStatsAccumulatorDictionary.Add(activityId2, accumulator);
                        }

                        // Same handling as start jumps: earliest time first, then a zero-amount
                        // delay contribution.
                        accumulateDelay(activityEventCriticality, 0, simulationEvent.targetFinishDelta).Invoke(accumulator);
                    }

                    break;
                }
                // Every early actual gets an accumulator and an ooss or earlyFinish adjustment,
                // even without impact; only impacting ones count toward the earliest time and
                // accelImpact.
                case SimulationEventDetail.EarlyActuals earlyActuals: {
                    foreach (EarlyActual earlyActual in earlyActuals.item) {
                        int activityId1 = earlyActual.activityId;
                        ActivityProgressStatsAccumulator accumulator;
                        FSharpValueOption<ActivityProgressStatsAccumulator> valueOption1 =
                            tryGetValue(progressStatsAccumulatorDictionary, activityId1);
                        if (valueOption1.IsSome)
                            accumulator = valueOption1.Item;
                        else {
                            accumulator = new ActivityProgressStatsAccumulator(0, 0, 0, 0, 0, 0, 0);
                            progressStatsAccumulatorDictionary.Add(activityId1, accumulator);
                        }

                        // Subtracts forecast minus event start: forecast 20 and start 15 subtract
                        // 5, so the earlier the actual came, the more negative the counter
                        // becomes.
                        if (earlyActual.isStart)
                            accumulator.ooss = accumulator._ooss - (earlyActual.forecast - simulationEvent.start);
                        else
                            accumulator.earlyFinish = accumulator._earlyFinish - (earlyActual.forecast - simulationEvent.start);
                        if (earlyActual.hasImpact) {
                            int activityId2 = earlyActual.activityId;
                            int clo = simulationEvent.start;
                            FSharpValueOption<int> valueOption2 =
                                tryGetValue(earliestCriticalImpacts, activityId2);
                            if (valueOption2.IsSome) {
                                int earliest = valueOption2.Item;
                                if (clo < earliest)
                                    earliestCriticalImpacts[activityId2] = clo;
                            } else
                                earliestCriticalImpacts[activityId2] = clo;

                            // accelImpact sums the targetFinishDelta of impacting early actuals.
                            accumulator.accelImpact = accumulator._accelImpact + simulationEvent.targetFinishDelta;
                        }
                    }

                    break;
                }
                // Clips the event to the partition as computeProgressImpacts does, but keeps the
                // overlap unsigned.
                case SimulationEventDetail.Interval intervalDetail: {
                    int start = partition.start < simulationEvent.start ? simulationEvent.start : partition.start;
                    int finish = partition.finish < simulationEvent.finish ? partition.finish : simulationEvent.finish;
                    int overlap = finish - start;
                    foreach (ActivityInterval activityInterval in intervalDetail.item) {
                        // Maps Criticality onto ActivityEventCriticality, treating anything that
                        // is neither critical nor near-critical as non-critical.
                        Criticality criticality = activityInterval.criticality;
                        ActivityEventCriticality activityEventCriticality;
                        if (criticality.Equals(Criticality.Critical, LanguagePrimitives.GenericEqualityComparer))
                            activityEventCriticality = ActivityEventCriticality.Critical;
                        else if (criticality.Equals(Criticality.NearCritical,
                            LanguagePrimitives.GenericEqualityComparer))
                            activityEventCriticality = ActivityEventCriticality.NearCritical;
                        else
                            activityEventCriticality = ActivityEventCriticality.NonCritical;

                        // Intervals that are neither postponing nor stalling leave no trace, not
                        // even an empty accumulator.
                        if (activityInterval.status.Equals(IntervalStatus.Postponing) ||
                            activityInterval.status.Equals(IntervalStatus.Stalling)) {
                            int activityId = activityInterval.activityId;
                            ActivityProgressStatsAccumulator accumulator;
                            FSharpValueOption<ActivityProgressStatsAccumulator> valueOption =
                                tryGetValue(progressStatsAccumulatorDictionary, activityId);
                            if (valueOption.IsSome)
                                accumulator = valueOption.Item;
                            else {
                                accumulator = new ActivityProgressStatsAccumulator(0, 0, 0, 0, 0, 0, 0);
                                progressStatsAccumulatorDictionary.Add(activityId, accumulator);
                            }

                            // Adds the overlap to the counter for this criticality; critical
                            // intervals also add targetFinishDelta to delayImpact.
                            accumulateDelay(activityEventCriticality, overlap, simulationEvent.targetFinishDelta).Invoke(accumulator);
                            // Non-critical overlaps are accumulated but set no earliest time, so
                            // they are reported only under a NonCritical threshold.
                            if (activityEventCriticality == ActivityEventCriticality.Critical ||
                                activityEventCriticality == ActivityEventCriticality.NearCritical) {
                                int activityId2 = activityInterval.activityId;
                                int clo = simulationEvent.start;
                                FSharpValueOption<int> valueOption2 =
                                    tryGetValue(earliestCriticalImpacts, activityId2);
                                if (valueOption2.IsSome) {
                                    int earliest = valueOption2.Item;
                                    if (clo < earliest)
                                        earliestCriticalImpacts[activityId2] = clo;
                                } else
                                    earliestCriticalImpacts[activityId2] = clo;
                            }
                        }
                    }

                    break;
                }
                default:
                    break;
                }
            }

            Criticality comparedCriticality = Criticality.NonCritical;
            // A NonCritical threshold reports every accumulator. Otherwise only activities with an
            // earliest time are candidates, so the capacity matches that count.
            int capacity = Equals(criticalityThreshold, comparedCriticality)
                ? progressStatsAccumulatorDictionary.Count
                : earliestCriticalImpacts.Count;
            var statsByActivity = new List<(int, ActivityProgressStats)>(capacity);
            comparedCriticality = Criticality.NonCritical;
            // Only NonCritical and NearCritical are tested by value; any other threshold falls
            // through to the strictest filter below.
            if (Equals(criticalityThreshold, comparedCriticality)) {
                foreach (var keyValuePair in progressStatsAccumulatorDictionary)
                    statsByActivity.Add((keyValuePair.Key, toProgressStats(keyValuePair.Value)));
            }
            else {
                foreach (var key in earliestCriticalImpacts.Keys) {
                    // This lookup cannot miss, because every key in earliestCriticalImpacts had
                    // its accumulator created in the same loop step.
                    var obj = progressStatsAccumulatorDictionary[key];
                    comparedCriticality = Criticality.NearCritical;
                    // A NearCritical threshold keeps all candidates. Any other threshold keeps
                    // only those with a non-zero delayImpact or accelImpact, so an activity
                    // touched only by partial-driver jumps is dropped.
                    if (Equals(criticalityThreshold, comparedCriticality) || obj._delayImpact != 0 || obj._accelImpact != 0)
                        statsByActivity.Add((key, toProgressStats(obj)));
                }
            }

            // Sorts ascending by earliest time. Activities without one can appear only under a
            // NonCritical threshold, and they sort last via int.MaxValue. List.Sort is not stable,
            // so ties may come out in any order.
            statsByActivity.Sort(new EarliestImpactComparison(earliestCriticalImpacts).Invoke);
            return statsByActivity;
        }

        /// <summary>
        /// Immutable per-activity summary with nine double fields. Its ordering and equality start
        /// with criticalDelayDays and defer to helper comparisons for the remaining fields.
        /// </summary>
        [Serializable] [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ActivityProgressStats : IEquatable<ActivityProgressStats>,
        System.Collections.IStructuralEquatable, IComparable<ActivityProgressStats>, IComparable,
        System.Collections.IStructuralComparable {
        public override string ToString() {
            return PrintFormatToString<FSharpFunc<ActivityProgressStats, string>>(new PrintfFormat<
                FSharpFunc<ActivityProgressStats, string>, Unit, string, string, ActivityProgressStats>("%+A"))
                .Invoke(this);
        }

        public int CompareTo(ActivityProgressStats obj) {
            if (this != null) {
                if (obj != null) {
                    var comparer = LanguagePrimitives.GenericComparer;
                    double x = _criticalDelayDays;
                    double y = obj._criticalDelayDays;
                    // Fast path for ordinary doubles. Only when neither less, greater nor equal
                    // holds, which means a NaN is involved, does it fall back to the F# generic
                    // comparer.
                    int num = x < y ? -1 : x > y ? 1 : x == y ? 0 : GenericComparisonWithComparerIntrinsic(comparer, x, y);
                    return num != 0 ? num : compareRemainingStatsFields(this, obj, null);
                }

                // A non-null instance orders after a null argument.
                return 1;
            }

            return obj == null ? 0 : -1;
        }

        public int CompareTo(object obj) {
            return CompareTo((ActivityProgressStats) obj);
        }

        /// <summary>
        /// Same as the typed CompareTo, but the supplied comparer is forwarded to the NaN fallback
        /// and to the comparison of the remaining fields.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            var progressStats = (ActivityProgressStats) obj;
            if (this != null) {
                if ((ActivityProgressStats) obj != null) {
                    double x = _criticalDelayDays;
                    double y = progressStats._criticalDelayDays;
                    int num = x < y ? -1 : x > y ? 1 : x == y ? 0 : GenericComparisonWithComparerIntrinsic(comp, x, y);
                    return num != 0 ? num : compareRemainingStatsFieldsWith(comp, this, progressStats, null);
                }

                return 1;
            }

            return (ActivityProgressStats) obj == null ? 0 : -1;
        }

        /// <summary>
        /// Delegates to hashActivityProgressStats with the given comparer.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            return this != null ? hashActivityProgressStats(comp, this, null) : 0;
        }

        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Rejects an argument of any other type before comparing fields with statsFieldsEqual.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            return this != null
                ? obj is ActivityProgressStats && statsFieldsEqual(this, (ActivityProgressStats) obj, null)
                : obj == null;
        }

        public bool Equals(ActivityProgressStats obj) {
            if (this != null) {
                if (obj == null)
                    return false;
                double x = _criticalDelayDays;
                double y = obj._criticalDelayDays;
                // Two NaN values count as equal here, unlike with the == operator, so a record
                // holding NaN still equals a copy of itself.
                bool same = x == y || (x != x && y != y);
                return same && remainingStatsFieldsEqual(this, obj, null);
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj) {
            var progressStats = obj as ActivityProgressStats;
            return progressStats != null && Equals(progressStats);
        }
        /// <summary>
        /// Fields are internal and the properties have no setters, so an instance does not change
        /// after construction from outside this assembly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _criticalDelayDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _nearCriticalDelayDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _nonCriticalDelayDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _totalDelayDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _prematureStart;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _earlyFinish;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _delayImpactDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _accelImpactDays;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double _netImpactDays;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public double criticalDelayDays => _criticalDelayDays;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public double nearCriticalDelayDays => _nearCriticalDelayDays;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public double nonCriticalDelayDays => _nonCriticalDelayDays;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public double totalDelayDays => _totalDelayDays;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public double prematureStart => _prematureStart;
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public double earlyFinish => _earlyFinish;
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public double delayImpactDays => _delayImpactDays;
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public double accelImpactDays => _accelImpactDays;
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public double netImpactDays => _netImpactDays;
        public ActivityProgressStats(double criticalDelayDays, double nearCriticalDelayDays,
        double nonCriticalDelayDays, double totalDelayDays, double prematureStart, double earlyFinish,
        double delayImpactDays, double accelImpactDays, double netImpactDays) {
            _criticalDelayDays = criticalDelayDays;
            _nearCriticalDelayDays = nearCriticalDelayDays;
            _nonCriticalDelayDays = nonCriticalDelayDays;
            _totalDelayDays = totalDelayDays;
            _prematureStart = prematureStart;
            _earlyFinish = earlyFinish;
            _delayImpactDays = delayImpactDays;
            _accelImpactDays = accelImpactDays;
            _netImpactDays = netImpactDays;
        }
    }

        /// <summary>
        /// Packages the three arguments into a DelayAccumulation closure; every caller invokes it
        /// immediately on one accumulator.
        /// </summary>
        internal static FSharpFunc<ActivityProgressStatsAccumulator, Unit> accumulateDelay(
        ActivityEventCriticality criticality, int amount, int targetDelta) {
            return new DelayAccumulation(criticality, amount, targetDelta);
        }

        /// <summary>
        /// F# function object that applies one delay contribution to an accumulator in place and
        /// returns unit.
        /// </summary>
        [Serializable]
        internal sealed class DelayAccumulation : FSharpFunc<ActivityProgressStatsAccumulator, Unit> {
            [DebuggerNonUserCode]
            internal DelayAccumulation(ActivityEventCriticality criticality, int amount, int targetDelta) {
                this.criticality = criticality;
                this.amount = amount;
                this.targetDelta = targetDelta;
            }

            /// <summary>
            /// Each criticality feeds exactly one overlap counter, and only Critical also updates
            /// delayImpact. Returning null is how unit is represented.
            /// </summary>
            public override Unit Invoke(ActivityProgressStatsAccumulator stats) {
                switch (criticality) {
                case ActivityEventCriticality.NonCritical: {
                    stats.nonCriticalDelay = stats._nonCriticalDelay + amount;
                    return null;
                }
                case ActivityEventCriticality.NearCritical: {
                    stats.nearCriticalDelay = stats._nearCriticalDelay + amount;
                    return null;
                }
                case ActivityEventCriticality.Critical: {
                    stats.criticalDelay = stats._criticalDelay + amount;
                    stats.delayImpact = stats._delayImpact + targetDelta;
                    return null;
                }
                // Any enum value outside the three named cases throws.
                default: {
                    throw new Exception("impossible");
                }
                }
            }

            public ActivityEventCriticality criticality;

            public int amount;

            public int targetDelta;
        }
        /// <summary>
        /// Bit flags combined with OR in computeProgressImpacts, so one Impacts value can carry
        /// several kinds; for example, Postponement | EarlyFinish is 9.
        /// </summary>
        [Serializable]
        [Flags]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public enum ImpactTypeFlags {
            /// <summary>
            /// Zero value; each entry created in computeProgressImpacts starts with one of the
            /// non-zero flags.
            /// </summary>
            Empty = 0,

            Postponement = 1,

            Stall = 2,

            PrematureStart = 4,

            EarlyFinish = 8
        }

        /// <summary>
        /// Result of compileActivityTimelineIntervalsAndInstants: two arrays indexed by activity id
        /// whose slices point into shared backing arrays.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ActivityTimelineIntervalsAndInstants : IEquatable<ActivityTimelineIntervalsAndInstants>,
        System.Collections.IStructuralEquatable {
        public override string ToString() {
            return PrintFormatToString<FSharpFunc<ActivityTimelineIntervalsAndInstants, string>>(new PrintfFormat<
                FSharpFunc<ActivityTimelineIntervalsAndInstants, string>, Unit, string, string,
                ActivityTimelineIntervalsAndInstants>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Hashes instants before intervals with the same shift-and-add mixing, using the generic
        /// comparer for each array.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this == null)
                return 0;
            int num = 0;
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, _instants) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, _intervals) + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                var progressStatsAndInstants = obj as ActivityTimelineIntervalsAndInstants;
                if (progressStatsAndInstants != null)
                    return GenericEqualityWithComparerIntrinsic(comp, _intervals,
                        progressStatsAndInstants._intervals) &&
                           GenericEqualityWithComparerIntrinsic(comp, _instants,
                               progressStatsAndInstants._instants);
                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Uses F# ER generic equality on both arrays, whereas the comparer overload above uses the
        /// comparer it is given.
        /// </summary>
        public bool Equals(ActivityTimelineIntervalsAndInstants obj) {
            return this == null
                ? obj == null
                : obj != null && GenericEqualityERIntrinsic(_intervals, obj._intervals) &&
                  GenericEqualityERIntrinsic(_instants, obj._instants);
        }

        public sealed override bool Equals(object obj) {
            var progressStatsAndInstants = obj as ActivityTimelineIntervalsAndInstants;
            return progressStatsAndInstants != null && Equals(progressStatsAndInstants);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypedIndexArray<ReadOnlyMemory<ActivityTimelineInterval>> _intervals;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypedIndexArray<ReadOnlyMemory<ActivityTimelineInstant>> _instants;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public TypedIndexArray<ReadOnlyMemory<ActivityTimelineInterval>> intervals => _intervals;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public TypedIndexArray<ReadOnlyMemory<ActivityTimelineInstant>> instants => _instants;
        public ActivityTimelineIntervalsAndInstants(TypedIndexArray<ReadOnlyMemory<ActivityTimelineInterval>> intervals,
        TypedIndexArray<ReadOnlyMemory<ActivityTimelineInstant>> instants) {
            _intervals = intervals;
            _instants = instants;
        }
    }

        [Serializable]
        internal sealed partial class SimulationTimelineCompilation : FSharpFunc<DiffSimulation,
        (Dictionary<int, List<ActivityTimelineInterval>>, Dictionary<int, List<ActivityTimelineInstant>>, int, int)> {
            [DebuggerNonUserCode]
            internal SimulationTimelineCompilation() {
            }

            /// <summary>
            /// Shared instance that compileActivityTimelineIntervalsAndInstants maps over every
            /// simulation.
            /// </summary>
            internal static readonly SimulationTimelineCompilation Instance = new SimulationTimelineCompilation();
        }
        /// <summary>
        /// Accessor closure giving getOverlappingSlice the start of a calendar working interval.
        /// </summary>
        [Serializable]
        internal sealed class CalendarIntervalStart : FSharpFunc<CalendarWorkingInterval, int> {
            [DebuggerNonUserCode]
            internal CalendarIntervalStart() {
            }

            public override int Invoke(CalendarWorkingInterval interval) {
                return interval.start;
            }

            internal static readonly CalendarIntervalStart Instance = new CalendarIntervalStart();
        }
        /// <summary>
        /// Accessor closure giving getOverlappingSlice the finish of a calendar working interval.
        /// </summary>
        [Serializable]
        internal sealed class CalendarIntervalFinish : FSharpFunc<CalendarWorkingInterval, int> {
            [DebuggerNonUserCode]
            internal CalendarIntervalFinish() {
            }

            public override int Invoke(CalendarWorkingInterval interval) {
                return interval.finish;
            }

            internal static readonly CalendarIntervalFinish Instance = new CalendarIntervalFinish();
        }
        /// <summary>
        /// Accessor closure giving getOverlappingSlice the Start of an activity timeline interval.
        /// </summary>
        [Serializable]
        internal sealed class TimelineIntervalStart : FSharpFunc<ActivityTimelineInterval, int> {
            [DebuggerNonUserCode]
            internal TimelineIntervalStart() {
            }

            public override int Invoke(ActivityTimelineInterval interval) {
                return interval.Start;
            }

            internal static readonly TimelineIntervalStart Instance = new TimelineIntervalStart();
        }
        /// <summary>
        /// Accessor closure giving getOverlappingSlice the Finish of an activity timeline interval.
        /// </summary>
        [Serializable]
        internal sealed class TimelineIntervalFinish : FSharpFunc<ActivityTimelineInterval, int> {
            [DebuggerNonUserCode]
            internal TimelineIntervalFinish() {
            }

            public override int Invoke(ActivityTimelineInterval interval) {
                return interval.Finish;
            }

            internal static readonly TimelineIntervalFinish Instance = new TimelineIntervalFinish();
        }

        /// <summary>
        /// Comparison closure capturing the earliest-impact dictionary; its Invoke serves as the
        /// List.Sort delegate in computeProgressStats.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class EarliestImpactComparison {
            public Dictionary<int, int> activityEarliestCriticalOrNearCriticalImpacts;

            public EarliestImpactComparison(Dictionary<int, int> activityEarliestCriticalOrNearCriticalImpacts) {
                this.activityEarliestCriticalOrNearCriticalImpacts = activityEarliestCriticalOrNearCriticalImpacts;
            }

            internal int Invoke((int, ActivityProgressStats) left, (int, ActivityProgressStats) right) {
                int key = left.Item1;
                int key2 = right.Item1;
                // A missing id maps to int.MaxValue, which places it after every id that has a
                // recorded time.
                int earliest = activityEarliestCriticalOrNearCriticalImpacts.TryGetValue(key, out int value)
                    ? value
                    : int.MaxValue;
                int earliest2 = activityEarliestCriticalOrNearCriticalImpacts.TryGetValue(key2, out int value2)
                    ? value2
                    : int.MaxValue;
                // Compares only the times, never ids or stats, so equal times compare as 0.
                return earliest.CompareTo(earliest2);
            }
        }

        /// <summary>
        /// Immutable value summary per activity written by computeProgressImpacts. Ordering is
        /// lexicographic over delay, recovery, earliest time and flags, the same order Equals
        /// checks.
        /// </summary>
        [Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public struct Impacts : IEquatable<Impacts>, System.Collections.IStructuralEquatable,
        IComparable<Impacts>, IComparable, System.Collections.IStructuralComparable {
        public override string ToString() {
            return PrintFormatToString<FSharpFunc<Impacts, string>>(new PrintfFormat<FSharpFunc<Impacts, string>, Unit,
                string, string, Impacts>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Each field is compared with &lt; and &gt; rather than by subtraction, so large or
        /// negative values cannot overflow the result.
        /// </summary>
        public int CompareTo(Impacts obj) {
            int num = _delay < obj._delay ? -1 : _delay > obj._delay ? 1 : 0;
            if (num != 0)
                return num;
            num = _recovery < obj._recovery ? -1 : _recovery > obj._recovery ? 1 : 0;
            if (num != 0)
                return num;
            num = _earliestImpact < obj._earliestImpact ? -1 : _earliestImpact > obj._earliestImpact ? 1 : 0;
            if (num != 0)
                return num;
            var impactTypeFlags = _typeFlags;
            var otherTypeFlags = obj._typeFlags;
            return impactTypeFlags < otherTypeFlags ? -1 : impactTypeFlags > otherTypeFlags ? 1 : 0;
        }

        public int CompareTo(object obj) {
            return CompareTo((Impacts) obj);
        }

        /// <summary>
        /// Same lexicographic order as the typed overload; the comparer argument is not used.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            var impacts = (Impacts) obj;
            int num = _delay < impacts._delay ? -1 : _delay > impacts._delay ? 1 : 0;
            if (num != 0)
                return num;
            num = _recovery < impacts._recovery ? -1 : _recovery > impacts._recovery ? 1 : 0;
            if (num != 0)
                return num;
            num = _earliestImpact < impacts._earliestImpact ? -1 : _earliestImpact > impacts._earliestImpact ? 1 : 0;
            if (num != 0)
                return num;
            var impactTypeFlags = _typeFlags;
            var otherTypeFlags = impacts._typeFlags;
            return impactTypeFlags < otherTypeFlags ? -1 : impactTypeFlags > otherTypeFlags ? 1 : 0;
        }

        /// <summary>
        /// Mixes the fields in reverse order, typeFlags first and delay last, with the same
        /// shift-and-add step as the other hashes.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            int num = 0;
            num = -1640531527 + ((int) _typeFlags + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_earliestImpact + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_recovery + ((num << 6) + (num >> 2)));
            num = -1640531527 + (_delay + ((num << 6) + (num >> 2)));
            return num;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for any obj that is not a boxed Impacts, including null.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<Impacts>(obj)) {
                return false;
            }

            var impacts = (Impacts) obj;
            {
                if (_delay != impacts._delay)
                    return false;
            }
            {
                if (_recovery != impacts._recovery)
                    return false;
            }
            {
                if (_earliestImpact != impacts._earliestImpact)
                    return false;
            }
            return this._typeFlags == impacts._typeFlags;
        }

        /// <summary>
        /// Delay minus recovery: delay 5 and recovery 2 give 3, and a larger recovery makes it
        /// negative.
        /// </summary>
        public int Net => _delay - _recovery;

        public bool Equals(Impacts obj) {
            if (_delay != obj._delay)
                return false;
            if (_recovery != obj._recovery)
                return false;
            if (_earliestImpact != obj._earliestImpact)
                return false;
            return this._typeFlags == obj._typeFlags;
        }

        public override bool Equals(object obj) {
            if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<Impacts>(obj)) {
                var tsrc2 = (Impacts) obj;
                return Equals(tsrc2);
            }

            return false;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _delay;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _recovery;
        /// <summary>
        /// Earliest event start seen for the activity; exposed as
        /// earliestCriticalOrNearCriticalImpact.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _earliestImpact;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ImpactTypeFlags _typeFlags;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int delay => _delay;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int recovery => _recovery;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int earliestCriticalOrNearCriticalImpact => _earliestImpact;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public ImpactTypeFlags typeFlags => _typeFlags;
        public Impacts(int delay, int recovery, int earliestCriticalOrNearCriticalImpact,
        ImpactTypeFlags typeFlags) {
            _delay = delay;
            _recovery = recovery;
            _earliestImpact = earliestCriticalOrNearCriticalImpact;
            _typeFlags = typeFlags;
        }
    }
    }
}
