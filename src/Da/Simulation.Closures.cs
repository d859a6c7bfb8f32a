/*
 * Holds the function objects that Simulation passes to F# collection functions, plus a pointer
 * struct and two enums. SimEventsMatch compares two interval events. It fills its dictionary from
 * the first event's intervals, then hands that same dictionary to IntervalsMatch, which
 * ArrayModule.ForAll applies to each interval of the second event. The dictionary must therefore
 * be filled before IntervalsMatch runs, and the next call overwrites it. The remaining closures
 * capture schedule inputs, a diff, float arrays or a lookup table and forward each argument to one
 * computation. SimulationPtr groups a DiffSimulation, an optional index and a data date.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.OptimizedClosures;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UtilFs.Collections;
using PrimaveraScheduling = Primavera.Scheduling;
using PrimaveraSchedulingEngine = Primavera.Scheduling.Engine;

namespace Da
{
    public static partial class Simulation
    {
        internal sealed partial class IntervalsMatch : FSharpFunc<ActivityInterval, bool>
        {
            /// <summary>
            /// Returns true only when the dictionary has an entry for this activity whose status is
            /// the same and whose criticality is equal under F# generic equality; a missing
            /// activity gives false. For example, an entry 7 -&gt; (Executing, c) matches an
            /// Executing interval for activity 7 with criticality c, but not a Stalling one.
            /// </summary>
            public override bool Invoke(ActivityInterval interval2)
            {
                if (intervals1ByActId.TryGetValue(interval2.activityId, out (IntervalStatus, Criticality) match))
                {
                    if (interval2.status == match.Item1)
                    {
                        return interval2.criticality.Equals(match.Item2, LanguagePrimitives.GenericEqualityComparer);
                    }
                    return false;
                }
                return false;
            }
        }

        [Serializable]
        internal sealed class SimEventsMatch : FSharpFunc<SimulationEvent, SimulationEvent, bool>
        {
            /// <summary>
            /// A scratch table that each Invoke clears and refills. Two comparisons running at once
            /// on one instance would mix their entries.
            /// </summary>
            public Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId;

            internal SimEventsMatch(Dictionary<int, (IntervalStatus, Criticality)> intervals1ByActId)
            {
                this.intervals1ByActId = intervals1ByActId;
            }

            /// <summary>
            /// Only two Interval details (tag 3) can match; any other case on either side gives
            /// false. The lengths must be equal, and then every interval of the second event must
            /// match the first event's entry for its activity.
            /// </summary>
            public override bool Invoke(SimulationEvent simEvent1, SimulationEvent simEvent2)
            {
                (SimulationEventDetail, SimulationEventDetail) tuple = (simEvent1.detail, simEvent2.detail);
                SimulationEventDetail item = tuple.Item1;
                if (item.Tag == 3)
                {
                    SimulationEventDetail.Interval interval = (SimulationEventDetail.Interval)item;
                    if (tuple.Item2.Tag == 3)
                    {
                        SimulationEventDetail.Interval interval2 = (SimulationEventDetail.Interval)tuple.Item2;
                        if (interval.item.Length != interval2.item.Length)
                        {
                            return false;
                        }
                        // Clearing drops the entries left from the previous pair. Dictionary.Add
                        // throws ArgumentException if the first event lists the same activity
                        // twice.
                        intervals1ByActId.Clear();
                        foreach (ActivityInterval activityInterval in interval.item)
                        {
                            intervals1ByActId.Add(activityInterval.activityId, (activityInterval.status, activityInterval.criticality));
                        }
                        return ArrayModule.ForAll(new IntervalsMatch(intervals1ByActId), interval2.item);
                    }
                }
                return false;
            }
        }

        [Serializable]
        internal sealed class RemainingDurationUpdate : FSharpFunc<int, Tuple<int, int>>
        {
            public PrimaveraScheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs;
            public Customization.CustomizedDiff diff;

            internal RemainingDurationUpdate(PrimaveraScheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs, Customization.CustomizedDiff diff)
            {
                this.scheduleInputs = scheduleInputs;
                this.diff = diff;
            }

            /// <summary>
            /// Pairs actId with the drop in remaining duration from the schedule inputs to the
            /// diff's after snapshot, floored at 0. Input 10 and after 4 give (actId, 6); input 3
            /// and after 5 give -2, which is reported as 0.
            /// </summary>
            public override Tuple<int, int> Invoke(int actId)
            {
                int num = diff.after.activityRemainingDuration.rawArrayUnsafe[actId];
                int num2 = actId;
                int num3 = scheduleInputs.activities.rawArrayUnsafe[actId].remainingDuration;
                int num4 = num3 - num;
                return new Tuple<int, int>(num2, (0 < num4) ? num4 : 0);
            }
        }

        [Serializable]
        internal sealed class TargetFinishPostStructureChange : FSharpFunc<PrimaveraScheduling.ForwardPassOutput, int>
        {
            public PrimaveraScheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PrimaveraSchedulingEngine.BackwardPassTarget target;

            internal TargetFinishPostStructureChange(PrimaveraScheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs, PrimaveraSchedulingEngine.BackwardPassTarget target)
            {
                this.scheduleInputs = scheduleInputs;
                this.target = target;
            }

            /// <summary>
            /// Passes the captured target and inputs to getTargetFinish, giving one target finish
            /// for each forward-pass result.
            /// </summary>
            public override int Invoke(PrimaveraScheduling.ForwardPassOutput forwardPass) => getTargetFinish<Types.UnifiedCalendarVersion>(target, scheduleInputs, forwardPass);
        }

        /// <summary>
        /// Captures the before float arrays and the network, then maps each batch to the value
        /// ScheduleStructure.getBatchMinBeforeActivityFloat returns. The class below does the same
        /// with the after arrays.
        /// </summary>
        [Serializable]
        internal sealed class BatchMinBeforeActivityFloat : FSharpFunc<ScheduleStructure.StructureChangeBatch, int>
        {
            public TypedIndexArray<int> beforeStartFloat;
            public TypedIndexArray<int> beforeFinishFloat;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Types.UnifiedNetwork network;

            internal BatchMinBeforeActivityFloat(TypedIndexArray<int> beforeStartFloat, TypedIndexArray<int> beforeFinishFloat, Types.UnifiedNetwork network)
            {
                this.beforeStartFloat = beforeStartFloat;
                this.beforeFinishFloat = beforeFinishFloat;
                this.network = network;
            }

            public override int Invoke(ScheduleStructure.StructureChangeBatch batch) => ScheduleStructure.getBatchMinBeforeActivityFloat(network, beforeStartFloat, beforeFinishFloat, batch);
        }

        [Serializable]
        internal sealed class BatchMinAfterActivityFloat : FSharpFunc<ScheduleStructure.StructureChangeBatch, int>
        {
            public TypedIndexArray<int> afterStartFloat;
            public TypedIndexArray<int> afterFinishFloat;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Types.UnifiedNetwork network;

            internal BatchMinAfterActivityFloat(TypedIndexArray<int> afterStartFloat, TypedIndexArray<int> afterFinishFloat, Types.UnifiedNetwork network)
            {
                this.afterStartFloat = afterStartFloat;
                this.afterFinishFloat = afterFinishFloat;
                this.network = network;
            }

            public override int Invoke(ScheduleStructure.StructureChangeBatch batch) => ScheduleStructure.getBatchMinAfterActivityFloat(network, afterStartFloat, afterFinishFloat, batch);
        }

        /// <summary>
        /// A stateless two-argument minimum, shared through Instance. On a tie it returns e2, which
        /// equals e1.
        /// </summary>
        [Serializable]
        internal sealed class MinOf : FSharpFunc<int, int, int>
        {
            internal MinOf()
            {
            }

            public override int Invoke(int e1, int e2)
            {
                if (e1 < e2)
                {
                    return e1;
                }
                return e2;
            }

            internal static readonly MinOf Instance = new MinOf();
        }

        [Serializable]
        internal sealed class ActMinRemainingBeforeStallLookup : FSharpFunc<int, int>
        {
            public Dictionary<int, int> actMinRemainingBeforeStall;

            internal ActMinRemainingBeforeStallLookup(Dictionary<int, int> actMinRemainingBeforeStall)
            {
                this.actMinRemainingBeforeStall = actMinRemainingBeforeStall;
            }

            /// <summary>
            /// Uses the dictionary indexer, so an activity that is not in the table throws
            /// KeyNotFoundException.
            /// </summary>
            public override int Invoke(int act)
            {
                return actMinRemainingBeforeStall[act];
            }
        }

        /// <summary>
        /// An immutable struct record in which idx may be ValueNone. Equality and hashing cover all
        /// three fields, and simulation is compared with F# generic equality.
        /// </summary>
        [Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public struct SimulationPtr : IEquatable<SimulationPtr>, IStructuralEquatable
        {
            public SimulationPtr(DiffSimulation simulation, FSharpValueOption<int> idx, int dataDate)
            {
                this.simulation = simulation;
                this.idx = idx;
                this.dataDate = dataDate;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public DiffSimulation simulation { get; }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpValueOption<int> idx { get; }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int dataDate { get; }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SimulationPtr, string>, Unit, string, string>("%+A")).Invoke(this);

            /// <summary>
            /// Folds in dataDate, then idx, then simulation. Each step adds the field's hash and
            /// the shifted previous result to a fixed offset, wrapping on overflow. Because num is
            /// 0, the first step is the offset plus dataDate: a dataDate of 3 gives -1640531524.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                int num2 = -1640531527 + (this.dataDate + ((num << 6) + (num >> 2)));
                FSharpValueOption<int> fsharpValueOption = this.idx;
                num2 = -1640531527 + (fsharpValueOption.GetHashCode(comp) + ((num2 << 6) + (num2 >> 2)));
                return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DiffSimulation>(comp, this.simulation) + ((num2 << 6) + (num2 >> 2)));
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Rejects objects that are not a SimulationPtr, then checks simulation, idx and
            /// dataDate in that order and stops at the first mismatch.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SimulationPtr>(obj))
                {
                    SimulationPtr simulationPtr = (SimulationPtr)obj;
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.simulation, simulationPtr.simulation))
                    {
                        FSharpValueOption<int> fsharpValueOption = this.idx;
                        FSharpValueOption<int> fsharpValueOption2 = simulationPtr.idx;
                        return fsharpValueOption.Equals(fsharpValueOption2, comp) && this.dataDate == simulationPtr.dataDate;
                    }
                }
                return false;
            }

            public bool Equals(SimulationPtr obj)
            {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.simulation, obj.simulation) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.idx, obj.idx) && this.dataDate == obj.dataDate;
            }

            public override bool Equals(object obj)
            {
                return LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SimulationPtr>(obj) ? Equals((SimulationPtr)obj) : false;
            }
        }

        /// <summary>
        /// Numbered from 1, so the default value 0 names no status; Postponing is 2 and Stalling is
        /// 3.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public enum IntervalStatus
        {
            Executing = 1,
            Postponing,
            Stalling
        }

        /// <summary>
        /// Bit flags: every named value except NoDriver is a distinct power of two, so drivers
        /// combine with | and are tested with &amp;. For example, ActualStart | ActualFinish is 6,
        /// and NoDriver (0) means no bit is set.
        /// </summary>
        [Serializable]
        [Flags]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        internal enum SampleDriver
        {
            NoDriver = 0,
            PeriodFinish = 1,
            ActualStart = 2,
            ActualFinish = 4,
            SyntheticEvent = 8,
            CriticalOvertake = 0x10,
            StartJump = 0x20,
            FinishJump = 0x40,
            IsShiftingChange = 0x80,
            FutureRemStart = 0x100,
            PotentialProgressStall = 0x200
        }
    }
}
