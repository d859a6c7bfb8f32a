/*
 * Replays synthetic edit events onto a mutable schedule-inputs object and compares critical sets
 * between runs. applySyntheticEvent dispatches on the event's union tag and writes the new values
 * into the activity, relationship, calendar and WBS arrays. Values that an event does not carry
 * are restored from the snapshot of the event's source project. Structure changes go through
 * applyStructureChangeBatch, which toggles activities and relationships via setActivityExists and
 * setRelationshipExists. topoSortedAlapActivityIds is kept ordered by the current structure's
 * topological ordinals. The applyAndAnnotate variants make the same edits as their plain
 * counterparts and also wrap the event with two random positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class Simulation
{
    /// <summary>
    /// Classifies how two key-to-value maps differ. Keys missing from B, or a different count, are
    /// reported as a size change. Equal keys with any unequal value are reported as a plain change.
    /// Otherwise the maps are unchanged. For example, A={1:0,2:3} and B={1:0,3:3} have equal
    /// counts, but key 2 is missing from B, so the result is CriticalSetSizeChanged.
    /// </summary>
    internal static Da.Shared.CriticalSetStatus compareCriticalSets<a, b>(Dictionary<a, b> criticalSetA, Dictionary<a, b> criticalSetB)
    {
        // Checking the count first lets the loop look only from A into B: with equal counts, any B
        // key missing from A implies some A key missing from B.
        if (criticalSetA.Count != criticalSetB.Count)
            return Da.Shared.CriticalSetStatus.CriticalSetSizeChanged;
        
        var anyItemMissing = false;
        var anyItemTotalFloatChanged = false;

        foreach (var item in criticalSetA)
        {
            // The result is an F# option, so a key that is absent gives IsSome == false instead of
            // throwing.
            var criticalSetBValue = UtilFs.General.tryGetValue(criticalSetB, item.Key);
            if (criticalSetBValue.IsSome)
            {
                // Once one value difference is found, further values are not compared, because the
                // answer cannot go back to unchanged.
                if (!anyItemTotalFloatChanged)
                    anyItemTotalFloatChanged = !Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(item.Value, criticalSetBValue.Item);
            }
            else
                anyItemMissing = true;
        }
        
        // A missing key takes precedence over a value change: a set with both is reported as a
        // size change.
        return anyItemMissing ? Da.Shared.CriticalSetStatus.CriticalSetSizeChanged :
               anyItemTotalFloatChanged ? Da.Shared.CriticalSetStatus.CriticalSetChanged :
               Da.Shared.CriticalSetStatus.CriticalSetUnchanged;
    }

    /// <summary>
    /// Same classification as compareCriticalSets, but membership comes from the two id sets and
    /// the values come from the two total-float arrays, both indexed directly by id.
    /// </summary>
    internal static Da.Shared.CriticalSetStatus compareCriticalSetsFromEngineOutput(HashSet<int> setIdsA, int[] actStartTotalFloatA, 
                                                                                    HashSet<int> setIdsB, int[] actStartTotalFloatB)
    {
        if (setIdsA.Count != setIdsB.Count)
            return Da.Shared.CriticalSetStatus.CriticalSetSizeChanged;
        
        var anyItemMissing = false;
        var anyItemTotalFloatChanged = false;

        // Every id in A is visited even after a difference is found. Only the two comparisons are
        // skipped once their flag is true.
        foreach (var setId in setIdsA)
        {
            if (!anyItemMissing)
                anyItemMissing = !setIdsB.Contains(setId);
            if (!anyItemTotalFloatChanged)
                anyItemTotalFloatChanged = actStartTotalFloatA[setId] != actStartTotalFloatB[setId];
        }
        
        return anyItemMissing ? Da.Shared.CriticalSetStatus.CriticalSetSizeChanged :
               anyItemTotalFloatChanged ? Da.Shared.CriticalSetStatus.CriticalSetChanged :
               Da.Shared.CriticalSetStatus.CriticalSetUnchanged;
    }

    /// <summary>
    /// Applies a ConstraintChanged event. It stores the new calculation constraint and the new
    /// declared constraint. It adds the activity to, or removes it from, topoSortedAlapActivityIds
    /// only when its as-late-as-possible status flips, so the list never gets a duplicate. The
    /// unitVar argument is not read.
    /// </summary>
    internal static void applyConstraintChanged(UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, SyntheticEvent @event, 
        Microsoft.FSharp.Core.Unit unitVar)
    {
        // The cast assumes the caller has already matched the ConstraintChanged case. Any other
        // case throws InvalidCastException.
        ConstraintChangedEvent constrChanged = ((SyntheticEvent.ConstraintChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[constrChanged.actId];
        // This is the same low-three-bit test on activityConstraint that setActivityExists uses to
        // add an activity to the ALAP list. It must read the old value before the next lines
        // overwrite it.
        bool oldIsLate = (activity.activityConstraint & 7) == 5;
        bool isLate = constrChanged.afterConstraint.Equals(Primavera.ActivityConstraint.AsLateAsPossible, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        // Two constraint values are kept: the calculation form goes on the activity record and the
        // declared form goes in activityConstraints.
        activity.activityConstraint = constrChanged.afterCalculationConstraint;
        schedule.activityConstraints.rawArrayUnsafe[constrChanged.actId] = constrChanged.afterConstraint;

        if (oldIsLate && !isLate)
        {
            schedule.topoSortedAlapActivityIds.Remove(constrChanged.actId);
        }
        else if (!oldIsLate && isLate)
        {
            // Insertion keeps the ALAP list sorted by the current structure's topological
            // ordinals, so the list can be read in topological order without re-sorting.
            var cpf = structures.rawArrayUnsafe[schedule.structure].topoSortOrdinals;
            
            var firstActIx = cpf.rawArrayUnsafe[constrChanged.actId];
            
            // Finds the first listed activity whose ordinal is not below the new one. For example,
            // with listed ordinals [3,7,9] and a new ordinal 8, fixInd is 2 and the list becomes
            // ordinals [3,7,8,9].
            var fixInd = schedule.topoSortedAlapActivityIds.FindIndex(removedId => cpf.rawArrayUnsafe[removedId] >= firstActIx);
            if (fixInd == -1)
            {
                // No listed activity comes at or after this one, so it goes at the end.
                schedule.topoSortedAlapActivityIds.Add(constrChanged.actId);
            }
            else
            {
                schedule.topoSortedAlapActivityIds.Insert(fixInd, constrChanged.actId);
            }
        }
    }

    /// <summary>
    /// Applies a LagChanged event. It updates the has-lag flag in both the predecessor and the
    /// successor views of the relationship, stores the new lag, and recomputes the remaining lag.
    /// The unitVar argument is not read.
    /// </summary>
    internal static void applyLagChanged(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, SyntheticEvent @event,
        Microsoft.FSharp.Core.Unit unitVar)
    {
        LagChangedEvent lagChanged = ((SyntheticEvent.LagChanged)@event).item;
        var isZeroLag = lagChanged.afterLag == 0;

        // The flag is set for any non-zero lag, including negative ones, and cleared for exactly
        // 0. No other bits in the packed field change.
        schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !isZeroLag ? (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId].exists_ignored_hasLag_unused_isFinal_relType_id | Primavera.Scheduling.RelationshipInputs.HasLagBit) : (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId].exists_ignored_hasLag_unused_isFinal_relType_id & ~Primavera.Scheduling.RelationshipInputs.HasLagBit);
        // The successor view is stored at a different index. unifiedRelIdToSuccRelIdx maps the
        // unified relationship id to that index, and both copies must agree.
        schedule.successorRelationships[unifiedSchedule.network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[lagChanged.relId]].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !isZeroLag ? (schedule.successorRelationships[unifiedSchedule.network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[lagChanged.relId]].exists_ignored_hasLag_unused_isFinal_relType_id | Primavera.Scheduling.RelationshipInputs.HasLagBit) : (schedule.successorRelationships[unifiedSchedule.network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[lagChanged.relId]].exists_ignored_hasLag_unused_isFinal_relType_id & ~Primavera.Scheduling.RelationshipInputs.HasLagBit);
        schedule.lags.rawArrayUnsafe[lagChanged.relId] = lagChanged.afterLag;
        // This runs last, after the lag and the flag bits are written. It takes the successor
        // activity and the predecessor relationship record.
        schedule.remLags.rawArrayUnsafe[lagChanged.relId] = Primavera.Scheduling.Engine.computeRemainingLag(schedule, schedule.activities.rawArrayUnsafe[lagChanged.succId],
            schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId]);
    }

    /// <summary>
    /// Mutates schedule in place for one event, dispatching on the F# union tag. Some cases restore
    /// values from the snapshot of the event's source project instead of taking them from the
    /// event. After every structural case, topoSortedAlapActivityIds is sorted again by the
    /// ordinals of the structure in effect.
    /// </summary>
    internal static void applySyntheticEvent(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, 
        UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, SyntheticEvent @event)
    {
        switch (@event.Tag)
        {
            case 1:
                {
                    // Inversion events carry several batches. They are applied in order, all
                    // against the same source-project snapshot.
                    var e = ((SyntheticEvent.StructureInverted)@event).item;
                    var schRec = snapshots.rawArrayUnsafe[e.sourceProject];
                    for (int i = 0; i < e.batches.Length; i++)
                        applyStructureChangeBatch(unifiedSchedule, schedule, schRec, e.batches[i]);

                    // The structure id and the topological order are switched only after the
                    // batches run, and the ALAP list is then sorted by the new structure's
                    // ordinals. setActivityExists appends ALAP activities unsorted, so this sort
                    // restores the order.
                    var structure = structures.rawArrayUnsafe[e.afterStructure];
                    schedule.structure = e.afterStructure;
                    schedule.topoSortedActivityIds = structure.topoSortedActIds;
                    UtilFs.Collections.ResizeArray.sortBy(FSharpFunc<int, int>.FromConverter(id => structure.topoSortOrdinals.rawArrayUnsafe[id]), schedule.topoSortedAlapActivityIds);

                    return;
                }
            case 2:
                {
                    var e = ((SyntheticEvent.CalendarEdited)@event).item;
                    // A calendar edit replaces both the processed calendar and its version for
                    // calId, so the two arrays stay paired.
                    schedule.calendars.rawArrayUnsafe[e.calId] = unifiedSchedule.calendars.processedCalendars.rawArrayUnsafe[e.afterProcessedId];
                    schedule.calendarVersions.rawArrayUnsafe[e.calId] = unifiedSchedule.calendars.versions.rawArrayUnsafe[e.afterVersionId];
                    return;
                }
            case 3:
                {
                    var e = ((SyntheticEvent.CalendarReassigned)@event).item;
                    schedule.activities.rawArrayUnsafe[e.actId].calendarId = e.afterCal;
                    return;
                }
            case 4:
                {
                    var e = ((SyntheticEvent.ActivityTypeChanged)@event).item;
                    var act = schedule.activities.rawArrayUnsafe[e.actId];
                    // Replaces the low three bits, which hold the activity type, and keeps the
                    // predecessor offset in the upper bits. The addition only works if the type
                    // value fits in those three bits.
                    act.predsOffset_activityType = (act.predsOffset_activityType & ~7) + (int)e.afterType;
                    // int.MaxValue is the "no actual finish" value. A finished activity has no
                    // remaining duration. An unfinished one gets its remaining duration back from
                    // the source snapshot.
                    act.remainingDuration = act.actualFinish < int.MaxValue ? 0 : snapshots.rawArrayUnsafe[e.sourceProject].activityRemainingDuration.rawArrayUnsafe[act.id];
                    return;
                }
            case 5:
                {
                    applyConstraintChanged(structures, schedule, @event, null);
                    return;
                }
            case 6:
                {
                    var e = ((SyntheticEvent.ActualStartImproperlyChanged)@event).item;
                    var act = schedule.activities.rawArrayUnsafe[e.actId];
                    if (e.afterActualStart.IsSome) {
                        var actualStart = e.afterActualStart.Item;
                        act.actualStart = actualStart;
                        // The actual finish is moved onto the new actual start, with zero
                        // remaining duration, in two cases. One is when the finish would come
                        // before the start. The other is when the activity type (the low bits) is
                        // 1 or 2.
                        if (act.actualFinish < actualStart || (act.predsOffset_activityType & 7) == 1 || (act.predsOffset_activityType & 7) == 2)
                        {
                            act.actualFinish = actualStart;
                            act.remainingDuration = 0;
                        }
                    }
                    else {
                        // Clearing the actual start also clears any actual finish, since a finish
                        // cannot exist without a start. The remaining duration then comes back
                        // from the snapshot.
                        act.actualStart = int.MaxValue;
                        if (act.actualFinish < int.MaxValue) {
                            act.actualFinish = int.MaxValue;
                            act.remainingDuration = snapshots.rawArrayUnsafe[e.sourceProject].activityRemainingDuration.rawArrayUnsafe[act.id];
                        }
                    }
                    return;
                }
            case 7:
                {
                    var e = ((SyntheticEvent.ActualFinishImproperlyChanged)@event).item;
                    var act = schedule.activities.rawArrayUnsafe[e.actId];
                    if (e.afterActualFinish.IsSome) {
                        var actualFinish = e.afterActualFinish.Item;
                        act.actualFinish = actualFinish;
                        // Setting an actual finish always zeroes the remaining duration. The start
                        // is then pulled to the finish if it is later, or if the type is 1 or 2.
                        act.remainingDuration = 0;
                        if (act.actualStart > actualFinish || (act.predsOffset_activityType & 7) == 1 || (act.predsOffset_activityType & 7) == 2)
                            act.actualStart = actualFinish;
                    }
                    else {
                        // Clearing the actual finish leaves the actual start alone and restores
                        // the remaining duration from the snapshot.
                        act.actualFinish = int.MaxValue;
                        act.remainingDuration = snapshots.rawArrayUnsafe[e.sourceProject].activityRemainingDuration.rawArrayUnsafe[act.id];
                    }
                    return;
                }
            case 8:
                {
                    var e = ((SyntheticEvent.ForecastDurationChanged)@event).item;
                    var act = schedule.activities.rawArrayUnsafe[e.actId];
                    // A new forecast is stored only while the activity has no actual finish.
                    // Otherwise the remaining duration stays 0.
                    act.remainingDuration = act.actualFinish < int.MaxValue ? 0 : e.afterRemDur;
                    return;
                }
            case 9:
                {
                    var e = ((SyntheticEvent.SuspendResumeChanged)@event).item;
                    
                    // Tag 0 is ValueNone. Only when both dates are absent are the dictionary entry
                    // and the suspension bit cleared.
                    if (e.afterSuspend.Tag == 0 &&
                        e.afterResume.Tag == 0)
                    {
                        schedule.activitySuspendResumeDates.Remove(e.actId);
                        var act = schedule.activities.rawArrayUnsafe[e.actId];
                        act.exists_hasSuspension = (byte)(act.exists_hasSuspension & ~Primavera.Scheduling.ActivityInputs.HasSuspensionBit);
                    }
                    else
                    {
                        // An absent resume date is stored as int.MinValue. The suspend date is
                        // read with ValueOption.GetValue, so this branch expects afterSuspend to
                        // be present.
                        schedule.activitySuspendResumeDates[e.actId] = (Microsoft.FSharp.Core.ValueOption.GetValue(e.afterSuspend), e.afterResume.Tag == 0 ? int.MinValue : e.afterResume.Item);
                        var act = schedule.activities.rawArrayUnsafe[e.actId];
                        act.exists_hasSuspension = (byte)(act.exists_hasSuspension | Primavera.Scheduling.ActivityInputs.HasSuspensionBit);
                    }
                    return;
                }
            case 10:
                {
                    var e = ((SyntheticEvent.ActivityWbsNodeChanged)@event).item;
                    schedule.activityWbsNodes.rawArrayUnsafe[e.actId] = e.afterNode;
                    return;
                }
            case 11:
                {
                    var e = ((SyntheticEvent.ActivityNameChanged)@event).item;
                    schedule.activityNames.rawArrayUnsafe[e.actId] = e.afterName;
                    return;
                }
            case 12:
                {
                    applyLagChanged(unifiedSchedule, schedule, @event, null);
                    return;
                }
            case 13:
                {
                    var e = ((SyntheticEvent.WbsNodeAddedOrRemoved)@event).item;
                    schedule.wbsNodeExists.rawArrayUnsafe[e.wbsNodeId] = e.isAdded;
                    // The name comes from the source snapshot whether the node is added or
                    // removed, so a removed node keeps a name.
                    schedule.wbsNodeNames.rawArrayUnsafe[e.wbsNodeId] = snapshots.rawArrayUnsafe[e.sourceProject].wbsNodeName.rawArrayUnsafe[e.wbsNodeId];
                    return;
                }
            case 14:
                {
                    var e = ((SyntheticEvent.WbsNodeNameChanged)@event).item;
                    schedule.wbsNodeNames.rawArrayUnsafe[e.wbsNodeId] = e.afterName;
                    return;
                }
            // Every tag not listed above is treated as StructureChanged. Any other case reaching
            // here throws InvalidCastException.
            default:
                {
                    var e = ((SyntheticEvent.StructureChanged)@event).item;
                    // A single batch is applied and schedule.structure is left unchanged. Only the
                    // ALAP list is sorted again, by the current structure's ordinals.
                    applyStructureChangeBatch(unifiedSchedule, schedule, snapshots.rawArrayUnsafe[e.sourceProject], e.batch);
                    // Lists with zero or one element are already sorted, so the sort is skipped.
                    if (schedule.topoSortedAlapActivityIds.Count > 1)
                    {
                        var currentStructure = structures.rawArrayUnsafe[schedule.structure];
                        UtilFs.Collections.ResizeArray.sortBy(FSharpFunc<int, int>.FromConverter(id => currentStructure.topoSortOrdinals.rawArrayUnsafe[id]), schedule.topoSortedAlapActivityIds);
                    }
                    return;
                }
        }
    }

    /// <summary>
    /// Performs the same edit as applyConstraintChanged and then returns the event wrapped as
    /// AnnotatedConstraintChanged. The wrapper carries two random positions, each in 0..4. The
    /// unitVar argument is not read.
    /// </summary>
    internal static AnnotatedSyntheticEvent applyAndAnnotateConstraintChanged(UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, 
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        ConstraintChangedEvent constrChanged = ((SyntheticEvent.ConstraintChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[constrChanged.actId];
        bool oldIsLate = (activity.activityConstraint & 7) == 5;
        bool isLate = constrChanged.afterConstraint.Equals(Primavera.ActivityConstraint.AsLateAsPossible, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        activity.activityConstraint = constrChanged.afterCalculationConstraint;
        schedule.activityConstraints.rawArrayUnsafe[constrChanged.actId] = constrChanged.afterConstraint;

        if (oldIsLate && !isLate)
        {
            schedule.topoSortedAlapActivityIds.Remove(constrChanged.actId);
        }
        else if (!oldIsLate && isLate)
        {
            var cpf = structures.rawArrayUnsafe[schedule.structure].topoSortOrdinals;
            
            var firstActIx = cpf.rawArrayUnsafe[constrChanged.actId];
            
            var fixInd = schedule.topoSortedAlapActivityIds.FindIndex(removedId => cpf.rawArrayUnsafe[removedId] >= firstActIx);
            if (fixInd == -1)
            {
                schedule.topoSortedAlapActivityIds.Add(constrChanged.actId);
            }
            else
            {
                schedule.topoSortedAlapActivityIds.Insert(fixInd, constrChanged.actId);
            }
        }

        // secondPosition is drawn before the first argument, so with a seeded Random the first
        // draw goes into the second field. Reordering these calls changes the annotations that a
        // given seed produces.
        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedConstraintChanged(
                new FloatChange<int, int, ConstraintChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                constrChanged)
            );
    }

    /// <summary>
    /// Mirrors case 6 of applySyntheticEvent and then annotates the event with two random positions
    /// in 0..4. The draw order is the same as in applyAndAnnotateConstraintChanged.
    /// </summary>
    internal static AnnotatedSyntheticEvent applyAndAnnotateActualStartImproperlyChanged(UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, 
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        ActualStartImproperlyChangedEvent actualStartImpChanged = ((SyntheticEvent.ActualStartImproperlyChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[actualStartImpChanged.actId];
        if (actualStartImpChanged.afterActualStart.IsSome) {
            var actualStart = actualStartImpChanged.afterActualStart.Item;
            activity.actualStart = actualStart;
            // This is the same rule as in applySyntheticEvent: a finish before the new start, or
            // type 1 or 2, moves the finish onto the start with zero remaining duration.
            if (activity.actualFinish < actualStart || (activity.predsOffset_activityType & 7) == 1 || (activity.predsOffset_activityType & 7) == 2)
            {
                activity.actualFinish = actualStart;
                activity.remainingDuration = 0;
            }
        }
        else {
            activity.actualStart = int.MaxValue;
            if (activity.actualFinish < int.MaxValue) {
                activity.actualFinish = int.MaxValue;
                activity.remainingDuration = snapshots.rawArrayUnsafe[actualStartImpChanged.sourceProject].activityRemainingDuration.rawArrayUnsafe[activity.id];
            }
        }

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedActualStartImproperlyChanged(
                new FloatChange<int, int, ActualStartImproperlyChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                actualStartImpChanged)
            );
    }

    /// <summary>
    /// Mirrors case 7 of applySyntheticEvent, including restoring the remaining duration from the
    /// snapshot when the finish is cleared. It then annotates the event with two random positions
    /// in 0..4.
    /// </summary>
    internal static AnnotatedSyntheticEvent applyAndAnnotateActualFinishImproperlyChanged(UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule,
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        ActualFinishImproperlyChangedEvent actualFinishImpChanged = ((SyntheticEvent.ActualFinishImproperlyChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[actualFinishImpChanged.actId];
        
        if (actualFinishImpChanged.afterActualFinish.IsSome) {
            var actualFinish = actualFinishImpChanged.afterActualFinish.Item;
            activity.actualFinish = actualFinish;
            activity.remainingDuration = 0;

            if (activity.actualStart > actualFinish || (activity.predsOffset_activityType & 7) == 1 || (activity.predsOffset_activityType & 7) == 2)
            {
                activity.actualStart = actualFinish;
            }
        }
        else {
            activity.actualFinish = int.MaxValue;
            activity.remainingDuration = snapshots.rawArrayUnsafe[actualFinishImpChanged.sourceProject].activityRemainingDuration.rawArrayUnsafe[activity.id];
        }

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedActualFinishImproperlyChanged(
                new FloatChange<int, int, ActualFinishImproperlyChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                actualFinishImpChanged)
            );
    }

    /// <summary>
    /// Mirrors case 9 of applySyntheticEvent: if both dates are absent, the entry and the
    /// suspension bit are cleared. Otherwise the pair is stored, with int.MinValue for a missing
    /// resume date. It then annotates the event with two random positions.
    /// </summary>
    internal static AnnotatedSyntheticEvent applyAndAnnotateSuspendResumeChanged(Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule,
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        SuspendResumeChangedEvent suspendResChanged = ((SyntheticEvent.SuspendResumeChanged)@event).item;
        if (suspendResChanged.afterSuspend.Tag == 0 && 
            suspendResChanged.afterResume.Tag == 0)
        {
            schedule.activitySuspendResumeDates.Remove(suspendResChanged.actId);
            var activity = schedule.activities.rawArrayUnsafe[suspendResChanged.actId];
            activity.exists_hasSuspension = (byte)(activity.exists_hasSuspension & ~Primavera.Scheduling.ActivityInputs.HasSuspensionBit);
        }
        else
        {
            schedule.activitySuspendResumeDates[suspendResChanged.actId] = (Microsoft.FSharp.Core.ValueOption.GetValue(suspendResChanged.afterSuspend), suspendResChanged.afterResume.Tag == 0 ? int.MinValue : suspendResChanged.afterResume.Item);
            var activity = schedule.activities.rawArrayUnsafe[suspendResChanged.actId];
            activity.exists_hasSuspension = (byte)(activity.exists_hasSuspension | Primavera.Scheduling.ActivityInputs.HasSuspensionBit);
        }

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedSuspendResumeChanged(
                new FloatChange<int, int, SuspendResumeChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                suspendResChanged)
            );
    }

    /// <summary>
    /// Mirrors applyLagChanged: it updates the has-lag bits in both views, the lag, and the
    /// remaining lag. It then returns AnnotatedLagChanged with two random positions in 0..4.
    /// </summary>
    internal static AnnotatedSyntheticEvent applyAndAnnotateLagChanged(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, 
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        LagChangedEvent lagChanged = ((SyntheticEvent.LagChanged)@event).item;
        var isZeroLag = lagChanged.afterLag == 0;

        schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !isZeroLag ? (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId].exists_ignored_hasLag_unused_isFinal_relType_id | Primavera.Scheduling.RelationshipInputs.HasLagBit) : (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId].exists_ignored_hasLag_unused_isFinal_relType_id & ~Primavera.Scheduling.RelationshipInputs.HasLagBit);
        schedule.successorRelationships[unifiedSchedule.network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[lagChanged.relId]].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !isZeroLag ? (schedule.successorRelationships[unifiedSchedule.network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[lagChanged.relId]].exists_ignored_hasLag_unused_isFinal_relType_id | Primavera.Scheduling.RelationshipInputs.HasLagBit) : (schedule.successorRelationships[unifiedSchedule.network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[lagChanged.relId]].exists_ignored_hasLag_unused_isFinal_relType_id & ~Primavera.Scheduling.RelationshipInputs.HasLagBit);
        schedule.lags.rawArrayUnsafe[lagChanged.relId] = lagChanged.afterLag;
        schedule.remLags.rawArrayUnsafe[lagChanged.relId] = Primavera.Scheduling.Engine.computeRemainingLag(schedule, schedule.activities.rawArrayUnsafe[lagChanged.succId],
            schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.relId]);

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedLagChanged(
                new FloatChange<int, int, LagChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                lagChanged)
            );
    }
    /// <summary>
    /// Keeps a running maximum in an F# ref cell shared by the caller across forward passes. An
    /// equal or smaller projectFinish leaves it unchanged.
    /// </summary>
    internal static void updateMaxProjectFinish(FSharpRef<int> maxProjectFinish, Primavera.Scheduling.ForwardPassOutput forwardPass)
    {
        if (forwardPass.projectFinish > maxProjectFinish.contents)
            maxProjectFinish.contents = forwardPass.projectFinish;
    }

    /// Applies a batch of structure changes to the schedule inputs: removed fragnets and relationships stop existing,
    /// added ones start existing with their values in the snapshot that introduced them.
    internal static void applyStructureChangeBatch<a>(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, Primavera.Scheduling.ScheduleInputs<a> schedule,
        Types.ScheduleSnapshot snapshot, ScheduleStructure.StructureChangeBatch batch)
    {
        // For removed fragnets, relationships are cleared before their activities.
        foreach (var fragnet in batch.removedFragnets)
        {
            foreach (int rel in fragnet.IterateAllRelationships())
                setRelationshipExists(unifiedSchedule, schedule, snapshot, rel, false);
            foreach (int act in fragnet.activities)
                setActivityExists(schedule, snapshot, act, false);
        }
        foreach (int rel in batch.removedSingleRelationships)
            setRelationshipExists(unifiedSchedule, schedule, snapshot, rel, false);
        // Added activities are restored before any added relationship. setRelationshipExists reads
        // the successor activity to compute the remaining lag, so that activity must already hold
        // its snapshot values.
        foreach (var fragnet in batch.addedFragnets)
            foreach (int act in fragnet.activities)
                setActivityExists(schedule, snapshot, act, true);
        foreach (var fragnet in batch.addedFragnets)
            foreach (int rel in fragnet.IterateAllRelationships())
                setRelationshipExists(unifiedSchedule, schedule, snapshot, rel, true);
        foreach (int rel in batch.addedSingleRelationships)
            setRelationshipExists(unifiedSchedule, schedule, snapshot, rel, true);
    }

    /// <summary>
    /// Turns one activity on or off in schedule. Switching off clears only the flag byte and the
    /// side-list entries. Switching on copies every per-activity input from the snapshot and sets
    /// the flags again. It is safe to call twice, because the suspension entry and the ALAP entry
    /// are removed before anything is added back.
    /// </summary>
    internal static void setActivityExists<a>(Primavera.Scheduling.ScheduleInputs<a> schedule, Types.ScheduleSnapshot snapshot, int actId, bool exists)
    {
        var act = schedule.activities.rawArrayUnsafe[actId];
        // Dictionary.Remove and List.Remove do nothing for an absent id, so these lines work
        // whether or not the activity was in either collection.
        schedule.activitySuspendResumeDates.Remove(actId);
        schedule.topoSortedAlapActivityIds.Remove(actId);
        if (!exists)
        {
            // Zeroing the byte clears both the exists bit and the suspension bit. Other fields
            // keep their old values, and the existence flag decides whether they count.
            act.exists_hasSuspension = 0;
            return;
        }
        act.predsOffset_activityType = (act.predsOffset_activityType & ~7) + (int)snapshot.activityType.rawArrayUnsafe[actId];
        act.activityConstraint = snapshot.activityCalculationConstraint.rawArrayUnsafe[actId];
        act.actualStart = snapshot.activityActualStart.rawArrayUnsafe[actId];
        act.actualFinish = snapshot.activityActualFinish.rawArrayUnsafe[actId];
        // This uses the same finished-means-zero rule as the event cases: an actual finish other
        // than int.MaxValue forces a remaining duration of 0.
        act.remainingDuration = act.actualFinish < int.MaxValue ? 0 : snapshot.activityRemainingDuration.rawArrayUnsafe[actId];
        act.calendarId = snapshot.activityCalendarId.rawArrayUnsafe[actId];
        schedule.activityConstraints.rawArrayUnsafe[actId] = snapshot.activityConstraint.rawArrayUnsafe[actId];
        schedule.activityNames.rawArrayUnsafe[actId] = snapshot.activityName.rawArrayUnsafe[actId];
        schedule.activityWbsNodes.rawArrayUnsafe[actId] = snapshot.activityWbsNode.rawArrayUnsafe[actId];
        bool suspended = snapshot.activitySuspendResume.TryGetValue(actId, out var suspendResume);
        if (suspended)
            schedule.activitySuspendResumeDates[actId] = suspendResume;
        // The flag byte is rebuilt from scratch, so a suspension bit left over from before is
        // dropped unless the snapshot has suspend/resume dates.
        act.exists_hasSuspension = (byte)(Primavera.Scheduling.ActivityInputs.ExistsBit | (suspended ? Primavera.Scheduling.ActivityInputs.HasSuspensionBit : 0));
        // The id is appended at the end, not inserted in order. The callers in this file sort the
        // ALAP list again after applying a batch.
        if ((act.activityConstraint & 7) == 5)
            schedule.topoSortedAlapActivityIds.Add(actId);
    }

    /// <summary>
    /// Turns one relationship on or off in both the predecessor and the successor views. Only the
    /// exists and has-lag bits change. When it is switched on, the lag and remaining lag are
    /// reloaded from the snapshot.
    /// </summary>
    internal static void setRelationshipExists<a>(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, Primavera.Scheduling.ScheduleInputs<a> schedule,
        Types.ScheduleSnapshot snapshot, int relId, bool exists)
    {
        // A removed relationship is treated as having lag 0, so its has-lag bit is cleared along
        // with its exists bit. For example, exists with a snapshot lag of 0 gives bits = ExistsBit
        // only.
        int lag = exists ? snapshot.relationshipLag.rawArrayUnsafe[relId] : 0;
        const int mask = Primavera.Scheduling.RelationshipInputs.ExistsBit | Primavera.Scheduling.RelationshipInputs.HasLagBit;
        int bits = (exists ? Primavera.Scheduling.RelationshipInputs.ExistsBit : 0) | (lag != 0 ? Primavera.Scheduling.RelationshipInputs.HasLagBit : 0);
        // ref locals write straight into the array elements, so the two updates below change the
        // stored records.
        ref var pred = ref schedule.predecessorRelationships.rawArrayUnsafe[relId];
        ref var succ = ref schedule.successorRelationships[unifiedSchedule.network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[relId]];
        pred.exists_ignored_hasLag_unused_isFinal_relType_id = (pred.exists_ignored_hasLag_unused_isFinal_relType_id & ~mask) | bits;
        succ.exists_ignored_hasLag_unused_isFinal_relType_id = (succ.exists_ignored_hasLag_unused_isFinal_relType_id & ~mask) | bits;
        // On removal, lags and remLags keep their old values. Only the cleared exists bit marks
        // the relationship as gone.
        if (exists)
        {
            schedule.lags.rawArrayUnsafe[relId] = lag;
            // The remaining lag is computed from the successor activity, looked up through
            // unifiedRels, and the updated predecessor record. That successor's state has to be
            // current at this point.
            schedule.remLags.rawArrayUnsafe[relId] = Primavera.Scheduling.Engine.computeRemainingLag(schedule,
                schedule.activities.rawArrayUnsafe[unifiedSchedule.network.unifiedRels.rawArrayUnsafe[relId].succActId], pred);
        }
    }
}
