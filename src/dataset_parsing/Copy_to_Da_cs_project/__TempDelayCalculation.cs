using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.FSharpValueOption<int>;

namespace Da
{
  public static partial class DelayCalculation
  {
    internal static IReadOnlyCollection<int> emptyReadOnlyColl { get; } = Array.Empty<int>();

    public static bool advancedFeaturesAreAcceptable(Primavera.XerParser.AdvancedScheduleFeatureStats features)
    {
        if (features.NumResourceDependentActivities != 0) {
            return false;
        }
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
    internal static void handleTransferredActivity(Primavera.Helpers.AutoIncrementDictionary<System.ValueTuple<int, string>> activityNames, Dictionary<string, int> globalActIdByActCode, Dictionary<System.ValueTuple<int, int, Primavera.RelationshipType>, int> globalRelIdByGlobalActIds, Types.UnifiedRel[] globalPredRels, Types.RelsHandle[] globalPredHandles, List<System.ValueTuple<int, string, int, Primavera.RelationshipType>> deferredPredRels, string[] actCodes, FSharpRef<int> nextGlobalActId, FSharpRef<int> nextGlobalRelId, DelayCalculation.UnificationActivity act)
    {
        globalActIdByActCode.Add(act.ActCode, nextGlobalActId.contents);
        globalPredHandles[nextGlobalActId.contents] = new Types.RelsHandle(nextGlobalRelId.contents, act.Predecessors.Count);
        actCodes[nextGlobalActId.contents] = act.ActCode;
        HashSet<string>.Enumerator enumerator = act.Names.GetEnumerator();
        while (enumerator.MoveNext()) {
            activityNames.GetOrIncrement(new System.ValueTuple<int, string>(nextGlobalActId.contents, enumerator.Current));
        }
        int index = 0;
        int lastIndex = act.Predecessors.Count - 1;
        if (lastIndex >= index) {
            while (true) {
                (DelayCalculation.UnificationActivity activity, Primavera.RelationshipType type) predecessor = act.Predecessors[index];
                Primavera.RelationshipType relType = predecessor.type;
                DelayCalculation.UnificationActivity predAct = predecessor.activity;
                int relId = nextGlobalRelId.contents + index;
                FSharpValueOption<int> predActId = UtilFs.General.tryGetValue<string, int>(globalActIdByActCode, predAct.ActCode);
                if (predActId.Tag != 0) {
                    int predId = predActId.Item;
                    globalRelIdByGlobalActIds.Add(new System.ValueTuple<int, int, Primavera.RelationshipType>(predId, nextGlobalActId.contents, relType), relId);
                    globalPredRels[relId] = new Types.UnifiedRel(relId, predId, nextGlobalActId.contents, relType);
                } else {
                    deferredPredRels.Add(new System.ValueTuple<int, string, int, Primavera.RelationshipType>(relId, predAct.ActCode, nextGlobalActId.contents, relType));
                }
                if (index == lastIndex) {
                    break;
                }
                index++;
            }
        }
        nextGlobalActId.contents += 1;
        nextGlobalRelId.contents += act.Predecessors.Count;
    }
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
      bool[] actPresentBefore = before.ActPresent.rawArrayUnsafe;
      bool[] actPresentAfter = after.ActPresent.rawArrayUnsafe;
      int[] calendarsBefore = before.ActCalendars.rawArrayUnsafe;
      int[] calendarsAfter = after.ActCalendars.rawArrayUnsafe;
      Primavera.ActivityType[] typesBefore = before.ActTypes.rawArrayUnsafe;
      Primavera.ActivityType[] typesAfter = after.ActTypes.rawArrayUnsafe;
      Primavera.ActivityConstraint[] constraintsBefore = before.ActConstraints.rawArrayUnsafe;
      Primavera.ActivityConstraint[] constraintsAfter = after.ActConstraints.rawArrayUnsafe;
      int[] actualStartsBefore = before.ActualStarts.rawArrayUnsafe;
      int[] actualStartsAfter = after.ActualStarts.rawArrayUnsafe;
      int[] actualFinishesBefore = before.ActualFinishes.rawArrayUnsafe;
      int[] actualFinishesAfter = after.ActualFinishes.rawArrayUnsafe;
      int[] wbsNodesBefore = before.ActWbsNodes.rawArrayUnsafe;
      int[] wbsNodesAfter = after.ActWbsNodes.rawArrayUnsafe;
      int[] namesBefore = before.ActNames.rawArrayUnsafe;
      int[] namesAfter = after.ActNames.rawArrayUnsafe;
      DateTime startDate = dataset.Schedule.StartDate;
      Types.UnifiedCalendarVersion[] calendarVersionsBefore = before.CalendarVersions.rawArrayUnsafe;
      Types.UnifiedCalendarVersion[] calendarVersionsAfter = after.CalendarVersions.rawArrayUnsafe;
      int calId = 0;
      int calCount = calendarVersionsBefore.Length;
      while (calId < calCount)
      {
        Types.UnifiedCalendarVersion oldVersion = calendarVersionsBefore[calId];
        Types.UnifiedCalendarVersion newVersion = calendarVersionsAfter[calId];

        if (!(oldVersion.Equals(newVersion, LanguagePrimitives.GenericEqualityComparer))) {
          calendarEdits.Add(new CalendarEditedEvent(calId, calendarVersionsBefore[calId].Name, calendarVersionsBefore[calId].Data, calendarVersionsAfter[calId].Name, calendarVersionsAfter[calId].Data));
        }

        calId = calId + 1;
      }
      int dataDate = before.DataDate;
      int updateIndex = after.UpdateIndex;
      int actId = 0;
      int actCount = actPresentBefore.Length;
      while (actId < actCount)
      {
        bool presentBefore = actPresentBefore[actId];
        bool presentAfter = actPresentAfter[actId];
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
            FSharpValueOption<int> oldStart = actualStartsBefore[actId] == int.MaxValue ? ValueNone : NewValueSome(actualStartsBefore[actId]);
            FSharpValueOption<int> newStart = actualStartsAfter[actId] == int.MaxValue ? ValueNone : NewValueSome(actualStartsAfter[actId]);
            if (oldStart.Tag == 0 && newStart.Tag == 1 && newStart.Item >= dataDate) {
              starts.Add(new ActivityStartedEvent(actId, newStart.Item));
            } else {
              improperStarts.Add(new ActualStartImproperlyChangedEvent(updateIndex, actId, oldStart, newStart));
            }
          }

          if (actualFinishesBefore[actId] != actualFinishesAfter[actId]) {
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
      Dictionary<int, (int head, int tail)> suspendResumeBefore = before.SuspendResume;
      Dictionary<int, (int head, int tail)> suspendResumeAfter = after.SuspendResume;
      Dictionary<int, (int, int)>.Enumerator enumerator = suspendResumeBefore.GetEnumerator();
      while (enumerator.MoveNext())
      {
        KeyValuePair<int, (int, int)> current = enumerator.Current;
        int oldSuspend = current.Value.Item1;
        int oldResume = current.Value.Item2;
        FSharpValueOption<(int, int)> afterDates = UtilFs.General.tryGetValue<int, (int, int)>(suspendResumeAfter, current.Key);
        if (afterDates.Tag == 0) {
          suspendResumeChanges.Add(new SuspendResumeChangedEvent(current.Key, NewValueSome(oldSuspend), oldResume != int.MinValue ? NewValueSome(oldResume) : ValueNone, ValueNone, ValueNone));
        } else {
          (int head, int tail) newDates = afterDates.Item;
          int newSuspend = newDates.head;
          int newResume = newDates.tail;
          if (oldSuspend != newSuspend || oldResume != newResume) {
            suspendResumeChanges.Add(new SuspendResumeChangedEvent(current.Key, NewValueSome(oldSuspend), oldResume != int.MinValue ? NewValueSome(oldResume) : ValueNone, NewValueSome(newSuspend), newResume != int.MinValue ? NewValueSome(newResume) : ValueNone));
          }
        }
      }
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
      bool[] wbsPresentBefore = before.WbsNodePresent.rawArrayUnsafe;
      bool[] wbsPresentAfter = after.WbsNodePresent.rawArrayUnsafe;
      int[] wbsNamesBefore = before.WbsNodeNames.rawArrayUnsafe;
      int[] wbsNamesAfter = after.WbsNodeNames.rawArrayUnsafe;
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
            wbsNodeAddsRemoves.Add(new WbsNodeAddedOrRemovedEvent(wbsNodeId, after.UpdateIndex, false));
          }
          else if (nodeAfter)
          {
            wbsNodeAddsRemoves.Add(new WbsNodeAddedOrRemovedEvent(wbsNodeId, after.UpdateIndex, true));
          }
        }
        wbsNodeId = wbsNodeId + 1;
      }
      bool[] relPresentBefore = before.RelPresent.rawArrayUnsafe;
      bool[] relPresentAfter = after.RelPresent.rawArrayUnsafe;
      int[] lagsBefore = before.RelLags.rawArrayUnsafe;
      int[] lagsAfter = after.RelLags.rawArrayUnsafe;
      UtilFs.Collections.TypedIndexArray<Types.UnifiedRel> rels = dataset.Schedule.Structure.Rels;

      int relId = 0;
      int relCount = relPresentBefore.Length;
      while (relId < relCount)
      {
        bool relBefore = relPresentBefore[relId];
        bool relAfter = relPresentAfter[relId];
        if (relBefore && relAfter)
        {
          if (lagsBefore[relId] != lagsAfter[relId])
          {
            Types.UnifiedRel unifiedRel = rels.rawArrayUnsafe[relId];
            lagChanges.Add(new LagChangedEvent(unifiedRel.Id, unifiedRel.PredActId, unifiedRel.SuccActId, lagsBefore[relId], lagsAfter[relId]));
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
      ScheduleStructure.Fragnet[] removedFragnets = ScheduleStructure.getFragnets(removedActs, dataset.Schedule.Structure, before);
      ScheduleStructure.Fragnet[] addedFragnets = ScheduleStructure.getFragnets(addedActs, dataset.Schedule.Structure, after);
      ScheduleStructure.StructureChangeBatch[] batches = ScheduleStructure.batchStructureChanges(dataset.Schedule.Structure, addedFragnets, removedFragnets, addedRels, removedRels);
      UtilFs.Collections.ResizeArray.sortBy<ActivityStartedEvent, int>(DelayCalculation.SortStartedByDate.Instance, starts);
      UtilFs.Collections.ResizeArray.sortBy<ActivityFinishedEvent, int>(DelayCalculation.SortFinishedByDate.Instance, finishes);
      UtilFs.Collections.ResizeArray.sortBy<WbsNodeAddedOrRemovedEvent, bool>(DelayCalculation.SortWbsNodeEventsByAdded.Instance, wbsNodeAddsRemoves);
      return new DiffedSnapshots(id, before, after, batches, calendarEdits.ToArray(), starts.ToArray(), finishes.ToArray(), calendarReassignments.ToArray(), typeChanges.ToArray(), constraintChanges.ToArray(), improperStarts.ToArray(), improperFinishes.ToArray(), suspendResumeChanges.ToArray(), wbsNodeChanges.ToArray(), nameChanges.ToArray(), lagChanges.ToArray(), wbsNodeAddsRemoves.ToArray(), wbsNodeNameChanges.ToArray());
    }
    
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

    internal static int getCompleteCommonAncestor(UtilFs.Collections.TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, UtilFs.Collections.TypedIndexArray<int> actWbsNodes, Types.UnifiedRel succRel)
    {
        return WbsTrees.getDeepestCommonAncestor(globalWbsNodes.rawArrayUnsafe[actWbsNodes.rawArrayUnsafe[succRel.PredActId]], globalWbsNodes.rawArrayUnsafe[actWbsNodes.rawArrayUnsafe[succRel.SuccActId]]).Id;
    }
  }
}
