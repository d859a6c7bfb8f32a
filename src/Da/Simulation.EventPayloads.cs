/*
 * Holds the value payloads of the schedule simulation: three small record structs that order
 * themselves field by field, a batch record that compares, equates and hashes through a comparer
 * passed in by the caller, and a tagged base class whose factories wrap jump arrays. Every
 * CompareTo here checks fields in declaration order and returns the first nonzero result. Both
 * hash methods fold their fields in reverse order, mixing each one in by adding a fixed constant
 * and shifted copies of the running hash.
 */
namespace Da;

using System;
using Microsoft.FSharp.Core;

/// Pure functional model of Synthesis schedule revision.
public static partial class Simulation
{
    /// <summary>
    /// Ordered by activity id, then postponement, then partial driver, with false before true, so
    /// (5, false, true) sorts before (5, true, false) because postponement decides first.
    /// </summary>
    public record struct FinishJump : IComparable<FinishJump>, IComparable
    {
        internal int activityId;
        internal bool isPostponement;
        internal bool isPartialDriver;

        public FinishJump(int activityId, bool isPostponement, bool isPartialDriver)
        {
            this.activityId = activityId;
            this.isPostponement = isPostponement;
            this.isPartialDriver = isPartialDriver;
        }

        public int ActivityId => activityId;
        public bool IsPostponement => isPostponement;
        public bool IsPartialDriver => isPartialDriver;

        public int CompareTo(FinishJump obj)
        {
            int result = activityId.CompareTo(obj.activityId);
            if (result != 0) return result;
            result = isPostponement.CompareTo(obj.isPostponement);
            if (result != 0) return result;
            return isPartialDriver.CompareTo(obj.isPartialDriver);
        }

        /// <summary>
        /// The cast throws on an argument of any other type, and on null because it unboxes to a
        /// struct.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((FinishJump)obj);
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public record struct ActivityInterval : IComparable<ActivityInterval>, IComparable
    {
        internal int activityId;
        internal IntervalStatus status;
        internal Criticality criticality;

        public ActivityInterval(int activityId, IntervalStatus status, Criticality criticality)
        {
            this.activityId = activityId;
            this.status = status;
            this.criticality = criticality;
        }

        public int ActivityId => activityId;
        public IntervalStatus Status => status;
        public Criticality Criticality => criticality;

        public int CompareTo(ActivityInterval obj)
        {
            int result = activityId.CompareTo(obj.activityId);
            if (result != 0) return result;
            result = status.CompareTo(obj.status);
            if (result != 0) return result;
            return criticality.CompareTo(obj.criticality, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj) => CompareTo((ActivityInterval)obj);

        /// <summary>
        /// Starts from 0 and folds criticality, then status as an int, then activity id, each as
        /// constant + (value + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)). For example, if the running
        /// hash were 4 before the last step, the shifts add 64 + 1. Fields that are equal give
        /// equal hashes, which matches the record's field equality. Overflow wraps unless checked
        /// arithmetic is on.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            hash = -1640531527 + (criticality.GetHashCode(LanguagePrimitives.GenericEqualityComparer) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((int)status + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (activityId + ((hash << 6) + (hash >> 2)));
            return hash;
        }
    }

    /// <summary>
    /// Orders across all six fields in the order they are declared, so forecast and working-time
    /// delta decide before any of the flags.
    /// </summary>
    public record struct EarlyActual : IComparable<EarlyActual>, IComparable
    {
        internal int activityId;
        internal int forecast;
        internal int workingTimeDelta;
        internal bool isStart;
        internal bool forcedStart;
        internal bool hasImpact;

        public EarlyActual(
            int activityId,
            int forecast,
            int workingTimeDelta,
            bool isStart,
            bool forcedStart,
            bool hasImpact)
        {
            this.activityId = activityId;
            this.forecast = forecast;
            this.workingTimeDelta = workingTimeDelta;
            this.isStart = isStart;
            this.forcedStart = forcedStart;
            this.hasImpact = hasImpact;
        }

        public int ActivityId => activityId;
        public int Forecast => forecast;
        public int WorkingTimeDelta => workingTimeDelta;
        public bool IsStart => isStart;
        public bool ForcedStart => forcedStart;
        public bool HasImpact => hasImpact;

        public int CompareTo(EarlyActual obj)
        {
            int result = activityId.CompareTo(obj.activityId);
            if (result != 0) return result;
            result = forecast.CompareTo(obj.forecast);
            if (result != 0) return result;
            result = workingTimeDelta.CompareTo(obj.workingTimeDelta);
            if (result != 0) return result;
            result = isStart.CompareTo(obj.isStart);
            if (result != 0) return result;
            result = forcedStart.CompareTo(obj.forcedStart);
            if (result != 0) return result;
            return hasImpact.CompareTo(obj.hasImpact);
        }

        public int CompareTo(object obj) => CompareTo((EarlyActual)obj);
    }

    /// <summary>
    /// The comparer passed in runs through the batch and both event arrays. The two integer targets
    /// are compared directly.
    /// </summary>
    public record ScheduleRevisionBatch(SyntheticBatch inputBatch, SyntheticEvent[] generatedSyntheticEvents,
        AnnotatedSyntheticEvent[] annotatedEvents, int targetFinishPush, int targetFinishPull)
        : System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable
    {
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // The cast throws for an object of another type. A null argument gets through the cast
            // and then throws when other.inputBatch is read.
            var other = (ScheduleRevisionBatch)obj;
            int result = inputBatch.CompareTo(other.inputBatch, comp);
            if (result != 0) return result;
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, generatedSyntheticEvents, other.generatedSyntheticEvents);
            if (result != 0) return result;
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, annotatedEvents, other.annotatedEvents);
            if (result != 0) return result;
            result = targetFinishPush.CompareTo(other.targetFinishPush);
            if (result != 0) return result;
            return targetFinishPull.CompareTo(other.targetFinishPull);
        }

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            // Returns false for null or for other types, then checks fields in the same order as
            // CompareTo and stops at the first one that differs.
            if (obj is not ScheduleRevisionBatch other) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, inputBatch, other.inputBatch)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, generatedSyntheticEvents, other.generatedSyntheticEvents)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, annotatedEvents, other.annotatedEvents)
                && targetFinishPush == other.targetFinishPush
                && targetFinishPull == other.targetFinishPull;
        }

        /// <summary>
        /// Uses the same comparer as Equals, so batches that the comparer treats as equal get equal
        /// hashes. Fields are folded from pull back to inputBatch with the same mixing step as
        /// ActivityInterval.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (targetFinishPull + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (targetFinishPush + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, annotatedEvents) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, generatedSyntheticEvents) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, inputBatch) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
    }

    public abstract partial class SimulationEventDetail
    {
        /// <summary>
        /// Case number fixed at construction. IsStartJumps treats 0 as the start-jumps case.
        /// </summary>
        internal readonly int _tag;

        internal SimulationEventDetail(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Wraps the array in a StartJumps case object and returns it under the base type.
        /// </summary>
        public static SimulationEventDetail NewStartJumps(StartJump[] item) => new StartJumps(item);

        public bool IsStartJumps => Tag == 0;

        /// <summary>
        /// Counterpart of NewStartJumps for finish-jump arrays.
        /// </summary>
        public static SimulationEventDetail NewFinishJumps(FinishJump[] item) => new FinishJumps(item);
    }
}
