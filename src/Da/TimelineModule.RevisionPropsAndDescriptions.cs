/*
 * Turns schedule revision events into display data for a timeline. partitionSimulationWeekly takes
 * the output of partitionSimulationDaily and merges neighbouring days that isSameWeek puts in the
 * same week. getRevisionTargetProps switches on the event's case and returns what the event points
 * at: an activity, a relationship, a calendar, a WBS node, or counts of structure changes. Codes
 * come from the unified schedule by id, while most names go through a snapshot's index into the
 * unified name tables. The description properties are static and built once when the type
 * initializes. getInstantDescription picks one of four date formats depending on which ends of the
 * span fall at midnight.
 */
using System;
using System.Linq;
using Da.Shared;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class TimelineModule
    {
        /// For the given period, groups the daily partitions into weekly partitions.
        internal static SimulationEventPartition[] partitionSimulationWeekly(DateTime baseDate, Simulation.DiffSimulation simulation)
        {
            // isSameWeek receives consecutive pairs from the daily partition array and decides
            // whether they belong to the same group. baseDate and simulation are passed unchanged
            // to both the daily partitioning and the week test, so the two always see the same
            // inputs.
            var weeks = UtilFs.Collections.Array.chunk(
                FuncConvert.FromFunc<SimulationEventPartition, SimulationEventPartition, bool>(
                    (previous, next) => isSameWeek(baseDate, simulation, previous, next)),
                partitionSimulationDaily(baseDate, simulation));
            // Each week collapses into a single partition. Its start and firstIdx come from the
            // first day, and its finish and lastIdx from the last day. This relies on every chunk
            // being non-empty and in daily order. For example, days spanning event indices 0–3,
            // 4–4 and 5–9 in one week give one partition with firstIdx 0 and lastIdx 9.
            return weeks
                .Select(week => new SimulationEventPartition(week[0].start, week[week.Length - 1].finish, week[0].firstIdx, week[week.Length - 1].lastIdx))
                .ToArray();
        }

        /// <summary>
        /// Sums the activity counts of every added fragnet in the batch. A batch with no added
        /// fragnets gives 0.
        /// </summary>
        internal static int countAddedActivities(ScheduleStructure.StructureChangeBatch batch) =>
            batch.addedFragnets.Sum(fragnet => fragnet.activities.Length);

        /// <summary>
        /// Same as countAddedActivities but over removed fragnets. Activities of removed fragnets
        /// are counted from the batch itself, not from any snapshot.
        /// </summary>
        internal static int countRemovedActivities(ScheduleStructure.StructureChangeBatch batch) =>
            batch.removedFragnets.Sum(fragnet => fragnet.activities.Length);

        /// <summary>
        /// Builds a relationship descriptor for a lag change. Codes are read from the unified
        /// network by activity id. Names take two lookups: the after-period snapshot maps the
        /// activity id to a name index, and that index selects the string from the unified name
        /// table. For example, if predId is 7 and the snapshot's activityName[7] is 42, then the
        /// name is activityNames[42].
        /// </summary>
        internal static RevisionTargetProps getLagChangedTargetProps<T>(
            Types.UnifiedSchedule<T> unifiedSchedule,
            Types.ScheduleSnapshot periodAfterSnapshot,
            AnnotatedSyntheticEvent @event)
        {
            // The cast throws InvalidCastException for any other event case. Inside this file the
            // method is only reached from the lag-changed branch of getRevisionTargetProps.
            var evnt = ((AnnotatedSyntheticEvent.AnnotatedLagChanged)@event).Item;
            var fromActivityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[evnt.@event.predId];
            // The after-period snapshot is used, so a renamed predecessor shows its later name.
            var fromActivityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[evnt.@event.predId]];
            var toActivityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[evnt.@event.succId];
            var toActivityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[evnt.@event.succId]];
            // The relationship type is found through relId in the unified relationship array, then
            // shortened by printRelTypeAbbrev.
            var relTypeString = Helpers.printRelTypeAbbrev(unifiedSchedule.network.unifiedRels.rawArrayUnsafe[evnt.@event.relId].relType);
            // Argument order is from-code, from-name, relationship type, to-code, to-name.
            return RevisionTargetProps.NewRelationship(
                new RelationshipDescriptor<string, string, string, string, string>(fromActivityCode, fromActivityName, relTypeString, toActivityCode, toActivityName));
        }

        /// <summary>
        /// Dispatches on the event case. periodBeforeSnapshot is read only for a WBS node whose
        /// isAdded flag is false. Every other name lookup uses the after-period snapshot or an
        /// index carried on the event.
        /// </summary>
        internal static RevisionTargetProps getRevisionTargetProps<T>(
            Types.UnifiedSchedule<T> unifiedSchedule,
            Types.ScheduleSnapshot periodBeforeSnapshot,
            Types.ScheduleSnapshot periodAfterSnapshot,
            AnnotatedSyntheticEvent @event)
        {
            switch (@event)
            {
                case AnnotatedSyntheticEvent.AnnotatedStructureChanged structureChanged:
                {
                    // A structure-changed event carries a single batch. Its four counts are taken
                    // directly from that batch.
                    var structureChange = structureChanged.Item.@event.batch;
                    var addedActivityCount = countAddedActivities(structureChange);
                    var removedActivityCount = countRemovedActivities(structureChange);
                    // Relationships are counted by fully enumerating the batch's iterators, so the
                    // cost grows with the number of relationships in the batch.
                    var addedRelationshipCount = structureChange.IterateAllAddedRelationships().Count();
                    var removedRelationshipCount = structureChange.IterateAllRemovedRelationships().Count();
                    // The constructor order is added activities, added relationships, removed
                    // activities, removed relationships. This differs from the order of the local
                    // variables above, so keep the arguments aligned when editing.
                    return RevisionTargetProps.NewStructureChange(
                        new StructureChangeCounts<int, int, int, int>(addedActivityCount, addedRelationshipCount, removedActivityCount, removedRelationshipCount));
                }

                // An inverted-structure event carries several batches. Each of the four counts is
                // summed across all of them, and an empty batch list yields all zeros.
                case AnnotatedSyntheticEvent.AnnotatedStructureInverted structureInverted:
                {
                    var batches = structureInverted.Item.@event.batches;
                    // Each batch's activities are counted with the same helpers as the
                    // single-batch case, so the two branches stay consistent.
                    var addedActivityCount = batches.Sum(s => countAddedActivities(s));
                    var removedActivityCount = batches.Sum(s => countRemovedActivities(s));

                    var addedRelationshipCount = batches.Sum(s => s.IterateAllAddedRelationships().Count());
                    var removedRelationshipCount = batches.Sum(s => s.IterateAllRemovedRelationships().Count());
                    return RevisionTargetProps.NewStructureChange(
                        new StructureChangeCounts<int, int, int, int>(addedActivityCount, addedRelationshipCount, removedActivityCount, removedRelationshipCount));
                }

                case AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendarEdited:
                {
                    // The calendar name comes straight from the unified calendar table by calId,
                    // with no snapshot indirection. An edited calendar is therefore shown under
                    // the single name stored there.
                    var calendarName = unifiedSchedule.calendars.calendars.rawArrayUnsafe[calendarEdited.Item.@event.calId].name;
                    return RevisionTargetProps.NewCalendar(new NameHolder<string>(calendarName));
                }

                case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned calendarReassigned:
                {
                    // This and the activity-level cases below share one pattern. The code is found
                    // by actId, and the name through the after-period snapshot's index into the
                    // unified name table.
                    var activityId = calendarReassigned.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged activityTypeChanged:
                {
                    // The activity is resolved the same way as for a calendar reassignment. Only
                    // the event case that supplies actId differs.
                    var activityId = activityTypeChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedConstraintChanged constraintChanged:
                {
                    // Constraint changes name the affected activity in the same way, using the
                    // after-period snapshot.
                    var activityId = constraintChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged suspendResumeChanged:
                {
                    // Suspend/resume changes resolve to the activity named in the after-period
                    // snapshot.
                    var activityId = suspendResumeChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged actualStartChanged:
                {
                    // Actual-start changes resolve only the activity. The dates themselves are not
                    // part of the returned props.
                    var activityId = actualStartChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged actualFinishChanged:
                {
                    // Actual-finish changes resolve the activity the same way as actual-start
                    // changes.
                    var activityId = actualFinishChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged forecastDurationChanged:
                {
                    // Forecast duration changes resolve only the activity, not the duration
                    // values.
                    var activityId = forecastDurationChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged activityWbsNodeChanged:
                {
                    // WBS assignment changes return the activity, not the WBS nodes it moved
                    // between.
                    var activityId = activityWbsNodeChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged activityNameChanged:
                {
                    var activityId = activityNameChanged.Item.@event.actId;
                    var activityCode = unifiedSchedule.network.activityCodes.rawArrayUnsafe[activityId];
                    // The name comes from the after-period snapshot, so a renamed activity is
                    // shown under its new name.
                    var activityName = unifiedSchedule.network.activityNames.rawArrayUnsafe[periodAfterSnapshot.activityName.rawArrayUnsafe[activityId]];
                    return RevisionTargetProps.NewActivity(new CodeNamePair<string, string>(activityCode, activityName));
                }

                // A discard pattern is used because the helper casts the original event itself.
                case AnnotatedSyntheticEvent.AnnotatedLagChanged _:
                    return getLagChangedTargetProps(unifiedSchedule, periodAfterSnapshot, @event);

                case AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved wbsNodeAddedOrRemoved:
                {
                    var evnt = wbsNodeAddedOrRemoved.Item;
                    // The node's fullCode, read from the unified WBS table, serves as the code
                    // half of the pair.
                    var wbsNodeId = unifiedSchedule.wbs.nodes.rawArrayUnsafe[evnt.wbsNodeId].fullCode;
                    // An added node takes its name from the after-period snapshot, and a removed
                    // node from the before-period snapshot.
                    var snapshot = evnt.isAdded ? periodAfterSnapshot : periodBeforeSnapshot;
                    var wbsNodeName = unifiedSchedule.wbs.nodeNames.rawArrayUnsafe[snapshot.wbsNodeName.rawArrayUnsafe[evnt.wbsNodeId]];
                    return RevisionTargetProps.NewWbsNode(new CodeNamePair<string, string>(wbsNodeId, wbsNodeName));
                }

                case AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged wbsNodeNameChanged:
                {
                    var evnt = wbsNodeNameChanged.Item;
                    var wbsNodeId = unifiedSchedule.wbs.nodes.rawArrayUnsafe[evnt.wbsNodeId].fullCode;
                    // afterName is already an index into the unified name table, so no snapshot
                    // lookup is needed and the new name is shown.
                    var wbsNodeName = unifiedSchedule.wbs.nodeNames.rawArrayUnsafe[evnt.afterName];
                    return RevisionTargetProps.NewWbsNode(new CodeNamePair<string, string>(wbsNodeId, wbsNodeName));
                }

                default:
                    // Any event case without a branch throws ArgumentOutOfRangeException with the
                    // parameter name "event".
                    throw new ArgumentOutOfRangeException(nameof(@event));
            }
        }

        /// <summary>
        /// A subdued " - " separator fragment, created once and returned as the same instance on
        /// every read.
        /// </summary>
        internal static TextFragment lowDash { get; } = new TextFragment(" - ", TextFragmentEmphasis.Subdued);

        /// <summary>
        /// Each cached array holds a plain text template containing a %s placeholder, followed by
        /// an emphasized " on " fragment. The property returns the same array instance every time,
        /// so changing an element would alter every later description built from it.
        /// </summary>
        internal static TextFragment[] structuresChangedDescCached { get; } =
        {
            new TextFragment("Activity network structure changed on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// The same cached array is passed as both the first and third constructor arguments, and
        /// the middle argument is null. The description properties below all follow this shape.
        /// </summary>
        internal static TimelineNodeDescription structuresChangedDesc { get; } =
            new TimelineNodeDescription(structuresChangedDescCached, null, structuresChangedDescCached);

        internal static TextFragment[] structuresInvertedDescCached { get; } =
        {
            new TextFragment("Activity network structure update detected on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Built the same way as structuresChangedDesc, from its own cached fragments.
        /// </summary>
        internal static TimelineNodeDescription structuresInvertedDesc { get; } =
            new TimelineNodeDescription(structuresInvertedDescCached, null, structuresInvertedDescCached);

        internal static TextFragment[] calendarsEditedDescCached { get; } =
        {
            new TextFragment("Working calendars revised on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the edited-calendar fragments once at type initialization.
        /// </summary>
        internal static TimelineNodeDescription calendarsEditedDesc { get; } =
            new TimelineNodeDescription(calendarsEditedDescCached, null, calendarsEditedDescCached);

        internal static TextFragment[] calendarsReassignedDescCached { get; } =
        {
            new TextFragment("Work calendar assignments changed on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Uses the same array twice with a null middle argument, like the other event
        /// descriptions.
        /// </summary>
        internal static TimelineNodeDescription calendarsReassignedDesc { get; } =
            new TimelineNodeDescription(calendarsReassignedDescCached, null, calendarsReassignedDescCached);

        internal static TextFragment[] activityTypesChangedDescCached { get; } =
        {
            new TextFragment("Activity types revised on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the activity-type template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription activityTypesChangedDesc { get; } =
            new TimelineNodeDescription(activityTypesChangedDescCached, null, activityTypesChangedDescCached);

        internal static TextFragment[] constraintsChangedDescCached { get; } =
        {
            new TextFragment("Scheduling constraints changed on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the scheduling-constraint template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription constraintsChangedDesc { get; } =
            new TimelineNodeDescription(constraintsChangedDescCached, null, constraintsChangedDescCached);

        internal static TextFragment[] suspendResumesChangedDescCached { get; } =
        {
            new TextFragment("Suspend/Resume restrictions changed on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the suspend/resume template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription suspendResumesChangedDesc { get; } =
            new TimelineNodeDescription(suspendResumesChangedDescCached, null, suspendResumesChangedDescCached);

        internal static TextFragment[] actualStartsImproperlyChangedDescCached { get; } =
        {
            new TextFragment("Activity actual start dates revised on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the actual-start template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription actualStartsImproperlyChangedDesc { get; } =
            new TimelineNodeDescription(actualStartsImproperlyChangedDescCached, null, actualStartsImproperlyChangedDescCached);

        internal static TextFragment[] actualFinishesImproperlyChangedDescCached { get; } =
        {
            new TextFragment("Activity actual finish dates revised on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the actual-finish template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription actualFinishesImproperlyChangedDesc { get; } =
            new TimelineNodeDescription(actualFinishesImproperlyChangedDescCached, null, actualFinishesImproperlyChangedDescCached);

        internal static TextFragment[] remainingDurationsRevisedDescCached { get; } =
        {
            new TextFragment("Activity remaining duration(s) changed on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the remaining-duration template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription remainingDurationsRevisedDesc { get; } =
            new TimelineNodeDescription(remainingDurationsRevisedDescCached, null, remainingDurationsRevisedDescCached);

        internal static TextFragment[] activityWbsNodesChangedDescCached { get; } =
        {
            new TextFragment("Activity WBS assignment revised on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the WBS-assignment template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription activityWbsNodesChangedDesc { get; } =
            new TimelineNodeDescription(activityWbsNodesChangedDescCached, null, activityWbsNodesChangedDescCached);

        internal static TextFragment[] activityNamesChangedDescCached { get; } =
        {
            new TextFragment("Activity name(s) changed on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the activity-name template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription activityNamesChangedDesc { get; } =
            new TimelineNodeDescription(activityNamesChangedDescCached, null, activityNamesChangedDescCached);

        internal static TextFragment[] lagsChangedDescCached { get; } =
        {
            new TextFragment("Relationship lag(s) revised on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the relationship-lag template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription lagsChangedDesc { get; } =
            new TimelineNodeDescription(lagsChangedDescCached, null, lagsChangedDescCached);

        internal static TextFragment[] wbsNodesAddedOrRemovedDescCached { get; } =
        {
            new TextFragment("WBS node(s) added/removed on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the WBS add/remove template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription wbsNodesAddedOrRemovedDesc { get; } =
            new TimelineNodeDescription(wbsNodesAddedOrRemovedDescCached, null, wbsNodesAddedOrRemovedDescCached);

        internal static TextFragment[] wbsNodeNamesChangedDescCached { get; } =
        {
            new TextFragment("WBS node name(s) revised on %s", TextFragmentEmphasis.Plain),
            new TextFragment(" on ", TextFragmentEmphasis.Emphasized),
        };
        /// <summary>
        /// Wraps the WBS-name template and its " on " fragment.
        /// </summary>
        internal static TimelineNodeDescription wbsNodeNamesChangedDesc { get; } =
            new TimelineNodeDescription(wbsNodeNamesChangedDescCached, null, wbsNodeNamesChangedDescCached);

        /// <summary>
        /// Unlike the event descriptions, this array has a single fragment with no %s placeholder
        /// and no " on " part.
        /// </summary>
        internal static TextFragment[] startOfPeriodInstantDescCached { get; } =
        {
            new TextFragment("Comparison schedule data date", TextFragmentEmphasis.Plain),
        };
        internal static TimelineNodeDescription startOfPeriodInstantDesc { get; } =
            new TimelineNodeDescription(startOfPeriodInstantDescCached, null, startOfPeriodInstantDescCached);

        /// <summary>
        /// A single plain fragment with no placeholder, reused as is.
        /// </summary>
        internal static TextFragment[] changeToSdaModeDescCached { get; } =
        {
            new TextFragment("Additional revision detail available", TextFragmentEmphasis.Plain),
        };
        internal static TimelineNodeDescription changeToSdaModeDesc { get; } =
            new TimelineNodeDescription(changeToSdaModeDescCached, null, changeToSdaModeDescCached);

        /// <summary>
        /// A single plain fragment with no placeholder, reused as is.
        /// </summary>
        internal static TextFragment[] changeToP6ModeDescCached { get; } =
        {
            new TextFragment("Intra-period summary information available", TextFragmentEmphasis.Plain),
        };
        internal static TimelineNodeDescription changeToP6ModeDesc { get; } =
            new TimelineNodeDescription(changeToP6ModeDescCached, null, changeToP6ModeDescCached);

        /// <summary>
        /// The first and third slots each receive their own zero-length array. Neither is the same
        /// instance as emptyTimelineNodeDescriptionCached below.
        /// </summary>
        public static TimelineNodeDescription emptyTimelineNodeDescription { get; } =
            new TimelineNodeDescription(new TextFragment[0], null, new TextFragment[0]);
        /// <summary>
        /// A separate zero-length array that is not used by emptyTimelineNodeDescription.
        /// </summary>
        internal static TextFragment[] emptyTimelineNodeDescriptionCached { get; } = new TextFragment[0];

        /// <summary>
        /// Builds the label for a time span and reports whether it is an instant or an interval. A
        /// value counts as a bare date when its Date equals itself, meaning its time of day is
        /// exactly midnight. The "M/d" formats use the current culture's date separator.
        /// </summary>
        internal static (TimelineNodeDescription, TimelineEventDurationType) getInstantDescription(DateTime startDt, DateTime finishDt)
        {
            var justStartDt = startDt.Date.Equals(startDt);
            var justEndDt = finishDt.Date.Equals(finishDt);
            // When both ends are at midnight, only the start day is shown and the result is
            // Instant. The finish is ignored even if it falls on a later day.
            if (justStartDt && justEndDt)
            {
                TextFragment[] desc1 =
                {
                    new TextFragment(startDt.ToString("ddd, "), TextFragmentEmphasis.Subdued),
                    new TextFragment(startDt.ToString("M/d"), TextFragmentEmphasis.Emphasized),
                };
                return (new TimelineNodeDescription(desc1, null, desc1), TimelineEventDurationType.Instant);
            }
            else if (justStartDt)
            {
                // A start at midnight with a finish at a time of day, such as 14:30, gives the
                // start's weekday and month/day followed by "until" and the finish time.
                TextFragment[] desc2 =
                {
                    new TextFragment(startDt.ToString("ddd, "), TextFragmentEmphasis.Subdued),
                    new TextFragment(startDt.ToString("M/d "), TextFragmentEmphasis.Emphasized),
                    new TextFragment($"until {Da.Shared.Helpers.getNiceTimeString(finishDt)}", TextFragmentEmphasis.Plain),
                };
                return (new TimelineNodeDescription(desc2, null, desc2), TimelineEventDurationType.Interval);
            }
            else if (justEndDt)
            {
                // A start at a time of day with a finish at midnight shows the start's full
                // date-time fragments followed by " through end of day".
                var desc3 = Da.Shared.Helpers.getNiceDateTimeFragments(startDt)
                    .Concat(new[] { new TextFragment(" through end of day", TextFragmentEmphasis.Plain) })
                    .ToArray();
                return (new TimelineNodeDescription(desc3, null, desc3), TimelineEventDurationType.Interval);
            }
            else
            {
                // When both ends have a time of day, the start's weekday and date are followed by
                // both times, such as 09:00 to 17:00. The finish date is not shown, even when it
                // differs from the start date.
                TextFragment[] desc4 =
                {
                    new TextFragment(startDt.ToString("ddd, "), TextFragmentEmphasis.Subdued),
                    new TextFragment(startDt.ToString("M/d, "), TextFragmentEmphasis.Emphasized),
                    new TextFragment($"{Da.Shared.Helpers.getNiceTimeString(startDt)} - {Da.Shared.Helpers.getNiceTimeString(finishDt)}", TextFragmentEmphasis.Plain),
                };
                return (new TimelineNodeDescription(desc4, null, desc4), TimelineEventDurationType.Interval);
            }
        }
    }
}
