/*
 * Replays a diff simulation onto schedule inputs up to the data date held by a simulation pointer,
 * changing the inputs in place. It first sets the data date and forward-pass mode, then takes away
 * the working time already used in consumption intervals that began before that date. If the
 * pointer names an event, it then applies actual starts and finishes and replays the
 * schedule-revision batches up to that event. The file also copies the simulation's go-event range
 * into a CachedGo and defines three ordered value types that share one hash combiner. Running
 * playback twice on the same inputs would subtract consumed duration twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using static Da.Types;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using UtilFs;
using UtilFs.Collections;
using Primavera.Scheduling;
using static Primavera.Scheduling.Calendars;

namespace Da {
    public static partial class Simulation {
        public static void playBackSimulation(
            UnifiedSchedule<ProcessedCalendar> unifiedSchedule,
            TypedIndexArray<ScheduleSnapshot> snapshots,
            TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures,
            SimulationPtr ptr,
            ScheduleInputs<UnifiedCalendarVersion> scheduleInputs) {

            DiffSimulation simulation = ptr.simulation;
            int dataDate = ptr.dataDate;
            // The data date is stored on the inputs before any other step, so anything that reads
            // scheduleInputs later sees the pointer's date.
            scheduleInputs.dataDate = dataDate;

            // SDA mode needs an event index in the half-open range from the SDA switch index up to
            // the P6 switch index. For example, with switches at 10 and 20, index 15 gives SDA and
            // index 20 gives P6. A pointer with no index always gives P6.
            scheduleInputs.currentForwardPassMode = ptr.idx is { IsSome: true, Value: var index } && index >= simulation.switchToSDAModeEventIdx && index < simulation.switchToP6ModeEventIdx ?
                ForwardPassMode.SDA :
                ForwardPassMode.P6;

            DurationConsumptionInterval[] intervals = simulation.consumptionIntervals;
            int intervalIdx = 0;
            // The loop stops at the first interval that starts on or after the data date, so it
            // expects intervals ordered by start. Each interval is cut off at the data date: an
            // interval from 100 to 300 with data date 200 consumes the working minutes between 100
            // and 200.
            while (intervalIdx < intervals.Length && intervals[intervalIdx] is DurationConsumptionInterval interval && interval.start < dataDate) {
                int[] activityIds = interval.activityIds;
                for (int i = 0; i < activityIds.Length; i++) {
                    int activityId = activityIds[i];
                    // The ref lets the subtraction change the stored activity. An activity listed
                    // in several intervals loses time for each one, counted in its own calendar's
                    // working minutes.
                    ref ActivityInputs activity = ref scheduleInputs.activities.rawArrayUnsafe[activityId];
                    ref ProcessedCalendar calendar = ref scheduleInputs.calendars.rawArrayUnsafe[activity.calendarId];
                    activity.remainingDuration -= calendar.GetWorkingMinutesBetween(interval.start, Math.Min(dataDate, interval.finish));
                }
                intervalIdx++;
            }

            // Actuals and revisions are only replayed when the pointer has an event index. A
            // pointer without one gets only the duration consumption above.
            if (ptr.idx is { IsSome: true } entryPtrValue) {
                int entryPtr = entryPtrValue.Value;

                SimulationEventDetail entryEvent = simulation.events.rawArrayUnsafe[entryPtr].detail;

                if (entryEvent is SimulationEventDetail.ForwardPassModeChangedTo { item.IsP6: true }) {
                    // If the entry-event refers to a P6 update (start or finish),
                    // actuals have already been applied.
                    return;
                }

                TypedIndexArray<ActivityInputs> activities = scheduleInputs.activities;
                ActivityStartedEvent[] actualStarts = simulation.diff.actualStarts;
                int actualStartsIdx = 0;
                // Actual starts are applied in array order until the first start after the data
                // date. A start exactly on the data date is included.
                while (actualStartsIdx < actualStarts.Length && actualStarts[actualStartsIdx] is ActivityStartedEvent actualStart && actualStart.actualStart <= dataDate) {
                    int actId = actualStart.actId;
                    activities.rawArrayUnsafe[actId].actualStart = actualStart.actualStart;
                    actualStartsIdx++;
                }

                ActivityFinishedEvent[] actualFinishes = simulation.diff.actualFinishes;
                int actualFinishesIdx = 0;
                while (actualFinishesIdx < actualFinishes.Length && actualFinishes[actualFinishesIdx] is ActivityFinishedEvent actualFinish && actualFinish.actualFinish <= dataDate) {
                    int actId = actualFinish.actId;
                    ref ActivityInputs a = ref activities.rawArrayUnsafe[actId];
                    // int.MaxValue marks an activity with no actual start yet. A finish with no
                    // recorded start takes its finish date as the start, so every finished
                    // activity has both dates set and no remaining duration.
                    if (a.actualStart == int.MaxValue) {
                        a.actualStart = actualFinish.actualFinish;
                    }
                    a.actualFinish = actualFinish.actualFinish;
                    a.remainingDuration = 0;
                    actualFinishesIdx++;
                }

                (int revEvPtr, ScheduleRevisionBatch batch)[] batches = simulation.scheduleRevisionEvents;
                int batchIdx = 0;
                // Only batches whose revision event index is at or before the entry event are
                // replayed, in array order. In each batch the input events are applied before the
                // generated synthetic events.
                while (batchIdx < batches.Length && batches[batchIdx] is (int revEvPtr, ScheduleRevisionBatch batch) && revEvPtr <= entryPtr) {
                    foreach (SyntheticEvent ev in batch.inputBatch.events) {
                        applySyntheticEvent(unifiedSchedule, snapshots, structures, scheduleInputs, ev);
                    }
                    foreach (SyntheticEvent ev in batch.generatedSyntheticEvents) {
                        applySyntheticEvent(unifiedSchedule, snapshots, structures, scheduleInputs, ev);
                    }
                    batchIdx++;
                }
            }
        }

        /// <summary>
        /// Copies the go events, which start at firstGoEventIdx and span numGoEvents, with the
        /// range clamped to the event array. For example, a first index of 5, a count of 4 and 7
        /// events give an inclusive end of min(8, 6) = 6, so 2 events are copied. A count of 0
        /// gives an empty array. The unclamped first index is passed on as goEventsFirstIdx.
        /// </summary>
        public static CachedGo getCachedGo(DiffSimulation simulation) {
            SimulationEvent[] evsSrcArr = simulation.events.rawArrayUnsafe;
            int evsFrom = simulation.firstGoEventIdx;
            int evsToIncl = simulation.firstGoEventIdx + simulation.numGoEvents - 1;
            int evsCount = evsSrcArr.Length;
            // Adjust bounds if they are outside the source array
            int finalFrom = Math.Max(evsFrom, 0);
            int finalToIncl = Math.Min(evsToIncl, 0 + evsCount - 1);
            int finalLen = Math.Max(finalToIncl - finalFrom + 1, 0);
            SimulationEvent[] evsDstArr = new SimulationEvent[finalLen];

            int i = 0;
            while (i != evsDstArr.Length) {
                evsDstArr[i] = evsSrcArr[finalFrom + i];
                i++;
            }

            return new CachedGo(
                goEvents: evsDstArr,
                goEventsFirstIdx: simulation.firstGoEventIdx,
                currTargetFinish: simulation.targetFinishAfterGo,
                maxProjectFinish: simulation.maxProjectFinish,
                consumptionIntervals: simulation.consumptionIntervals
            );
        }

        /// <summary>
        /// Mixes value into hash by adding a fixed constant and two shifted copies of the running
        /// hash. The result depends on the order of the calls, so callers must combine fields in a
        /// fixed order.
        /// </summary>
        private static int hashCombine(int hash, int value) =>
            -1640531527 + (value + ((hash << 6) + (hash >> 2)));

        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        internal readonly record struct SampleRecord : IComparable<SampleRecord>, IComparable, IStructuralEquatable, IStructuralComparable {
            internal int sample { get; }
            internal SampleDriver driver { get; }
            internal string actsWithFinishJump { get; }
            internal string relsWithFinishJump { get; }

            internal SampleRecord(int sample, SampleDriver driver, string actsWithFinishJump, string relsWithFinishJump) {
                this.sample = sample;
                this.driver = driver;
                this.actsWithFinishJump = actsWithFinishJump;
                this.relsWithFinishJump = relsWithFinishJump;
            }

            /// <summary>
            /// Formats the record through F#'s structured "%+A" printer.
            /// </summary>
            public override string ToString() =>
                ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SampleRecord, string>, Unit, string, string>("%+A")).Invoke(this);

            public int CompareTo(SampleRecord other) {
                int result = sample.CompareTo(other.sample);
                if (result != 0) {
                    return result;
                }
                result = ((int)driver).CompareTo((int)other.driver);
                if (result != 0) {
                    return result;
                }
                result = string.CompareOrdinal(actsWithFinishJump, other.actsWithFinishJump);
                if (result != 0) {
                    return result;
                }
                return string.CompareOrdinal(relsWithFinishJump, other.relsWithFinishJump);
            }

            /// <summary>
            /// Casting a boxed value that is not a SampleRecord throws, so mixed-type comparisons
            /// fail and do not order.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((SampleRecord)obj);

            /// <summary>
            /// The comparer argument is ignored and the plain field-by-field order is used.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) => CompareTo((SampleRecord)obj);

            /// <summary>
            /// Folds the fields in reverse declaration order, so sample is mixed in last. Null
            /// strings count as 0, so two records with equal fields always get equal hashes.
            /// </summary>
            public override int GetHashCode() {
                int hash = 0;
                hash = hashCombine(hash, relsWithFinishJump?.GetHashCode() ?? 0);
                hash = hashCombine(hash, actsWithFinishJump?.GetHashCode() ?? 0);
                hash = hashCombine(hash, (int)driver);
                hash = hashCombine(hash, sample);
                return hash;
            }

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            /// <summary>
            /// Like the structural CompareTo, this ignores the comparer and falls back to the
            /// record's own field equality.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => obj is SampleRecord other && Equals(other);
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public readonly record struct Criticality : IComparable<Criticality>, IComparable, IStructuralEquatable, IStructuralComparable {
            /// <summary>
            /// Holds 0, 1 or 2 when built through the static properties. A default-constructed
            /// value has tag 0 and so reads as Critical.
            /// </summary>
            internal readonly int _tag;

            internal Criticality(int tag) {
                _tag = tag;
            }

            public int Tag => _tag;

            /// <summary>
            /// These constants match the tags used by the factory properties and the Is checks
            /// below.
            /// </summary>
            public static class Tags { public const int Critical = 0, NearCritical = 1, NonCritical = 2; }

            public static Criticality Critical => new Criticality(tag: 0);
            public bool IsCritical => Tag is 0;

            public static Criticality NearCritical => new Criticality(tag: 1);
            public bool IsNearCritical => Tag is 1;

            public static Criticality NonCritical => new Criticality(tag: 2);
            public bool IsNonCritical => Tag is 2;

            /// <summary>
            /// Gives the debugger a short F# printout of the case.
            /// </summary>
            internal object __DebugDisplay() =>
                ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Criticality, string>, Unit, string, string>("%+0.8A")).Invoke(this);

            public override string ToString() =>
                ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Criticality, string>, Unit, string, string>("%+A")).Invoke(this);

            /// <summary>
            /// Because tags lie between 0 and 2, the difference lies between -2 and 2. This gives
            /// the order Critical &lt; NearCritical &lt; NonCritical.
            /// </summary>
            public int CompareTo(Criticality other) => _tag - other._tag;

            public int CompareTo(object obj) => CompareTo((Criticality)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((Criticality)obj);

            /// <summary>
            /// The tag is the hash, so each case hashes to its own small integer.
            /// </summary>
            public override int GetHashCode() => _tag;

            public int GetHashCode(IEqualityComparer comp) => _tag;

            public bool Equals(object obj, IEqualityComparer comp) => obj is Criticality other && Equals(other);
        }

        [Serializable]
        public readonly partial record struct StartJump : IComparable<StartJump>, IComparable, IStructuralEquatable, IStructuralComparable {
            /// <summary>
            /// The activity id is the main sort key, and the two flags break ties.
            /// </summary>
            internal readonly int activityId;
            internal readonly bool isPostponement, isPartialDriver;

            public StartJump(int activityId, bool isPostponement, bool isPartialDriver) {
                this.activityId = activityId;
                this.isPostponement = isPostponement;
                this.isPartialDriver = isPartialDriver;
            }

            public int ActivityId => activityId;
            public bool IsPostponement => isPostponement;
            public bool IsPartialDriver => isPartialDriver;

            /// <summary>
            /// Sorts by activity id, then by postponement, then by partial driver, with false
            /// before true for each flag. For example, (3, false, true) comes before (3, true,
            /// false).
            /// </summary>
            public int CompareTo(StartJump other) {
                int result = activityId.CompareTo(other.activityId);
                if (result != 0) {
                    return result;
                }
                result = isPostponement.CompareTo(other.isPostponement);
                if (result != 0) {
                    return result;
                }
                return isPartialDriver.CompareTo(other.isPartialDriver);
            }

            public int CompareTo(object obj) => CompareTo((StartJump)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((StartJump)obj);

            /// <summary>
            /// Flags count as 0 or 1 and activityId is mixed in last, which mirrors the
            /// reverse-order folding used in SampleRecord.
            /// </summary>
            public override int GetHashCode() {
                int hash = 0;
                hash = hashCombine(hash, isPartialDriver ? 1 : 0);
                hash = hashCombine(hash, isPostponement ? 1 : 0);
                hash = hashCombine(hash, activityId);
                return hash;
            }

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            /// <summary>
            /// The comparer is ignored, so structural equality is the same as plain field equality.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => obj is StartJump other && Equals(other);
        }
    }
}
