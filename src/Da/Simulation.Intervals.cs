/*
 * Advances a schedule simulation through time one interval at a time, rescheduling after each step
 * and recording simulation events for the caller. Each loop pass runs the engine with a
 * soft-dependency impulse at the interval start and sorts the flagged activities into postponing,
 * stalling and executing sets. It then takes the next interval boundary as the earliest of nine
 * candidate times, consumes duration on executing activities, reschedules at that boundary, and
 * records any finish jumps, start jumps, interval records and actuals. The two backward-pass
 * buffers alternate roles: each engine call writes into B, and a swap then makes A the latest
 * result. The FSharpRef cells and the List and HashSet arguments carry state between passes and
 * back to the caller.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;
using static Primavera.Scheduling.Calendars;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using UtilFs.Collections;
using UtilFs;

namespace Da {
    public static partial class Simulation {
        /// <summary>
        /// Loops until the interval start reaches periodFinish, or until cancellation throws. The
        /// events, consumptionIntervals and earlyActuals lists, and the ref cells for the project
        /// finish, target finish, sample count and reporting minute, accumulate across passes. The
        /// other lists and sets are working buffers that are cleared before reuse.
        /// actMinRemainingBeforeStall is read with the dictionary indexer, so every activity that
        /// is Executing at an interval start must already have an entry. Otherwise a
        /// KeyNotFoundException is thrown.
        /// </summary>
        internal static void simulateIntervals(System.Threading.CancellationToken token,
                        FSharpFunc<double,
                        Unit> reportFraction,
                        Simulation.SimulationParameters parameters,
                        ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs,
                        Customization.CustomizedDiff diff,
                        List<Simulation.SimulationEvent> events,
                        int periodStart,
                        int periodFinish,
                        double periodInvLength,
                        int periodReportingUnit,
                        ScheduleCalculationBuffers engineBuffers,
                        ForwardPassOutput forwardPassOutput,
                        Queue<ActivityStartedEvent> upcomingActualStarts,
                        Queue<ActivityFinishedEvent> upcomingActualFinishes,
                        Dictionary<int,
                        int> actMinRemainingBeforeStall,
                        TypedIndexArray<int> workingMinInIntervalByCalId,
                        TypedIndexArray<bool> actWasPushed,
                        TypedIndexArray<bool> actIsBeingPushed,
                        TypedIndexArray<bool> actIsShifting,
                        HashSet<int> pseudoShiftingALAPActs,
                        Engine.ImpulseData impulseData,
                        FSharpFunc<ForwardPassOutput,
                        int> getTargetFinish,
                        int[] actRemStartsCopy,
                        List<int> postponingActivities,
                        List<int> executingActivities,
                        List<int> stallingActivities,
                        HashSet<int> activeActivities,
                        List<int> startingActivities,
                        List<int> finishingActivities,
                        HashSet<(int,
                        int)> startingEarlyActivities,
                        HashSet<(int,
                        int)> finishingEarlyActivities,
                        List<int> executingActivitiesWithFinishJump,
                        HashSet<int> activitiesIgnoringStartJump,
                        List<Simulation.StartJump> startJumps,
                        List<Simulation.FinishJump> finishJumps,
                        List<Simulation.ActivityInterval> activityIntervals,
                        List<Simulation.EarlyActual> earlyActuals,
                        List<Simulation.DurationConsumptionInterval> consumptionIntervals,
                        FSharpRef<BackwardPassOutput> backwardPassOutputA,
                        FSharpRef<BackwardPassOutput> backwardPassOutputB,
                        FSharpRef<int> maxProjectFinish,
                        FSharpRef<int> currTargetFinish,
                        FSharpRef<int> nextFutureRemStart,
                        FSharpRef<bool> isCriticalShiftingActivity,
                        FSharpRef<int> numSamples,
                        FSharpRef<int> nextReportingMin,
                        int intervalStart) {
            while (true) {
                numSamples.contents = numSamples.contents + 1;
                // Snapshots the remaining starts before the impulse reschedule overwrites
                // forwardPassOutput. The finish-jump scan below must see which activities were due
                // to start at intervalStart before this pass.
                System.Array.Copy(forwardPassOutput.actRemStarts.rawArrayUnsafe, actRemStartsCopy, actRemStartsCopy.Length);
                // The engine fills forwardPassOutput and writes its backward pass into the B
                // buffer. The A buffer still holds the previous backward pass, so the code below
                // can compare old floats with the new weak-criticality flags.
                Primavera.Scheduling.Engine.scheduleWithImpulse(Engine.Impulse.NewSoftDependenciesChanged, impulseData, parameters.target, scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
                updateMaxProjectFinish(maxProjectFinish, forwardPassOutput);
                var targetFinish = getTargetFinish.Invoke(forwardPassOutput);
                // Finish jumps are recorded only when the impulse pushed the target finish later.
                // An unchanged or earlier finish records nothing.
                if (targetFinish > currTargetFinish.contents) {
                    finishJumps.Clear();
                    var actStatuses = forwardPassOutput.actStatuses;
                    for (var actIntId = 0; actIntId < actRemStartsCopy.Length; actIntId++) {
                        var actIx = actIntId;
                        // Uses the pre-impulse snapshot, so only activities that were scheduled to
                        // start exactly at intervalStart, and that were not already pushed, are
                        // considered.
                        if (actRemStartsCopy[actIntId] == intervalStart && !actWasPushed.rawArrayUnsafe[actIx]) {
                            switch (actStatuses.rawArrayUnsafe[actIx]) {
                                case ActivityStatus.Waiting:
                                    // Criticality is judged on the previous pass's floats in A. An
                                    // activity counts as critical when its float is zero or
                                    // negative, for example a start float of -30.
                                    var startIsCritical = backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[actIx] <= 0;
                                    var finishIsCritical = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actIx] <= 0;
                                    if (startIsCritical || finishIsCritical) {
                                        // The weak-criticality flags come from the fresh pass in
                                        // B. The jump is marked as allocating critically only when
                                        // neither of its critical ends is flagged weakly critical
                                        // there.
                                        var wouldBeBlockedByCriticalSuspension = (startIsCritical && backwardPassOutputB.contents.actStartIsWeaklyCritical.rawArrayUnsafe[actIx]) || (finishIsCritical && backwardPassOutputB.contents.actFinishIsWeaklyCritical.rawArrayUnsafe[actIx]);
                                        var willAllocateCritically = !wouldBeBlockedByCriticalSuspension;
                                        finishJumps.Add(new Simulation.FinishJump(actIx, true, willAllocateCritically));
                                    } else {
                                    }
                                    break;
                                case ActivityStatus.Executing:
                                    // An executing activity takes part only once it has no minutes
                                    // left before stalling. The false flag distinguishes these
                                    // entries from the waiting ones above.
                                    if (actMinRemainingBeforeStall[actIx] == 0) {
                                        if (backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actIx] <= 0) {
                                            var wouldBeBlockedByCriticalSuspension = backwardPassOutputB.contents.actFinishIsWeaklyCritical.rawArrayUnsafe[actIx];
                                            var willAllocateCritically = !wouldBeBlockedByCriticalSuspension;
                                            finishJumps.Add(new Simulation.FinishJump(actIx, false, willAllocateCritically));
                                        } else {
                                        }
                                    } else {
                                    }
                                    break;
                            }
                        } else {
                        }
                    }
                    if (finishJumps.Count > 0) {
                        // The event is instantaneous, starting and ending at intervalStart. Its
                        // delta is how far the impulse moved the target finish, for example 1500 -
                        // 1440 = 60.
                        events.Add(new Simulation.SimulationEvent(events.Count, intervalStart, intervalStart, targetFinish - currTargetFinish.contents, Simulation.SimulationEventDetail.NewFinishJumps(finishJumps.ToArray())));
                    } else {
                    }
                } else {
                }
                (backwardPassOutputA.contents, backwardPassOutputB.contents) = (backwardPassOutputB.contents, backwardPassOutputA.contents);
                // The swap just above made A the impulse pass's backward output and freed B for
                // the next engine call. This happens whether or not a jump was recorded.
                currTargetFinish.contents = targetFinish;
                postponingActivities.Clear();
                executingActivities.Clear();
                stallingActivities.Clear();
                activeActivities.Clear();
                // Int32.MaxValue means no later activity start has been found. This sentinel is
                // kept through the min over all candidates below.
                nextFutureRemStart.contents = Int32.MaxValue;
                var actInputss = scheduleInputs.activities;
                for (var actId = 0; actId < forwardPassOutput.actRemStarts.rawArrayUnsafe.Length; actId++) {
                    var actIx = actId;
                    var remStart = forwardPassOutput.actRemStarts.rawArrayUnsafe[actIx];
                    // Only activities whose current remaining start equals intervalStart and that
                    // are not being pushed are classified. Each of them must also have bit 7 of
                    // exists_hasSuspension set.
                    if (remStart == intervalStart && !actIsBeingPushed.rawArrayUnsafe[actIx]) {
                        var actInputs = actInputss.rawArrayUnsafe[actIx];
                        if ((actInputs.exists_hasSuspension & (1 << 7)) != 0) {
                            var actStatuses = forwardPassOutput.actStatuses;
                            switch (actStatuses.rawArrayUnsafe[actIx]) {
                                case ActivityStatus.Waiting:
                                    postponingActivities.Add(actIx);
                                    activeActivities.Add(actIx);
                                    break;
                                case ActivityStatus.Executing:
                                    // A zero stall budget means the activity would stall in this
                                    // interval rather than make progress, so it is sorted apart
                                    // from the activities that are still consuming duration.
                                    if (actMinRemainingBeforeStall[actIx] == 0) {
                                        stallingActivities.Add(actIx);
                                    } else {
                                        executingActivities.Add(actIx);
                                    }
                                    activeActivities.Add(actIx);
                                    break;
                                default: {
                                }
                                break;
                            }
                        } else {
                        }
                    } else if (remStart > intervalStart && (!actIsShifting.rawArrayUnsafe[actIx] || pseudoShiftingALAPActs.Contains(actIx))) {
                        var actInputs = actInputss.rawArrayUnsafe[actIx];
                        if ((actInputs.exists_hasSuspension & (1 << 7)) != 0) {
                            nextFutureRemStart.contents = Math.Min(nextFutureRemStart.contents, remStart);
                        } else {
                        }
                    } else {
                    }
                }
                // The engine reports relative minutes, with MaxValue meaning never. Adding
                // intervalStart only to finite values keeps the sentinel from wrapping into a
                // negative time.
                var nextPotentialIsShiftingChangeTime = impulseData.minUntilNextPotentialIsShiftingChange == Int32.MaxValue ? Int32.MaxValue : intervalStart + impulseData.minUntilNextPotentialIsShiftingChange;
                var nextStartJumpTime = impulseData.minUntilNextStartJump == Int32.MaxValue ? Int32.MaxValue : intervalStart + impulseData.minUntilNextStartJump;
                var nextFinishJumpTime = impulseData.minUntilNextFinishJump == Int32.MaxValue ? Int32.MaxValue : intervalStart + impulseData.minUntilNextFinishJump;
                // Only each queue's head is read, as the earliest pending actual. The dequeue
                // loops below likewise stop at the first entry whose time differs.
                var nextActualStart = upcomingActualStarts.Count > 0 ? upcomingActualStarts.Peek().actualStart : Int32.MaxValue;
                var nextActualFinish = upcomingActualFinishes.Count > 0 ? upcomingActualFinishes.Peek().actualFinish : Int32.MaxValue;
                // Takes the smallest stall budget among executing activities and adds it to
                // intervalStart as a plain offset. For example, budgets of 120 and 45 at
                // intervalStart 1000 give 1045. No executing activities leaves MaxValue.
                var earliestActualFinish = SeqModule.Fold(FuncConvert.FromFunc<int, int, int>(Math.Min), Int32.MaxValue, SeqModule.Map(FuncConvert.FromFunc<int, int>(execActId => actMinRemainingBeforeStall[execActId]), executingActivities));
                var nextFinishTime = earliestActualFinish == Int32.MaxValue ? Int32.MaxValue : intervalStart + earliestActualFinish;
                isCriticalShiftingActivity.contents = false;
                var startTotalFloats = backwardPassOutputA.contents.actStartTotalFloats;
                var finishTotalFloats = backwardPassOutputA.contents.actFinishTotalFloats;
                // The loop stops at the first hit, so isCriticalShiftingActivity only reports
                // whether any such activity exists.
                for (var actId = 0; actId < actIsShifting.rawArrayUnsafe.Length && !isCriticalShiftingActivity.contents; actId++) {
                    var actIx = actId;
                    var actInputs = scheduleInputs.activities.rawArrayUnsafe[actIx];
                    // && binds tighter than ||. The test is true for a critical finish with no
                    // actual finish, or for a critical start with no actual start, where a
                    // MaxValue actual means the actual is not set.
                    if (finishTotalFloats.rawArrayUnsafe[actIx] <= 0 && actInputs.actualFinish >= Int32.MaxValue || startTotalFloats.rawArrayUnsafe[actIx] <= 0 && actInputs.actualStart >= Int32.MaxValue) {
                        if (actIsShifting.rawArrayUnsafe[actIx] && !pseudoShiftingALAPActs.Contains(actIx)) {
                            isCriticalShiftingActivity.contents = true;
                        } else {
                        }
                    } else {
                    }
                }
                var nextDataDate = Int32.MaxValue;
                if (!isCriticalShiftingActivity.contents) {
                    // With a critical shifting activity present, this block is skipped and the
                    // data-date candidate stays at MaxValue.
                    var minFloatSinceDesiredFinish = Int32.MaxValue;
                    foreach (var actId in postponingActivities) {
                        var totalFloat = Math.Min(backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[actId], backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actId]);
                        // Float beyond nearCriticalMax is reduced by that margin, and smaller
                        // floats are kept whole. With nearCriticalMax 480, a float of 600 gives
                        // 120 and a float of 300 gives 300.
                        var floatSinceDesiredFinish = totalFloat > parameters.nearCriticalMax ? totalFloat - parameters.nearCriticalMax : totalFloat;
                        minFloatSinceDesiredFinish = Math.Min(minFloatSinceDesiredFinish, floatSinceDesiredFinish);
                    }
                    foreach (var actId in stallingActivities) {
                        var totalFloat = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actId];
                        var floatSinceDesiredFinish = totalFloat > parameters.nearCriticalMax ? totalFloat - parameters.nearCriticalMax : totalFloat;
                        minFloatSinceDesiredFinish = Math.Min(minFloatSinceDesiredFinish, floatSinceDesiredFinish);
                    }
                    var maxMinAfterIv = intervalStart + minFloatSinceDesiredFinish;
                    // When there are no postponing or stalling activities, MaxValue plus
                    // intervalStart wraps negative under default unchecked arithmetic. Any
                    // negative sum, including one from a negative float, maps back to no bound.
                    nextDataDate = maxMinAfterIv < 0 ? Int32.MaxValue : maxMinAfterIv;
                }
                // The interval ends at the earliest of the candidate times. periodFinish is always
                // among them, so nextInterval never passes the period end.
                var nextInterval = UtilFs.General.min9<int>(nextPotentialIsShiftingChangeTime, nextStartJumpTime, nextFinishJumpTime, nextActualStart, nextActualFinish, nextFinishTime, periodFinish, nextDataDate, nextFutureRemStart.contents);
                // intervalEnd starts at the start-jump time and moves to nextInterval only when an
                // executing activity gets a finish jump below. Equality later selects the jump
                // handling.
                var intervalEnd = nextStartJumpTime;
                executingActivitiesWithFinishJump.Clear();
                if (executingActivities.Count > 0) {
                    // Caches the working minutes in [intervalStart, nextInterval) once per
                    // calendar, because several activities can share a calendar. The buffer is
                    // indexed by calendar id.
                    for (var calId = 0; calId < scheduleInputs.calendars.rawArrayUnsafe.Length; calId++) {
                        workingMinInIntervalByCalId.rawArrayUnsafe[calId] = scheduleInputs.calendars.rawArrayUnsafe[calId].GetWorkingMinutesBetween(intervalStart, nextInterval);
                    }
                    
                    foreach (var execActId in executingActivities) {
                        var activityInputs = scheduleInputs.activities.rawArrayUnsafe[execActId];
                        var progressInMin = workingMinInIntervalByCalId.rawArrayUnsafe[activityInputs.calendarId];
                        var minRemainingBeforeStall = actMinRemainingBeforeStall[execActId];
                        // Progress is capped by the stall budget. With 300 working minutes, a
                        // budget of 200 and 500 remaining, progress is 200, the budget drops to 0
                        // and the remaining duration to 300.
                        var minProgressBeforeStall = Math.Min(progressInMin, minRemainingBeforeStall);
                        actMinRemainingBeforeStall[execActId] = minRemainingBeforeStall - minProgressBeforeStall;
                        var subsequentRemaining = activityInputs.remainingDuration - minProgressBeforeStall;
                        activityInputs.remainingDuration = subsequentRemaining;
                        // An activity that finishes its duration exactly at the interval end is
                        // checked against its calendar from nextInterval onward.
                        if (subsequentRemaining == 0) {
                            var followingNonworkingMin = scheduleInputs.calendars.rawArrayUnsafe[activityInputs.calendarId].GetRealTimeDistanceToNextNonworkingPeriodUnsafe(nextInterval);
                            var expectedWorkingMinCountUntilNextNonworkingPeriod = followingNonworkingMin;
                            // A distance of zero or less means nextInterval is already at a
                            // nonworking period on that calendar. The activity is then marked for
                            // a finish jump, and the interval end is pinned to nextInterval.
                            if (expectedWorkingMinCountUntilNextNonworkingPeriod <= 0) {
                                executingActivitiesWithFinishJump.Add(execActId);
                                intervalEnd = nextInterval;
                            } else {
                            }
                        } else {
                        }
                    }
                } else {
                }
                // The data date moves to the interval end before rescheduling, so the engine plans
                // everything after this point.
                scheduleInputs.dataDate = nextInterval;
                if (nextInterval == intervalEnd) {
                    foreach (var exec in executingActivitiesWithFinishJump) {
                        actIsShifting.rawArrayUnsafe[exec] = true;
                    }
                    // Finish-jump activities become shifting first, and the engine is told through
                    // the ShiftingChanged impulse. Otherwise a plain schedule is enough.
                    Primavera.Scheduling.Engine.scheduleWithImpulse(Engine.Impulse.ShiftingChanged, impulseData, parameters.target, scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
                } else {
                    Primavera.Scheduling.Engine.schedule(parameters.target, scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
                }
                updateMaxProjectFinish(maxProjectFinish, forwardPassOutput);
                var newTargetFinish = getTargetFinish.Invoke(forwardPassOutput);
                // The delta compares against the target finish that was stored after the impulse
                // pass at the interval start.
                var projFinishDelta = newTargetFinish - currTargetFinish.contents;
                activityIntervals.Clear();
                foreach (var startingActId in postponingActivities) {
                    var minFloat = Math.Min(backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[startingActId], backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[startingActId]);
                    // Uses the A buffer, which holds the interval-start floats, because the
                    // schedule above wrote into B. With nearCriticalMax 480, a float of 0 is
                    // Critical, 200 is NearCritical and 600 is NonCritical. A negative float falls
                    // into NearCritical.
                    var criticality = minFloat == 0 ? Simulation.Criticality.Critical : minFloat <= parameters.nearCriticalMax ? Simulation.Criticality.NearCritical : Simulation.Criticality.NonCritical;
                    activityIntervals.Add(new Simulation.ActivityInterval(startingActId, Simulation.IntervalStatus.Postponing, criticality));
                }
                foreach (var stallingActId in stallingActivities) {
                    var minFloat = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[stallingActId];
                    var criticality = minFloat == 0 ? Simulation.Criticality.Critical : minFloat <= parameters.nearCriticalMax ? Simulation.Criticality.NearCritical : Simulation.Criticality.NonCritical;
                    activityIntervals.Add(new Simulation.ActivityInterval(stallingActId, Simulation.IntervalStatus.Stalling, criticality));
                }
                foreach (var execActId in executingActivities) {
                    var minFloat = Math.Min(backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[execActId], backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[execActId]);
                    var criticality = minFloat == 0 ? Simulation.Criticality.Critical : minFloat <= parameters.nearCriticalMax ? Simulation.Criticality.NearCritical : Simulation.Criticality.NonCritical;
                    activityIntervals.Add(new Simulation.ActivityInterval(execActId, Simulation.IntervalStatus.Executing, criticality));
                }
                var interval = new Simulation.SimulationEvent(events.Count, intervalStart, nextInterval, projFinishDelta, Simulation.SimulationEventDetail.NewInterval(activityIntervals.ToArray()));
                events.Add(interval);
                (backwardPassOutputA.contents, backwardPassOutputB.contents) = (backwardPassOutputB.contents, backwardPassOutputA.contents);
                // After the swap above, A holds the backward pass computed at nextInterval, and B
                // is free again.
                currTargetFinish.contents = newTargetFinish;
                startingActivities.Clear();
                finishingActivities.Clear();
                // Dequeues only the actuals that fall exactly at nextInterval. Because
                // nextInterval is bounded by the queue heads, no head can already be earlier.
                while (upcomingActualStarts.Count > 0 && upcomingActualStarts.Peek().actualStart == nextInterval) {
                    startingActivities.Add(upcomingActualStarts.Dequeue().actId);
                }
                while (upcomingActualFinishes.Count > 0 && upcomingActualFinishes.Peek().actualFinish == nextInterval) {
                    finishingActivities.Add(upcomingActualFinishes.Dequeue().actId);
                }
                // This jump handling runs only when the interval ended at the start-jump time or
                // at a finish-jump boundary set above.
                if (nextInterval == intervalEnd) {
                    activitiesIgnoringStartJump.Clear();
                    foreach (var finActId in finishingActivities) {
                        // A finishing activity is recorded as done only if it was active in this
                        // interval and its scheduled remaining finish matches nextInterval. It is
                        // then excluded from start jumps.
                        if (activeActivities.Contains(finActId) && forwardPassOutput.actRemFinishes.rawArrayUnsafe[finActId] == nextInterval) {
                            activitiesIgnoringStartJump.Add(finActId);
                            var finActInputs = scheduleInputs.activities.rawArrayUnsafe[finActId];
                            // An actual start of MaxValue means none was recorded, so the finish
                            // time doubles as the actual start.
                            if (finActInputs.actualStart >= Int32.MaxValue) {
                                finActInputs.actualStart = nextInterval;
                            } else {
                            }
                            finActInputs.actualFinish = nextInterval;
                            finActInputs.remainingDuration = 0;
                        } else {
                        }
                    }
                    Primavera.Scheduling.Engine.schedule(parameters.target, scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputB.contents);
                    updateMaxProjectFinish(maxProjectFinish, forwardPassOutput);
                    var targetFinish_2 = getTargetFinish.Invoke(forwardPassOutput);
                    // Start jumps are recorded only if this reschedule moved the target finish
                    // later. Each jump candidate uses the floats from A and the weak-criticality
                    // flags from the fresh pass in B.
                    if (targetFinish_2 > currTargetFinish.contents) {
                        startJumps.Clear();
                        foreach (var actId in postponingActivities) {
                            var startIsCritical = backwardPassOutputA.contents.actStartTotalFloats.rawArrayUnsafe[actId] <= 0;
                            var finishIsCritical = backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actId] <= 0;
                            // Activities that were just given actuals are skipped, because their
                            // jump is represented by the recorded finish instead.
                            if ((startIsCritical || finishIsCritical) && !activitiesIgnoringStartJump.Contains(actId)) {
                                var wouldBeBlockedByCriticalSuspension = (startIsCritical && backwardPassOutputB.contents.actStartIsWeaklyCritical.rawArrayUnsafe[actId]) || (finishIsCritical && backwardPassOutputB.contents.actFinishIsWeaklyCritical.rawArrayUnsafe[actId]);
                                var willAllocateCritically = !wouldBeBlockedByCriticalSuspension;
                                startJumps.Add(new Simulation.StartJump(actId, true, willAllocateCritically));
                            } else {
                            }
                        }
                        foreach (var actId in stallingActivities) {
                            if (backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actId] <= 0 && !activitiesIgnoringStartJump.Contains(actId)) {
                                var wouldBeBlockedByCriticalSuspension = backwardPassOutputB.contents.actFinishIsWeaklyCritical.rawArrayUnsafe[actId];
                                var willAllocateCritically = !wouldBeBlockedByCriticalSuspension;
                                startJumps.Add(new Simulation.StartJump(actId, false, willAllocateCritically));
                            } else {
                            }
                        }
                        // A finish-jump activity yields a start jump only if its remaining
                        // duration is still zero and its finish float is critical.
                        foreach (var actId in executingActivitiesWithFinishJump) {
                            if (scheduleInputs.activities.rawArrayUnsafe[actId].remainingDuration == 0 && backwardPassOutputA.contents.actFinishTotalFloats.rawArrayUnsafe[actId] <= 0 && !activitiesIgnoringStartJump.Contains(actId)) {
                                var wouldBeBlockedByCriticalSuspension = backwardPassOutputB.contents.actFinishIsWeaklyCritical.rawArrayUnsafe[actId];
                                var willAllocateCritically = !wouldBeBlockedByCriticalSuspension;
                                startJumps.Add(new Simulation.StartJump(actId, false, willAllocateCritically));
                            } else {
                            }
                        }
                        if (startJumps.Count > 0) {
                            events.Add(new Simulation.SimulationEvent(events.Count, nextInterval, nextInterval, targetFinish_2 - currTargetFinish.contents, Simulation.SimulationEventDetail.NewStartJumps(startJumps.ToArray())));
                        } else {
                        }
                    } else {
                    }
                    (backwardPassOutputA.contents, backwardPassOutputB.contents) = (backwardPassOutputB.contents, backwardPassOutputA.contents);
                    currTargetFinish.contents = targetFinish_2;
                } else {
                }
                var actInputss_2 = scheduleInputs.activities;
                var topo = scheduleInputs.topoSortedActivityIds;
                var topoOff = scheduleInputs.activeActivityOffset;
                // Advances the offset along the topological order past activities that already
                // have an actual finish, or that lack bit 7. It stops at the first one that has
                // neither, so the offset only ever moves forward.
                while (topoOff < topo.Length) {
                    var actIx = topo[topoOff];
                    var actInputs = actInputss_2.rawArrayUnsafe[actIx];
                    if (actInputs.actualFinish < Int32.MaxValue || (actInputs.exists_hasSuspension & (1 << 7)) == 0) {
                        topoOff = topoOff + 1;
                    } else {
                        break;
                    }
                }
                scheduleInputs.activeActivityOffset = topoOff;
                // Records the actuals at nextInterval using the latest backward pass in A and the
                // activities dequeued above. It also receives the ref cells that hold the current
                // target and project finish.
                recordIntervalActuals(parameters, scheduleInputs, diff, events, engineBuffers, forwardPassOutput, actMinRemainingBeforeStall, getTargetFinish, startingActivities, finishingActivities, startingEarlyActivities, finishingEarlyActivities, earlyActuals, backwardPassOutputA, backwardPassOutputB, maxProjectFinish, currTargetFinish, nextInterval);
                // A consumption record is kept only for intervals in which some activity actually
                // consumed duration.
                if (executingActivities.Count > 0) {
                    consumptionIntervals.Add(new Simulation.DurationConsumptionInterval(intervalStart, nextInterval, executingActivities.ToArray()));
                } else {
                }
                // Progress is reported as a fraction of the period. With periodStart 0,
                // periodInvLength 0.0001 and nextInterval 2500, the reported value is 0.25.
                if (nextInterval >= nextReportingMin.contents) {
                    reportFraction.Invoke((nextInterval - periodStart) * periodInvLength);
                    // Steps the next reporting minute past nextInterval in whole reporting units,
                    // for example from 2000 to 3000 with a unit of 1000. The unit must be positive
                    // for this loop to end.
                    while (nextInterval >= nextReportingMin.contents) {
                        nextReportingMin.contents = nextReportingMin.contents + periodReportingUnit;
                    }
                } else {
                }
                intervalStart = nextInterval;
                if (intervalStart >= periodFinish) break;
                // Cancellation is polled on every eighth sample of the shared counter, and only
                // after a whole interval has been recorded.
                if ((numSamples.contents & 7) == 0) {
                    token.ThrowIfCancellationRequested();
                } else {
                }
            }
        }

    }
}
