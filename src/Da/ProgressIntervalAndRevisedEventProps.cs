/*
 * Defines two immutable event-property records: one for a progress interval and one for a schedule
 * revision on a timeline. Each class is filled once by its constructor into internal fields and
 * exposes them through read-only properties. Both classes give value equality, hashing and
 * ordering over every field, taken in the declared field order. Ordering is lexicographic, with
 * the integer fields first and then the nested fields, which are compared through the supplied
 * IComparer. Hashing folds the fields from last to first, and ToString uses F# structured "%+A"
 * formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Da.Shared;
using Microsoft.FSharp.Core;

#nullable enable

namespace Da
{
    /// <summary>
    /// Immutable record for a progress interval event; the CompilationMapping attributes expose it
    /// to F# as a record whose six fields are indexed 0 to 5 in the same order the constructor
    /// takes them.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ProgressIntervalProps : IEquatable<ProgressIntervalProps>, System.Collections.IStructuralEquatable, IComparable<ProgressIntervalProps>, IComparable, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// First key in CompareTo and the last value folded into the hash.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _timelineEventIdx;

        /// <summary>
        /// Compared and hashed by its underlying integer value, not by name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TimelineEventDurationType _durationType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TimelineNodeDescription _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SimulationEventPartition _simulationPartition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TargetFinishStats _targetFinishStats;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PushPullSummary _pushPullSummary;

        /// <summary>
        /// The field index in each CompilationMapping attribute matches the constructor argument
        /// position and the position in CompareTo.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int timelineEventIdx => _timelineEventIdx;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public TimelineEventDurationType durationType => _durationType;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public TimelineNodeDescription description => _description;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public SimulationEventPartition simulationPartition => _simulationPartition;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public TargetFinishStats targetFinishStats => _targetFinishStats;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public PushPullSummary pushPullSummary => _pushPullSummary;

        /// <summary>
        /// Stores each argument directly with no checks, so the object is fully defined once the
        /// constructor returns.
        /// </summary>
        public ProgressIntervalProps(int timelineEventIdx, TimelineEventDurationType durationType, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, PushPullSummary pushPullSummary)
        {
            _timelineEventIdx = timelineEventIdx;
            _durationType = durationType;
            _description = description;
            _simulationPartition = simulationPartition;
            _targetFinishStats = targetFinishStats;
            _pushPullSummary = pushPullSummary;
        }

        /// <summary>
        /// Builds a fresh "%+A" format on every call and applies it to this instance, which
        /// produces F# structured output listing the record's fields.
        /// </summary>
        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ProgressIntervalProps, string>, Unit, string, string, ProgressIntervalProps>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProgressIntervalProps, string>>(format).Invoke(this);
        }

        /// <summary>
        /// Typed comparison; nested fields are compared with F#'s generic comparer when no comparer
        /// is supplied.
        /// </summary>
        public int CompareTo(ProgressIntervalProps? obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A null argument casts to null and yields 1, while an object of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object? obj)
        {
            return CompareTo((ProgressIntervalProps?)obj);
        }

        /// <summary>
        /// Same cast rule as the untyped overload, but the caller's comparer is passed down to the
        /// nested fields.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            var other = (ProgressIntervalProps?)obj;
            return CompareTo(other, comp);
        }

        /// <summary>
        /// Compares field by field and returns the first nonzero result. For example, an index of 3
        /// against 5 returns a negative value without looking at any later field, while equal
        /// indexes fall through to the duration type.
        /// </summary>
        private int CompareTo(ProgressIntervalProps? other, IComparer comp)
        {
            if (other == null)
            {
                // Any instance sorts after null.
                return 1;
            }

            int result = _timelineEventIdx.CompareTo(other._timelineEventIdx);
            if (result != 0)
            {
                return result;
            }

            // Casting to int orders the duration types by their numeric values, so reordering the
            // enum's values changes the sort order.
            result = ((int)_durationType).CompareTo((int)other._durationType);
            if (result != 0)
            {
                return result;
            }

            // The nested fields receive comp, so a custom comparer reaches their contents as well.
            result = _description.CompareTo(other._description, comp);
            if (result != 0)
            {
                return result;
            }

            result = _simulationPartition.CompareTo(other._simulationPartition, comp);
            if (result != 0)
            {
                return result;
            }

            result = _targetFinishStats.CompareTo(other._targetFinishStats, comp);
            if (result != 0)
            {
                return result;
            }

            return _pushPullSummary.CompareTo(other._pushPullSummary, comp);
        }

        /// <summary>
        /// Starts at 0 and, for each field from last to first, sets hash to -1640531527 plus the
        /// field's hash plus hash shifted left 6 plus hash shifted right 2. For example, the first
        /// step gives -1640531527 plus the push-pull hash. Overflow wraps silently in the default
        /// unchecked context.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (_pushPullSummary.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_targetFinishStats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_simulationPartition.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            // The enum's integer value is mixed in directly.
            hash = -1640531527 + ((int)_durationType + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_timelineEventIdx + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses F# generic equality for the nested fields' hashes.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for null and for any other type; integers are compared directly and nested
        /// fields through comp, and the &amp;&amp; chain stops at the first mismatch.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            if (obj is not ProgressIntervalProps other)
            {
                return false;
            }

            return _timelineEventIdx == other._timelineEventIdx
                && _durationType == other._durationType
                && _description.Equals(other._description, comp)
                && _simulationPartition.Equals(other._simulationPartition, comp)
                && _targetFinishStats.Equals(other._targetFinishStats, comp)
                && _pushPullSummary.Equals(other._pushPullSummary, comp);
        }

        /// <summary>
        /// Null gives false; the nested fields use their own parameterless Equals here rather than
        /// a supplied comparer.
        /// </summary>
        public bool Equals(ProgressIntervalProps? obj)
        {
            if (obj == null)
            {
                return false;
            }

            return _timelineEventIdx == obj._timelineEventIdx
                && _durationType == obj._durationType
                && _description.Equals(obj._description)
                && _simulationPartition.Equals(obj._simulationPartition)
                && _targetFinishStats.Equals(obj._targetFinishStats)
                && _pushPullSummary.Equals(obj._pushPullSummary);
        }

        /// <summary>
        /// Pattern match routes null and foreign types to false before the typed overload is
        /// reached.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            return obj is ProgressIntervalProps other && Equals(other);
        }
    }

    /// <summary>
    /// Immutable record for a schedule revision event, built on the same pattern as
    /// ProgressIntervalProps but with seven fields; batchId and numRevisions replace the duration
    /// type and come before the nested fields.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ScheduleRevisedEventProps : IEquatable<ScheduleRevisedEventProps>, System.Collections.IStructuralEquatable, IComparable<ScheduleRevisedEventProps>, IComparable, System.Collections.IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _timelineEventIdx;

        /// <summary>
        /// Second sort key, used only when the timeline indexes are equal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _batchId;

        /// <summary>
        /// Third sort key, after the index and the batch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _numRevisions;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TimelineNodeDescription _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SimulationEventPartition _simulationPartition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TargetFinishStats _targetFinishStats;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PushPullSummary _pushPullSummary;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int timelineEventIdx => _timelineEventIdx;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int batchId => _batchId;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int numRevisions => _numRevisions;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public TimelineNodeDescription description => _description;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public SimulationEventPartition simulationPartition => _simulationPartition;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public TargetFinishStats targetFinishStats => _targetFinishStats;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public PushPullSummary pushPullSummary => _pushPullSummary;

        /// <summary>
        /// Argument order matches the CompilationMapping indexes 0 to 6 and the comparison order.
        /// </summary>
        public ScheduleRevisedEventProps(int timelineEventIdx, int batchId, int numRevisions, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, PushPullSummary pushPullSummary)
        {
            _timelineEventIdx = timelineEventIdx;
            _batchId = batchId;
            _numRevisions = numRevisions;
            _description = description;
            _simulationPartition = simulationPartition;
            _targetFinishStats = targetFinishStats;
            _pushPullSummary = pushPullSummary;
        }

        /// <summary>
        /// Same F# structured formatting as the interval record, built anew on each call.
        /// </summary>
        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ScheduleRevisedEventProps, string>, Unit, string, string, ScheduleRevisedEventProps>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleRevisedEventProps, string>>(format).Invoke(this);
        }

        public int CompareTo(ScheduleRevisedEventProps? obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// Null yields 1 and a different type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object? obj)
        {
            return CompareTo((ScheduleRevisedEventProps?)obj);
        }

        /// <summary>
        /// Passes the caller's comparer on to the nested fields.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            var other = (ScheduleRevisedEventProps?)obj;
            return CompareTo(other, comp);
        }

        /// <summary>
        /// Lexicographic over idx, batchId, numRevisions, then the nested fields. For example, two
        /// instances with index 4 and batch 2 but revision counts 1 and 3 return a negative value
        /// at the third step.
        /// </summary>
        private int CompareTo(ScheduleRevisedEventProps? other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            int result = _timelineEventIdx.CompareTo(other._timelineEventIdx);
            if (result != 0)
            {
                return result;
            }

            result = _batchId.CompareTo(other._batchId);
            if (result != 0)
            {
                return result;
            }

            result = _numRevisions.CompareTo(other._numRevisions);
            if (result != 0)
            {
                return result;
            }

            result = _description.CompareTo(other._description, comp);
            if (result != 0)
            {
                return result;
            }

            result = _simulationPartition.CompareTo(other._simulationPartition, comp);
            if (result != 0)
            {
                return result;
            }

            result = _targetFinishStats.CompareTo(other._targetFinishStats, comp);
            if (result != 0)
            {
                return result;
            }

            return _pushPullSummary.CompareTo(other._pushPullSummary, comp);
        }

        /// <summary>
        /// Same fold as the interval record, but over seven fields from last to first, so
        /// timelineEventIdx is mixed in last and carries the least shifted weight.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (_pushPullSummary.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_targetFinishStats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_simulationPartition.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_numRevisions + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_batchId + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_timelineEventIdx + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Delegates with F# generic equality for the nested fields.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false on null or another type; the three integers are checked before the nested
        /// fields, so mismatches there exit cheaply.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            if (obj is not ScheduleRevisedEventProps other)
            {
                return false;
            }

            return _timelineEventIdx == other._timelineEventIdx
                && _batchId == other._batchId
                && _numRevisions == other._numRevisions
                && _description.Equals(other._description, comp)
                && _simulationPartition.Equals(other._simulationPartition, comp)
                && _targetFinishStats.Equals(other._targetFinishStats, comp)
                && _pushPullSummary.Equals(other._pushPullSummary, comp);
        }

        /// <summary>
        /// Null gives false; nested fields are compared with their parameterless Equals.
        /// </summary>
        public bool Equals(ScheduleRevisedEventProps? obj)
        {
            if (obj == null)
            {
                return false;
            }

            return _timelineEventIdx == obj._timelineEventIdx
                && _batchId == obj._batchId
                && _numRevisions == obj._numRevisions
                && _description.Equals(obj._description)
                && _simulationPartition.Equals(obj._simulationPartition)
                && _targetFinishStats.Equals(obj._targetFinishStats)
                && _pushPullSummary.Equals(obj._pushPullSummary);
        }

        /// <summary>
        /// Forwards only instances of this record to the typed Equals; everything else, including
        /// null, is unequal.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            return obj is ScheduleRevisedEventProps other && Equals(other);
        }
    }
}
