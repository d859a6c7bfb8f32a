/*
 * Orders schedule revisions by a user-configurable list of sort keys, edits those per-kind key
 * lists, and supplies column header text and per-revision numbers for timeline nodes. compareByKey
 * walks a list of (key, direction) pairs, calling compareKeyValues for each key until one differs
 * and flipping the sign for descending keys. updateRevisionKey and updateRevisionKeyDirection read
 * one kind's list with getKeyArray, change it at a 1-based position, and store it back with
 * setKeyArray, returning the resulting RevisionSortKeys. getKeyArrayFromDictionary caches those
 * lists per kind in a dictionary the caller supplies.
 */
using System;
using System.Collections.Generic;

using Controls;

using Da.Shared;

namespace Da
{
    public static partial class TimelineModule
    {
        /// <summary>
        /// Returns an ascending comparison of two revisions on a single key. Whenever a key does
        /// not apply to both revisions' types, the result is 0, so compareByKey falls through to
        /// the next key instead of ordering unlike revisions.
        /// </summary>
        internal static int compareKeyValues(
            ScheduleRevisionProps revisionProps1,
            ScheduleRevisionProps revisionProps2,
            RevisionKey key)
        {
            switch (key.Tag)
            {
                case RevisionKey.Tags.FloatBefore:
                    // Both float keys hand off to shared float comparers, passing null as their
                    // third argument.
                    return compareBeforeFloats(revisionProps1, revisionProps2, null);

                case RevisionKey.Tags.FloatAfter:
                    return compareAfterFloats(revisionProps1, revisionProps2, null);

                case RevisionKey.Tags.StructureChangeNumActivitiesAdded:
                    {
                        // Both revisions must target a structure change; if either targets
                        // something else the pair ties on this key.
                        if (revisionProps1.targetProps is RevisionTargetProps.StructureChange change1
                            && revisionProps2.targetProps is RevisionTargetProps.StructureChange change2)
                            return change1.item.numAddedActs.CompareTo(change2.item.numAddedActs);

                        return 0;
                    }

                case RevisionKey.Tags.StructureChangeNumActivitiesRemoved:
                    {
                        if (revisionProps1.targetProps is RevisionTargetProps.StructureChange change1
                            && revisionProps2.targetProps is RevisionTargetProps.StructureChange change2)
                            return change1.item.numRemovedActs.CompareTo(change2.item.numRemovedActs);

                        return 0;
                    }

                case RevisionKey.Tags.StructureChangeNumRelationshipsAdded:
                    {
                        if (revisionProps1.targetProps is RevisionTargetProps.StructureChange change1
                            && revisionProps2.targetProps is RevisionTargetProps.StructureChange change2)
                            return change1.item.numAddedRels.CompareTo(change2.item.numAddedRels);

                        return 0;
                    }

                case RevisionKey.Tags.StructureChangeNumRelationshipsRemoved:
                    {
                        if (revisionProps1.targetProps is RevisionTargetProps.StructureChange change1
                            && revisionProps2.targetProps is RevisionTargetProps.StructureChange change2)
                            return change1.item.numRemovedRels.CompareTo(change2.item.numRemovedRels);

                        return 0;
                    }

                case RevisionKey.Tags.Magnitude:
                    {
                        var event1 = revisionProps1.revision;
                        var event2 = revisionProps2.revision;

                        // Magnitude compares the signed change. A duration going from 5 to 8 gives
                        // 3 and one going from 10 to 6 gives -4, so the second sorts first in
                        // ascending order. A duration change paired with a lag change matches
                        // neither branch and returns 0.
                        if (event1 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration2)
                        {
                            var durationEvent1 = duration1.item.@event;
                            var durationEvent2 = duration2.item.@event;
                            return (durationEvent1.afterRemDur - durationEvent1.beforeRemDur)
                                .CompareTo(durationEvent2.afterRemDur - durationEvent2.beforeRemDur);
                        }

                        if (event1 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag2)
                        {
                            var lagEvent1 = lag1.item.@event;
                            var lagEvent2 = lag2.item.@event;
                            return (lagEvent1.afterLag - lagEvent1.beforeLag)
                                .CompareTo(lagEvent2.afterLag - lagEvent2.beforeLag);
                        }

                        return 0;
                    }

                case RevisionKey.Tags.AbsoluteMagnitude:
                    {
                        var event1 = revisionProps1.revision;
                        var event2 = revisionProps2.revision;

                        if (event1 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration2)
                        {
                            var durationEvent1 = duration1.item.@event;
                            var durationEvent2 = duration2.item.@event;
                            // Same as Magnitude but on the size of the change only, so in the
                            // example above the -4 becomes 4 and sorts after 3.
                            return Math.Abs(durationEvent1.afterRemDur - durationEvent1.beforeRemDur)
                                .CompareTo(Math.Abs(durationEvent2.afterRemDur - durationEvent2.beforeRemDur));
                        }

                        if (event1 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag2)
                        {
                            var lagEvent1 = lag1.item.@event;
                            var lagEvent2 = lag2.item.@event;
                            return Math.Abs(lagEvent1.afterLag - lagEvent1.beforeLag)
                                .CompareTo(Math.Abs(lagEvent2.afterLag - lagEvent2.beforeLag));
                        }

                        return 0;
                    }

                case RevisionKey.Tags.DateTime:
                    return compareDates(revisionProps1, revisionProps2);

                case RevisionKey.Tags.PriorRevisionDateTime:
                    return comparePriorRevisionDates(revisionProps1, revisionProps2);

                case RevisionKey.Tags.CalendarEditedNumActivitiesAfter:
                    {
                        // Only calendar edits carry an activity count; any other pairing ties.
                        if (revisionProps1.revision is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendar1
                            && revisionProps2.revision is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendar2)
                            return calendar1.item.numActivitiesAfter.CompareTo(calendar2.item.numActivitiesAfter);

                        return 0;
                    }

                // Keys with no case here never separate two revisions.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Treats Magnitude and AbsoluteMagnitude as the same slot. updateRevisionKey searches with
        /// this test, so picking one of them replaces the other and keeps its direction rather than
        /// adding a second entry.
        /// </summary>
        internal static bool areEquivalentKeys(RevisionKey key1, RevisionKey key2)
        {
            switch (key1.Tag)
            {
                case RevisionKey.Tags.Magnitude:
                case RevisionKey.Tags.AbsoluteMagnitude:
                    return key2.Tag == RevisionKey.Tags.Magnitude
                        || key2.Tag == RevisionKey.Tags.AbsoluteMagnitude;

                default:
                    return key2.Tag == key1.Tag;
            }
        }

        /// <summary>
        /// keyNum is 1-based. A key already present (or its equivalent) is moved to that position
        /// and keeps its direction. A new key is inserted with its default direction, and the last
        /// entry is dropped so the list length stays the same.
        /// </summary>
        public static RevisionSortKeys updateRevisionKey(
            SyntheticEventKind kind,
            int keyNum,
            RevisionKey key,
            RevisionSortKeys sortKeys)
        {
            var keyArr = getKeyArray(kind, sortKeys);

            var idx = keyArr.FindIndex(keyPair => areEquivalentKeys(key, keyPair.Item1));

            // Example for a new key: [A,B,C] with D at keyNum 2 becomes [A,D,B,C] after the
            // insert, then [A,D,B] after the trim.
            if (idx < 0)
            {
                keyArr.Insert(keyNum - 1, (key, getDefaultKeyDirection(key)));
                keyArr.RemoveAt(keyArr.Count - 1);
            }
            else
            {
                var keyDir = keyArr[idx].Item2;
                // The old entry is removed before the insert so the position counts without it.
                // For example, [A,B,C] with C at keyNum 1 becomes [A,B] and then [C,A,B].
                keyArr.RemoveAt(idx);
                keyArr.Insert(keyNum - 1, (key, keyDir));
            }

            return setKeyArray(kind, keyArr, sortKeys);
        }

        /// <summary>
        /// Replaces only the direction at the 1-based position keyNum and leaves the key itself
        /// unchanged. A keyNum outside 1..Count throws from the list indexer.
        /// </summary>
        public static RevisionSortKeys updateRevisionKeyDirection(
            SyntheticEventKind kind,
            int keyNum,
            RevisionKeyDirection keyDir,
            RevisionSortKeys sortKeys)
        {
            var keyArr = getKeyArray(kind, sortKeys);

            keyArr[keyNum - 1] = (keyArr[keyNum - 1].Item1, keyDir);
            return setKeyArray(kind, keyArr, sortKeys);
        }

        /// <summary>
        /// Recursive tie-breaker over the key list starting at keyIdx; only the
        /// ScheduleRevisionProps half of each tuple is used. For example, with keys [Magnitude
        /// descending, DateTime ascending], two revisions with equal deltas are ordered by date.
        /// keyIdx must be a valid index, so an empty key list throws. The recursion depth grows
        /// with the number of keys.
        /// </summary>
        internal static int compareByKey<T1, T2>(
            List<(RevisionKey, RevisionKeyDirection)> keyArray,
            int keyIdx,
            (T1, ScheduleRevisionProps) tup1,
            (T2, ScheduleRevisionProps) tup2)
        {
            var keyArrayElem = keyArray[keyIdx];
            var key = keyArrayElem.Item1;
            var keyDir = keyArrayElem.Item2;

            var revisionProps1 = tup1.Item2;
            var revisionProps2 = tup2.Item2;

            var cmp = compareKeyValues(revisionProps1, revisionProps2, key);

            if (cmp != 0)
                return keyDir.Tag == RevisionKeyDirection.Tags.Descending ? -cmp : cmp;
            else if (keyIdx == keyArray.Count - 1)
                return 0;
            else
                return compareByKey(keyArray, keyIdx + 1, tup1, tup2);
        }

        /// <summary>
        /// Each header is given as a short column label followed by its longer description, in the
        /// order the columns are shown.
        /// </summary>
        public static RevisionGroup2ColumnHeaders activityFloatBeforeAndAfterHeaders { get; } =
            new RevisionGroup2ColumnHeaders(
                "fb", "Float Before: the amount of total float (in calendar days) that the activity had before schedule revisions were applied",
                "fa", "Float After: the amount of total float (in calendar days) that the activity had after schedule revisions were applied");

        public static RevisionGroup3ColumnHeaders forecastDurationChangedHeaders { get; } =
            new RevisionGroup3ColumnHeaders(
                "fb", "Float Before: the amount of total float (in calendar days) that the activity had before schedule revisions were applied",
                "fa", "Float After: the amount of total float (in calendar days) that the activity had after schedule revisions were applied",
                "delta", "Delta: the amount (in calendar days) that the remaining duration increased. A positive delta means that the activity's RD was revised upward, a negative delta downard.");

        /// <summary>
        /// The float columns here describe a minimum over the whole batch, unlike the
        /// single-activity float headers above.
        /// </summary>
        public static RevisionGroup6ColumnHeaders networkRevisedHeaders { get; } =
            new RevisionGroup6ColumnHeaders(
                "+act", "Activities Added: the number of activities added in this network revision batch",
                "-act", "Activities Removed: the number of activities removed in this network revision batch",
                "+rel", "Relationships Added: the number of relationships added in this network revision batch",
                "-rel", "Relationships Removed: the number of relationships removed in this network revision batch",
                "fb", "Float Before: the smallest amount of total float (in calendar days) that any activity in this revision batch (as well as immediate predecessor and successor activities) had before schedule revisions were applied",
                "fa", "Float After: the smallest amount of total float (in calendar days) that any activity in this revision batch (as well as immediate predecessor and successor activities) had after schedule revisions were applied");

        public static RevisionGroup3ColumnHeaders lagRevisedHeaders { get; } =
            new RevisionGroup3ColumnHeaders(
                "fb", "Float Before: the the amount of total float (in calendar days) that the relationship lag had before schedule revisions were applied",
                "fa", "Float After: the the amount of total float (in calendar days) that the relationship lag had after schedule revisions were applied",
                "delta", "Delta: the amount (in calendar days) that the lag duration increased. A positive delta means that the activity's lag was revised upward, a negative delta downard.");

        /// <summary>
        /// A single shared list for the whole module. Its reference cannot be replaced, but its
        /// contents can be changed by any caller, so users must leave it in the state the next user
        /// expects.
        /// </summary>
        public static List<SuperListBoxItem> addToListBoxBuf { get; } = new List<SuperListBoxItem>();

        /// <summary>
        /// Builds each kind's key list at most once per dictionary. Later calls return the same
        /// list instance, so changes made through it are visible to every later lookup of that
        /// kind. Add cannot hit a duplicate here because TryGetValue has just missed.
        /// </summary>
        internal static List<(RevisionKey, RevisionKeyDirection)> getKeyArrayFromDictionary(
            RevisionSortKeys sortKeys,
            Dictionary<SyntheticEventKind, List<(RevisionKey, RevisionKeyDirection)>> sortKeyArraysByKind,
            SyntheticEventKind kind)
        {
            if (sortKeyArraysByKind.TryGetValue(kind, out var v))
                return v;

            var keyArr = getKeyArray(kind, sortKeys);
            sortKeyArraysByKind.Add(kind, keyArr);
            return keyArr;
        }

        /// <summary>
        /// Casts the node to ScheduleRevision, so any other node type throws InvalidCastException.
        /// Returns the revision props, a number chosen by the revision's tag, and true in every
        /// branch. Structure changes and inversions share one number, and any tag not listed falls
        /// to the default.
        /// </summary>
        internal static (object, int, bool) typeToColorUtopiaBrush(TimelineNodeType matchValue)
        {
            var revisionProps = ((TimelineNodeType.ScheduleRevision)matchValue).item;

            switch (revisionProps.revision.Tag)
            {
                case AnnotatedSyntheticEvent.Tags.AnnotatedStructureChanged:
                case AnnotatedSyntheticEvent.Tags.AnnotatedStructureInverted:
                    return (revisionProps, 1010, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedCalendarEdited:
                    return (revisionProps, 810, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedForecastDurationChanged:
                    return (revisionProps, 710, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedLagChanged:
                    return (revisionProps, 1110, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedWbsNodeAddedOrRemoved:
                    return (revisionProps, 915, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedWbsNodeNameChanged:
                    return (revisionProps, 910, true);
                default:
                    return (revisionProps, 670, true);
            }
        }
    }
}
