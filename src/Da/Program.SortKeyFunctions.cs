/*
 * Gets and sets the sort key and direction for each sort level of several synthetic revision event
 * kinds, presumably for paired UI controls. Each getter reads a (key, direction) pair from the
 * RevisionSortKeys in the second element of its argument and turns it into a list index or an
 * ascending flag. Each setter does the reverse, building a Msg that carries the event kind, a
 * fixed level number and the key taken from the same array the getter searched. That shared array
 * is what lets an index from a getter be fed back unchanged into the matching setter.
 */
using System;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Gives the position of the first key structurally equal to the pair's key, so duplicate
        /// entries resolve to the earliest one. F# Array.findIndex raises KeyNotFoundException when
        /// no element matches rather than returning -1, so the current key must be in the array.
        /// </summary>
        private static int SortKeyIndex(RevisionKey[] keys, ValueTuple<RevisionKey, RevisionKeyDirection> sort)
        {
            return ArrayModule.FindIndex(
                FuncConvert.FromFunc<RevisionKey, bool>(key => key.Equals(sort.Item1, LanguagePrimitives.GenericEqualityComparer)),
                keys);
        }

        /// <summary>
        /// True only for Ascending; every other direction value yields false, so the flag shows
        /// just two states.
        /// </summary>
        private static bool IsAscending(ValueTuple<RevisionKey, RevisionKeyDirection> sort)
        {
            return sort.Item2.Equals(RevisionKeyDirection.Ascending, LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Reverses IsAscending for the two directions: true gives Ascending and false gives
        /// Descending, so a flag read from IsAscending and passed back leaves the direction
        /// unchanged.
        /// </summary>
        private static RevisionKeyDirection ToDirection(bool isAsc)
        {
            return isAsc ? RevisionKeyDirection.Ascending : RevisionKeyDirection.Descending;
        }

        // Forecast duration, sort level 3

        internal static int ForecastDurationSortKeyIndex<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Searches forecastDurationChangedKeys rather than activityBeforeAfterFloatKeys, and
            // only the level-3 pair is read here.
            return SortKeyIndex(forecastDurationChangedKeys, args.Item2.RemainingDurationRevised3);
        }

        internal static Msg SetForecastDurationSortKey<TFirst, TSecond>(int idx, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // The message depends only on idx plus the fixed kind and level 3. idx indexes
            // forecastDurationChangedKeys directly, so an index outside its bounds throws
            // IndexOutOfRangeException.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ForecastDurationChangedKind, 3, forecastDurationChangedKeys[idx]);
        }

        internal static bool ForecastDurationSortAscending<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Reads the same level-3 pair that ForecastDurationSortKeyIndex reads, so key and
            // direction always describe one level.
            return IsAscending(args.Item2.RemainingDurationRevised3);
        }

        internal static Msg SetForecastDurationSortDirection<TFirst, TSecond>(bool isAsc, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Only the direction changes: the key at level 3 is left as the model holds it.
            return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ForecastDurationChangedKind, 3, ToDirection(isAsc));
        }

        internal static string[] ForecastDurationSortLabels<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Returns the activityBeforeAfterFloatLabels array as is, so any change made to it
            // through this reference also affects every other caller.
            return activityBeforeAfterFloatLabels;
        }

        // Suspend / resume, sort level 1

        internal static int SuspendResumeSortKeyIndex1<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Level 1 reads SuspedResumeRevised1 and searches activityBeforeAfterFloatKeys, the
            // array SetSuspendResumeSortKey1 indexes.
            return SortKeyIndex(activityBeforeAfterFloatKeys, args.Item2.SuspedResumeRevised1);
        }

        internal static Msg SetSuspendResumeSortKey1<TFirst, TSecond>(int idx, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // For example, idx 0 sends the first entry of activityBeforeAfterFloatKeys as the
            // level-1 key for SuspendResumeChangedKind.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.SuspendResumeChangedKind, 1, activityBeforeAfterFloatKeys[idx]);
        }

        internal static bool SuspendResumeSortAscending1<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return IsAscending(args.Item2.SuspedResumeRevised1);
        }

        internal static Msg SetSuspendResumeSortDirection1<TFirst, TSecond>(bool isAsc, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.SuspendResumeChangedKind, 1, ToDirection(isAsc));
        }

        // Suspend / resume, sort level 2

        internal static int SuspendResumeSortKeyIndex2<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Same lookup as level 1 but on SuspedResumeRevised2, so the two levels are read
            // independently.
            return SortKeyIndex(activityBeforeAfterFloatKeys, args.Item2.SuspedResumeRevised2);
        }

        internal static Msg SetSuspendResumeSortKey2<TFirst, TSecond>(int idx, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Level number 2 routes the change to the second pair; a key index from level 1 is
            // valid here because both levels share one array.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.SuspendResumeChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
        }

        internal static bool SuspendResumeSortAscending2<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return IsAscending(args.Item2.SuspedResumeRevised2);
        }

        internal static Msg SetSuspendResumeSortDirection2<TFirst, TSecond>(bool isAsc, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.SuspendResumeChangedKind, 2, ToDirection(isAsc));
        }

        /// <summary>
        /// One label array serves both suspend/resume levels.
        /// </summary>
        internal static string[] SuspendResumeSortLabels<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return activityBeforeAfterFloatLabels;
        }

        // Activity WBS node, sort level 1

        internal static int WbsNodeSortKeyIndex1<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // The WBS node levels use activityBeforeAfterFloatKeys as well, so one index means the
            // same key across these event kinds.
            return SortKeyIndex(activityBeforeAfterFloatKeys, args.Item2.WbsAssignmentRevised1);
        }

        internal static Msg SetWbsNodeSortKey1<TFirst, TSecond>(int idx, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // The kind ActivityWbsNodeChangedKind selects which event's sort settings the message
            // updates.
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityWbsNodeChangedKind, 1, activityBeforeAfterFloatKeys[idx]);
        }

        internal static bool WbsNodeSortAscending1<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return IsAscending(args.Item2.WbsAssignmentRevised1);
        }

        internal static Msg SetWbsNodeSortDirection1<TFirst, TSecond>(bool isAsc, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // isAsc false gives Descending at level 1 without touching level 2.
            return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityWbsNodeChangedKind, 1, ToDirection(isAsc));
        }

        // Activity WBS node, sort level 2

        internal static int WbsNodeSortKeyIndex2<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Reads WbsAssignmentRevised2, the second-level pair.
            return SortKeyIndex(activityBeforeAfterFloatKeys, args.Item2.WbsAssignmentRevised2);
        }

        internal static Msg SetWbsNodeSortKey2<TFirst, TSecond>(int idx, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityWbsNodeChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
        }

        internal static bool WbsNodeSortAscending2<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return IsAscending(args.Item2.WbsAssignmentRevised2);
        }

        internal static Msg SetWbsNodeSortDirection2<TFirst, TSecond>(bool isAsc, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Mirrors SetWbsNodeSortDirection1 with level 2.
            return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityWbsNodeChangedKind, 2, ToDirection(isAsc));
        }

        internal static string[] WbsNodeSortLabels<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return activityBeforeAfterFloatLabels;
        }

        // Activity name, sort level 1

        internal static int ActivityNameSortKeyIndex1<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Only level 1 is read for activity renames.
            return SortKeyIndex(activityBeforeAfterFloatKeys, args.Item2.ActivityRenamed1);
        }

        internal static Msg SetActivityNameSortKey1<TFirst, TSecond>(int idx, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Builds the key message for ActivityNameChangedKind at level 1 from
            // activityBeforeAfterFloatKeys[idx].
            return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityNameChangedKind, 1, activityBeforeAfterFloatKeys[idx]);
        }

        internal static bool ActivityNameSortAscending1<TFirst, TSecond>(Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            return IsAscending(args.Item2.ActivityRenamed1);
        }

        internal static Msg SetActivityNameSortDirection1<TFirst, TSecond>(bool isAsc, Tuple<Tuple<TFirst, TSecond>, TimelineModule.RevisionSortKeys> args)
        {
            // Sets the level-1 direction for ActivityNameChangedKind; the getter it pairs with is
            // ActivityNameSortAscending1.
            return Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.ActivityNameChangedKind, 1, ToDirection(isAsc));
        }
    }
}
