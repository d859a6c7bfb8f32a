/*
 * Caches per-period schedule calculation state for delay analysis, alongside a record of four WBS
 * node arrays and a progress value with field-by-field ordering. checkOutInputs is the main path.
 * The first time a period is checked out, it builds inputs and outputs, runs a forward pass, fills
 * the WBS outputs, plays the simulation back into the inputs and stores entries in all three
 * caches. On later checkouts it reuses the cached inputs, rewinding and replaying only when the
 * simulation pointer differs from the last one used. A checked-out flag in the inputs cache makes
 * a second checkout of the same period throw.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;
using UtilFs.Collections;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// <summary>
        /// Record of four integer arrays for the WBS nodes; equality and hashing cover all four
        /// arrays, so two instances match only when every array compares equal under F# generic
        /// equality.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class WbsOutputs : IEquatable<WbsOutputs>, IStructuralEquatable
        {
            public TypedIndexArray<int> nodeRemStarts { get; }
            public TypedIndexArray<int> nodeRemFinishes { get; }
            public TypedIndexArray<int> nodeActualStarts { get; }
            public TypedIndexArray<int> nodeActualFinishes { get; }

            public WbsOutputs(TypedIndexArray<int> nodeRemStarts, TypedIndexArray<int> nodeRemFinishes, TypedIndexArray<int> nodeActualStarts, TypedIndexArray<int> nodeActualFinishes)
            {
                this.nodeRemStarts = nodeRemStarts;
                this.nodeRemFinishes = nodeRemFinishes;
                this.nodeActualStarts = nodeActualStarts;
                this.nodeActualFinishes = nodeActualFinishes;
            }

            public override string ToString()
            {
                // Uses F# structured "%+A" formatting, which prints the record with its field
                // names.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WbsOutputs, string>>(
                    new PrintfFormat<FSharpFunc<WbsOutputs, string>, Unit, string, string, WbsOutputs>("%+A")).Invoke(this);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Fields are folded from last declared to first: each step adds the field hash to
                // the running hash shifted left by 6 plus shifted right by 2, then adds the
                // constant; starting from 0, the first step is just the constant plus the
                // nodeActualFinishes hash.
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, nodeActualFinishes) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, nodeActualStarts) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, nodeRemFinishes) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, nodeRemStarts) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Returns false for null or for any object that is not a WbsOutputs; otherwise
            /// compares fields in declaration order and stops at the first mismatch.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                var other = obj as WbsOutputs;
                if (other == null)
                    return false;

                return LanguagePrimitives.GenericEqualityWithComparer(comp, nodeRemStarts, other.nodeRemStarts)
                    && LanguagePrimitives.GenericEqualityWithComparer(comp, nodeRemFinishes, other.nodeRemFinishes)
                    && LanguagePrimitives.GenericEqualityWithComparer(comp, nodeActualStarts, other.nodeActualStarts)
                    && LanguagePrimitives.GenericEqualityWithComparer(comp, nodeActualFinishes, other.nodeActualFinishes);
            }

            public bool Equals(WbsOutputs obj)
            {
                if (obj == null)
                    return false;

                return LanguagePrimitives.GenericEqualityER(nodeRemStarts, obj.nodeRemStarts)
                    && LanguagePrimitives.GenericEqualityER(nodeRemFinishes, obj.nodeRemFinishes)
                    && LanguagePrimitives.GenericEqualityER(nodeActualStarts, obj.nodeActualStarts)
                    && LanguagePrimitives.GenericEqualityER(nodeActualFinishes, obj.nodeActualFinishes);
            }

            /// <summary>
            /// Routes through the typed Equals, so both overloads agree on which instances are
            /// equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as WbsOutputs;
                if (other != null)
                    return Equals(other);
                return false;
            }
        }

        [Serializable]
        public class ScheduleInputsOutputsCache
        {
            public ScheduleInputsOutputsCache(
                IDictionary<int, (ScheduleInputs<Types.UnifiedCalendarVersion> inputs, bool isCheckedOut, FSharpValueOption<Simulation.SimulationPtr> lastCachedSimPtr)> inputsCache,
                IDictionary<int, (ScheduleCalculationOutputs scheduleOutputs, WbsOutputs wbsOutputs, Engine.BackwardPassTarget target, FSharpValueOption<Simulation.SimulationPtr> lastCachedSimPtr)> outputsCache,
                IDictionary<int, (TypedIndexArray<int>, Customization.CustomizedDiff)> initialRemLagsCache
            )
            {
                this.diffLocks = new ConcurrentDictionary<int, object>();
                this.inputsCache = inputsCache;
                this.outputsCache = outputsCache;
                this.initialRemLagsCache = initialRemLagsCache;
            }

            /// <summary>
            /// Default constructor backs all three caches with concurrent dictionaries; the other
            /// constructor accepts any IDictionary implementation.
            /// </summary>
            public ScheduleInputsOutputsCache() : this(new ConcurrentDictionary<int, (ScheduleInputs<Types.UnifiedCalendarVersion>, bool, FSharpValueOption<Simulation.SimulationPtr>)>(), new ConcurrentDictionary<int, (ScheduleCalculationOutputs, WbsOutputs, Engine.BackwardPassTarget, FSharpValueOption<Simulation.SimulationPtr>)>(), new ConcurrentDictionary<int, (TypedIndexArray<int>, Customization.CustomizedDiff)>())
            {
            }

            internal ConcurrentDictionary<int, object> diffLocks;
            /// <summary>
            /// Per period: the cached inputs, whether they are currently checked out, and the
            /// simulation pointer last played back into them.
            /// </summary>
            internal IDictionary<int, (ScheduleInputs<Types.UnifiedCalendarVersion>, bool, FSharpValueOption<Simulation.SimulationPtr>)> inputsCache;
            /// <summary>
            /// Per period: the schedule outputs and WBS outputs computed from the inputs, with the
            /// backward-pass target; checkOutInputs always stores ProjectFinish and ValueNone here.
            /// </summary>
            internal IDictionary<int, (ScheduleCalculationOutputs, WbsOutputs, Engine.BackwardPassTarget, FSharpValueOption<Simulation.SimulationPtr>)> outputsCache;
            /// <summary>
            /// Per period: a copy of the remaining lags paired with the simulation diff that was
            /// current when the copy was taken; checkOutInputs compares that diff by reference to
            /// decide whether a rewind can reuse the lags.
            /// </summary>
            internal IDictionary<int, (TypedIndexArray<int>, Customization.CustomizedDiff)> initialRemLagsCache;

            internal ScheduleInputs<Types.UnifiedCalendarVersion> checkOutInputs(PartitionedDataset dataset, TimelineEventPtr ptr)
            {
                // The cache key is the pointer's period, so every pointer with the same period
                // shares one set of inputs.
                int diffId = ptr.period;
                var cachedData = UtilFs.General.tryGetValue(inputsCache, diffId);

                // Tag 0 is the ValueNone case: nothing is cached for this period yet.
                if (cachedData.Tag == 0) // ValueNone
                {
                    var inputs = createScheduleInputs(dataset.customized, diffId);
                    var outputs = createScheduleOutputs(inputs);
                    var wbsOutputs = createWbsOutputs(dataset.unified.schedule.wbs);
                    // Forward pass with no impulse, writing into the buffers of the freshly
                    // created outputs; the WBS outputs computed next are derived from these
                    // results.
                    Engine.forwardPass(
                        false,
                        inputs,
                        outputs.buffers,
                        outputs.forwardPass,
                        Engine.Impulse.NotProvided,
                        Engine.ImpulseDataModule.empty
                    );
                    calculateWbsOutputs(inputs, outputs, dataset.unified.schedule.wbs, wbsOutputs);

                    var schedule = dataset.unified.schedule;
                    var snapshots = dataset.customized.snapshots;
                    var structures = dataset.analyzed.structures;
                    // The diff is taken directly from the simulations array at index period, and
                    // it is stored with the lag copy for the reference check on later checkouts.
                    var initialDiff = dataset.simulated.simulations.rawArrayUnsafe[ptr.period].diff;
                    var simPtr = TimelineModule.convertToSimPtr(dataset.simulated.simulations, ptr);

                    // Playback runs after the forward pass and the WBS calculation, so the cached
                    // outputs are computed from the inputs as they stood before playback.
                    Simulation.playBackSimulation(schedule, snapshots, structures, simPtr, inputs);

                    // Add throws if the key already exists; the entry is marked as checked out and
                    // remembers the pointer just played back.
                    inputsCache.Add(diffId, (inputs, true, FSharpValueOption<Simulation.SimulationPtr>.NewValueSome(simPtr)));
                    outputsCache.Add(diffId, (outputs, wbsOutputs, Engine.BackwardPassTarget.ProjectFinish, FSharpValueOption<Simulation.SimulationPtr>.ValueNone));
                    // The lags are copied into a new array, so later changes to inputs.remLags do
                    // not alter the cached snapshot.
                    initialRemLagsCache.Add(diffId, (new TypedIndexArray<int>(ArrayModule.Copy(inputs.remLags.rawArrayUnsafe)), initialDiff));
                    return inputs;
                }
                else
                {
                    var (inputs, isCheckedOut, lastSimPtr) = cachedData.Item; // ValueSome

                    // A period can be checked out only once until its flag is set back to false in
                    // inputsCache.
                    if (isCheckedOut)
                        throw new Exception("that diff is already checked out");

                    var simPtr = TimelineModule.convertToSimPtr(dataset.simulated.simulations, ptr);

                    // If the last pointer equals the current one, the inputs already reflect this
                    // simulation, so rewinding and playback are skipped and only the flag is set.
                    if (!lastSimPtr.Equals(FSharpValueOption<Simulation.SimulationPtr>.NewValueSome(simPtr), LanguagePrimitives.GenericEqualityComparer))
                    {
                        var customizedDataset = dataset.customized;
                        var (initialRemLags, initialDiff) = initialRemLagsCache[diffId];

                        // If the simulation's diff is the same object as the one stored with the
                        // lag snapshot, the rewind restores those saved lags and the cached
                        // outputs are kept.
                        if (ReferenceEquals(initialDiff, simPtr.simulation.diff))
                        {
                            // re-calculate the initial rem lags
                            rewindScheduleInputs(
                                customizedDataset,
                                FSharpValueOption<TypedIndexArray<int>>.NewValueSome(initialRemLags),
                                diffId,
                                inputs
                            );
                        }
                        else
                        {
                            // Otherwise the rewind gets no saved lags, and the outputs and WBS
                            // outputs are recomputed in place on the cached buffers.
                            rewindScheduleInputs(
                                customizedDataset,
                                FSharpValueOption<TypedIndexArray<int>>.ValueNone,
                                diffId,
                                inputs
                            );

                            // and recalc outputs
                            var (outputs, wbsOutputs, _, _) = outputsCache[diffId];
                            Engine.forwardPass(
                                false,
                                inputs,
                                outputs.buffers,
                                outputs.forwardPass,
                                Engine.Impulse.NotProvided,
                                Engine.ImpulseDataModule.empty
                            );

                            calculateWbsOutputs(inputs, outputs, dataset.unified.schedule.wbs, wbsOutputs);
                            // The snapshot is refreshed after the rewind and forward pass but
                            // before playback, and it is paired with the new diff, so the next
                            // checkout against this diff takes the cheaper branch.
                            initialRemLagsCache[diffId] = (new TypedIndexArray<int>(ArrayModule.Copy(inputs.remLags.rawArrayUnsafe)), simPtr.simulation.diff);
                            outputsCache[diffId] = (outputs, wbsOutputs, Engine.BackwardPassTarget.ProjectFinish, FSharpValueOption<Simulation.SimulationPtr>.ValueNone);
                        }

                        // Playback runs in both rewind branches, applying the new pointer to the
                        // rewound inputs.
                        Simulation.playBackSimulation(
                            dataset.unified.schedule,
                            customizedDataset.snapshots,
                            dataset.analyzed.structures,
                            simPtr,
                            inputs
                        );
                    }

                    // The cache tuple is replaced rather than mutated, setting the flag and
                    // recording the pointer now played back.
                    inputsCache[diffId] = (inputs, true, FSharpValueOption<Simulation.SimulationPtr>.NewValueSome(simPtr));
                    return inputs;
                }
            }
        }

        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public partial struct CalculationProgress : IComparable<CalculationProgress>, IComparable
        {
            /// <summary>
            /// Backing fields for the read-only properties below; the constructor sets them once.
            /// </summary>
            internal int stageNumValue;
            internal int numStagesValue;
            internal string stageNameValue;
            internal int percentCompleteValue;

            public int stageNum => stageNumValue;
            public int numStages => numStagesValue;
            public string stageName => stageNameValue;
            public int percentComplete => percentCompleteValue;

            public CalculationProgress(int stageNum, int numStages, string stageName, int percentComplete)
            {
                stageNumValue = stageNum;
                numStagesValue = numStages;
                stageNameValue = stageName;
                percentCompleteValue = percentComplete;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalculationProgress, string>>(
                    new PrintfFormat<FSharpFunc<CalculationProgress, string>, Unit, string, string, CalculationProgress>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Ordering is lexicographic: stageNum, then numStages, then stageName by ordinal
            /// comparison, then percentComplete. For example, (2, 5, "a", 90) sorts before (2, 5,
            /// "b", 0) because the names differ before the percentages are reached.
            /// </summary>
            public int CompareTo(CalculationProgress obj)
            {
                int result = stageNumValue.CompareTo(obj.stageNumValue);
                if (result != 0)
                    return result;

                result = numStagesValue.CompareTo(obj.numStagesValue);
                if (result != 0)
                    return result;

                result = string.CompareOrdinal(stageNameValue, obj.stageNameValue);
                if (result != 0)
                    return result;

                return percentCompleteValue.CompareTo(obj.percentCompleteValue);
            }

            public int CompareTo(object obj)
            {
                // The unboxing cast throws InvalidCastException for an object of another type and
                // NullReferenceException for null.
                return CompareTo((CalculationProgress)obj);
            }
        }
    }
}
