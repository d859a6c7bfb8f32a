/*
 * Represents an annotated synthetic event as a closed set of fifteen cases, each a nested subclass
 * that holds one payload and passes a fixed tag from 0 to 14 to the base constructor. The New...
 * factories build the cases, and the Is... properties and Tag read the case back. Equality,
 * hashing and ordering all compare tags first, then cast both sides to the same subclass and
 * compare payloads through the F# core generic comparison functions. Thirteen cases wrap their
 * event in FloatChange, DurationOrNameFloatChange or EventWithActivityCount. The two WBS node
 * cases hold the bare event and call its own structural methods.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;


namespace Da {
    /// <summary>
    /// After construction the tag and each case's payload reference are readonly fields that are
    /// set once. The base constructor is internal, so no type outside this assembly can derive a
    /// further case. The switch expressions below depend on this, because each of them lists
    /// exactly the fifteen shown subclasses.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class AnnotatedSyntheticEvent : IEquatable<AnnotatedSyntheticEvent>, IStructuralEquatable, IComparable<AnnotatedSyntheticEvent>, IComparable, IStructuralComparable {
        /// <summary>
        /// The case number, from 0 to 14, read by every equality, hash and comparison member before
        /// any cast. Each subclass passes its own constant, so once two tags match, casting both
        /// sides to the same subclass succeeds.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Only the nested case classes call this, each with its own constant. If a subclass passed
        /// another case's tag, the switches would cast the other operand, which carries that tag,
        /// to the wrong class and throw InvalidCastException.
        /// </summary>
        internal AnnotatedSyntheticEvent(int tag) {
            _tag = tag;
        }

        /// <summary>
        /// Public view of the case number that matches the constants in Tags. The module helpers
        /// switch on it instead of testing types.
        /// </summary>
        public int Tag {
            get => _tag;
        }

        /// <summary>
        /// Named case numbers in the same order as the factories and subclasses. CompareTo orders
        /// differing cases by these values, so renumbering them changes the sort order of mixed
        /// event lists.
        /// </summary>
        public static class Tags {
            /// <summary>
            /// The numbers start at zero and have no gaps. AnnotatedSyntheticEventModule.getKind
            /// maps each one to the SyntheticEventKind with the same number.
            /// </summary>
            public const int AnnotatedStructureChanged = 0;
            public const int AnnotatedStructureInverted = 1;
            public const int AnnotatedCalendarEdited = 2;
            public const int AnnotatedCalendarReassigned = 3;
            public const int AnnotatedActivityTypeChanged = 4;
            public const int AnnotatedConstraintChanged = 5;
            public const int AnnotatedActualStartImproperlyChanged = 6;
            public const int AnnotatedActualFinishImproperlyChanged = 7;
            public const int AnnotatedForecastDurationChanged = 8;
            public const int AnnotatedSuspendResumeChanged = 9;
            public const int AnnotatedActivityWbsNodeChanged = 10;
            public const int AnnotatedActivityNameChanged = 11;
            public const int AnnotatedLagChanged = 12;
            public const int AnnotatedWbsNodeAddedOrRemoved = 13;
            /// <summary>
            /// Tag 14 is the highest value. The getKind helper has no explicit arm for it and
            /// reaches WbsNodeNameChangedKind through its discard arm.
            /// </summary>
            public const int AnnotatedWbsNodeNameChanged = 14;
        }

        /// <summary>
        /// Each New... factory returns the base type, so callers hold the union rather than a case
        /// class, and the matching Is... property tests only the tag. For example,
        /// NewAnnotatedStructureChanged(x).IsAnnotatedStructureChanged is true because that
        /// subclass passes 0 to the base constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static AnnotatedSyntheticEvent NewAnnotatedStructureChanged(FloatChange<int, int, StructureChangedEvent> item) => new AnnotatedStructureChanged(item);
        public bool IsAnnotatedStructureChanged => Tag == 0;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static AnnotatedSyntheticEvent NewAnnotatedStructureInverted(FloatChange<int, int, StructureInvertedEvent> item) => new AnnotatedStructureInverted(item);
        public bool IsAnnotatedStructureInverted => Tag == 1;

        /// <summary>
        /// Calendar edits are the one case whose payload is an EventWithActivityCount around the
        /// event. The other wrapped cases use FloatChange or DurationOrNameFloatChange with int,
        /// int type arguments.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static AnnotatedSyntheticEvent NewAnnotatedCalendarEdited(EventWithActivityCount<CalendarEditedEvent, int> item) => new AnnotatedCalendarEdited(item);
        public bool IsAnnotatedCalendarEdited => Tag == 2;

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static AnnotatedSyntheticEvent NewAnnotatedCalendarReassigned(FloatChange<int, int, ActivityCalendarReassignedEvent> item) => new AnnotatedCalendarReassigned(item);
        public bool IsAnnotatedCalendarReassigned => Tag == 3;

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static AnnotatedSyntheticEvent NewAnnotatedActivityTypeChanged(FloatChange<int, int, ActivityTypeChangedEvent> item) => new AnnotatedActivityTypeChanged(item);
        public bool IsAnnotatedActivityTypeChanged => Tag == 4;

        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static AnnotatedSyntheticEvent NewAnnotatedConstraintChanged(FloatChange<int, int, ConstraintChangedEvent> item) => new AnnotatedConstraintChanged(item);
        public bool IsAnnotatedConstraintChanged => Tag == 5;

        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        public static AnnotatedSyntheticEvent NewAnnotatedActualStartImproperlyChanged(FloatChange<int, int, ActualStartImproperlyChangedEvent> item) => new AnnotatedActualStartImproperlyChanged(item);
        public bool IsAnnotatedActualStartImproperlyChanged => Tag == 6;

        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        public static AnnotatedSyntheticEvent NewAnnotatedActualFinishImproperlyChanged(FloatChange<int, int, ActualFinishImproperlyChangedEvent> item) => new AnnotatedActualFinishImproperlyChanged(item);
        public bool IsAnnotatedActualFinishImproperlyChanged => Tag == 7;

        /// <summary>
        /// Forecast duration changes and activity name changes (tag 11) are the two cases whose
        /// payload is a DurationOrNameFloatChange rather than a FloatChange.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        public static AnnotatedSyntheticEvent NewAnnotatedForecastDurationChanged(DurationOrNameFloatChange<int, int, ForecastDurationChangedEvent> item) => new AnnotatedForecastDurationChanged(item);
        public bool IsAnnotatedForecastDurationChanged => Tag == 8;

        [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        public static AnnotatedSyntheticEvent NewAnnotatedSuspendResumeChanged(FloatChange<int, int, SuspendResumeChangedEvent> item) => new AnnotatedSuspendResumeChanged(item);
        public bool IsAnnotatedSuspendResumeChanged => Tag == 9;

        [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
        public static AnnotatedSyntheticEvent NewAnnotatedActivityWbsNodeChanged(FloatChange<int, int, ActivityWbsNodeChangedEvent> item) => new AnnotatedActivityWbsNodeChanged(item);
        public bool IsAnnotatedActivityWbsNodeChanged => Tag == 10;

        [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
        public static AnnotatedSyntheticEvent NewAnnotatedActivityNameChanged(DurationOrNameFloatChange<int, int, ActivityNameChangedEvent> item) => new AnnotatedActivityNameChanged(item);
        public bool IsAnnotatedActivityNameChanged => Tag == 11;

        [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        public static AnnotatedSyntheticEvent NewAnnotatedLagChanged(FloatChange<int, int, LagChangedEvent> item) => new AnnotatedLagChanged(item);
        public bool IsAnnotatedLagChanged => Tag == 12;

        /// <summary>
        /// The two WBS node cases carry the event itself, not a wrapper. For them, CompareTo,
        /// GetHashCode and Equals call the event's own methods instead of the HashCompare
        /// intrinsics.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
        public static AnnotatedSyntheticEvent NewAnnotatedWbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item) => new AnnotatedWbsNodeAddedOrRemoved(item);
        public bool IsAnnotatedWbsNodeAddedOrRemoved => Tag == 13;

        [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
        public static AnnotatedSyntheticEvent NewAnnotatedWbsNodeNameChanged(WbsNodeNameChangedEvent item) => new AnnotatedWbsNodeNameChanged(item);
        public bool IsAnnotatedWbsNodeNameChanged => Tag == 14;

        /// <summary>
        /// Formats through the F# core printf functions with the "%+A" pattern and builds a new
        /// formatter on every call. The text comes from that library's structured printing of the
        /// case and its payload, not from object.ToString.
        /// </summary>
        public override string ToString() {
            var format = new PrintfFormat<FSharpFunc<AnnotatedSyntheticEvent, string>, Unit, string, string, AnnotatedSyntheticEvent>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString(format).Invoke(this);
        }

        /// <summary>
        /// Passes LanguagePrimitives.GenericComparer to the three-argument overload, so payloads
        /// inside the same case are ordered by F# generic comparison.
        /// </summary>
        public int CompareTo(AnnotatedSyntheticEvent obj) {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// Non-generic IComparable entry. The cast throws InvalidCastException when obj has another
        /// type, while a null obj goes on to the typed overload and yields 1.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((AnnotatedSyntheticEvent)obj);
        }

        /// <summary>
        /// Orders first by tag and then by payload. A null argument returns 1, so null sorts before
        /// any value. Differing tags return their difference: a lag change (12) against a calendar
        /// edit (2) gives 10, and the reverse gives -10. Equal tags fall through to a payload
        /// comparison that uses the supplied comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            // A direct cast rather than "as", so an argument of any other type throws
            // InvalidCastException instead of producing an order.
            var other = (AnnotatedSyntheticEvent)obj;
            if (other == null) {
                return 1;
            }
            // Tags lie between 0 and 14, so this subtraction stays between -14 and 14 and cannot
            // overflow.
            if (_tag != other._tag) {
                return _tag - other._tag;
            }
            // Both sides now share a tag and therefore a subclass, so casting other to the same
            // class as this succeeds. The switch has one arm per case and no discard, so a case
            // added without an arm here throws SwitchExpressionException at run time.
            return this switch {
                AnnotatedStructureChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedStructureChanged)other).item),
                AnnotatedStructureInverted x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedStructureInverted)other).item),
                AnnotatedCalendarEdited x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedCalendarEdited)other).item),
                AnnotatedCalendarReassigned x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedCalendarReassigned)other).item),
                AnnotatedActivityTypeChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedActivityTypeChanged)other).item),
                AnnotatedConstraintChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedConstraintChanged)other).item),
                AnnotatedActualStartImproperlyChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedActualStartImproperlyChanged)other).item),
                AnnotatedActualFinishImproperlyChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedActualFinishImproperlyChanged)other).item),
                AnnotatedForecastDurationChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedForecastDurationChanged)other).item),
                AnnotatedSuspendResumeChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedSuspendResumeChanged)other).item),
                AnnotatedActivityWbsNodeChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedActivityWbsNodeChanged)other).item),
                AnnotatedActivityNameChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedActivityNameChanged)other).item),
                AnnotatedLagChanged x => HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.item, ((AnnotatedLagChanged)other).item),
                AnnotatedWbsNodeAddedOrRemoved x => x.item.CompareTo(((AnnotatedWbsNodeAddedOrRemoved)other).item, comp),
                AnnotatedWbsNodeNameChanged x => x.item.CompareTo(((AnnotatedWbsNodeNameChanged)other).item, comp),
            };
        }

        /// <summary>
        /// Hashes the payload with the given comparer and then mixes in the tag. As a result, equal
        /// payloads stored under different cases usually get different hashes. This dispatch uses
        /// the same per-case arms as Equals(object, IEqualityComparer).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            int itemHash = this switch {
                AnnotatedStructureChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedStructureInverted x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedCalendarEdited x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedCalendarReassigned x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedActivityTypeChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedConstraintChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedActualStartImproperlyChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedActualFinishImproperlyChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedForecastDurationChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedSuspendResumeChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedActivityWbsNodeChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedActivityNameChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedLagChanged x => HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                AnnotatedWbsNodeAddedOrRemoved x => x.item.GetHashCode(comp),
                AnnotatedWbsNodeNameChanged x => x.item.GetHashCode(comp),
            };
            // Combines a fixed constant, the payload hash and a tag term of (tag << 6) + (tag >>
            // 2). For tag 2 the term is 128 + 0 = 128, and for tag 13 it is 832 + 3 = 835. Sums
            // past the int range wrap in the default unchecked context instead of throwing.
            return -1640531527 + (itemHash + ((_tag << 6) + (_tag >> 2)));
        }

        /// <summary>
        /// Sealed, so no case class can override it. It passes the F# generic equality comparer to
        /// the comparer-based overload.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality under a caller-supplied comparer. A null argument, an argument of
        /// another type, or a value with a different tag is unequal. Otherwise the payloads are
        /// compared with comp, using the same per-case dispatch as CompareTo.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            var other = obj as AnnotatedSyntheticEvent;
            if (other == null || _tag != other._tag) {
                return false;
            }
            return this switch {
                AnnotatedStructureChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedStructureChanged)other).item),
                AnnotatedStructureInverted x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedStructureInverted)other).item),
                AnnotatedCalendarEdited x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedCalendarEdited)other).item),
                AnnotatedCalendarReassigned x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedCalendarReassigned)other).item),
                AnnotatedActivityTypeChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedActivityTypeChanged)other).item),
                AnnotatedConstraintChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedConstraintChanged)other).item),
                AnnotatedActualStartImproperlyChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedActualStartImproperlyChanged)other).item),
                AnnotatedActualFinishImproperlyChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedActualFinishImproperlyChanged)other).item),
                AnnotatedForecastDurationChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedForecastDurationChanged)other).item),
                AnnotatedSuspendResumeChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedSuspendResumeChanged)other).item),
                AnnotatedActivityWbsNodeChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedActivityWbsNodeChanged)other).item),
                AnnotatedActivityNameChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedActivityNameChanged)other).item),
                AnnotatedLagChanged x => HashCompare.GenericEqualityWithComparerIntrinsic(comp, x.item, ((AnnotatedLagChanged)other).item),
                AnnotatedWbsNodeAddedOrRemoved x => x.item.Equals(((AnnotatedWbsNodeAddedOrRemoved)other).item, comp),
                AnnotatedWbsNodeNameChanged x => x.item.Equals(((AnnotatedWbsNodeNameChanged)other).item, comp),
            };
        }

        /// <summary>
        /// Applies the same null and tag checks as the comparer overload. The wrapped payloads are
        /// then compared with the F# core intrinsic in its equivalence-relation mode, where NaN
        /// equals NaN, and the WBS events with their own Equals.
        /// </summary>
        public bool Equals(AnnotatedSyntheticEvent obj) {
            if (obj == null || _tag != obj._tag) {
                return false;
            }
            return this switch {
                AnnotatedStructureChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedStructureChanged)obj).item),
                AnnotatedStructureInverted x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedStructureInverted)obj).item),
                AnnotatedCalendarEdited x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedCalendarEdited)obj).item),
                AnnotatedCalendarReassigned x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedCalendarReassigned)obj).item),
                AnnotatedActivityTypeChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedActivityTypeChanged)obj).item),
                AnnotatedConstraintChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedConstraintChanged)obj).item),
                AnnotatedActualStartImproperlyChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedActualStartImproperlyChanged)obj).item),
                AnnotatedActualFinishImproperlyChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedActualFinishImproperlyChanged)obj).item),
                AnnotatedForecastDurationChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedForecastDurationChanged)obj).item),
                AnnotatedSuspendResumeChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedSuspendResumeChanged)obj).item),
                AnnotatedActivityWbsNodeChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedActivityWbsNodeChanged)obj).item),
                AnnotatedActivityNameChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedActivityNameChanged)obj).item),
                AnnotatedLagChanged x => HashCompare.GenericEqualityERIntrinsic(x.item, ((AnnotatedLagChanged)obj).item),
                AnnotatedWbsNodeAddedOrRemoved x => x.item.Equals(((AnnotatedWbsNodeAddedOrRemoved)obj).item),
                AnnotatedWbsNodeNameChanged x => x.item.Equals(((AnnotatedWbsNodeNameChanged)obj).item),
            };
        }

        /// <summary>
        /// Sealed override. Any AnnotatedSyntheticEvent goes to the typed Equals, and null or
        /// another type gives false. GetHashCode is sealed as well, so no case class can redefine
        /// only one of the two.
        /// </summary>
        public sealed override bool Equals(object obj) {
            var other = obj as AnnotatedSyntheticEvent;
            if (other != null) {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Each case class only stores its payload and passes its fixed tag to the base. The
        /// CompilationMapping attribute on Item records the case number and field index that F#
        /// reflection reads.
        /// </summary>
        [Serializable]
        public class AnnotatedStructureChanged : AnnotatedSyntheticEvent {
            /// <summary>
            /// The payload is assigned once in the constructor. The base-class members read this
            /// field directly, while outside code goes through Item.
            /// </summary>
            internal readonly FloatChange<int, int, StructureChangedEvent> item;
            internal AnnotatedStructureChanged(FloatChange<int, int, StructureChangedEvent> item) : base(0) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public FloatChange<int, int, StructureChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedStructureInverted : AnnotatedSyntheticEvent {
            internal readonly FloatChange<int, int, StructureInvertedEvent> item;
            internal AnnotatedStructureInverted(FloatChange<int, int, StructureInvertedEvent> item) : base(1) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public FloatChange<int, int, StructureInvertedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedCalendarEdited : AnnotatedSyntheticEvent {
            /// <summary>
            /// The calendar edited with this payload is matched in haveSameKindAndTarget by the
            /// calId of the wrapped event.
            /// </summary>
            internal readonly EventWithActivityCount<CalendarEditedEvent, int> item;
            internal AnnotatedCalendarEdited(EventWithActivityCount<CalendarEditedEvent, int> item) : base(2) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public EventWithActivityCount<CalendarEditedEvent, int> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedCalendarReassigned : AnnotatedSyntheticEvent {
            /// <summary>
            /// A calendar reassignment, like most activity-level cases, is matched in
            /// haveSameKindAndTarget by the actId of the wrapped event.
            /// </summary>
            internal readonly FloatChange<int, int, ActivityCalendarReassignedEvent> item;
            internal AnnotatedCalendarReassigned(FloatChange<int, int, ActivityCalendarReassignedEvent> item) : base(3) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public FloatChange<int, int, ActivityCalendarReassignedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedActivityTypeChanged : AnnotatedSyntheticEvent {
            internal readonly FloatChange<int, int, ActivityTypeChangedEvent> item;
            internal AnnotatedActivityTypeChanged(FloatChange<int, int, ActivityTypeChangedEvent> item) : base(4) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public FloatChange<int, int, ActivityTypeChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedConstraintChanged : AnnotatedSyntheticEvent {
            internal readonly FloatChange<int, int, ConstraintChangedEvent> item;
            internal AnnotatedConstraintChanged(FloatChange<int, int, ConstraintChangedEvent> item) : base(5) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            public FloatChange<int, int, ConstraintChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedActualStartImproperlyChanged : AnnotatedSyntheticEvent {
            internal readonly FloatChange<int, int, ActualStartImproperlyChangedEvent> item;
            internal AnnotatedActualStartImproperlyChanged(FloatChange<int, int, ActualStartImproperlyChangedEvent> item) : base(6) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            public FloatChange<int, int, ActualStartImproperlyChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedActualFinishImproperlyChanged : AnnotatedSyntheticEvent {
            internal readonly FloatChange<int, int, ActualFinishImproperlyChangedEvent> item;
            internal AnnotatedActualFinishImproperlyChanged(FloatChange<int, int, ActualFinishImproperlyChangedEvent> item) : base(7) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            public FloatChange<int, int, ActualFinishImproperlyChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedForecastDurationChanged : AnnotatedSyntheticEvent {
            internal readonly DurationOrNameFloatChange<int, int, ForecastDurationChangedEvent> item;
            internal AnnotatedForecastDurationChanged(DurationOrNameFloatChange<int, int, ForecastDurationChangedEvent> item) : base(8) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            public DurationOrNameFloatChange<int, int, ForecastDurationChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedSuspendResumeChanged : AnnotatedSyntheticEvent {
            internal readonly FloatChange<int, int, SuspendResumeChangedEvent> item;
            internal AnnotatedSuspendResumeChanged(FloatChange<int, int, SuspendResumeChangedEvent> item) : base(9) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            public FloatChange<int, int, SuspendResumeChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedActivityWbsNodeChanged : AnnotatedSyntheticEvent {
            internal readonly FloatChange<int, int, ActivityWbsNodeChangedEvent> item;
            internal AnnotatedActivityWbsNodeChanged(FloatChange<int, int, ActivityWbsNodeChangedEvent> item) : base(10) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            public FloatChange<int, int, ActivityWbsNodeChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedActivityNameChanged : AnnotatedSyntheticEvent {
            /// <summary>
            /// Tag 11 shares the DurationOrNameFloatChange wrapper with the forecast duration case.
            /// Its target key is also the event's actId.
            /// </summary>
            internal readonly DurationOrNameFloatChange<int, int, ActivityNameChangedEvent> item;
            internal AnnotatedActivityNameChanged(DurationOrNameFloatChange<int, int, ActivityNameChangedEvent> item) : base(11) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            public DurationOrNameFloatChange<int, int, ActivityNameChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedLagChanged : AnnotatedSyntheticEvent {
            /// <summary>
            /// Tag 12. Lag changes are matched in haveSameKindAndTarget by the relId of the wrapped
            /// event rather than by an activity id.
            /// </summary>
            internal readonly FloatChange<int, int, LagChangedEvent> item;
            internal AnnotatedLagChanged(FloatChange<int, int, LagChangedEvent> item) : base(12) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            public FloatChange<int, int, LagChangedEvent> Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedWbsNodeAddedOrRemoved : AnnotatedSyntheticEvent {
            internal readonly WbsNodeAddedOrRemovedEvent item;
            internal AnnotatedWbsNodeAddedOrRemoved(WbsNodeAddedOrRemovedEvent item) : base(13) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
            public WbsNodeAddedOrRemovedEvent Item {
                get => item;
            }
        }
        [Serializable]
        public class AnnotatedWbsNodeNameChanged : AnnotatedSyntheticEvent {
            /// <summary>
            /// Tag 14, the last case. Its target key is wbsNodeId on the bare event, as with the
            /// added-or-removed case.
            /// </summary>
            internal readonly WbsNodeNameChangedEvent item;
            internal AnnotatedWbsNodeNameChanged(WbsNodeNameChangedEvent item) : base(14) {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
            public WbsNodeNameChangedEvent Item {
                get => item;
            }
        }
    }
}
