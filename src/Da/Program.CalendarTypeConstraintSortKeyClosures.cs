using System;
using Da.Shared;
using Elmish;
using Elmish.WPF;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections.Concurrent;

namespace Da;

public static partial class Program
{
    internal sealed partial class SortKeyLabels1<TFirst , TSecond>
        : FSharpFunc<Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , string[]>
    {
        /// <summary>
        /// Returns the static activityBeforeAfterFloatLabels array whatever the input is. All four
        /// label closures in this file return that same field, so they hand out one shared array
        /// reference rather than copies, and a change made to an element through any of them is
        /// visible through all of them.
        /// </summary>
        public override string[] Invoke(Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            return activityBeforeAfterFloatLabels;
        }

        /// <summary>
        /// Static fields of a generic class exist once per closed type, so there is one Instance
        /// for each TFirst/TSecond combination. The closure keeps no per-call data, so one shared
        /// instance serves every caller of that combination.
        /// </summary>
        internal static readonly SortKeyLabels1<TFirst , TSecond>
            Instance =
            new SortKeyLabels1<TFirst , TSecond>();
    }

    /// <summary>
    /// Predicate for ArrayModule.FindIndex that is true when a candidate key equals the key half of
    /// r.CalendarAssignmentRevised1. SortKeyIndex1 creates a new instance on each call, so r is
    /// always the sort keys passed to that particular call.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyMatch1
        : FSharpFunc<RevisionKey , bool>
    {
        /// <summary>
        /// Captured when the predicate is constructed. Because Invoke reads it each time, the pair
        /// is deconstructed again for every array element that FindIndex tests.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyMatch1(TimelineModule.RevisionSortKeys r)
        {
            this.r = r;
        }

        /// <summary>
        /// Only the key half of the pair takes part in the match; the direction half is read but
        /// plays no part in the result.
        /// </summary>
        public override bool Invoke(RevisionKey key)
        {
            RevisionKey fst;
            (RevisionKey item1 , RevisionKeyDirection item2) = r.CalendarAssignmentRevised1;
            fst = item1;
            // LanguagePrimitives.GenericEqualityComparer gives F# structural equality, so two
            // RevisionKey values whose contents are equal match even when they are different
            // instances.
            return key.Equals(
                fst ,
                LanguagePrimitives
                    .GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Getter for the slot-1 calendar-reassignment key, expressed as an index into
    /// activityBeforeAfterFloatKeys so it can be paired with the label array returned by
    /// SortKeyLabels1.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyIndex1<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyIndex1() { }

        public override int Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // FindIndex scans from position 0 and returns the first match. For example, if the
            // stored key sits at position 2, the result is 2. If no element matches, F#'s
            // Array.findIndex throws KeyNotFoundException instead of returning -1, so a stored key
            // that is missing from activityBeforeAfterFloatKeys makes this getter throw.
            return ArrayModule.FindIndex(
                new SortKeyMatch1(keySort) ,
                activityBeforeAfterFloatKeys);
        }

        internal static readonly SortKeyIndex1<TFirst , TSecond>
            Instance =
            new SortKeyIndex1<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyIndex1. Deriving from OptimizedClosures.FSharpFunc with two type
    /// arguments lets callers supply the index and the input tuple together through the
    /// two-argument Invoke, instead of applying them one at a time.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortKey1<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<int ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortKey1() { }

        public override Msg Invoke(
            int idx ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // Reads the key at the same position that SortKeyIndex1 reports, so a getter result of
            // 2 passed back here yields activityBeforeAfterFloatKeys[2], the key originally found.
            // No range check is made: an idx below 0 or at or beyond the array length throws
            // IndexOutOfRangeException. The kind CalendarReassignedKind and slot 1 are hard-coded
            // to match this group's getters, which read CalendarAssignmentRevised1.
            return Msg
                .NewChangeRevisionSortKey(
                    SyntheticEventKind
                        .CalendarReassignedKind ,
                    1 ,
                    activityBeforeAfterFloatKeys[idx]);
        }

        internal static readonly ChangeSortKey1<TFirst , TSecond>
            Instance =
            new ChangeSortKey1<TFirst , TSecond>();
    }

    /// <summary>
    /// Reports the slot-1 calendar-reassignment direction as a bool. The result is true only when
    /// the stored direction equals Ascending; every other value gives false.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyAscending1<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyAscending1() { }

        public override bool Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // The pair is deconstructed here only to reach the direction half; the key half is not
            // used in the comparison.
            RevisionKeyDirection fst;
            (RevisionKey item1 , RevisionKeyDirection item2) =
                keySort.CalendarAssignmentRevised1;
            fst = item2;
            RevisionKeyDirection revKeyDirection =
                RevisionKeyDirection.Ascending;
            // Compared with F# generic equality, the same comparer used for the keys, against a
            // freshly taken Ascending value.
            return fst.Equals(
                revKeyDirection ,
                LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly SortKeyAscending1<TFirst , TSecond>
            Instance =
            new SortKeyAscending1<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyAscending1. It maps true to Ascending and false to Descending, so
    /// only those two directions can be produced from here.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortDirection1<TFirst , TSecond>
        : 
        OptimizedClosures
            .FSharpFunc<bool ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule .RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortDirection1() { }

        public override Msg Invoke(
            bool isAsc ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            SyntheticEventKind calendarReassignedKind =
                SyntheticEventKind
                    .CalendarReassignedKind;
            // This idx is the slot number 1 inside the Msg, not an array position, unlike the idx
            // parameter of the ChangeSortKey closures. It must equal the slot used by
            // ChangeSortKey1 so that both messages target the same setting.
            int idx = 1;
            RevisionKeyDirection keyDirection;
            // The branch is a plain bool-to-direction mapping. Nothing from the input tuple is
            // consulted, so the message depends only on isAsc and the hard-coded kind and slot.
            if (isAsc)
            {
                keyDirection = RevisionKeyDirection.Ascending;
            }
            else
            {
                keyDirection = RevisionKeyDirection.Descending;
            }
            // The same kind and slot pair as ChangeSortKey1, but this Msg case carries a direction
            // instead of a key.
            return Msg.NewChangeRevisionSortKeyDirection(
                calendarReassignedKind , idx , keyDirection);
        }

        internal static readonly ChangeSortDirection1<TFirst , TSecond>
            Instance =
            new ChangeSortDirection1<TFirst , TSecond>();
    }
    /// <summary>
    /// Same predicate as SortKeyMatch1, but it reads CalendarAssignmentRevised2, the second
    /// calendar-reassignment slot.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyMatch2
        : FSharpFunc<RevisionKey , bool>
    {
        /// <summary>
        /// Captured per SortKeyIndex2 call and re-read for each element tested.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyMatch2(TimelineModule.RevisionSortKeys r)
        {
            this.r = r;
        }

        public override bool Invoke(RevisionKey key)
        {

            RevisionKey fst;
            {
                (RevisionKey item1 , RevisionKeyDirection item2) = r.CalendarAssignmentRevised2;
                fst = item1;
            }

            // Structural equality, so matching does not depend on reference identity.
            return key.Equals(
                fst ,
                LanguagePrimitives
                    .GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Getter for the slot-2 calendar-reassignment key as a position in
    /// activityBeforeAfterFloatKeys.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyIndex2<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyIndex2() { }

        public override int Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // Searches the same key array as slot 1, so both calendar slots offer the same set of
            // choices. A stored key that is not present throws KeyNotFoundException.
            return ArrayModule.FindIndex(
                new SortKeyMatch2(keySort) ,
                activityBeforeAfterFloatKeys);
        }

        internal static readonly SortKeyIndex2<TFirst , TSecond>
            Instance =
            new SortKeyIndex2<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyIndex2. It takes the chosen position together with the input
    /// tuple.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortKey2<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<int ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortKey2() { }

        public override Msg Invoke(
            int idx ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // Slot 2 here must match the slot 2 used by ChangeSortDirection2, with the same
            // CalendarReassignedKind. An idx outside the array bounds throws
            // IndexOutOfRangeException.
            return Msg
                .NewChangeRevisionSortKey(
                    SyntheticEventKind
                        .CalendarReassignedKind ,
                    2 ,
                    activityBeforeAfterFloatKeys[idx]);
        }

        internal static readonly ChangeSortKey2<TFirst , TSecond>
            Instance =
            new ChangeSortKey2<TFirst , TSecond>();
    }

    /// <summary>
    /// Reports the slot-2 calendar-reassignment direction as a bool: true only for Ascending.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyAscending2<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyAscending2() { }

        public override bool Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            RevisionKeyDirection fst;
            {
                (RevisionKey item1 , RevisionKeyDirection item2) = keySort.CalendarAssignmentRevised2;
                fst = item2;
            }

            RevisionKeyDirection revKeyDirection =
                RevisionKeyDirection.Ascending;
            // Any direction other than Ascending, Descending included, yields false.
            return fst.Equals(
                revKeyDirection ,
                LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly SortKeyAscending2<TFirst , TSecond>
            Instance =
            new SortKeyAscending2<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyAscending2; true gives Ascending and false gives Descending.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortDirection2<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<bool ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule .RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortDirection2() { }

        public override Msg Invoke(
            bool isAsc ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            SyntheticEventKind calendarReassignedKind =
                SyntheticEventKind
                    .CalendarReassignedKind;
            // Slot number 2, not an array index; it matches ChangeSortKey2.
            int idx = 2;
            RevisionKeyDirection keyDirection;
            if (isAsc)
            {
                keyDirection = RevisionKeyDirection.Ascending;
            }
            else
            {
                keyDirection = RevisionKeyDirection.Descending;
            }
            // Same kind and slot as ChangeSortKey2, carrying only the new direction.
            return Msg.NewChangeRevisionSortKeyDirection(
                calendarReassignedKind ,
                idx ,
                keyDirection);
        }

        internal static readonly ChangeSortDirection2<TFirst , TSecond>
            Instance =
            new ChangeSortDirection2<TFirst , TSecond>();
    }

    /// <summary>
    /// Label source for slot 2; it returns the same array as the other label closures.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyLabels2<TFirst , TSecond>
        : FSharpFunc<Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
            string[]>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyLabels2() { }

        public override string[] Invoke(Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // Because every SortKeyIndex closure in this file searches
            // activityBeforeAfterFloatKeys, every key setting draws on one label list returned
            // here.
            return activityBeforeAfterFloatLabels;
        }

        /// <summary>
        /// One shared instance per TFirst/TSecond combination, as for the other closures.
        /// </summary>
        internal static readonly SortKeyLabels2<TFirst , TSecond>
            Instance =
            new SortKeyLabels2<TFirst , TSecond>();
    }
    /// <summary>
    /// Predicate matching the key half of r.ActivityTypeRevised1, the first activity-type slot.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyMatch3
        : FSharpFunc<RevisionKey , bool>
    {
        /// <summary>
        /// Set once by the constructor for each SortKeyIndex3 call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyMatch3(TimelineModule.RevisionSortKeys r)
        {
            this.r = r;
        }

        public override bool Invoke(RevisionKey key)
        {
            RevisionKey fst;
            {
                (RevisionKey item1 , RevisionKeyDirection item2) =
                    r.ActivityTypeRevised1;
                fst = item1;
            }

            // F# structural equality, as in the calendar predicates.
            return key.Equals(
                fst ,
                LanguagePrimitives
                    .GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Getter for the slot-1 activity-type key as a position in activityBeforeAfterFloatKeys.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyIndex3<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyIndex3() { }

        public override int Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // Uses the same key array as the calendar slots, so a position means the same key
            // across all groups. If nothing matches, FindIndex throws KeyNotFoundException.
            return ArrayModule.FindIndex(
                new SortKeyMatch3(keySort) ,
                activityBeforeAfterFloatKeys);
        }

        internal static readonly SortKeyIndex3<TFirst , TSecond>
            Instance =
            new SortKeyIndex3<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyIndex3.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortKey3<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<int ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortKey3() { }

        public override Msg Invoke(
            int idx ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // Switches the kind to ActivityTypeChangedKind with slot 1. The key comes from the
            // same position the getter reported, and an out-of-range idx throws.
            return Msg
                .NewChangeRevisionSortKey(
                    SyntheticEventKind
                        .ActivityTypeChangedKind ,
                    1 ,
                    activityBeforeAfterFloatKeys[idx]);
        }

        internal static readonly ChangeSortKey3<TFirst , TSecond>
            Instance =
            new ChangeSortKey3<TFirst , TSecond>();
    }

    /// <summary>
    /// Reports the slot-1 activity-type direction: true only when it is Ascending.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyAscending3<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyAscending3() { }

        public override bool Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // The pair is split only for its direction half.
            RevisionKeyDirection fst;
            (RevisionKey item1 , RevisionKeyDirection item2) =
                keySort.ActivityTypeRevised1;
            fst = item2;
            RevisionKeyDirection revKeyDirection =
                RevisionKeyDirection.Ascending;
            // Generic equality against Ascending; any other value yields false.
            return fst.Equals(
                revKeyDirection ,
                LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly SortKeyAscending3<TFirst , TSecond>
            Instance =
            new SortKeyAscending3<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyAscending3; it maps the bool onto Ascending or Descending.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortDirection3<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<bool ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortDirection3() { }

        public override Msg Invoke(
            bool isAsc ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            SyntheticEventKind activityTypeChangedKind =
                SyntheticEventKind
                    .ActivityTypeChangedKind;
            // Slot number 1, paired with ActivityTypeChangedKind; it must agree with
            // ChangeSortKey3.
            int idx = 1;
            RevisionKeyDirection keyDirection;
            if (isAsc)
            {
                keyDirection = RevisionKeyDirection.Ascending;
            }
            else
            {
                keyDirection = RevisionKeyDirection.Descending;
            }
            // Carries only the new direction; the input tuple has no effect on it.
            return Msg.NewChangeRevisionSortKeyDirection(
                activityTypeChangedKind ,
                idx ,
                keyDirection);
        }

        internal static readonly ChangeSortDirection3<TFirst , TSecond>
            Instance =
            new ChangeSortDirection3<TFirst , TSecond>();
    }
    /// <summary>
    /// Predicate matching the key half of r.ActivityTypeRevised2, the second activity-type slot.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyMatch4
        : FSharpFunc<RevisionKey , bool>
    {
        /// <summary>
        /// Captured per SortKeyIndex4 call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyMatch4(TimelineModule.RevisionSortKeys r)
        {
            this.r = r;
        }

        public override bool Invoke(RevisionKey key)
        {
            RevisionKey fst;
            {
                (RevisionKey item1 , RevisionKeyDirection item2) = r.ActivityTypeRevised2;
                fst = item1;
            }

            // Structural equality on RevisionKey.
            return key.Equals(
                fst ,
                LanguagePrimitives
                    .GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Getter for the slot-2 activity-type key position.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyIndex4<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyIndex4() { }

        public override int Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // First match wins. An absent key throws KeyNotFoundException instead of giving -1.
            return ArrayModule.FindIndex(
                new SortKeyMatch4(keySort) ,
                activityBeforeAfterFloatKeys);
        }

        internal static readonly SortKeyIndex4<TFirst , TSecond>
            Instance =
            new SortKeyIndex4<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyIndex4.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortKey4<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<int ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortKey4() { }

        public override Msg Invoke(
            int idx ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // ActivityTypeChangedKind with slot 2, the counterpart of ChangeSortDirection4. The
            // array lookup throws when idx is out of range.
            return Msg
                .NewChangeRevisionSortKey(
                    SyntheticEventKind
                        .ActivityTypeChangedKind ,
                    2 ,
                    activityBeforeAfterFloatKeys[idx]);
        }

        internal static readonly ChangeSortKey4<TFirst , TSecond>
            Instance =
            new ChangeSortKey4<TFirst , TSecond>();
    }

    /// <summary>
    /// Reports the slot-2 activity-type direction: true only for Ascending.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyAscending4<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyAscending4() { }

        public override bool Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // Only the direction half is needed for the comparison.
            RevisionKeyDirection fst;
            (RevisionKey item1 , RevisionKeyDirection item2) =
                keySort.ActivityTypeRevised2;
            fst = item2;
            RevisionKeyDirection revKeyDirection =
                RevisionKeyDirection.Ascending;
            // Compared with the same F# equality comparer used throughout this file.
            return fst.Equals(
                revKeyDirection ,
                LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly SortKeyAscending4<TFirst , TSecond>
            Instance =
            new SortKeyAscending4<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyAscending4; true gives Ascending, otherwise Descending.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortDirection4<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<bool ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortDirection4() { }

        public override Msg Invoke(
            bool isAsc ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            SyntheticEventKind activityTypeChangedKind =
                SyntheticEventKind
                    .ActivityTypeChangedKind;
            // Slot number 2; it matches ChangeSortKey4.
            int idx = 2;
            RevisionKeyDirection keyDirection;
            if (isAsc)
            {
                keyDirection = RevisionKeyDirection.Ascending;
            }
            else
            {
                keyDirection = RevisionKeyDirection.Descending;
            }
            // Same kind and slot as ChangeSortKey4, carrying only the direction.
            return Msg.NewChangeRevisionSortKeyDirection(
                activityTypeChangedKind ,
                idx ,
                keyDirection);
        }

        internal static readonly ChangeSortDirection4<TFirst , TSecond>
            Instance =
            new ChangeSortDirection4<TFirst , TSecond>();
    }

    /// <summary>
    /// Label source for the activity-type key getters; it returns the shared
    /// activityBeforeAfterFloatLabels array.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyLabels3<TFirst , TSecond>
        : FSharpFunc<Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
            string[]>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyLabels3() { }

        public override string[] Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // Same reference as the other label closures return, so no copy is made per call.
            return activityBeforeAfterFloatLabels;
        }

        internal static readonly SortKeyLabels3<TFirst , TSecond>
            Instance =
            new SortKeyLabels3<TFirst , TSecond>();
    }

    /// <summary>
    /// Predicate matching the key half of r.ConstraintRevised1, the first constraint slot.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyMatch5
        : FSharpFunc<RevisionKey , bool>
    {
        /// <summary>
        /// Captured per SortKeyIndex5 call.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyMatch5(TimelineModule.RevisionSortKeys r)
        {
            this.r = r;
        }

        public override bool Invoke(RevisionKey key)
        {
            RevisionKey fst;
            {
                (RevisionKey item1 , RevisionKeyDirection item2) = r.ConstraintRevised1;
                fst = item1;
            }

            // Structural equality, so equal RevisionKey contents match.
            return key.Equals(
                fst ,
                LanguagePrimitives
                    .GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Getter for the slot-1 constraint key as a position in activityBeforeAfterFloatKeys.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyIndex5<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyIndex5() { }

        public override int Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // Same array and the same throw-on-absent behavior as the other index getters.
            return ArrayModule.FindIndex(
                new SortKeyMatch5(keySort) ,
                activityBeforeAfterFloatKeys);
        }

        internal static readonly SortKeyIndex5<TFirst , TSecond>
            Instance =
            new SortKeyIndex5<TFirst , TSecond>();
    }
    /// <summary>
    /// Setter paired with SortKeyIndex5.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortKey5<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<int ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortKey5() { }

        public override Msg Invoke(
            int idx ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // ConstraintChangedKind with slot 1. The key at idx is sent, and a bad idx throws
            // IndexOutOfRangeException.
            return Msg
                .NewChangeRevisionSortKey(
                    SyntheticEventKind
                        .ConstraintChangedKind ,
                    1 ,
                    activityBeforeAfterFloatKeys[idx]);
        }

        internal static readonly ChangeSortKey5<TFirst , TSecond>
            Instance =
            new ChangeSortKey5<TFirst , TSecond>();
    }

    /// <summary>
    /// Reports the slot-1 constraint direction: true only for Ascending.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyAscending5<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyAscending5() { }

        public override bool Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            RevisionKeyDirection fst;
            (RevisionKey item1 , RevisionKeyDirection item2) = keySort.ConstraintRevised1;
            fst = item2;
            RevisionKeyDirection revKeyDirection =
                RevisionKeyDirection.Ascending;
            // Any direction other than Ascending yields false.
            return fst.Equals(
                revKeyDirection ,
                LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly SortKeyAscending5<TFirst , TSecond>
            Instance =
            new SortKeyAscending5<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyAscending5; it maps the bool onto one of two directions.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortDirection5<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<bool ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortDirection5() { }

        public override Msg Invoke(
            bool isAsc ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            SyntheticEventKind constraintChangedKind =
                SyntheticEventKind
                    .ConstraintChangedKind;
            // Slot number 1 for ConstraintChangedKind; it matches ChangeSortKey5.
            int idx = 1;
            RevisionKeyDirection keyDirection;
            if (isAsc)
            {
                keyDirection = RevisionKeyDirection.Ascending;
            }
            else
            {
                keyDirection = RevisionKeyDirection.Descending;
            }
            // Same kind and slot as ChangeSortKey5, carrying only the direction.
            return Msg.NewChangeRevisionSortKeyDirection(
                constraintChangedKind , idx , keyDirection);
        }

        internal static readonly ChangeSortDirection5<TFirst , TSecond>
            Instance =
            new ChangeSortDirection5<TFirst , TSecond>();
    }
    /// <summary>
    /// Predicate matching the key half of r.ConstraintRevised2, the second constraint slot.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyMatch6
        : FSharpFunc<RevisionKey , bool>
    {
        /// <summary>
        /// Captured per SortKeyIndex6 call and read on each test.
        /// </summary>
        public TimelineModule.RevisionSortKeys r;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyMatch6(TimelineModule.RevisionSortKeys r)
        {
            this.r = r;
        }

        public override bool Invoke(RevisionKey key)
        {
            RevisionKey fst;

            {
                (RevisionKey item1 , RevisionKeyDirection item2) = r.ConstraintRevised2;
                fst = item1;
            }

            // F# structural equality on the keys.
            return key.Equals(
                fst ,
                LanguagePrimitives
                    .GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Getter for the slot-2 constraint key position.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyIndex6<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> , int>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyIndex6() { }

        public override int Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            // If the stored key is missing from activityBeforeAfterFloatKeys, FindIndex throws
            // KeyNotFoundException.
            return ArrayModule.FindIndex(
                new SortKeyMatch6(keySort) ,
                activityBeforeAfterFloatKeys);
        }

        internal static readonly SortKeyIndex6<TFirst , TSecond>
            Instance =
            new SortKeyIndex6<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyIndex6.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortKey6<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<int ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortKey6() { }

        public override Msg Invoke(
            int idx ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            // ConstraintChangedKind with slot 2. The getter's reported index round-trips to the
            // same key, and an out-of-range idx throws.
            return Msg
                .NewChangeRevisionSortKey(
                    SyntheticEventKind
                        .ConstraintChangedKind ,
                    2 ,
                    activityBeforeAfterFloatKeys[idx]);
        }

        internal static readonly ChangeSortKey6<TFirst , TSecond>
            Instance =
            new ChangeSortKey6<TFirst , TSecond>();
    }

    /// <summary>
    /// Reports the slot-2 constraint direction: true only for Ascending.
    /// </summary>
    [Serializable]
    internal sealed class SortKeyAscending6<TFirst , TSecond>
        :
        FSharpFunc<
            Tuple<Tuple<TFirst , TSecond> , TimelineModule .RevisionSortKeys> , bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyAscending6() { }

        public override bool Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule .RevisionSortKeys> tupledArg)
        {
            Tuple<TFirst , TSecond> model = tupledArg.Item1;
            TimelineModule.RevisionSortKeys keySort = tupledArg.Item2;
            RevisionKeyDirection fst;
            {
                (RevisionKey item1 , RevisionKeyDirection item2) = keySort.ConstraintRevised2;
                fst = item2;
            }

            RevisionKeyDirection revKeyDirection =
                RevisionKeyDirection.Ascending;
            // Generic equality against Ascending.
            return fst.Equals(
                revKeyDirection ,
                LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly SortKeyAscending6<TFirst , TSecond>
            Instance =
            new SortKeyAscending6<TFirst , TSecond>();
    }

    /// <summary>
    /// Setter paired with SortKeyAscending6; true gives Ascending, false gives Descending.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSortDirection6<TFirst , TSecond>
        :
        OptimizedClosures
            .FSharpFunc<bool ,
                Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
                Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeSortDirection6() { }

        public override Msg Invoke(
            bool isAsc ,
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            SyntheticEventKind constraintChangedKind =
                SyntheticEventKind
                    .ConstraintChangedKind;
            // Slot number 2, not an array index; it must agree with ChangeSortKey6.
            int idx = 2;
            RevisionKeyDirection keyDirection;
            if (isAsc)
            {
                keyDirection = RevisionKeyDirection.Ascending;
            }
            else
            {
                keyDirection = RevisionKeyDirection.Descending;
            }
            // Same kind and slot as ChangeSortKey6, carrying only the new direction.
            return Msg.NewChangeRevisionSortKeyDirection(
                constraintChangedKind , idx , keyDirection);
        }

        internal static readonly ChangeSortDirection6<TFirst , TSecond>
            Instance =
            new ChangeSortDirection6<TFirst , TSecond>();
    }

    [Serializable]
    internal sealed partial class SortKeyLabels4<TFirst , TSecond>
        : FSharpFunc<Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> ,
            string[]>
    {
        /// <summary>
        /// Fourth label closure, returning the same shared array as the other three.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal SortKeyLabels4() { }

        /// <summary>
        /// Ignores its input and hands back the activityBeforeAfterFloatLabels reference itself, so
        /// callers share one array instance.
        /// </summary>
        public override string[] Invoke(
            Tuple<Tuple<TFirst , TSecond> , TimelineModule.RevisionSortKeys> args)
        {
            return activityBeforeAfterFloatLabels;
        }
    }

}
