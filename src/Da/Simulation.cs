using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class Simulation
{
    internal static Da.Shared.CriticalSetStatus compareCriticalSets<a, b>(Dictionary<a, b> criticalSetA, Dictionary<a, b> criticalSetB)
    {
        if (criticalSetA.Count != criticalSetB.Count)
            return Da.Shared.CriticalSetStatus.CriticalSetSizeChanged;
        
        var anyItemMissing = false;
        var anyItemTotalFloatChanged = false;

        foreach (var item in criticalSetA)
        {
            var criticalSetBValue = UtilFs.General.tryGetValue(criticalSetB, item.Key);
            if (criticalSetBValue.IsSome)
            {
                if (!anyItemTotalFloatChanged)
                    anyItemTotalFloatChanged = !Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(item.Value, criticalSetBValue.Item);
            }
            else
                anyItemMissing = true;
        }
        
        return anyItemMissing ? Da.Shared.CriticalSetStatus.CriticalSetSizeChanged :
               anyItemTotalFloatChanged ? Da.Shared.CriticalSetStatus.CriticalSetChanged :
               Da.Shared.CriticalSetStatus.CriticalSetUnchanged;
    }

    internal static Da.Shared.CriticalSetStatus compareCriticalSetsFromEngineOutput(HashSet<int> setIdsA, int[] actStartTotalFloatA, 
                                                                                    HashSet<int> setIdsB, int[] actStartTotalFloatB)
    {
        if (setIdsA.Count != setIdsB.Count)
            return Da.Shared.CriticalSetStatus.CriticalSetSizeChanged;
        
        var anyItemMissing = false;
        var anyItemTotalFloatChanged = false;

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

    internal static void applyConstraintChanged(UtilFs.Collections.TypedIndexArray<ScheduleStructure.ajr> structures, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, SyntheticEvent @event, 
        Microsoft.FSharp.Core.Unit unitVar)
    {
        ConstraintChangedEvent constrChanged = ((SyntheticEvent.ConstraintChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[constrChanged.ali];
        bool oldIsLate = (activity.activityConstraint & 7) == 5;
        bool isLate = constrChanged.alm.Equals(Primavera.ActivityConstraint.AsLateAsPossible, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        activity.activityConstraint = constrChanged.aln;
        schedule.activityConstraints.rawArrayUnsafe[constrChanged.ali] = constrChanged.alm;

        if (oldIsLate && !isLate)
        {
            schedule.topoSortedAlapActivityIds.Remove(constrChanged.ali);
        }
        else if (!oldIsLate && isLate)
        {
            var cpf = structures.rawArrayUnsafe[schedule.structure].cpf;
            
            var firstActIx = cpf.rawArrayUnsafe[constrChanged.ali];
            
            var fixInd = schedule.topoSortedAlapActivityIds.FindIndex(removedId => cpf.rawArrayUnsafe[removedId] >= firstActIx);
            if (fixInd == -1)
            {
                schedule.topoSortedAlapActivityIds.Add(constrChanged.ali);
            }
            else
            {
                schedule.topoSortedAlapActivityIds.Insert(fixInd, constrChanged.ali);
            }
        }
    }

    internal static void applyLagChanged(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, SyntheticEvent @event,
        Microsoft.FSharp.Core.Unit unitVar)
    {
        LagChangedEvent lagChanged = ((SyntheticEvent.LagChanged)@event).item;
        var nowIgnored = lagChanged.amq == 0;

        schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !nowIgnored ? (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm].exists_ignored_hasLag_unused_isFinal_relType_id | 536870912) : (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm].exists_ignored_hasLag_unused_isFinal_relType_id & ~536870912);
        schedule.successorRelationships[unifiedSchedule.cur.cuj.rawArrayUnsafe[lagChanged.amm]].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !nowIgnored ? (schedule.successorRelationships[unifiedSchedule.cur.cuj.rawArrayUnsafe[lagChanged.amm]].exists_ignored_hasLag_unused_isFinal_relType_id | 536870912) : (schedule.successorRelationships[unifiedSchedule.cur.cuj.rawArrayUnsafe[lagChanged.amm]].exists_ignored_hasLag_unused_isFinal_relType_id & ~536870912);
        schedule.lags.rawArrayUnsafe[lagChanged.amm] = lagChanged.amq;
        schedule.remLags.rawArrayUnsafe[lagChanged.amm] = Primavera.Scheduling.Engine.computeRemainingLag(schedule, schedule.activities.rawArrayUnsafe[lagChanged.amo],
            schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm]);
    }

    internal static void applySyntheticEvent(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, 
        UtilFs.Collections.TypedIndexArray<ScheduleStructure.ajr> structures, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, SyntheticEvent @event)
    {
        switch (@event.Tag)
        {
            case 1:
                {
                    var e = ((SyntheticEvent.StructureInverted)@event).item;
                    var schRec = snapshots.rawArrayUnsafe[e.aks];
                    for (int i = 0; i < e.akt.Length; i++)
                        applyStructureChangeBatch(unifiedSchedule, schedule, schRec, e.akt[i]);

                    var structure = structures.rawArrayUnsafe[e.akv];
                    schedule.structure = e.akv;
                    schedule.topoSortedActivityIds = structure.cpe;
                    UtilFs.Collections.ResizeArray.sortBy(FSharpFunc<int, int>.FromConverter(id => structure.cpf.rawArrayUnsafe[id]), schedule.topoSortedAlapActivityIds);

                    return;
                }
            case 2:
                {
                    var e = ((SyntheticEvent.CalendarEdited)@event).item;
                    schedule.calendars.rawArrayUnsafe[e.akw] = unifiedSchedule.cus.ctk.rawArrayUnsafe[e.ala];
                    schedule.calendarVersions.rawArrayUnsafe[e.akw] = unifiedSchedule.cus.ctj.rawArrayUnsafe[e.akz];
                    return;
                }
            case 3:
                {
                    var e = ((SyntheticEvent.CalendarReassigned)@event).item;
                    schedule.activities.rawArrayUnsafe[e.alb].calendarId = e.ald;
                    return;
                }
            case 4:
                {
                    var e = ((SyntheticEvent.ActivityTypeChanged)@event).item;
                    var act = schedule.activities.rawArrayUnsafe[e.alf];
                    act.predsOffset_activityType = (act.predsOffset_activityType & ~7) + (int)e.alh;
                    act.remainingDuration = act.actualFinish < int.MaxValue ? 0 : snapshots.rawArrayUnsafe[e.ale].cvh.rawArrayUnsafe[act.id];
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
                    var act = schedule.activities.rawArrayUnsafe[e.alp];
                    if (e.alr.IsSome) {
                        var actualStart = e.alr.Item;
                        act.actualStart = actualStart;
                        if (act.actualFinish < actualStart || (act.predsOffset_activityType & 7) == 1 || (act.predsOffset_activityType & 7) == 2)
                        {
                            act.actualFinish = actualStart;
                            act.remainingDuration = 0;
                        }
                    }
                    else {
                        act.actualStart = int.MaxValue;
                        if (act.actualFinish < int.MaxValue) {
                            act.actualFinish = int.MaxValue;
                            act.remainingDuration = snapshots.rawArrayUnsafe[e.alo].cvh.rawArrayUnsafe[act.id];
                        }
                    }
                    return;
                }
            case 7:
                {
                    var e = ((SyntheticEvent.ActualFinishImproperlyChanged)@event).item;
                    var act = schedule.activities.rawArrayUnsafe[e.alt];
                    if (e.alv.IsSome) {
                        var actualFinish = e.alv.Item;
                        act.actualFinish = actualFinish;
                        act.remainingDuration = 0;
                        if (act.actualStart > actualFinish || (act.predsOffset_activityType & 7) == 1 || (act.predsOffset_activityType & 7) == 2)
                            act.actualStart = actualFinish;
                    }
                    else {
                        act.actualFinish = int.MaxValue;
                        act.remainingDuration = snapshots.rawArrayUnsafe[e.als].cvh.rawArrayUnsafe[act.id];
                    }
                    return;
                }
            case 8:
                {
                    var e = ((SyntheticEvent.ForecastDurationChanged)@event).item;
                    var act = schedule.activities.rawArrayUnsafe[e.alw];
                    act.remainingDuration = act.actualFinish < int.MaxValue ? 0 : e.ama;
                    return;
                }
            case 9:
                {
                    var e = ((SyntheticEvent.SuspendResumeChanged)@event).item;
                    
                    if (e.ame.Tag == 0 &&
                        e.amf.Tag == 0)
                    {
                        schedule.activitySuspendResumeDates.Remove(e.amb);
                        var act = schedule.activities.rawArrayUnsafe[e.amb];
                        act.exists_hasSuspension = (byte)(act.exists_hasSuspension & ~0b01000000);
                    }
                    else
                    {
                        schedule.activitySuspendResumeDates[e.amb] = (Microsoft.FSharp.Core.ValueOption.GetValue(e.ame), e.amf.Tag == 0 ? int.MinValue : e.amf.Item * 1);
                        var act = schedule.activities.rawArrayUnsafe[e.amb];
                        act.exists_hasSuspension = (byte)(act.exists_hasSuspension | 0b01000000);
                    }
                    return;
                }
            case 10:
                {
                    var e = ((SyntheticEvent.ActivityWbsNodeChanged)@event).item;
                    schedule.activityWbsNodes.rawArrayUnsafe[e.amg] = e.ami;
                    return;
                }
            case 11:
                {
                    var e = ((SyntheticEvent.ActivityNameChanged)@event).item;
                    schedule.activityNames.rawArrayUnsafe[e.amj] = e.aml;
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
                    schedule.wbsNodeExists.rawArrayUnsafe[e.amr] = e.amt;
                    schedule.wbsNodeNames.rawArrayUnsafe[e.amr] = snapshots.rawArrayUnsafe[e.ams].cva.rawArrayUnsafe[e.amr];
                    return;
                }
            case 14:
                {
                    var e = ((SyntheticEvent.WbsNodeNameChanged)@event).item;
                    schedule.wbsNodeNames.rawArrayUnsafe[e.amu] = e.amw;
                    return;
                }
            default:
                {
                    var e = ((SyntheticEvent.StructureChanged)@event).item;
                    applyStructureChangeBatch(unifiedSchedule, schedule, snapshots.rawArrayUnsafe[e.akq], e.akr);
                    return;
                }
        }
    }

    internal static AnnotatedSyntheticEvent applyAndAnnotateConstraintChanged(UtilFs.Collections.TypedIndexArray<ScheduleStructure.ajr> structures, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, 
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        ConstraintChangedEvent constrChanged = ((SyntheticEvent.ConstraintChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[constrChanged.ali];
        bool oldIsLate = (activity.activityConstraint & 7) == 5;
        bool isLate = constrChanged.alm.Equals(Primavera.ActivityConstraint.AsLateAsPossible, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        activity.activityConstraint = constrChanged.aln;
        schedule.activityConstraints.rawArrayUnsafe[constrChanged.ali] = constrChanged.alm;

        if (oldIsLate && !isLate)
        {
            schedule.topoSortedAlapActivityIds.Remove(constrChanged.ali);
        }
        else if (!oldIsLate && isLate)
        {
            var cpf = structures.rawArrayUnsafe[schedule.structure].cpf;
            
            var firstActIx = cpf.rawArrayUnsafe[constrChanged.ali];
            
            var fixInd = schedule.topoSortedAlapActivityIds.FindIndex(removedId => cpf.rawArrayUnsafe[removedId] >= firstActIx);
            if (fixInd == -1)
            {
                schedule.topoSortedAlapActivityIds.Add(constrChanged.ali);
            }
            else
            {
                schedule.topoSortedAlapActivityIds.Insert(fixInd, constrChanged.ali);
            }
        }

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedConstraintChanged(
                new Types.Tuple<int, int, ConstraintChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                constrChanged)
            );
    }

    internal static AnnotatedSyntheticEvent applyAndAnnotateActualStartImproperlyChanged(UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, 
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        ActualStartImproperlyChangedEvent actualStartImpChanged = ((SyntheticEvent.ActualStartImproperlyChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[actualStartImpChanged.alp];
        if (actualStartImpChanged.alr.IsSome) {
            var actualStart = actualStartImpChanged.alr.Item;
            activity.actualStart = actualStart;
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
                activity.remainingDuration = snapshots.rawArrayUnsafe[actualStartImpChanged.alo].cvh.rawArrayUnsafe[activity.id];
            }
        }

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedActualStartImproperlyChanged(
                new Types.Tuple<int, int, ActualStartImproperlyChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                actualStartImpChanged)
            );
    }

    internal static AnnotatedSyntheticEvent applyAndAnnotateActualFinishImproperlyChanged(UtilFs.Collections.TypedIndexArray<Types.ScheduleSnapshot> snapshots, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule,
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        ActualFinishImproperlyChangedEvent actualFinishImpChanged = ((SyntheticEvent.ActualFinishImproperlyChanged)@event).item;
        var activity = schedule.activities.rawArrayUnsafe[actualFinishImpChanged.alt];
        
        if (actualFinishImpChanged.alv.IsSome) {
            var actualFinish = actualFinishImpChanged.alv.Item;
            activity.actualFinish = actualFinish;
            activity.remainingDuration = 0;

            if (activity.actualStart > actualFinish || (activity.predsOffset_activityType & 7) == 1 || (activity.predsOffset_activityType & 7) == 2)
            {
                activity.actualStart = actualFinish;
            }
        }
        else {
            activity.actualFinish = int.MaxValue;
            activity.remainingDuration = snapshots.rawArrayUnsafe[actualFinishImpChanged.als].cvh.rawArrayUnsafe[activity.id];
        }

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedActualFinishImproperlyChanged(
                new Types.Tuple<int, int, ActualFinishImproperlyChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                actualFinishImpChanged)
            );
    }

    internal static AnnotatedSyntheticEvent applyAndAnnotateSuspendResumeChanged(Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule,
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        SuspendResumeChangedEvent suspendResChanged = ((SyntheticEvent.SuspendResumeChanged)@event).item;
        if (suspendResChanged.ame.Tag == 0 && 
            suspendResChanged.amf.Tag == 0)
        {
            schedule.activitySuspendResumeDates.Remove(suspendResChanged.amb);
            var activity = schedule.activities.rawArrayUnsafe[suspendResChanged.amb];
            activity.exists_hasSuspension = (byte)(activity.exists_hasSuspension & ~0b01000000);
        }
        else
        {
            schedule.activitySuspendResumeDates[suspendResChanged.amb] = (Microsoft.FSharp.Core.ValueOption.GetValue(suspendResChanged.ame), suspendResChanged.amf.Tag == 0 ? int.MinValue : suspendResChanged.amf.Item * 1);
            var activity = schedule.activities.rawArrayUnsafe[suspendResChanged.amb];
            activity.exists_hasSuspension = (byte)(activity.exists_hasSuspension | 0b01000000);
        }

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedSuspendResumeChanged(
                new Types.Tuple<int, int, SuspendResumeChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                suspendResChanged)
            );
    }

    internal static AnnotatedSyntheticEvent applyAndAnnotateLagChanged(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> schedule, 
        System.Random rand, SyntheticEvent @event, Microsoft.FSharp.Core.Unit unitVar)
    {
        LagChangedEvent lagChanged = ((SyntheticEvent.LagChanged)@event).item;
        var nowIgnored = lagChanged.amq == 0;

        schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !nowIgnored ? (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm].exists_ignored_hasLag_unused_isFinal_relType_id | 536870912) : (schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm].exists_ignored_hasLag_unused_isFinal_relType_id & ~536870912);
        schedule.successorRelationships[unifiedSchedule.cur.cuj.rawArrayUnsafe[lagChanged.amm]].exists_ignored_hasLag_unused_isFinal_relType_id = 
            !nowIgnored ? (schedule.successorRelationships[unifiedSchedule.cur.cuj.rawArrayUnsafe[lagChanged.amm]].exists_ignored_hasLag_unused_isFinal_relType_id | 536870912) : (schedule.successorRelationships[unifiedSchedule.cur.cuj.rawArrayUnsafe[lagChanged.amm]].exists_ignored_hasLag_unused_isFinal_relType_id & ~536870912);
        schedule.lags.rawArrayUnsafe[lagChanged.amm] = lagChanged.amq;
        schedule.remLags.rawArrayUnsafe[lagChanged.amm] = Primavera.Scheduling.Engine.computeRemainingLag(schedule, schedule.activities.rawArrayUnsafe[lagChanged.amo],
            schedule.predecessorRelationships.rawArrayUnsafe[lagChanged.amm]);

        var secondPosition = rand.Next(5);
        return AnnotatedSyntheticEvent.NewAnnotatedLagChanged(
                new Types.Tuple<int, int, LagChangedEvent>(rand.Next(5), 
                                                                                secondPosition, 
                                                                                lagChanged)
            );
    }
}
