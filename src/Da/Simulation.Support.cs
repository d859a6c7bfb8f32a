/*
 * Applies synthetic schedule edits to a mutable set of schedule inputs and, while a simulation
 * runs, records the actuals taken at the end of each interval. applyAndAnnotateSyntheticEvent
 * writes one event into the inputs, copying values from the unified schedule or a source snapshot,
 * and wraps the event with random rolls drawn from the shared Random. recordIntervalActuals stamps
 * actual dates on activities, reruns the engine, and logs the activities that were actualized
 * ahead of their forecast. It also swaps the two backward-pass buffers and keeps per-activity
 * stall bookkeeping. The remaining helpers pick a backward-pass target date, map criticality
 * indices, and compare or merge event sequences.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera;
using Primavera.Scheduling;
using static Primavera.Scheduling.Calendars;
using UtilFs.Collections;
namespace Da;

public static partial class Simulation {
    
    
    /// <summary>
    /// Dispatches on the event's union tag. Each case mutates the matching part of schedule and
    /// returns the annotated form. In cases that build a float change, the named roll is drawn
    /// before the inline rand.Next(5) in the constructor. With a seeded Random, the second
    /// constructor argument therefore always comes from the earlier draw, and reordering these
    /// lines changes every later value the Random produces. Each roll is in 0..4.
    /// </summary>
    internal static AnnotatedSyntheticEvent applyAndAnnotateSyntheticEvent(Types.UnifiedSchedule<ProcessedCalendar> unifiedSchedule, TypedIndexArray<Types.ScheduleSnapshot> snapshots, TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> structures, ScheduleInputs<Types.UnifiedCalendarVersion> schedule, Random rand, SyntheticEvent @event) {
        switch (@event.Tag) {
            case 0:
                var evt = ((SyntheticEvent.StructureChanged)@event).item;
                applyStructureChangeBatch<Types.UnifiedCalendarVersion>(unifiedSchedule, schedule, snapshots.rawArrayUnsafe[evt.sourceProject], evt.batch);
                // Re-sorting is skipped for zero or one id, since such a list is already in order.
                // Otherwise the ALAP order is re-sorted by the current structure's topological
                // ordinals so it stays consistent after the batch changes links.
                if (schedule.topoSortedAlapActivityIds.Count > 1) {
                    ResizeArray.sortBy<int, int>(FuncConvert.FromFunc<int, int>((int x) => structures.rawArrayUnsafe[schedule.structure].topoSortOrdinals.rawArrayUnsafe[x]), schedule.topoSortedAlapActivityIds);
                }
                int structureRoll = rand.Next(5);
                return AnnotatedSyntheticEvent.NewAnnotatedStructureChanged(new FloatChange<int, int, StructureChangedEvent>(rand.Next(5), structureRoll, evt));
            case 1:
                StructureInvertedEvent evt_1 = ((SyntheticEvent.StructureInverted)@event).item;
                Types.ScheduleSnapshot snapshot = snapshots.rawArrayUnsafe[evt_1.sourceProject];
                ScheduleStructure.StructureChangeBatch[] sc = evt_1.batches;
                // The batches are applied in array order against the same snapshot, and only
                // afterwards does the schedule switch to afterStructure.
                for (int n = 0; n < sc.Length; n++) {
                    applyStructureChangeBatch<Types.UnifiedCalendarVersion>(unifiedSchedule, schedule, snapshot, sc[n]);
                }

                schedule.structure = evt_1.afterStructure;
                // The ASAP order is taken directly from the precomputed structure, while the ALAP
                // list is re-sorted in place by that structure's ordinals.
                schedule.topoSortedActivityIds = structures.rawArrayUnsafe[evt_1.afterStructure].topoSortedActIds;
                ResizeArray.sortBy<int, int>(FuncConvert.FromFunc<int, int>((int x) => structures.rawArrayUnsafe[evt_1.afterStructure].topoSortOrdinals.rawArrayUnsafe[x]), schedule.topoSortedAlapActivityIds);
                int inversionRoll = rand.Next(5);
                return AnnotatedSyntheticEvent.NewAnnotatedStructureInverted(new FloatChange<int, int, StructureInvertedEvent>(rand.Next(5), inversionRoll, evt_1));
            case 2:
                CalendarEditedEvent evt_2 = ((SyntheticEvent.CalendarEdited)@event).item;
                // Both the processed calendar and its version slot are replaced for the same
                // calendar id, so the two arrays stay paired. The activity count in the returned
                // annotation is fixed at 0.
                schedule.calendars.rawArrayUnsafe[evt_2.calId] = unifiedSchedule.calendars.processedCalendars.rawArrayUnsafe[evt_2.afterProcessedId];
                schedule.calendarVersions.rawArrayUnsafe[evt_2.calId] = unifiedSchedule.calendars.versions.rawArrayUnsafe[evt_2.afterVersionId];
                return AnnotatedSyntheticEvent.NewAnnotatedCalendarEdited(new EventWithActivityCount<CalendarEditedEvent, int>(evt_2, 0));
            case 3:
                ActivityCalendarReassignedEvent evt_3 = ((SyntheticEvent.CalendarReassigned)@event).item;
                schedule.activities.rawArrayUnsafe[evt_3.actId].calendarId = evt_3.afterCal;
                int reassignRoll = rand.Next(5);
                return AnnotatedSyntheticEvent.NewAnnotatedCalendarReassigned(new FloatChange<int, int, ActivityCalendarReassignedEvent>(rand.Next(5), reassignRoll, evt_3));
            case 4:
                ActivityTypeChangedEvent evt_4 = ((SyntheticEvent.ActivityTypeChanged)@event).item;
                ActivityInputs act = schedule.activities.rawArrayUnsafe[evt_4.actId];
                ActivityType actType = evt_4.afterType;
                // The activity type lives in the low three bits of this field, and the rest holds
                // an offset. Masking with -8 clears those three bits before adding the type. For
                // example, 22 with type 1 gives 22 & -8 = 16, then 16 + 1 = 17.
                act.predsOffset_activityType = (act.predsOffset_activityType & -8) + ((int)actType);
                ActivityInputs actToUpdate = act;
                int remaining;
                // int.MaxValue marks an unset actual finish. A finished activity keeps zero
                // remaining duration; any other activity takes the snapshot's remaining duration
                // for its id.
                if (act.actualFinish < int.MaxValue) {
                    remaining = 0;
                }
                else {
                    int value = snapshots.rawArrayUnsafe[evt_4.sourceProject].activityRemainingDuration.rawArrayUnsafe[act.id];
                    remaining = value;
                }
                actToUpdate.remainingDuration = remaining;
                int typeChangeRoll = rand.Next(5);
                return AnnotatedSyntheticEvent.NewAnnotatedActivityTypeChanged(new FloatChange<int, int, ActivityTypeChangedEvent>(rand.Next(5), typeChangeRoll, evt_4));
            case 5:
                return applyAndAnnotateConstraintChanged(structures, schedule, rand, @event, null);
            case 6:
                return applyAndAnnotateActualStartImproperlyChanged(snapshots, schedule, rand, @event, null);
            case 7:
                return applyAndAnnotateActualFinishImproperlyChanged(snapshots, schedule, rand, @event, null);
            case 8:
                ForecastDurationChangedEvent evt_5 = ((SyntheticEvent.ForecastDurationChanged)@event).item;
                ActivityInputs act_1 = schedule.activities.rawArrayUnsafe[evt_5.actId];
                ActivityInputs act_2 = act_1;
                // The new remaining duration from the event only applies when no actual finish is
                // recorded. A finished activity is forced to 0.
                int remainingDuration = act_1.actualFinish < int.MaxValue ? 0 : evt_5.afterRemDur;
                act_2.remainingDuration = remainingDuration;
                int durationRoll = rand.Next(5);
                return AnnotatedSyntheticEvent.NewAnnotatedForecastDurationChanged(new DurationOrNameFloatChange<int, int, ForecastDurationChangedEvent>(rand.Next(5), durationRoll, evt_5));
            case 9:
                return applyAndAnnotateSuspendResumeChanged(schedule, rand, @event, null);
            case 10:
                ActivityWbsNodeChangedEvent evt_6 = ((SyntheticEvent.ActivityWbsNodeChanged)@event).item;
                schedule.activityWbsNodes.rawArrayUnsafe[evt_6.actId] = evt_6.afterNode;
                int wbsRoll = rand.Next(5);
                return AnnotatedSyntheticEvent.NewAnnotatedActivityWbsNodeChanged(new FloatChange<int, int, ActivityWbsNodeChangedEvent>(rand.Next(5), wbsRoll, evt_6));
            case 11:
                ActivityNameChangedEvent evt_7 = ((SyntheticEvent.ActivityNameChanged)@event).item;
                schedule.activityNames.rawArrayUnsafe[evt_7.actId] = evt_7.afterName;
                int nameRoll = rand.Next(5);
                return AnnotatedSyntheticEvent.NewAnnotatedActivityNameChanged(new DurationOrNameFloatChange<int, int, ActivityNameChangedEvent>(rand.Next(5), nameRoll, evt_7));
            case 12:
                return applyAndAnnotateLagChanged(unifiedSchedule, schedule, rand, @event, null);
            case 13:
                WbsNodeAddedOrRemovedEvent evt_8 = ((SyntheticEvent.WbsNodeAddedOrRemoved)@event).item;
                schedule.wbsNodeExists.rawArrayUnsafe[evt_8.wbsNodeId] = evt_8.isAdded;
                // The node's name is copied from the source snapshot whether the node is being
                // added or removed.
                schedule.wbsNodeNames.rawArrayUnsafe[evt_8.wbsNodeId] = snapshots.rawArrayUnsafe[evt_8.sourceProject].wbsNodeName.rawArrayUnsafe[evt_8.wbsNodeId];
                return AnnotatedSyntheticEvent.NewAnnotatedWbsNodeAddedOrRemoved(evt_8);
            default:
                WbsNodeNameChangedEvent evt_9 = ((SyntheticEvent.WbsNodeNameChanged)@event).item;
                schedule.wbsNodeNames.rawArrayUnsafe[evt_9.wbsNodeId] = evt_9.afterName;
                return AnnotatedSyntheticEvent.NewAnnotatedWbsNodeNameChanged(evt_9);
        }
    }

    /// <summary>
    /// For an activity target, the date is the actual finish if the forward pass marks the activity
    /// Completed, and otherwise its forecast remaining finish. Any other target uses the forward
    /// pass's project finish.
    /// </summary>
    public static int getTargetFinish<a>(Engine.BackwardPassTarget target, ScheduleInputs<a> scheduleInputs, ForwardPassOutput forwardPass) {
        if (target is Engine.BackwardPassTarget.Activity activityTarget) {
            int actId = activityTarget.Item;

            if (forwardPass.actStatuses.rawArrayUnsafe[actId] == ActivityStatus.Completed) {
                return scheduleInputs.activities.rawArrayUnsafe[actId].actualFinish;
            }
            else {
                return forwardPass.actRemFinishes.rawArrayUnsafe[actId];
            }
        }
        else {
            return forwardPass.projectFinish;
        }
    }
    
    
    /// <summary>
    /// Maps 0, 1 and 2 to Critical, NearCritical and NonCritical in that order; any other index
    /// throws.
    /// </summary>
    internal static Criticality criticalityFromIndex(int n) {
        switch (n) {
            case 0:
                return Criticality.Critical;
            case 1:
                return Criticality.NearCritical;
            case 2:
                return Criticality.NonCritical;
            default:
                throw new Exception("impossible");
        }
    }
    
    
    /// <summary>
    /// Sequences of different length are never equivalent. Equal-length sequences are zipped and
    /// compared pair by pair in order. ForAll stops at the first pair that fails. The four
    /// dictionaries are created fresh on each call and shared by the matcher across all pairs, so
    /// per-activity state carried between pairs never leaks into another comparison.
    /// </summary>
    public static bool areSimEventSequencesEquivalent(SimulationEvent[] simEvents1, SimulationEvent[] simEvents2) {
        if (simEvents1.Length != simEvents2.Length) {
            return false;
        }
        else {
            var actIdToFinalStatus = new Dictionary<int, ValueTuple<IntervalStatus, Criticality>>();
            var actIdToLastActStartsStatus = new Dictionary<int, ValueTuple<bool, bool>>();
            var actIdToLastActFinishesStatus = new Dictionary<int, ValueTuple<bool, bool>>();
            var actIdToLastActRemVals = new Dictionary<int, ValueTuple<int, int, bool, bool, bool>>();
            return ArrayModule.ForAll<Tuple<SimulationEvent, SimulationEvent>>(new SimulationEventsMatch(actIdToFinalStatus, actIdToLastActStartsStatus, actIdToLastActFinishesStatus, actIdToLastActRemVals), ArrayModule.Zip<SimulationEvent, SimulationEvent>(simEvents1, simEvents2));
        }
    }
    
    
    public static SimulationEvent[] normalizeSimEvents(SimulationEvent[] simEvents) {
        // Two neighbouring events belong in one group only when the earlier one is an interval,
        // the later starts exactly where it finishes, and their details are equal. For example,
        // interval events spanning 0–10 and 10–20 with identical details group together, while a
        // gap at 10–11 keeps them apart.
        var chunkRule = FuncConvert.FromFunc<SimulationEvent, SimulationEvent, bool>((SimulationEvent evOld, SimulationEvent evNew) =>
            evOld.detail.IsInterval && evOld.finish == evNew.start && evOld.detail.Equals(evNew.detail));
        // Each group, with its index, is turned into one event by MergeEventGroup.
        return ArrayModule.MapIndexed<SimulationEvent[], SimulationEvent>(MergeEventGroup.Instance, UtilFs.Collections.Array.chunk<SimulationEvent>(chunkRule, simEvents));
    }
    
    
    /// <summary>
    /// Does nothing unless some activity starts or finishes at intervalFinish. Both early sets and
    /// earlyActuals are cleared here and reused as scratch buffers. Activities are captured as
    /// early before the actuals are written, because the comparison must use the forward-pass
    /// forecasts from before rescheduling.
    /// </summary>
    internal static void recordIntervalActuals(SimulationParameters parameters, ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs, Customization.CustomizedDiff diff, List<SimulationEvent> events, ScheduleCalculationBuffers engineBuffers, ForwardPassOutput forwardPassOutput, Dictionary<int, int> actMinRemainingBeforeStall, FSharpFunc<ForwardPassOutput, int> getTargetFinish, List<int> startingActivities, List<int> finishingActivities, HashSet<ValueTuple<int, int>> startingEarlyActivities, HashSet<ValueTuple<int, int>> finishingEarlyActivities, List<EarlyActual> earlyActuals, FSharpRef<BackwardPassOutput> backwardPassOutputA, FSharpRef<BackwardPassOutput> backwardPassOutputB, FSharpRef<int> maxProjectFinish, FSharpRef<int> currTargetFinish, int intervalFinish) {
        if (startingActivities.Count > 0 || finishingActivities.Count > 0) {
            startingEarlyActivities.Clear();
            finishingEarlyActivities.Clear();
            foreach (var act in startingActivities) {
                int ss = forwardPassOutput.actRemStarts.rawArrayUnsafe[act];
                // Strictly later only: an activity forecast to start exactly at intervalFinish is
                // not early.
                if (ss > intervalFinish) {
                    startingEarlyActivities.Add(new ValueTuple<int, int>(act, ss));
                } else {
                }
            }

            foreach (var act_1 in finishingActivities) {
                int finish = forwardPassOutput.actRemFinishes.rawArrayUnsafe[act_1];
                if (finish > intervalFinish) {
                    finishingEarlyActivities.Add(new ValueTuple<int, int>(act_1, finish));
                } else {
                }
            }

            foreach (var act_2 in startingActivities) {
                scheduleInputs.activities.rawArrayUnsafe[act_2].actualStart = intervalFinish;
            }

            foreach (var act_3 in finishingActivities) {
                ActivityInputs act_4 = scheduleInputs.activities.rawArrayUnsafe[act_3];
                // A finishing activity keeps any actual start it already has. Without one, it
                // starts and finishes at intervalFinish, and its remaining duration is zeroed.
                if (act_4.actualStart < int.MaxValue) {
                } else {
                    act_4.actualStart = intervalFinish;
                }
                act_4.actualFinish = intervalFinish;
                act_4.remainingDuration = 0;
            }

            // The engine reruns with the new actuals, writing into the B backward-pass buffer. A
            // still holds the previous pass, which the weak-critical-path checks below read.
            Engine.schedule<Types.UnifiedCalendarVersion>(parameters.target, scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
            updateMaxProjectFinish(maxProjectFinish, forwardPassOutput);
            int targetFinish = getTargetFinish.Invoke(forwardPassOutput);
            earlyActuals.Clear();
            foreach (var tupledArg in startingEarlyActivities) {
                int earlyActivity;
                var x = tupledArg;
                earlyActivity = x.Item2;
                int actId = x.Item1;
                ActivityInputs act_5 = scheduleInputs.activities.rawArrayUnsafe[actId];
                // Activities whose type bits equal 2 produce no early-start record.
                if ((act_5.predsOffset_activityType & 7) == 2) {
                } else {
                    // Weak criticality is only reported when this rescheduling pulled the target
                    // finish earlier. It uses the previous backward pass (A) from before the swap
                    // below.
                    bool onWeakCriticalPath = targetFinish < currTargetFinish.contents ? backwardPassOutputA.contents.actStartIsWeaklyCritical.rawArrayUnsafe[actId] : false;
                    ProcessedCalendar cal = scheduleInputs.calendars.rawArrayUnsafe[act_5.calendarId];
                    // Magnitude is the working minutes on the activity's own calendar from
                    // intervalFinish to the forecast date it beat.
                    int magnitude = cal.GetWorkingMinutesBetweenUnsafe(intervalFinish, earlyActivity);
                    var item = new EarlyActual(actId, earlyActivity, magnitude, true, false, onWeakCriticalPath);
                    earlyActuals.Add(item);
                }
            }

            foreach (var tupledArg_1 in finishingEarlyActivities) {
                int earlyActivity_1;
                var x_1 = tupledArg_1;
                earlyActivity_1 = x_1.Item2;
                int actId_1 = x_1.Item1;
                ActivityInputs act_6 = scheduleInputs.activities.rawArrayUnsafe[actId_1];
                // Activities whose type bits equal 1 produce no early-finish record.
                if ((act_6.predsOffset_activityType & 7) == 1) {
                } else {
                    // The flag is true when the activity has no stall entry. That includes
                    // activities starting in this same interval, because starting activities are
                    // only added to the dictionary further down.
                    var startStarter = !actMinRemainingBeforeStall.ContainsKey(actId_1);
                    bool onWeakCriticalPath_1 = targetFinish < currTargetFinish.contents ? backwardPassOutputA.contents.actFinishIsWeaklyCritical.rawArrayUnsafe[actId_1] : false;
                    ProcessedCalendar cal_1 = scheduleInputs.calendars.rawArrayUnsafe[act_6.calendarId];
                    int magnitude_1 = cal_1.GetWorkingMinutesBetweenUnsafe(intervalFinish, earlyActivity_1);
                    var item_1 = new EarlyActual(actId_1, earlyActivity_1, magnitude_1, false, startStarter, onWeakCriticalPath_1);
                    earlyActuals.Add(item_1);
                }
            }

            if (earlyActuals.Count > 0) {
                // The event is zero-length at intervalFinish. Its value is the change in target
                // finish since the last recorded target, negative when the target moved earlier.
                var simEvent = new SimulationEvent(events.Count, intervalFinish, intervalFinish, targetFinish - currTargetFinish.contents, SimulationEventDetail.NewEarlyActuals(earlyActuals.ToArray()));
                events.Add(simEvent);
            } else {
            }

            // After the swap, A holds the backward pass just computed and B becomes the buffer the
            // next engine run overwrites.
            BackwardPassOutput tmp = backwardPassOutputA.contents;
            backwardPassOutputA.contents = backwardPassOutputB.contents;
            backwardPassOutputB.contents = tmp;
            currTargetFinish.contents = targetFinish;
            foreach (var actId_2 in startingActivities) {
                int actId_3 = actId_2;
                int tempRemaining = diff.after.activityRemainingDuration.rawArrayUnsafe[actId_3];
                // Stores how much remaining duration must still be worked before a stall, clamped
                // at 0. For example, a current remaining of 300 and a post-diff remaining of 120
                // gives 180; 100 against 120 gives 0. Dictionary.Add throws if the activity is
                // already tracked.
                actMinRemainingBeforeStall.Add(actId_2, Math.Max(0, scheduleInputs.activities.rawArrayUnsafe[actId_3].remainingDuration - tempRemaining));
            }

            foreach (var actId_4 in finishingActivities) {
                int actId_5 = actId_4;
                // Every finishing activity must have a stall entry, including one added above for
                // an activity that starts and finishes in this interval. The only exception is an
                // activity listed with an improper start.
                if (!actMinRemainingBeforeStall.Remove(actId_5) && !diff.actsWithImproperStarts.Contains(actId_5)) {
                    throw new Exception("finishing act wasn't in actMinRemainingBeforeStall");
                } else {
                }
            }
        } else {
        }
    }
}
