/*
 * Defines the records shown in the timeline details panel, one per kind of timeline node, and
 * builds the ones for progress intervals and network revisions. Every record derives from
 * NodeDetails, whose callout reaches ITimelineNodeDetails only when a real callout was given.
 * getProgressIntervalDetails ranks each activity's impacts over an interval into list items and
 * network annotations, uses getImpactLabel for each annotation's text, and reuses shared buffers
 * across calls. The two revision entry points unwrap their event into batches and pass them to
 * getStructureChangeDetails, which sorts every added or removed activity and relationship into
 * four sectioned lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Da.Shared;
using Microsoft.FSharp.Core;
using SuperListBoxItem = Controls.SuperListBoxItem;

namespace Da
{
    /// The view models of the timeline details panel, one per kind of timeline node; getForNode builds them.
    public static partial class TimelineDetails
    {
        /// Details with the callout they draw on the network (none: the empty callout or null).
        public abstract record NodeDetails(GeometryCalloutData calloutData) : FsRecord, ITimelineNodeDetails
        {
            /// <summary>
            /// The test is reference equality with GeometryCalloutDataModule.empty, so builders
            /// that pick that instance when they have nothing to draw yield ValueNone; an equal but
            /// separately built empty callout would still be reported as present.
            /// </summary>
            FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData =>
                calloutData == null || ReferenceEquals(calloutData, GeometryCalloutDataModule.empty)
                    ? FSharpValueOption<GeometryCalloutData>.ValueNone
                    : FSharpValueOption<GeometryCalloutData>.NewValueSome(calloutData);
        }

        /// <summary>
        /// Records that pass a null callout, like this one, never report a callout to the panel.
        /// </summary>
        public sealed record PeriodBeginInstantDetails(int periodNumber, DateTime dataDate, string xerFile) : NodeDetails((GeometryCalloutData)null);

        public sealed record TimelinePeriodDetails(int periodNumber, DateTime periodStart, DateTime periodFinish, string beforeXerFile, string afterXerFile,
            bool isProjectFinishTarget, DateTime initialFinish, double progressDelayDays, DateTime finishAfterProgress, double revisionDelayDays,
            DateTime finalFinish, double netDelayDays, int numRevisions, PushPullSummary summary) : NodeDetails((GeometryCalloutData)null);

        public sealed record ScheduleRevisedEventDetails(int periodNumber, DateTime periodStart, DateTime periodFinish, bool isProjectFinishTarget,
            DateTime initialFinish, double progressDelayDays, DateTime finishAfterProgress, double revisionDelayDays, DateTime finalFinish,
            int numRevisions, PushPullSummary summary) : NodeDetails((GeometryCalloutData)null);

        public sealed record ForwardPassModeChangedDetails(bool isChangeToP6, double netDelayDays, bool isProjectFinishTarget, TextFragment[] label)
            : NodeDetails((GeometryCalloutData)null);

        /// The activities that delayed or recovered the target finish over a progress interval, largest delay first.
        public sealed record ProgressIntervalDetails(TextFragment[] description, bool isProjectFinishTarget, DateTime start, DateTime finish,
            List<SuperListBoxItem> activities, PushPullSummary summary, GeometryCalloutData callout) : NodeDetails(callout);

        public sealed record NetworkRevisedGroupDetails(int periodNumber, int numAddedActs, int numRemovedActs, int numAddedRels, int numRemovedRels, int numRevisions)
            : NodeDetails((GeometryCalloutData)null);
        /// <summary>
        /// Holds the same counts as the group above but has no numRevisions.
        /// </summary>
        public sealed record NetworkRevisedWithInversionGroupDetails(int periodNumber, int numAddedActs, int numRemovedActs, int numAddedRels, int numRemovedRels)
            : NodeDetails((GeometryCalloutData)null);
        public sealed record CalendarDefinitionRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record CalendarAssignmentRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record ActivityTypeRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record ConstraintRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record ActualStartRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record ActualFinishRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record RemainingDurationRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record SuspendResumeRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record WbsAssignmentRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record ActivityNameRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record LagRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record WbsNodeAddedOrRemovedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);
        public sealed record WbsNodeNameRevisedGroupDetails(int numRevisions) : NodeDetails((GeometryCalloutData)null);

        /// <summary>
        /// Per-activity revision records take their callout from the builder, so they can mark the
        /// revised activity on the network; the group records above carry only counts.
        /// </summary>
        public sealed record ActivityTypeRevisedDetails(NetworkRevisionDetailActivityDataContext activity, string beforeType, string afterType,
            GeometryCalloutData callout) : NodeDetails(callout);
        public sealed record ConstraintRevisedDetails(NetworkRevisionDetailActivityDataContext activity, bool hasBeforeConstraint, string beforeConstraint,
            bool hasAfterConstraint, string afterConstraint, GeometryCalloutData callout) : NodeDetails(callout);
        public sealed record ActivityNameRevisedDetails(NetworkRevisionDetailActivityDataContext activity, string beforeName, string afterName,
            GeometryCalloutData callout) : NodeDetails(callout);
        public sealed record WbsNodeAddedOrRemovedDetails(string name, string code, bool isAdded) : NodeDetails((GeometryCalloutData)null);
        public sealed record WbsNodeNameRevisedDetails(string code, string beforeName, string afterName) : NodeDetails((GeometryCalloutData)null);
        /// <summary>
        /// Calendar definition changes carry no callout, while the assignment record below, which
        /// is tied to one activity, does.
        /// </summary>
        public sealed record CalendarDefinitionRevisedDetails(string calendarName, int weekdaysAdded, int weekdaysRemoved, int weekdaysUpdated,
            int exceptionsAdded, int exceptionsRemoved, int exceptionsUpdated, List<SuperListBoxItem> items, int numSuspendedActivities,
            List<SuperListBoxItem> suspendedActivities) : NodeDetails((GeometryCalloutData)null);
        public sealed record CalendarAssignmentRevisedDetails(NetworkRevisionDetailActivityDataContext activity, string beforeCalendar, string afterCalendar,
            int weekdaysAdded, int weekdaysRemoved, int weekdaysUpdated, int exceptionsAdded, int exceptionsRemoved, int exceptionsUpdated,
            List<SuperListBoxItem> items, GeometryCalloutData callout) : NodeDetails(callout);
        public sealed record ActualStartRevisedDetails(NetworkRevisionDetailActivityDataContext activity, DateTime? before, DateTime? after,
            ActualDateImproperlyChangedDescription description, GeometryCalloutData callout) : NodeDetails(callout);
        public sealed record ActualFinishRevisedDetails(NetworkRevisionDetailActivityDataContext activity, DateTime? before, DateTime? after,
            ActualDateImproperlyChangedDescription description, GeometryCalloutData callout) : NodeDetails(callout);
        /// <summary>
        /// Each duration is held twice, as calendar days and as work days.
        /// </summary>
        public sealed record RemainingDurationRevisedDetails(bool isStarted, int periodNumber, DateTime periodStart, DateTime periodFinish,
            double periodStartDays, double periodStartWorkDays, double beforeDays, double beforeWorkDays, double afterDays, double afterWorkDays,
            double availableProgressDays, double availableProgressWorkDays, double progressDays, double progressWorkDays,
            NetworkRevisionDetailActivityDataContext activity, GeometryCalloutData callout) : NodeDetails(callout);
        public sealed record SuspendResumeRevisedDetails(NetworkRevisionDetailActivityDataContext activity, DateTime? beforeSuspend, DateTime? afterSuspend,
            DateTime? beforeResume, DateTime? afterResume, GeometryCalloutData callout) : NodeDetails(callout);
        public sealed record WbsAssignmentRevisedDetails(NetworkRevisionDetailActivityDataContext activity, string beforeName, string beforeCode,
            string afterName, string afterCode, GeometryCalloutData callout) : NodeDetails(callout);
        /// <summary>
        /// A lag belongs to a relationship, so the record holds the activity contexts of both the
        /// predecessor and the successor.
        /// </summary>
        public sealed record LagRevisedDetails(double beforeDays, double beforeWorkDays, double afterDays, double afterWorkDays,
            NetworkRevisionDetailActivityDataContext predecessor, NetworkRevisionDetailActivityDataContext successor, GeometryCalloutData callout)
            : NodeDetails(callout);

        /// The activities whose postponements, stalls, jumps or early actuals delayed or recovered the target finish in a
        /// progress interval, with a network callout for each one drawn.
        internal static ITimelineNodeDetails getProgressIntervalDetails(
            Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned, Guid annotationSetId,
            NetworkRenderInputs rendering, DateTime baseDate, Customization.CustomizedDiff diff, Simulation.DiffSimulation simulation,
            bool isProjectFinishTarget, double calloutBarScalar, FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup,
            int calloutId, TimelineNodeType matchValue)
        {
            // Throws InvalidCastException unless matchValue is a ProgressInterval node, so callers
            // must dispatch on the node type first.
            var interval = ((TimelineNodeType.ProgressInterval)matchValue).item;
            // Fills progressIntervalImpactsDict for this interval's partition; that dictionary and
            // the two buffers are shared by every call, and only the new lists built below leave
            // this method.
            TimelineAggregation.computeProgressImpacts(simulation, interval.simulationPartition, progressIntervalImpactsDict);
            // Cleared first because the buffer can still hold entries from an earlier call.
            progressIntervalImpactsBuf.Clear();
            foreach (var entry in progressIntervalImpactsDict)
            {
                progressIntervalImpactsBuf.Add((entry.Key, entry.Value));
            }

            // Sorts by largest Net first, then earliest impact, then lowest activity id, so the
            // order is fully determined. Example: nets 3, 5 and 5, with earliest impacts 60 and 30
            // on the two 5s, sort as the 5 at 30, the 5 at 60, then the 3.
            progressIntervalImpactsBuf.Sort((a, b) =>
                a.Item2.Net != b.Item2.Net ? b.Item2.Net.CompareTo(a.Item2.Net) : a.Item2._earliestImpact != b.Item2._earliestImpact
                    ? a.Item2._earliestImpact.CompareTo(b.Item2._earliestImpact) : a.Item1.CompareTo(b.Item1));
            var items = new List<SuperListBoxItem>(progressIntervalImpactsBuf.Count);
            var annotations = new List<GeometryAnnotation>();
            foreach (var (actId, impacts) in progressIntervalImpactsBuf)
            {
                var view = views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(actId));
                var summary = new PushPullSummary(impacts.Net, impacts._delay, impacts._recovery);
                // The item's index is its rank in the sorted order; the flag is false for an
                // activity with neither delay nor recovery, which getImpactLabel labels
                // "Near-critical".
                items.Add(new SuperListBoxItem(items.Count, new ProgressIntervalLine1DataContext(view, summary, impacts._delay != 0 || impacts._recovery != 0),
                    -1, 0, false, false, false, false, false));
                // Only activities with drawn geometry get an annotation; when there is no lookup
                // at all, the list stays empty and the callout below is the empty one.
                if (activityGeometryLookup.IsSome && activityGeometryLookup.Item.TryGetValue(actId, out var geometry))
                {
                    // The annotation sits at the centre of the activity's node vertex and carries
                    // one labelled contribution equal to the Net impact.
                    annotations.Add(new GeometryAnnotation(actId, GeometryType.Node, rendering.VertexData[geometry.nodeId].center, new[]
                    {
                        new GeometrySubannotation(view.code, view.name, GeometrySubannotationIcon.Nothing, new[]
                        {
                            new GeometrySubannotationItem(getImpactLabel(impacts), GeometrySubannotationMeasurement.NewContribution(impacts.Net))
                        })
                    }));
                }
            }

            // Choosing the shared empty instance makes the record's CalloutData ValueNone through
            // the reference check in NodeDetails.
            var callout = annotations.Count == 0
                ? GeometryCalloutDataModule.empty
                : new GeometryCalloutData(rendering.Id, annotationSetId, calloutId, calloutBarScalar, annotations.ToArray());
            // Partition bounds are minute offsets from baseDate; a start of 2880 becomes baseDate
            // plus two days.
            return new ProgressIntervalDetails(interval.description.detailFragments, isProjectFinishTarget,
                baseDate.AddMinutes(interval.simulationPartition.start), baseDate.AddMinutes(interval.simulationPartition.finish),
                items, interval.pushPullSummary, callout);
        }

        /// "Delay 1.5 d, recovery 0.5 d (postponed, stalled)".
        internal static string getImpactLabel(TimelineAggregation.Impacts impacts)
        {
            // Clear returns the same reused builder, so the label only survives as the string made
            // by ToString at the end.
            var label = progressIntervalLabelBuf.Clear();
            // The "0.#" format keeps at most one decimal and drops a trailing zero: 2160 minutes
            // prints 1.5 and 1440 prints 1.
            if (impacts._delay != 0) label.Append($"Delay {(impacts._delay / 1440.0):0.#} d");
            // Recovery is capitalised only when no delay text comes before it. Example: delay 2160
            // and recovery 720 give "Delay 1.5 d, recovery 0.5 d"; recovery 720 alone gives
            // "Recovery 0.5 d".
            if (impacts._recovery != 0) label.Append(label.Length > 0 ? ", recovery " : "Recovery ").Append($"{(impacts._recovery / 1440.0):0.#} d");
            if (label.Length == 0) label.Append("Near-critical");
            // The flag words come in a fixed order, and each flag set in _typeFlags adds its word;
            // with no flag set, no parentheses are added.
            var kinds = new[]
            {
                (TimelineAggregation.ImpactTypeFlags.Postponement, "postponed"), (TimelineAggregation.ImpactTypeFlags.Stall, "stalled"),
                (TimelineAggregation.ImpactTypeFlags.PrematureStart, "started early"), (TimelineAggregation.ImpactTypeFlags.EarlyFinish, "finished early")
            }.Where(k => (impacts._typeFlags & k.Item1) != 0).Select(k => k.Item2).ToArray();
            if (kinds.Length > 0) label.Append(" (").Append(string.Join(", ", kinds)).Append(')');
            return label.ToString();
        }

        /// A network revision (tag 0): the activities and relationships its batch added and removed.
        internal static ITimelineNodeDetails getActivityStatusRevisedDetails(Annotations.ScheduleElementViews views,
            DelayCalculation.PartitionedDataset partitioned, ScheduleRevisionProps revision, AnnotatedSyntheticEvent matchValue) =>
            getStructureChangeDetails(views, partitioned, revision,
                new[] { ((AnnotatedSyntheticEvent.AnnotatedStructureChanged)matchValue).item.@event.batch }, false,
                global::Da.Startup.TimelineWindowModule.RevisedNetworkRevisionMainTextFragments);

        /// A network revision with inversion (tag 1): the activities and relationships all its batches added and removed.
        internal static ITimelineNodeDetails getActivityRemainingWorkRevisedDetails(Annotations.ScheduleElementViews views,
            DelayCalculation.PartitionedDataset partitioned, ScheduleRevisionProps revision, AnnotatedSyntheticEvent matchValue) =>
            getStructureChangeDetails(views, partitioned, revision,
                ((AnnotatedSyntheticEvent.AnnotatedStructureInverted)matchValue).item.@event.batches, true,
                global::Da.Startup.TimelineWindowModule.RevisedNetworkRevisionInvertedMainTextFragments);

        /// <summary>
        /// Sorts every activity and relationship change in the given batches into four lists and
        /// wraps them as sectioned details under title; the single-batch caller passes a
        /// one-element array so both revision kinds share this code.
        /// </summary>
        internal static ITimelineNodeDetails getStructureChangeDetails(Annotations.ScheduleElementViews views,
            DelayCalculation.PartitionedDataset partitioned, ScheduleRevisionProps revision, ScheduleStructure.StructureChangeBatch[] batches,
            bool isInversion, TextFragment[] title)
        {
            // Relationship ids index this array directly to get the predecessor, successor and
            // relationship type.
            var rels = partitioned.unified.schedule.network.unifiedRels.rawArrayUnsafe;
            // One list per StructureChangesLineItemType, indexed by its Tag; categories below
            // labels lines[i], so tags 0 to 3 must be activity added, activity removed,
            // relationship added and relationship removed, in that order.
            var lines = new[] { new List<object>(), new List<object>(), new List<object>(), new List<object>() };
            void addActivities(IEnumerable<int> actIds, StructureChangesLineItemType type)
            {
                foreach (var actId in actIds)
                    lines[type.Tag].Add(new Annotations.TimelineNodeDetailsModule.ActivityOrRelationshipLineItem("", type,
                        FSharpValueOption<int>.NewValueSome(actId), views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(actId))));
            }

            void addRelationships(IEnumerable<int> relIds, StructureChangesLineItemType type)
            {
                // A relationship line's text is the predecessor's code followed by the
                // relationship-type abbreviation, and its view is the successor's.
                foreach (var relId in relIds)
                    lines[type.Tag].Add(new Annotations.TimelineNodeDetailsModule.ActivityOrRelationshipLineItem(
                        $"{views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(rels[relId].predActId)).code} {Helpers.printRelTypeAbbrev(rels[relId].relType)}",
                        type, FSharpValueOption<int>.NewValueSome(relId), views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(rels[relId].succActId))));
            }

            // Batches are handled in order, and each one adds its fragnet changes before its
            // single relationships; nothing is de-duplicated, so an id changed in several batches
            // appears once per batch.
            foreach (var batch in batches)
            {
                foreach (var fragnet in batch.addedFragnets)
                {
                    addActivities(fragnet.activities, StructureChangesLineItemType.ActivityAdded);
                    // A fragnet's relationships are its internal ones plus those linking it to
                    // predecessors and successors outside it, all listed under the same category.
                    addRelationships(fragnet.internalRelationships.Concat(fragnet.externalPredRelationships).Concat(fragnet.externalSuccRelationships), StructureChangesLineItemType.RelationshipAdded);
                }

                foreach (var fragnet in batch.removedFragnets)
                {
                    addActivities(fragnet.activities, StructureChangesLineItemType.ActivityRemoved);
                    addRelationships(fragnet.internalRelationships.Concat(fragnet.externalPredRelationships).Concat(fragnet.externalSuccRelationships), StructureChangesLineItemType.RelationshipRemoved);
                }

                addRelationships(batch.addedSingleRelationships, StructureChangesLineItemType.RelationshipAdded);
                addRelationships(batch.removedSingleRelationships, StructureChangesLineItemType.RelationshipRemoved);
            }

            var categories = new[] { "Activities Added", "Activities Removed", "Relationships Added", "Relationships Removed" };
            // Each section header shows its category name and item count, and an empty category
            // still gets a section.
            var sections = lines.Select((items, i) => (IListSection)new Annotations.TimelineNodeDetailsModule.CategorySection(
                new Annotations.TimelineNodeDetailsModule.SectionCategoryHeader(categories[i], items.Count), items)).ToArray();
            // The description's counts come from the same four lists, so they match the section
            // headers; the list source gets a fresh Guid on every call, and the details carry no
            // callout and an empty push-pull summary.
            return new Annotations.TimelineNodeDetails(title, TimelineNodeType.NewScheduleRevision(revision),
                new Annotations.TimelineNodeDetailsModule.NetworkRevisionDescription(lines[0].Count, lines[1].Count, lines[2].Count, lines[3].Count, isInversion),
                new Annotations.TimelineNodeDetailsModule.StructureChangesLineItems(new Annotations.TimelineNodeDetailsModule.SectionedListSource(Guid.NewGuid(), sections)),
                GeometryCalloutDataModule.empty, PushPullSummaryModule.empty);
        }
    }
}
