/*
 * Helpers for the delay-calculation stages. They screen a schedule's advanced features, give each
 * transferred activity and its predecessor links global ids, compare two schedule snapshots into
 * change events, wrap WBS lookup arrays as F# functions and report progress.
 * handleTransferredActivity shares its lookups and its two FSharpRef counters across calls, so
 * each call depends on the ids earlier calls handed out. diffSchedulingState reads parallel arrays
 * indexed by global calendar, activity, WBS-node and relationship id. Each loop runs to the length
 * of the "before" array, so the matching "after" array must be at least that long.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.FSharpValueOption<int>;

namespace Da
{
  public static partial class DelayCalculation
  {
    /// <summary>
    /// A single shared empty collection. Array.Empty returns a cached instance, so handing this out
    /// allocates nothing.
    /// </summary>
    internal static IReadOnlyCollection<int> emptyReadOnlyColl { get; } = Array.Empty<int>();

    /// <summary>
    /// Returns true only when every check passes: no resource-dependent activities, no external
    /// relationships in use, no external start or finish dates, and none of the three nonstandard
    /// scheduling or lag modes.
    /// </summary>
    public static bool advancedFeaturesAreAcceptable(Primavera.XerParser.AdvancedScheduleFeatureStats features)
    {
        if (features.NumResourceDependentActivities != 0) {
            return false;
        }
        // External relationships only disqualify the schedule when the flag is set and at least
        // one such relationship exists.
        if (features.UsesExternalRelationships && features.NumExternalRelationships != 0) {
            return false;
        }
        if (features.NumActivitiesWithExternalStartOrFinish != 0) {
            return false;
        }
        if (features.UsesNonstandardProgressedSchedulingMode) {
            return false;
        }
        if (features.UsesNonstandardStartToStartLagMode) {
            return false;
        }
        return !features.UsesNonstandardLagCalendarMode;
    }
    /// <summary>
    /// Gives the activity the next global activity id and reserves a contiguous block of
    /// relationship ids, one per predecessor, starting at nextGlobalRelId. A predecessor whose code
    /// already has a global id becomes a relationship at once. Otherwise it goes to
    /// deferredPredRels with its reserved id and the predecessor code. The globalPredRels slot for
    /// a deferred link stays unset here. The id arrays must be large enough for the ids handed out.
    /// </summary>
    internal static void handleTransferredActivity(Primavera.Helpers.AutoIncrementDictionary<System.ValueTuple<int, string>> activityNames, Dictionary<string, int> globalActIdByActCode, Dictionary<System.ValueTuple<int, int, Primavera.RelationshipType>, int> globalRelIdByGlobalActIds, Types.UnifiedRel[] globalPredRels, Types.RelsHandle[] globalPredHandles, List<System.ValueTuple<int, string, int, Primavera.RelationshipType>> deferredPredRels, string[] actCodes, FSharpRef<int> nextGlobalActId, FSharpRef<int> nextGlobalRelId, DelayCalculation.UnificationActivity act)
    {
        // Dictionary.Add throws on a duplicate key, so each activity code can be transferred only
        // once.
        globalActIdByActCode.Add(act.code, nextGlobalActId.contents);
        // The handle stores the first reserved relationship id and the count, so the activity's
        // incoming links are found as a slice of globalPredRels.
        globalPredHandles[nextGlobalActId.contents] = new Types.RelsHandle(nextGlobalRelId.contents, act.predecessors.Count);
        actCodes[nextGlobalActId.contents] = act.code;
        HashSet<string>.Enumerator enumerator = act.names.GetEnumerator();
        while (enumerator.MoveNext()) {
            // Each distinct name from the activity's HashSet is paired with the new global
            // activity id.
            activityNames.GetOrIncrement(new System.ValueTuple<int, string>(nextGlobalActId.contents, enumerator.Current));
        }
        int index = 0;
        int lastIndex = act.predecessors.Count - 1;
        // With no predecessors lastIndex is -1 and the loop is skipped, but the activity id still
        // advances and the relationship counter advances by zero.
        if (lastIndex >= index) {
            while (true) {
                (DelayCalculation.UnificationActivity activity, Primavera.RelationshipType type) predecessor = act.predecessors[index];
                Primavera.RelationshipType relType = predecessor.type;
                DelayCalculation.UnificationActivity predAct = predecessor.activity;
                // Relationship ids follow the predecessor order. For example, nextGlobalRelId = 10
                // and three predecessors give ids 10, 11 and 12, and the counter then becomes 13.
                int relId = nextGlobalRelId.contents + index;
                FSharpValueOption<int> predActId = UtilFs.General.tryGetValue<string, int>(globalActIdByActCode, predAct.code);
                // A nonzero Tag is the ValueSome case, meaning the predecessor already has a
                // global id.
                if (predActId.Tag != 0) {
                    int predId = predActId.Item;
                    // Add throws if the same predecessor, successor and relationship type pair was
                    // already registered.
                    globalRelIdByGlobalActIds.Add(new System.ValueTuple<int, int, Primavera.RelationshipType>(predId, nextGlobalActId.contents, relType), relId);
                    globalPredRels[relId] = new Types.UnifiedRel(relId, predId, nextGlobalActId.contents, relType);
                } else {
                    // The predecessor's code is kept instead of its id, and the reserved relId
                    // travels with it so its position in the block is preserved.
                    deferredPredRels.Add(new System.ValueTuple<int, string, int, Primavera.RelationshipType>(relId, predAct.code, nextGlobalActId.contents, relType));
                }
                if (index == lastIndex) {
                    break;
                }
                index++;
            }
        }
        // Both counters move only after the loop, because the loop body uses nextGlobalActId as
        // the successor id and nextGlobalRelId as the block start.
        nextGlobalActId.contents += 1;
        nextGlobalRelId.contents += act.predecessors.Count;
    }
    /// <summary>
    /// Compares two snapshots of the same unified dataset, one id at a time, and gathers each kind
    /// of difference into its own list. Added and removed activities and relationships are turned
    /// into fragnets and structure-change batches. Every list is then copied to an array inside the
    /// returned DiffedSnapshots.
    /// </summary>
    internal static DiffedSnapshots diffSchedulingState(DelayCalculation.UnifiedDataset dataset, int id, Types.ScheduleSnapshot before, Types.ScheduleSnapshot after)
    {
      List<int> addedActs = new List<int>();
      List<int> removedActs = new List<int>();
      List<int> addedRels = new List<int>();
      List<int> removedRels = new List<int>();
      List<CalendarEditedEvent> calendarEdits = new List<CalendarEditedEvent>();
      List<ActivityStartedEvent> starts = new List<ActivityStartedEvent>();
      List<ActivityFinishedEvent> finishes = new List<ActivityFinishedEvent>();
      List<ActivityCalendarReassignedEvent> calendarReassignments = new List<ActivityCalendarReassignedEvent>();
      List<ActivityTypeChangedEvent> typeChanges = new List<ActivityTypeChangedEvent>();
      List<ConstraintChangedEvent> constraintChanges = new List<ConstraintChangedEvent>();
      List<ActualStartImproperlyChangedEvent> improperStarts = new List<ActualStartImproperlyChangedEvent>();
      List<ActualFinishImproperlyChangedEvent> improperFinishes = new List<ActualFinishImproperlyChangedEvent>();
      List<SuspendResumeChangedEvent> suspendResumeChanges = new List<SuspendResumeChangedEvent>();
      List<ActivityWbsNodeChangedEvent> wbsNodeChanges = new List<ActivityWbsNodeChangedEvent>();
      List<ActivityNameChangedEvent> nameChanges = new List<ActivityNameChangedEvent>();
      List<LagChangedEvent> lagChanges = new List<LagChangedEvent>();
      List<WbsNodeAddedOrRemovedEvent> wbsNodeAddsRemoves = new List<WbsNodeAddedOrRemovedEvent>();
      List<WbsNodeNameChangedEvent> wbsNodeNameChanges = new List<WbsNodeNameChangedEvent>();
      // The raw arrays are read directly by global index in the loops below.
      bool[] actPresentBefore = before.activityExists.rawArrayUnsafe;
      bool[] actPresentAfter = after.activityExists.rawArrayUnsafe;
      int[] calendarsBefore = before.activityCalendarId.rawArrayUnsafe;
      int[] calendarsAfter = after.activityCalendarId.rawArrayUnsafe;
      Primavera.ActivityType[] typesBefore = before.activityType.rawArrayUnsafe;
      Primavera.ActivityType[] typesAfter = after.activityType.rawArrayUnsafe;
      Primavera.ActivityConstraint[] constraintsBefore = before.activityConstraint.rawArrayUnsafe;
      Primavera.ActivityConstraint[] constraintsAfter = after.activityConstraint.rawArrayUnsafe;
      int[] actualStartsBefore = before.activityActualStart.rawArrayUnsafe;
      int[] actualStartsAfter = after.activityActualStart.rawArrayUnsafe;
      int[] actualFinishesBefore = before.activityActualFinish.rawArrayUnsafe;
      int[] actualFinishesAfter = after.activityActualFinish.rawArrayUnsafe;
      int[] wbsNodesBefore = before.activityWbsNode.rawArrayUnsafe;
      int[] wbsNodesAfter = after.activityWbsNode.rawArrayUnsafe;
      int[] namesBefore = before.activityName.rawArrayUnsafe;
      int[] namesAfter = after.activityName.rawArrayUnsafe;
      DateTime startDate = dataset.schedule.baseDate;
      Types.UnifiedCalendarVersion[] calendarVersionsBefore = before.calendarVersion.rawArrayUnsafe;
      Types.UnifiedCalendarVersion[] calendarVersionsAfter = after.calendarVersion.rawArrayUnsafe;
      int calId = 0;
      int calCount = calendarVersionsBefore.Length;
      while (calId < calCount)
      {
        Types.UnifiedCalendarVersion oldVersion = calendarVersionsBefore[calId];
        Types.UnifiedCalendarVersion newVersion = calendarVersionsAfter[calId];

        // Calendar versions are compared with F# structural equality. The event records both the
        // id and the processedId on each side.
        if (!(oldVersion.Equals(newVersion, LanguagePrimitives.GenericEqualityComparer))) {
          calendarEdits.Add(new CalendarEditedEvent(calId, oldVersion.id, oldVersion.processedId, newVersion.id, newVersion.processedId));
        }

        calId = calId + 1;
      }
      // The data date is taken from the earlier snapshot and serves as the threshold for proper
      // actual starts and finishes.
      int dataDate = before.dataDate;
      // The after snapshot's projectId is attached to the type-change and improper-actual events.
      int updateIndex = after.projectId;
      int actId = 0;
      int actCount = actPresentBefore.Length;
      while (actId < actCount)
      {
        bool presentBefore = actPresentBefore[actId];
        bool presentAfter = actPresentAfter[actId];
        // Field changes are checked only for activities present in both snapshots; activities
        // present on only one side are just collected as added or removed.
        if (presentBefore && presentAfter) {
          if (calendarsBefore[actId] != calendarsAfter[actId]) {
            calendarReassignments.Add(new ActivityCalendarReassignedEvent(actId, calendarsBefore[actId], calendarsAfter[actId]));
          }

          if (typesBefore[actId] != typesAfter[actId]) {
            Primavera.ActivityType oldType = typesBefore[actId];
            Primavera.ActivityType newType = typesAfter[actId];
            typeChanges.Add(new ActivityTypeChangedEvent(updateIndex, actId, oldType, newType));
          }

          Primavera.ActivityConstraint oldConstraint = constraintsBefore[actId];
          Primavera.ActivityConstraint newConstraint = constraintsAfter[actId];
          if (!(oldConstraint.Equals(newConstraint, LanguagePrimitives.GenericEqualityComparer))) {
            constraintChanges.Add(new ConstraintChangedEvent(actId, constraintsBefore[actId], Primavera.Helpers.mapActivityConstraint(startDate, constraintsBefore[actId]), constraintsAfter[actId], Primavera.Helpers.mapActivityConstraint(startDate, constraintsAfter[actId])));
          }

          if (actualStartsBefore[actId] != actualStartsAfter[actId]) {
            // int.MaxValue marks "no actual start" and becomes ValueNone.
            FSharpValueOption<int> oldStart = actualStartsBefore[actId] == int.MaxValue ? ValueNone : NewValueSome(actualStartsBefore[actId]);
            FSharpValueOption<int> newStart = actualStartsAfter[actId] == int.MaxValue ? ValueNone : NewValueSome(actualStartsAfter[actId]);
            // A change counts as a normal start only when there was no actual before, there is one
            // after, and it is on or after the data date. Any other change, such as clearing,
            // moving or backdating, is improper. Example: data date 100, old none, new 95 gives an
            // improper start.
            if (oldStart.Tag == 0 && newStart.Tag == 1 && newStart.Item >= dataDate) {
              starts.Add(new ActivityStartedEvent(actId, newStart.Item));
            } else {
              improperStarts.Add(new ActualStartImproperlyChangedEvent(updateIndex, actId, oldStart, newStart));
            }
          }

          if (actualFinishesBefore[actId] != actualFinishesAfter[actId]) {
            // Same sentinel and rule as for starts, applied to actual finishes.
            FSharpValueOption<int> oldFinish = actualFinishesBefore[actId] == int.MaxValue ? ValueNone : NewValueSome(actualFinishesBefore[actId]);
            FSharpValueOption<int> newFinish = actualFinishesAfter[actId] == int.MaxValue ? ValueNone : NewValueSome(actualFinishesAfter[actId]);
            if (oldFinish.Tag == 0 && newFinish.Tag == 1 && newFinish.Item >= dataDate) {
              finishes.Add(new ActivityFinishedEvent(actId, newFinish.Item));
            } else {
              improperFinishes.Add(new ActualFinishImproperlyChangedEvent(updateIndex, actId, oldFinish, newFinish));
            }
          }
          if (wbsNodesBefore[actId] != wbsNodesAfter[actId]) {
            wbsNodeChanges.Add(new ActivityWbsNodeChangedEvent(actId, wbsNodesBefore[actId], wbsNodesAfter[actId]));
          }

          if (namesBefore[actId] != namesAfter[actId]) {
            nameChanges.Add(new ActivityNameChangedEvent(actId, namesBefore[actId], namesAfter[actId]));
          }
        } else {
          if (presentBefore && !presentAfter) {
            removedActs.Add(actId);
          } else {
            if (!presentBefore && presentAfter) {
              addedActs.Add(actId);
            }
          }
        }
        actId = actId + 1;
      }
      // Keyed by activity id with (suspend, resume) dates; a resume of int.MinValue means no
      // resume date and becomes ValueNone.
      Dictionary<int, (int head, int tail)> suspendResumeBefore = before.activitySuspendResume;
      Dictionary<int, (int head, int tail)> suspendResumeAfter = after.activitySuspendResume;
      Dictionary<int, (int, int)>.Enumerator enumerator = suspendResumeBefore.GetEnumerator();
      while (enumerator.MoveNext())
      {
        KeyValuePair<int, (int, int)> current = enumerator.Current;
        int oldSuspend = current.Value.Item1;
        int oldResume = current.Value.Item2;
        FSharpValueOption<(int, int)> afterDates = UtilFs.General.tryGetValue<int, (int, int)>(suspendResumeAfter, current.Key);
        // An entry missing from the after snapshot is reported with both new values as ValueNone.
        if (afterDates.Tag == 0) {
          suspendResumeChanges.Add(new SuspendResumeChangedEvent(current.Key, NewValueSome(oldSuspend), oldResume != int.MinValue ? NewValueSome(oldResume) : ValueNone, ValueNone, ValueNone));
        } else {
          (int head, int tail) newDates = afterDates.Item;
          int newSuspend = newDates.head;
          int newResume = newDates.tail;
          // Keys present on both sides produce an event only if either date differs.
          if (oldSuspend != newSuspend || oldResume != newResume) {
            suspendResumeChanges.Add(new SuspendResumeChangedEvent(current.Key, NewValueSome(oldSuspend), oldResume != int.MinValue ? NewValueSome(oldResume) : ValueNone, NewValueSome(newSuspend), newResume != int.MinValue ? NewValueSome(newResume) : ValueNone));
          }
        }
      }
      // Second pass reports only keys new in the after snapshot, with old values ValueNone. Keys
      // on both sides were handled in the first pass, so none is reported twice.
      enumerator = suspendResumeAfter.GetEnumerator();
      while (enumerator.MoveNext())
      {
        KeyValuePair<int, (int, int)> current = enumerator.Current;
        if (suspendResumeBefore.ContainsKey(current.Key))
        {
          continue;
        }
        int newSuspend = current.Value.Item1;
        int newResume = current.Value.Item2;
        suspendResumeChanges.Add(new SuspendResumeChangedEvent(current.Key, ValueNone, ValueNone, NewValueSome(newSuspend), newResume != int.MinValue ? NewValueSome(newResume) : ValueNone));
      }
      // WBS nodes use the same presence rules as activities: renames only when present on both
      // sides, otherwise an add or remove event.
      bool[] wbsPresentBefore = before.wbsNodeExists.rawArrayUnsafe;
      bool[] wbsPresentAfter = after.wbsNodeExists.rawArrayUnsafe;
      int[] wbsNamesBefore = before.wbsNodeName.rawArrayUnsafe;
      int[] wbsNamesAfter = after.wbsNodeName.rawArrayUnsafe;
      int wbsNodeId = 0;
      int wbsNodeCount = wbsPresentBefore.Length;
      while (wbsNodeId < wbsNodeCount)
      {
        bool nodeBefore = wbsPresentBefore[wbsNodeId];
        bool nodeAfter = wbsPresentAfter[wbsNodeId];
        if (nodeBefore && nodeAfter)
        {
          if (wbsNamesBefore[wbsNodeId] != wbsNamesAfter[wbsNodeId])
          {
            wbsNodeNameChanges.Add(new WbsNodeNameChangedEvent(wbsNodeId, wbsNamesBefore[wbsNodeId], wbsNamesAfter[wbsNodeId]));
          }
        }
        else
        {
          if (nodeBefore)
          {
            // The final flag is false for a removal and true for an addition.
            wbsNodeAddsRemoves.Add(new WbsNodeAddedOrRemovedEvent(wbsNodeId, after.projectId, false));
          }
          else if (nodeAfter)
          {
            wbsNodeAddsRemoves.Add(new WbsNodeAddedOrRemovedEvent(wbsNodeId, after.projectId, true));
          }
        }
        wbsNodeId = wbsNodeId + 1;
      }
      bool[] relPresentBefore = before.relationshipExists.rawArrayUnsafe;
      bool[] relPresentAfter = after.relationshipExists.rawArrayUnsafe;
      int[] lagsBefore = before.relationshipLag.rawArrayUnsafe;
      int[] lagsAfter = after.relationshipLag.rawArrayUnsafe;
      // The dataset's relationship table supplies the predecessor and successor activity ids for
      // lag-change events.
      UtilFs.Collections.TypedIndexArray<Types.UnifiedRel> rels = dataset.schedule.network.unifiedRels;

      int relId = 0;
      int relCount = relPresentBefore.Length;
      while (relId < relCount)
      {
        bool relBefore = relPresentBefore[relId];
        bool relAfter = relPresentAfter[relId];
        if (relBefore && relAfter)
        {
          // Lag differences are reported only for relationships present in both snapshots.
          if (lagsBefore[relId] != lagsAfter[relId])
          {
            Types.UnifiedRel unifiedRel = rels.rawArrayUnsafe[relId];
            lagChanges.Add(new LagChangedEvent(unifiedRel.id, unifiedRel.predActId, unifiedRel.succActId, lagsBefore[relId], lagsAfter[relId]));
          }
        }
        else
        {
          if (relBefore && !relAfter)
          {
            removedRels.Add(relId);
          }
          else
          {
            if (!relBefore && relAfter)
            {
              addedRels.Add(relId);
            }
          }
        }
        relId = relId + 1;
      }
      // Removed activities are grouped against the before snapshot and added ones against the
      // after snapshot, since each set exists only in that snapshot.
      ScheduleStructure.Fragnet[] removedFragnets = ScheduleStructure.getFragnets(removedActs, dataset.schedule.network, before);
      ScheduleStructure.Fragnet[] addedFragnets = ScheduleStructure.getFragnets(addedActs, dataset.schedule.network, after);
      ScheduleStructure.StructureChangeBatch[] batches = ScheduleStructure.batchStructureChanges(dataset.schedule.network, addedFragnets, removedFragnets, addedRels, removedRels);
      // Sorting happens before the ToArray calls, so the returned arrays keep the order set by
      // these key projections.
      UtilFs.Collections.ResizeArray.sortBy<ActivityStartedEvent, int>(DelayCalculation.SortStartedByDate.Instance, starts);
      UtilFs.Collections.ResizeArray.sortBy<ActivityFinishedEvent, int>(DelayCalculation.SortFinishedByDate.Instance, finishes);
      UtilFs.Collections.ResizeArray.sortBy<WbsNodeAddedOrRemovedEvent, bool>(DelayCalculation.SortWbsNodeEventsByAdded.Instance, wbsNodeAddsRemoves);
      return new DiffedSnapshots(id, before, after, batches, calendarEdits.ToArray(), starts.ToArray(), finishes.ToArray(), calendarReassignments.ToArray(), typeChanges.ToArray(), constraintChanges.ToArray(), improperStarts.ToArray(), improperFinishes.ToArray(), suspendResumeChanges.ToArray(), wbsNodeChanges.ToArray(), nameChanges.ToArray(), lagChanges.ToArray(), wbsNodeAddsRemoves.ToArray(), wbsNodeNameChanges.ToArray());
    }
    
    /// <summary>
    /// These factories wrap the WBS node table and the activity-to-WBS mapping in F# function
    /// objects, so callers can invoke them as plain functions.
    /// </summary>
    internal static FSharpFunc<IEnumerable<Types.UnifiedRel>, int> makeRelsAncestorGetter(UtilFs.Collections.TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, UtilFs.Collections.TypedIndexArray<int> actWbsNodes)
    {
        return new DelayCalculation.CommonAncestorOfRels(globalWbsNodes, actWbsNodes);
    }
    
    internal static FSharpFunc<int, string> makeActivityWbsDescriber(UtilFs.Collections.TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, UtilFs.Collections.TypedIndexArray<int> actWbsNodes)
    {
        return new DelayCalculation.ActivityWbsDescription(globalWbsNodes, actWbsNodes);
    }
    
    internal static FSharpFunc<Trees.ChainLink[], string> makeChainDescriber(UtilFs.Collections.TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, UtilFs.Collections.TypedIndexArray<int> actWbsNodes)
    {
        return new DelayCalculation.ChainDescription(globalWbsNodes, actWbsNodes);
    }
    
    /// <summary>
    /// Averages the completion fraction of all structures and maps it into the 80 to 100 percent
    /// band of the overall progress. Example: fractions 0.5 and 1.0 average to 0.75, giving 0.75 ×
    /// 20 + 80 = 95.
    /// </summary>
    internal static void reportDataProcessingProgress(FSharpFunc<int, Unit> reportPercent, Dictionary<int, double> percentCompleteByStructure, Unit _)
    {
        double total = 0.0;
        Dictionary<int, double>.Enumerator enumerator = percentCompleteByStructure.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, double> current = enumerator.Current;

            total += current.Value;
        }

        double average = total / percentCompleteByStructure.Count;

        reportPercent.Invoke((int)(average * (100.0 - 80.0) + 80.0));
    }

    /// <summary>
    /// Looks up the WBS node of the relationship's predecessor and successor activities and returns
    /// the id of their deepest common WBS ancestor.
    /// </summary>
    internal static int getCompleteCommonAncestor(UtilFs.Collections.TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, UtilFs.Collections.TypedIndexArray<int> actWbsNodes, Types.UnifiedRel succRel)
    {
        return getDeepestCommonWbsAncestor(globalWbsNodes.rawArrayUnsafe[actWbsNodes.rawArrayUnsafe[succRel.predActId]], globalWbsNodes.rawArrayUnsafe[actWbsNodes.rawArrayUnsafe[succRel.succActId]]).id;
    }
  }
}
