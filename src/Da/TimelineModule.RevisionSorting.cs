/*
 * Rewrites revision sort keys and orders pairs of schedule revisions by float. setKeyArray takes a
 * RevisionSortKeys record of 26 key/direction slots grouped by revision category, and returns a
 * new record in which only the group for the given event kind is filled from the leading entries
 * of keyArray, in list order. compareBeforeFloats and compareAfterFloats are three-way comparers
 * over two ScheduleRevisionProps. When both revisions are the same annotated case, they compare
 * that case's beforeFloat or afterFloat; otherwise they report the pair as equal. The methods
 * share no state and can be called in any order.
 */
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using static Da.Shared.RevisionKey;

namespace Da
{
    public static partial class TimelineModule
    {
        /// <summary>
        /// Builds the result by position. Constructor arguments follow the group order network (3
        /// slots), calendar definition (1), calendar assignment (2), activity type (2), constraint
        /// (2), actual start (2), actual finish (2), remaining duration (3), suspend/resume (2),
        /// WBS assignment (2), rename (2) and lag (3). Each of the twelve branches copies every
        /// slot from sortKeys except its own group. Adding or reordering a constructor parameter
        /// therefore means editing all twelve branches the same way, or keys shift into the wrong
        /// slot.
        /// </summary>
        internal static RevisionSortKeys setKeyArray(SyntheticEventKind kind, List<(RevisionKey, RevisionKeyDirection)> keyArray, RevisionSortKeys sortKeys) 
        {
            // Every branch has a precondition: keyArray must hold at least as many entries as its
            // group has slots, or the List indexer throws ArgumentOutOfRangeException. Entries
            // past that count are ignored. For a structure change, a list [a, b, c] gives
            // NetworkRevised1=a, NetworkRevised2=b and NetworkRevised3=c.
            if (kind.Equals(SyntheticEventKind.StructureChangedKind))
                return new RevisionSortKeys
                (
                    keyArray[0], keyArray[1], keyArray[2],
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // Calendar edits own a single slot, so only keyArray[0] is read and a one-item list is
            // enough, unlike the two- and three-slot groups.
            if (kind.Equals(SyntheticEventKind.CalendarEditedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    keyArray[0], sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // keyArray[0] and keyArray[1] become CalendarAssignmentRevised1 and 2, the fifth and
            // sixth constructor arguments, right after the single calendar-definition slot.
            if (kind.Equals(SyntheticEventKind.CalendarReassignedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, keyArray[0], keyArray[1],
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // This is a two-slot group: keyArray[0] and [1] fill ActivityTypeRevised1 and 2, and
            // every other slot is carried over from sortKeys.
            if (kind.Equals(SyntheticEventKind.ActivityTypeChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    keyArray[0], keyArray[1], sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // keyArray[0] and [1] land in ConstraintRevised1 and 2, the ninth and tenth
            // constructor arguments.
            if (kind.Equals(SyntheticEventKind.ConstraintChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, keyArray[0],
                    keyArray[1], sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // Actual start revisions fill ActualStartRevised1 and 2 from the first two list
            // entries.
            if (kind.Equals(SyntheticEventKind.ActualStartImproperlyChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, keyArray[0], keyArray[1],
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // Actual finish revisions fill ActualFinishRevised1 and 2 from the first two list
            // entries.
            if (kind.Equals(SyntheticEventKind.ActualFinishImproperlyChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    keyArray[0], keyArray[1], sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // The forecast-duration kind maps to the three RemainingDurationRevised slots, so this
            // branch needs a list of at least three entries.
            if (kind.Equals(SyntheticEventKind.ForecastDurationChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, keyArray[0],
                    keyArray[1], keyArray[2], sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // keyArray[0] and [1] replace the two suspend/resume slots. The WBS, rename and lag
            // groups after them stay as they were in sortKeys.
            if (kind.Equals(SyntheticEventKind.SuspendResumeChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, keyArray[0],
                    keyArray[1], sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // A WBS node change writes keyArray[0] and [1] into WbsAssignmentRevised1 and 2.
            if (kind.Equals(SyntheticEventKind.ActivityWbsNodeChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, keyArray[0], keyArray[1],
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // A name change writes keyArray[0] and [1] into ActivityRenamed1 and 2.
            if (kind.Equals(SyntheticEventKind.ActivityNameChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    keyArray[0], keyArray[1], sortKeys.LagRevised1,
                    sortKeys.LagRevised2, sortKeys.LagRevised3
                );
            // Lag changes own the last three slots and need at least three list entries;
            // keyArray[2] becomes the final constructor argument.
            if (kind.Equals(SyntheticEventKind.LagChangedKind))
                return new RevisionSortKeys
                (
                    sortKeys.NetworkRevised1, sortKeys.NetworkRevised2, sortKeys.NetworkRevised3,
                    sortKeys.CalendarDefinitionRevised1, sortKeys.CalendarAssignmentRevised1, sortKeys.CalendarAssignmentRevised2,
                    sortKeys.ActivityTypeRevised1, sortKeys.ActivityTypeRevised2, sortKeys.ConstraintRevised1,
                    sortKeys.ConstraintRevised2, sortKeys.ActualStartRevised1, sortKeys.ActualStartRevised2,
                    sortKeys.ActualFinishRevised1, sortKeys.ActualFinishRevised2, sortKeys.RemainingDurationRevised1,
                    sortKeys.RemainingDurationRevised2, sortKeys.RemainingDurationRevised3, sortKeys.SuspedResumeRevised1,
                    sortKeys.SuspedResumeRevised2, sortKeys.WbsAssignmentRevised1, sortKeys.WbsAssignmentRevised2,
                    sortKeys.ActivityRenamed1, sortKeys.ActivityRenamed2, keyArray[0],
                    keyArray[1], keyArray[2]
                );

            // A kind that matches none of the twelve tests above gets the input record back
            // unchanged, and keyArray is never read. An empty or short list is therefore harmless
            // for such kinds.
            return sortKeys;
        }



        /// <summary>
        /// Three-way comparison on beforeFloat, using CompareTo for the float's type: negative when
        /// the first revision's float is smaller, zero when equal, positive when larger. For
        /// example, beforeFloats of 2 and 5 give a negative result, so an ascending sort places the
        /// first revision ahead. Swapping the two arguments flips the sign.
        /// </summary>
        internal static int compareBeforeFloats(ScheduleRevisionProps revisionProps1, ScheduleRevisionProps revisionProps2, Unit unitVar)
        {
            // current comes from the first argument and other from the second, and the sign of
            // every result is relative to current.
            AnnotatedSyntheticEvent current = revisionProps1.revision;
            AnnotatedSyntheticEvent other = revisionProps2.revision;
            // Each block runs only when both revisions are the same union case, which is why its
            // casts cannot fail. A revision is a single case, so at most one block can match, and
            // the order of the tests does not change the result.
            if (current.IsAnnotatedStructureChanged && other.IsAnnotatedStructureChanged)
            {
                // item is the case's payload, which carries the beforeFloat and afterFloat values
                // these comparers read.
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedStructureChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedStructureChanged)current).item;
                var ownFloat = item.beforeFloat;
                var otherFloat = otherItem.beforeFloat;
                // For example, comparing a beforeFloat of 0 with one of -3 returns a positive
                // value, which orders the first revision after the second in an ascending sort.
                return ownFloat.CompareTo(otherFloat);
            }
            // Unlike setKeyArray, the comparers have no test for a calendar-definition edit: the
            // sequence goes straight from structure changes to calendar reassignments.
            if (current.IsAnnotatedCalendarReassigned && other.IsAnnotatedCalendarReassigned)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedCalendarReassigned)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedCalendarReassigned)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            if (current.IsAnnotatedActivityTypeChanged && other.IsAnnotatedActivityTypeChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            if (current.IsAnnotatedConstraintChanged && other.IsAnnotatedConstraintChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedConstraintChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedConstraintChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            // Actual start and actual finish changes are separate cases, so an actual-start change
            // is never compared by float against an actual-finish change; such a pair falls
            // through to 0.
            if (current.IsAnnotatedActualStartImproperlyChanged && other.IsAnnotatedActualStartImproperlyChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            if (current.IsAnnotatedActualFinishImproperlyChanged && other.IsAnnotatedActualFinishImproperlyChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            // For forecast-duration pairs the result depends only on beforeFloat. Nothing else in
            // the payload breaks ties, so equal floats yield 0.
            if (current.IsAnnotatedForecastDurationChanged && other.IsAnnotatedForecastDurationChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            if (current.IsAnnotatedSuspendResumeChanged && other.IsAnnotatedSuspendResumeChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            if (current.IsAnnotatedActivityWbsNodeChanged && other.IsAnnotatedActivityWbsNodeChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            if (current.IsAnnotatedActivityNameChanged && other.IsAnnotatedActivityNameChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActivityNameChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActivityNameChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            // Lag is the last case tested; a pair that matches none of the blocks falls through.
            if (current.IsAnnotatedLagChanged && other.IsAnnotatedLagChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedLagChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedLagChanged)current).item;
                var ownFloat = item.beforeFloat;
                var beforeFloat = otherItem.beforeFloat;
                return ownFloat.CompareTo(beforeFloat);
            }
            // Mixed pairs, such as a lag change against a constraint change, compare as equal. So
            // do pairs of any case not tested above. A sort that uses only this comparer leaves
            // their relative order to the sort algorithm.
            return 0;
        }
        /// <summary>
        /// Mirrors compareBeforeFloats but reads afterFloat. It has the same case tests in the same
        /// order, the same sign convention (negative when the first revision's afterFloat is
        /// smaller) and the same 0 for mixed or untested pairs. Keep the two methods in step: a
        /// case added to only one would be ordered by one float and tie on the other.
        /// </summary>
        internal static int compareAfterFloats(ScheduleRevisionProps revisionProps1, ScheduleRevisionProps revisionProps2, Unit unitVar)
        {
            AnnotatedSyntheticEvent current = revisionProps1.revision;
            AnnotatedSyntheticEvent other = revisionProps2.revision;
            // For example, two structure changes with afterFloats 4 and 4 return 0 even if their
            // beforeFloats differ, because only afterFloat is read here.
            if (current.IsAnnotatedStructureChanged && other.IsAnnotatedStructureChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedStructureChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedStructureChanged)current).item;
                var ownFloat = item.afterFloat;
                var otherFloat = otherItem.afterFloat;
                // ownFloat belongs to the first argument, so a positive result means the first
                // revision has the larger afterFloat.
                return ownFloat.CompareTo(otherFloat);
            }
            if (current.IsAnnotatedCalendarReassigned && other.IsAnnotatedCalendarReassigned)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedCalendarReassigned)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedCalendarReassigned)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            if (current.IsAnnotatedActivityTypeChanged && other.IsAnnotatedActivityTypeChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            if (current.IsAnnotatedConstraintChanged && other.IsAnnotatedConstraintChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedConstraintChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedConstraintChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            // As in every block, both revisions pass an Is test before the casts. Testing only
            // current would make the cast of other throw InvalidCastException for a mixed pair.
            if (current.IsAnnotatedActualStartImproperlyChanged && other.IsAnnotatedActualStartImproperlyChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            if (current.IsAnnotatedActualFinishImproperlyChanged && other.IsAnnotatedActualFinishImproperlyChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            if (current.IsAnnotatedForecastDurationChanged && other.IsAnnotatedForecastDurationChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            if (current.IsAnnotatedSuspendResumeChanged && other.IsAnnotatedSuspendResumeChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            // A WBS node change is compared only with another WBS node change; its afterFloat
            // alone decides the order.
            if (current.IsAnnotatedActivityWbsNodeChanged && other.IsAnnotatedActivityWbsNodeChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            if (current.IsAnnotatedActivityNameChanged && other.IsAnnotatedActivityNameChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedActivityNameChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedActivityNameChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            // This is the last case tested; any pair that is not two lag changes continues to the
            // fallback.
            if (current.IsAnnotatedLagChanged && other.IsAnnotatedLagChanged)
            {
                var otherItem = ((AnnotatedSyntheticEvent.AnnotatedLagChanged)other).item;
                var item = ((AnnotatedSyntheticEvent.AnnotatedLagChanged)current).item;
                var ownFloat = item.afterFloat;
                var afterFloat = otherItem.afterFloat;
                return ownFloat.CompareTo(afterFloat);
            }
            // Same fallback as compareBeforeFloats: an unmatched or mixed pair compares as equal.
            return 0;
        }


    }
}
