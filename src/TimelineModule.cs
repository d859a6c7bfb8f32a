using System;
using System.Collections.Generic;

using Controls;

using Da.Shared;

namespace Da
{
    public static partial class TimelineModule
    {
        internal static int compareKeyValues(
            ScheduleRevisionProps revisionProps1,
            ScheduleRevisionProps revisionProps2,
            RevisionKey key)
        {
            switch (key.Tag)
            {
                case RevisionKey.Tags.StructureChangeNumActivitiesAdded:
                    {
                        if (revisionProps1.revisionTarget is RevisionTargetProps.StructureChange change1
                            && revisionProps2.revisionTarget is RevisionTargetProps.StructureChange change2)
                            return change1.item.numAddedActs.CompareTo(change2.item.numAddedActs);

                        return 0;
                    }

                case RevisionKey.Tags.StructureChangeNumActivitiesRemoved:
                    {
                        if (revisionProps1.revisionTarget is RevisionTargetProps.StructureChange change1
                            && revisionProps2.revisionTarget is RevisionTargetProps.StructureChange change2)
                            return change1.item.numRemovedActs.CompareTo(change2.item.numRemovedActs);

                        return 0;
                    }

                case RevisionKey.Tags.StructureChangeNumRelationshipsAdded:
                    {
                        if (revisionProps1.revisionTarget is RevisionTargetProps.StructureChange change1
                            && revisionProps2.revisionTarget is RevisionTargetProps.StructureChange change2)
                            return change1.item.numAddedRels.CompareTo(change2.item.numAddedRels);

                        return 0;
                    }

                case RevisionKey.Tags.StructureChangeNumRelationshipsRemoved:
                    {
                        if (revisionProps1.revisionTarget is RevisionTargetProps.StructureChange change1
                            && revisionProps2.revisionTarget is RevisionTargetProps.StructureChange change2)
                            return change1.item.numRemovedRels.CompareTo(change2.item.numRemovedRels);

                        return 0;
                    }

                case RevisionKey.Tags.Magnitude:
                    {
                        var event1 = revisionProps1.annotatedEvent;
                        var event2 = revisionProps2.annotatedEvent;

                        if (event1 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration2)
                        {
                            var durationEvent1 = duration1.item.@event;
                            var durationEvent2 = duration2.item.@event;
                            return (durationEvent1.finalDuration - durationEvent1.initialDuration)
                                .CompareTo(durationEvent2.finalDuration - durationEvent2.initialDuration);
                        }

                        if (event1 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag2)
                        {
                            var lagEvent1 = lag1.item.@event;
                            var lagEvent2 = lag2.item.@event;
                            return (lagEvent1.finalLag - lagEvent1.initialLag)
                                .CompareTo(lagEvent2.finalLag - lagEvent2.initialLag);
                        }

                        return 0;
                    }

                case RevisionKey.Tags.AbsoluteMagnitude:
                    {
                        var event1 = revisionProps1.annotatedEvent;
                        var event2 = revisionProps2.annotatedEvent;

                        if (event1 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged duration2)
                        {
                            var durationEvent1 = duration1.item.@event;
                            var durationEvent2 = duration2.item.@event;
                            return Math.Abs(durationEvent1.finalDuration - durationEvent1.initialDuration)
                                .CompareTo(Math.Abs(durationEvent2.finalDuration - durationEvent2.initialDuration));
                        }

                        if (event1 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag1
                            && event2 is AnnotatedSyntheticEvent.AnnotatedLagChanged lag2)
                        {
                            var lagEvent1 = lag1.item.@event;
                            var lagEvent2 = lag2.item.@event;
                            return Math.Abs(lagEvent1.finalLag - lagEvent1.initialLag)
                                .CompareTo(Math.Abs(lagEvent2.finalLag - lagEvent2.initialLag));
                        }

                        return 0;
                    }

                case RevisionKey.Tags.DateTime:
                    return compareDates(revisionProps1, revisionProps2);

                case RevisionKey.Tags.PriorRevisionDateTime:
                    return comparePriorRevisionDates(revisionProps1, revisionProps2);

                case RevisionKey.Tags.CalendarEditedNumActivitiesAfter:
                    {
                        if (revisionProps1.annotatedEvent is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendar1
                            && revisionProps2.annotatedEvent is AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendar2)
                            return calendar1.item.numActivitiesAfter.CompareTo(calendar2.item.numActivitiesAfter);

                        return 0;
                    }

                default:
                    return 0;
            }
        }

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

        public static RevisionSortKeys updateRevisionKey(
            SyntheticEventKind kind,
            int keyNum,
            RevisionKey key,
            RevisionSortKeys sortKeys)
        {
            var keyArr = getKeyArray(kind, sortKeys);

            var idx = keyArr.FindIndex(keyPair => areEquivalentKeys(key, keyPair.Item1));

            if (idx < 0)
            {
                keyArr.Insert(keyNum - 1, (key, getDefaultKeyDirection(key)));
                keyArr.RemoveAt(keyArr.Count - 1);
            }
            else
            {
                var keyDir = keyArr[idx].Item2;
                keyArr.RemoveAt(idx);
                keyArr.Insert(keyNum - 1, (key, keyDir));
            }

            return setKeyArray(kind, keyArr, sortKeys);
        }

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

        public static RevisionGroup2ColumnHeaders activityFloatBeforeAndAfterHeaders { get; } =
            new RevisionGroup2ColumnHeaders(
                "Activity Total Float // Before",
                "Activity Total Float // After");

        public static RevisionGroup3ColumnHeaders forecastDurationChangedHeaders { get; } =
            new RevisionGroup3ColumnHeaders(
                "Forecast Duration // Initial // Months",
                "Forecast Duration // Interim // Months",
                "Forecast Duration // Final // Months");

        public static RevisionGroup6ColumnHeaders networkRevisedHeaders { get; } =
            new RevisionGroup6ColumnHeaders(
                $"Activities // Stable // {(string)tryGetEmojiOrDefault(PrimaverhaEmojiName.EmojiPb, " ")}",
                "Activities // Added",
                "Activities // Removed",
                "Activities // Revised",
                "Activities // Alert",
                $"Relationships // Stable // {(string)tryGetEmojiOrDefault(PrimaverhaEmojiName.EmojiPb, " ")}",
                "Relationships // Added",
                "Relationships // Removed ",
                "Relationships // Revised",
                "Relationships // Alert");

        public static RevisionGroup3ColumnHeaders lagRevisedHeaders { get; } =
            new RevisionGroup3ColumnHeaders(
                "\"Lead\" / \"Lag\" // Initial // Months",
                "\"Lead\" / \"Lag\" // Interim // Months",
                "\"Lead\" / \"Lag\" // Final // Months");

        public static List<SuperListBoxItem> addToListBoxBuf { get; } = new List<SuperListBoxItem>();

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

        internal static (object, int, bool) typeToColorUtopiaBrush(TimelineNodeType matchValue)
        {
            var revisionProps = ((TimelineNodeType.ScheduleRevision)matchValue).item;

            switch (revisionProps.annotatedEvent.Tag)
            {
                case AnnotatedSyntheticEvent.Tags.AnnotatedActivityToDoTaskReordered:
                case AnnotatedSyntheticEvent.Tags.AnnotatedActivityToDoTaskRemoved:
                    return (revisionProps, 1010, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedCalendarEdited:
                    return (revisionProps, 810, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedForecastDurationChanged:
                    return (revisionProps, 710, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedLagChanged:
                    return (revisionProps, 1110, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedRelationshipRemoved:
                    return (revisionProps, 915, true);
                case AnnotatedSyntheticEvent.Tags.AnnotatedActivityRenamed:
                    return (revisionProps, 910, true);
                default:
                    return (revisionProps, 670, true);
            }
        }
    }
}
