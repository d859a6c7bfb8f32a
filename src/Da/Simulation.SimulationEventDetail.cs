/*
 * Represents one simulation event as a closed set of cases. Each case is a nested subclass holding
 * one payload: an array of start jumps, finish jumps, early actuals or activity intervals, a
 * schedule revision batch, or a new forward pass mode. The integer Tag identifies the case.
 * Comparison, equality and hashing look at Tag first and only then at the payload. Static New
 * methods build cases through internal constructors, the Is properties test Tag, and ToString
 * prints the whole value.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;

namespace Da;

public static partial class Simulation
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract partial class SimulationEventDetail :
        IEquatable<SimulationEventDetail>,
        IStructuralEquatable,
        IComparable<SimulationEventDetail>,
        IComparable,
        IStructuralComparable
    {
        public bool IsFinishJumps => Tag == 1;

        /// <summary>
        /// The array is stored by reference in the new case, so later changes to its elements
        /// change the case's equality, hash and ordering.
        /// </summary>
        public static SimulationEventDetail NewEarlyActuals(EarlyActual[] item) =>
            new EarlyActuals(item);

        public bool IsEarlyActuals => Tag == 2;

        public static SimulationEventDetail NewInterval(ActivityInterval[] item) =>
            new Interval(item);

        public bool IsInterval => Tag == 3;

        public static SimulationEventDetail NewRevision(ScheduleRevisionBatch item) =>
            new Revision(item);

        public bool IsRevision => Tag == 4;

        public static SimulationEventDetail NewForwardPassModeChangedTo(ForwardPassMode item) =>
            new ForwardPassModeChangedTo(item);

        public bool IsForwardPassModeChangedTo => Tag == 5;

        /// <summary>
        /// Tag values come from each case's base-constructor argument: StartJumps 0, FinishJumps 1,
        /// EarlyActuals 2, Interval 3, Revision 4. IsForwardPassModeChangedTo expects 5, and the Is
        /// properties and all ordering code rely on these numbers staying distinct.
        /// </summary>
        public int Tag => _tag;

        /// <summary>
        /// The F# %+A structured format prints the case together with its payload, including array
        /// contents.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<SimulationEventDetail, string>, Unit, string, string, SimulationEventDetail>("%+A"))
                .Invoke(this);

        /// <summary>
        /// Uses the F# generic comparer, so payload arrays are compared structurally rather than by
        /// reference.
        /// </summary>
        public int CompareTo(SimulationEventDetail obj) =>
            CompareTo(obj, LanguagePrimitives.GenericComparer);

        /// <summary>
        /// A null argument casts to null and then sorts this value after it; an object of any other
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) =>
            CompareTo((SimulationEventDetail)obj);

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (SimulationEventDetail)obj;
            if (other is null)
            {
                return 1;
            }

            // Different cases are ordered by tag alone, without looking at payloads: a StartJumps
            // (0) compared with a Revision (4) returns 0 - 4 = -4.
            if (_tag != other._tag)
            {
                return _tag - other._tag;
            }

            // Equal tags mean the same case, so each arm compares matching payloads. Arrays go
            // through generic comparison with comp, while the revision batch and the mode use
            // their own comparer-aware CompareTo.
            return (this, other) switch
            {
                (StartJumps a, StartJumps b) =>
                    LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.item, b.item),
                (FinishJumps a, FinishJumps b) =>
                    LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.item, b.item),
                (EarlyActuals a, EarlyActuals b) =>
                    LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.item, b.item),
                (Interval a, Interval b) =>
                    LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a.item, b.item),
                (Revision a, Revision b) => a.item.CompareTo(b.item, comp),
                (ForwardPassModeChangedTo a, ForwardPassModeChangedTo b) => a.item.CompareTo(b.item, comp),
                _ => 0,
            };
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Only the payload is hashed here, with comp; the tag is mixed in afterwards, so equal
            // payloads in different cases usually hash differently.
            int itemHash = this switch
            {
                StartJumps x => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                FinishJumps x => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                EarlyActuals x => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                Interval x => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, x.item),
                Revision x => x.item.GetHashCode(comp),
                ForwardPassModeChangedTo x => x.item.GetHashCode(comp),
                _ => 0,
            };

            // For FinishJumps (tag 1), (1 << 6) + (1 >> 2) = 64 + 0 = 64, so the result is
            // -1640531527 + itemHash + 64.
            return -1640531527 + (itemHash + ((_tag << 6) + (_tag >> 2)));
        }

        /// <summary>
        /// Hashes with the F# generic equality comparer, so arrays with equal elements give equal
        /// hash codes.
        /// </summary>
        public sealed override int GetHashCode() =>
            GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Null, objects of other types and values of a different case are unequal before any
            // payload is examined.
            if (obj is not SimulationEventDetail other || _tag != other._tag)
            {
                return false;
            }

            // Payloads are compared with comp, so two arrays count as equal when their elements
            // are equal, not only when they are the same instance.
            return (this, other) switch
            {
                (StartJumps a, StartJumps b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
                (FinishJumps a, FinishJumps b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
                (EarlyActuals a, EarlyActuals b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
                (Interval a, Interval b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
                (Revision a, Revision b) => a.item.Equals(b.item, comp),
                (ForwardPassModeChangedTo a, ForwardPassModeChangedTo b) => a.item.Equals(b.item, comp),
                _ => false,
            };
        }

        public bool Equals(SimulationEventDetail obj)
        {
            // Unlike the comparer overload, this one uses fixed generic equality on the payloads;
            // a null argument or a different case gives false.
            if (obj is null || _tag != obj._tag)
            {
                return false;
            }

            return (this, obj) switch
            {
                (StartJumps a, StartJumps b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
                (FinishJumps a, FinishJumps b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
                (EarlyActuals a, EarlyActuals b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
                (Interval a, Interval b) =>
                    LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
                (Revision a, Revision b) => a.item.Equals(b.item),
                (ForwardPassModeChangedTo a, ForwardPassModeChangedTo b) => a.item.Equals(b.item),
                _ => false,
            };
        }

        /// <summary>
        /// Routes through the typed Equals so object equality and typed equality always agree.
        /// </summary>
        public sealed override bool Equals(object obj) =>
            obj is SimulationEventDetail other && Equals(other);

        /// <summary>
        /// Case with tag 0. Like the other array cases, Item returns the stored array itself, so a
        /// caller can mutate it in place.
        /// </summary>
        public class StartJumps : SimulationEventDetail
        {
            internal readonly StartJump[] item;

            internal StartJumps(StartJump[] item) : base(0)
            {
                this.item = item;
            }

            public StartJump[] Item => item;
        }

        public class FinishJumps : SimulationEventDetail
        {
            internal readonly FinishJump[] item;

            internal FinishJumps(FinishJump[] item) : base(1)
            {
                this.item = item;
            }

            public FinishJump[] Item => item;
        }

        public class EarlyActuals : SimulationEventDetail
        {
            internal readonly EarlyActual[] item;

            internal EarlyActuals(EarlyActual[] item) : base(2)
            {
                this.item = item;
            }

            public EarlyActual[] Item => item;
        }

        public class Interval : SimulationEventDetail
        {
            internal readonly ActivityInterval[] item;

            internal Interval(ActivityInterval[] item) : base(3)
            {
                this.item = item;
            }

            public ActivityInterval[] Item => item;
        }

        /// <summary>
        /// Case with tag 4 holding one revision batch. Its ordering, equality and hashing are
        /// delegated to the batch's own comparer-aware methods.
        /// </summary>
        public class Revision : SimulationEventDetail
        {
            internal readonly ScheduleRevisionBatch item;

            internal Revision(ScheduleRevisionBatch item) : base(4)
            {
                this.item = item;
            }

            public ScheduleRevisionBatch Item => item;
        }

        public partial class ForwardPassModeChangedTo : SimulationEventDetail
        {
            /// <summary>
            /// Mode for the tag-5 case; ordering, equality and hashing call its comparer-aware
            /// CompareTo, Equals and GetHashCode.
            /// </summary>
            internal readonly ForwardPassMode item;
        }
    }
}
