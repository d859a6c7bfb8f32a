/*
 * Defines two value types used with schedule diffs. SyntheticEventSlot is a struct union with two
 * cases: tag 0 carries a SyntheticEvent, and tag 1, RemDurationUpdates, carries nothing.
 * CustomizedDiff is an immutable record that bundles an id with before and after schedule
 * snapshots, the before structure, actual start and finish events, an int array of in-progress
 * activities, synthetic batches and an int set. The slot's tag drives all of its ordering,
 * equality and hashing: tags are compared first, and the payload is read only when both sides have
 * tag 0. CustomizedDiff compares by reference and keeps the arrays and set it is given.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Da
{
    public static class Customization
    {

        /// <summary>
        /// The item field means something only under tag 0; a tag-1 value holds a default
        /// SyntheticEvent.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Size = 1, CharSet = CharSet.Auto)]
        [Struct]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public struct SyntheticEventSlot : IEquatable<SyntheticEventSlot>, IStructuralEquatable,
            IComparable<SyntheticEventSlot>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The payload for tag 0. Under tag 1 it stays default, and no comparison, equality or
            /// hash reads it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticEvent item;

            /// <summary>
            /// Builds a tag-0 slot around the event. Such slots sort before any RemDurationUpdates
            /// value because CompareTo subtracts the tags.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static SyntheticEventSlot NewSyntheticEvent(SyntheticEvent item) =>
                new SyntheticEventSlot(item, 0, false);

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSyntheticEvent
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 0;
                }
            }

            /// <summary>
            /// Builds a new tag-1 value on every read. All tag-1 values are equal, hash to 1 and
            /// compare as 0, so every read is interchangeable.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static SyntheticEventSlot RemDurationUpdates
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return new SyntheticEventSlot(1, 0);
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRemDurationUpdates
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 1;
                }
            }

            /// <summary>
            /// Stores the tag exactly as passed. NewSyntheticEvent passes 0, which marks item as
            /// meaningful.
            /// </summary>
            [DebuggerNonUserCode]
            internal SyntheticEventSlot(SyntheticEvent item, int _tag, bool a)
            {
                this.item = item;
                this._tag = _tag;
            }

            /// <summary>
            /// On a RemDurationUpdates slot this returns the default SyntheticEvent, so check
            /// IsSyntheticEvent first.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public SyntheticEvent Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// The case number that Tag and every comparison, equality and hash member read: 0 is
            /// SyntheticEvent and 1 is RemDurationUpdates.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _tag;

            /// <summary>
            /// Tag-only constructor used by RemDurationUpdates; it sets item to its default.
            /// </summary>
            [DebuggerNonUserCode]
            internal SyntheticEventSlot(int _tag, byte a)
            {
                this.item = default;
                this._tag = _tag;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            /// <summary>
            /// Supplies the debugger display text through F# structured printing, as the
            /// DebuggerDisplay attribute on the struct asks.
            /// </summary>
            [DebuggerNonUserCode]
            [SpecialName]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SyntheticEventSlot, string>, Unit, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SyntheticEventSlot, string>, Unit, string, string>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by tag first. Tag 0 against tag 1 gives 0 - 1 = -1, so SyntheticEvent slots
            /// come first. Two tag-1 values give 0, and two tag-0 values defer to
            /// SyntheticEvent.CompareTo on their payloads.
            /// </summary>
            public int CompareTo(SyntheticEventSlot obj)
            {
                int num = this._tag;
                int num2 = obj._tag;
                if (num == num2)
                {
                    return (Tag != 0) ? 0 : this.item.CompareTo(obj.item);
                }
                return num - num2;
            }

            /// <summary>
            /// This is an unboxing cast: a boxed value of another type throws InvalidCastException,
            /// and null throws NullReferenceException.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((SyntheticEventSlot)obj);

            /// <summary>
            /// Orders the same way as the typed CompareTo, but passes comp on to the payload
            /// comparison.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                SyntheticEventSlot obj2 = (SyntheticEventSlot)obj;
                int num = this._tag;
                int num2 = obj2._tag;
                return (num == num2) ? ((Tag != 0) ? 0 : this.item.CompareTo(obj2.item, comp)) : (num - num2);
            }

            /// <summary>
            /// Tag 1 hashes to the constant 1. For tag 0, num is 0, so the shift terms vanish and
            /// the result is a fixed offset plus the payload hash, wrapping on overflow; a payload
            /// hash of 5 gives -1640531522.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                if (this.Tag == 0)
                {
                    num = -1640531527 + (this.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return this._tag;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Returns false for a non-slot object or a different tag. A matching tag 1 gives true
            /// without reading item, and a matching tag 0 compares the payloads using comp.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SyntheticEventSlot>(obj))
                {
                    SyntheticEventSlot syntheticEventSlot = (SyntheticEventSlot)obj;
                    int num = this._tag;
                    int num2 = syntheticEventSlot._tag;
                    if (num == num2)
                    {
                        return Tag == 0 ? item.Equals(syntheticEventSlot.item, comp) : true;
                    }
                }
                return false;
            }

            public bool Equals(SyntheticEventSlot obj)
            {
                int num = this._tag;
                int num2 = obj._tag;
                if (num == num2)
                {
                    return Tag == 0 ? item.Equals(obj.item) : true;
                }
                return false;
            }

            /// <summary>
            /// Type-tests before unboxing, so null or an object of another type yields false
            /// instead of throwing.
            /// </summary>
            public override bool Equals(object obj) =>
                LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SyntheticEventSlot>(obj)
                    ? Equals((SyntheticEventSlot)obj)
                    : false;
        }

        /// <summary>
        /// ReferenceEquality makes two instances equal only when they are the same object, so
        /// matching field contents do not make two diffs equal.
        /// </summary>
        [Serializable]
        [ReferenceEquality]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class CustomizedDiff
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _id;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Types.ScheduleSnapshot _before;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Types.ScheduleSnapshot _after;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ScheduleStructure.ScheduleStructureInfo _beforeStructure;

            /// <summary>
            /// The event arrays, the int array and the batches below are stored by reference, so
            /// any later change to them shows through this record.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ActivityStartedEvent[] _actualStarts;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ActivityFinishedEvent[] _actualFinishes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int[] _inProgressActsAtPeriodStart;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SyntheticBatch[] _syntheticBatches;

            /// <summary>
            /// A mutable HashSet, the same instance the constructor received.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal HashSet<int> _actsWithImproperStarts;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int id
            {
                get
                {
                    return this._id;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Types.ScheduleSnapshot before
            {
                get
                {
                    return this._before;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Types.ScheduleSnapshot after
            {
                get
                {
                    return this._after;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public ScheduleStructure.ScheduleStructureInfo beforeStructure
            {
                get
                {
                    return this._beforeStructure;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public ActivityStartedEvent[] actualStarts
            {
                get
                {
                    return this._actualStarts;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public ActivityFinishedEvent[] actualFinishes
            {
                get
                {
                    return this._actualFinishes;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public int[] inProgressActsAtPeriodStart
            {
                get
                {
                    return this._inProgressActsAtPeriodStart;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public SyntheticBatch[] syntheticBatches
            {
                get
                {
                    return this._syntheticBatches;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public HashSet<int> actsWithImproperStarts
            {
                get
                {
                    return this._actsWithImproperStarts;
                }
            }

            /// <summary>
            /// Assigns each argument as given, with no null checks or copying.
            /// </summary>
            public CustomizedDiff(int id, Types.ScheduleSnapshot before, Types.ScheduleSnapshot after,
                ScheduleStructure.ScheduleStructureInfo beforeStructure, ActivityStartedEvent[] actualStarts,
                ActivityFinishedEvent[] actualFinishes, int[] inProgressActsAtPeriodStart,
                SyntheticBatch[] syntheticBatches, HashSet<int> actsWithImproperStarts)
            {
                this._id = id;
                this._before = before;
                this._after = after;
                this._beforeStructure = beforeStructure;
                this._actualStarts = actualStarts;
                this._actualFinishes = actualFinishes;
                this._inProgressActsAtPeriodStart = inProgressActsAtPeriodStart;
                this._syntheticBatches = syntheticBatches;
                this._actsWithImproperStarts = actsWithImproperStarts;
            }

            /// <summary>
            /// The %+A text names every field and includes the array contents, so it can be long.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CustomizedDiff, string>, Unit, string, string>("%+A")).Invoke(this);
        }
    }
}
