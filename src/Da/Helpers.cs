/*
 * Turns scheduling values into display text: working durations, relationship types, activity
 * constraints and activity types. It also wraps a task that returns a Result into an Elmish
 * command, defines two colors, and reads the predecessor and successor lists of a unified network.
 * printConstraint and printConstraintAbbrev switch on the constraint case. For an early/late date
 * pair they call the matching early and late helpers and join the parts with " & ", always putting
 * the early part first. The GlobalNetwork methods use per-activity handles (offset, count) into
 * flat relationship arrays. Two of them filter those relationships through a flag array indexed by
 * relationship id.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Primavera;

namespace Da
{
    public static class Helpers
    {
        /// <summary>
        /// Picks the unit from the size of the duration. Under 60 minutes it shows raw minutes,
        /// under one working day it shows hours, and otherwise it shows days, each with at most one
        /// decimal. The sign comes from minutes, so negatives keep it. Example with 8 hours per
        /// day: -45 gives "-45 wm", 90 gives "1.5 wh", and 720 gives 720/480 = "1.5 wd".
        /// </summary>
        public static string getWorkingDurationString(TimeConversionFactors conversionFactors, int minutes)
        {
            // The absolute value is compared so that a negative duration picks the same unit as
            // its positive counterpart.
            int absMinutes = Math.Abs(minutes);

            if (absMinutes < 60)
            {
                return minutes.ToString() + " wm";
            }

            double hpd = conversionFactors.HoursPerDay;

            // The threshold is one working day in minutes, for example 8 * 60 = 480. If
            // HoursPerDay is 1 or less, every value of 60 minutes or more goes straight to days.
            if (absMinutes < hpd * 60.0)
            {
                return string.Format("{0:0.#} wh", minutes / 60.0);
            }

            return string.Format("{0:0.#} wd", minutes / (hpd * 60.0));
        }

        /// <summary>
        /// Maps each of the four relationship types to its two-letter code. Any other value throws
        /// instead of returning text.
        /// </summary>
        public static string printRelTypeAbbrev(RelationshipType relType)
        {
            switch (relType)
            {
                case RelationshipType.FinishStart:
                    return "FS";
                case RelationshipType.StartStart:
                    return "SS";
                case RelationshipType.FinishFinish:
                    return "FF";
                case RelationshipType.StartFinish:
                    return "SF";
                default:
                    throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Only FinishOnOrAfter is tested. Any other case is cast to StartOnOrAfter, so a value of
        /// neither case throws InvalidCastException at the cast.
        /// </summary>
        internal static string printEarlyConstraint(EarlyDateConstraint earlyConstraint)
        {
            if (earlyConstraint is EarlyDateConstraint.FinishOnOrAfter finishOnOrAfter)
            {
                return "Finish On Or After " + Shared.Helpers.getNiceDateTimeStringWithYear(finishOnOrAfter.Item);
            }

            var startOnOrAfter = (EarlyDateConstraint.StartOnOrAfter)earlyConstraint;
            return "Start On Or After " + Shared.Helpers.getNiceDateTimeStringWithYear(startOnOrAfter.Item);
        }

        /// <summary>
        /// Same shape as the early version: FinishOnOrBefore is tested, and everything else is cast
        /// to StartOnOrBefore.
        /// </summary>
        internal static string printLateConstraint(LateDateConstraint lateConstraint)
        {
            if (lateConstraint is LateDateConstraint.FinishOnOrBefore finishOnOrBefore)
            {
                return "Finish On Or Before " + Shared.Helpers.getNiceDateTimeStringWithYear(finishOnOrBefore.Item);
            }

            var startOnOrBefore = (LateDateConstraint.StartOnOrBefore)lateConstraint;
            return "Start On Or Before " + Shared.Helpers.getNiceDateTimeStringWithYear(startOnOrBefore.Item);
        }

        /// <summary>
        /// Abbreviated form of printEarlyConstraint, with the same test-then-cast structure and the
        /// same date formatting.
        /// </summary>
        internal static string printEarlyConstraintAbbrev(EarlyDateConstraint earlyConstraint)
        {
            if (earlyConstraint is EarlyDateConstraint.FinishOnOrAfter finishOnOrAfter)
            {
                return "FOOA " + Shared.Helpers.getNiceDateTimeStringWithYear(finishOnOrAfter.Item);
            }

            var startOnOrAfter = (EarlyDateConstraint.StartOnOrAfter)earlyConstraint;
            return "SOOA " + Shared.Helpers.getNiceDateTimeStringWithYear(startOnOrAfter.Item);
        }

        /// <summary>
        /// Abbreviated form of printLateConstraint, with the same test-then-cast structure.
        /// </summary>
        internal static string printLateConstraintAbbrev(LateDateConstraint lateConstraint)
        {
            if (lateConstraint is LateDateConstraint.FinishOnOrBefore finishOnOrBefore)
            {
                return "FOOB " + Shared.Helpers.getNiceDateTimeStringWithYear(finishOnOrBefore.Item);
            }

            var startOnOrBefore = (LateDateConstraint.StartOnOrBefore)lateConstraint;
            return "SOOB " + Shared.Helpers.getNiceDateTimeStringWithYear(startOnOrBefore.Item);
        }

        /// <summary>
        /// Short codes, used where space is tight. The cases and their order match printConstraint,
        /// so the two outputs stay parallel.
        /// </summary>
        public static string printConstraintAbbrev(ActivityConstraint activityConstraint)
        {
            switch (activityConstraint)
            {
                case ActivityConstraint.StartOn startOn:
                    return "SO " + Shared.Helpers.getNiceDateTimeStringWithYear(startOn.Item);
                case ActivityConstraint.FinishOn finishOn:
                    return "FO " + Shared.Helpers.getNiceDateTimeStringWithYear(finishOn.Item);
                case ActivityConstraint.MandatoryStart mandatoryStart:
                    return "MSO " + Shared.Helpers.getNiceDateTimeStringWithYear(mandatoryStart.Item);
                case ActivityConstraint.MandatoryFinish mandatoryFinish:
                    return "MFO " + Shared.Helpers.getNiceDateTimeStringWithYear(mandatoryFinish.Item);
                // EarlyDate carries a tuple: a required early constraint plus an optional late
                // one.
                case ActivityConstraint.EarlyDate earlyDate:
                    {
                        EarlyDateConstraint earlyConstraint = earlyDate.Item.Item1;
                        FSharpValueOption<LateDateConstraint> lateConstraint = earlyDate.Item.Item2;

                        // With no late part, only the early text is returned, so no trailing " & "
                        // appears.
                        if (lateConstraint.IsNone)
                        {
                            return printEarlyConstraintAbbrev(earlyConstraint);
                        }

                        // Example: an early StartOnOrAfter paired with a late FinishOnOrBefore
                        // prints "SOOA <date> & FOOB <date>".
                        return printEarlyConstraintAbbrev(earlyConstraint) + " & " + printLateConstraintAbbrev(lateConstraint.Item);
                    }
                // LateDate holds the late constraint first in its tuple. The output still prints
                // the early part first, so both pair cases read in the same order.
                case ActivityConstraint.LateDate lateDate:
                    {
                        LateDateConstraint lateConstraint = lateDate.Item.Item1;
                        FSharpValueOption<EarlyDateConstraint> earlyConstraint = lateDate.Item.Item2;

                        if (earlyConstraint.IsNone)
                        {
                            return printLateConstraintAbbrev(lateConstraint);
                        }

                        return printEarlyConstraintAbbrev(earlyConstraint.Item) + " & " + printLateConstraintAbbrev(lateConstraint);
                    }
                // Every case not matched above ends here. Only IsAsLateAsPossible yields "ALAP",
                // and any other remaining case prints as "ASAP".
                default:
                    return activityConstraint.IsAsLateAsPossible ? "ALAP" : "ASAP";
            }
        }

        /// <summary>
        /// Full-word counterpart of printConstraintAbbrev. It uses the same case dispatch and the
        /// same early-before-late ordering for pairs.
        /// </summary>
        public static string printConstraint(ActivityConstraint activityConstraint)
        {
            switch (activityConstraint)
            {
                case ActivityConstraint.StartOn startOn:
                    return "Start On " + Shared.Helpers.getNiceDateTimeStringWithYear(startOn.Item);
                case ActivityConstraint.FinishOn finishOn:
                    return "Finish On " + Shared.Helpers.getNiceDateTimeStringWithYear(finishOn.Item);
                case ActivityConstraint.MandatoryStart mandatoryStart:
                    return "Mandatory Start On " + Shared.Helpers.getNiceDateTimeStringWithYear(mandatoryStart.Item);
                case ActivityConstraint.MandatoryFinish mandatoryFinish:
                    return "Mandatory Finish On " + Shared.Helpers.getNiceDateTimeStringWithYear(mandatoryFinish.Item);
                case ActivityConstraint.EarlyDate earlyDate:
                    {
                        EarlyDateConstraint earlyConstraint = earlyDate.Item.Item1;
                        FSharpValueOption<LateDateConstraint> lateConstraint = earlyDate.Item.Item2;

                        // A missing late part means only the early sentence is shown.
                        if (lateConstraint.IsNone)
                        {
                            return printEarlyConstraint(earlyConstraint);
                        }

                        return printEarlyConstraint(earlyConstraint) + " & " + printLateConstraint(lateConstraint.Item);
                    }
                case ActivityConstraint.LateDate lateDate:
                    {
                        LateDateConstraint lateConstraint = lateDate.Item.Item1;
                        FSharpValueOption<EarlyDateConstraint> earlyConstraint = lateDate.Item.Item2;

                        if (earlyConstraint.IsNone)
                        {
                            return printLateConstraint(lateConstraint);
                        }

                        // The early part is printed before the late part even though it is the
                        // second tuple item here.
                        return printEarlyConstraint(earlyConstraint.Item) + " & " + printLateConstraint(lateConstraint);
                    }
                default:
                    // Any case not matched above falls back to "As Soon As Possible" unless it is
                    // the as-late-as-possible case.
                    return activityConstraint.IsAsLateAsPossible ? "As Late As Possible" : "As Soon As Possible";
            }
        }

        /// <summary>
        /// Unlike printRelTypeAbbrev, an unrecognised value does not throw; it prints "Unknown".
        /// </summary>
        public static string printActivityType(ActivityType activityType)
        {
            switch (activityType)
            {
                case ActivityType.TaskDependent:
                    return "Task Dependent";
                case ActivityType.StartMilestone:
                    return "Start Milestone";
                case ActivityType.FinishMilestone:
                    return "Finish Milestone";
                case ActivityType.LevelOfEffort:
                    return "Level of Effort";
                case ActivityType.WbsSummary:
                    return "WBS Summary";
                default:
                    return "Unknown";
            }
        }

        public static class Cmd
        {
            /// <summary>
            /// Builds an Elmish command from a task factory. A successful task with an Ok result
            /// dispatches onOk(value), and one with an Error result dispatches onErr(error). An
            /// exception raised by the task or its await dispatches onExn. getTask runs only when
            /// the command executes, not when this method is called.
            /// </summary>
            public static FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> OfTaskResult<TOk, TError, TMsg>(
                FSharpFunc<Unit, System.Threading.Tasks.Task<FSharpResult<TOk, TError>>> getTask,
                FSharpFunc<TOk, TMsg> onOk,
                FSharpFunc<TError, TMsg> onErr,
                FSharpFunc<Exception, TMsg> onExn)
            {
                // The task is bridged to F# Async through AwaitTask, because Cmd.OfAsync.either
                // expects an async-returning function.
                return global::Elmish.Cmd.OfAsync.either<Unit, FSharpResult<TOk, TError>, TMsg>(
                    FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<TOk, TError>>>(
                        x => FSharpAsync.AwaitTask(getTask.Invoke(x))),
                    null,
                    FuncConvert.FromFunc<FSharpResult<TOk, TError>, TMsg>(
                        result => result.IsError
                            ? onErr.Invoke(result.ErrorValue)
                            : onOk.Invoke(result.ResultValue)),
                    onExn);
            }
        }

        public static class Colors
        {
            public static Shared.Color black { get; } = new Shared.Color(0, 0, 0);

            public static Shared.Color gray { get; } = new Shared.Color(180, 180, 180);
        }

        public static class GlobalNetwork
        {
            /// <summary>
            /// The handle stored at the activity index gives an offset and a count into the flat
            /// predecessor array. The returned span views that slice without copying. An activity
            /// index outside the handle array, or a bad handle, throws.
            /// </summary>
            public static ReadOnlySpan<Types.UnifiedRel> getPredecessors(Types.UnifiedNetwork network, int activity)
            {
                var handle = network.unifiedPredHandles.rawArrayUnsafe[activity];
                return new ReadOnlySpan<Types.UnifiedRel>(network.unifiedPredRels.rawArrayUnsafe, handle.offset, handle.count);
            }

            /// <summary>
            /// Mirrors getPredecessors, but uses the successor handles and the successor
            /// relationship array.
            /// </summary>
            public static ReadOnlySpan<Types.UnifiedRel> getSuccessors(Types.UnifiedNetwork network, int activity)
            {
                var handle = network.unifiedSuccHandles.rawArrayUnsafe[activity];
                return new ReadOnlySpan<Types.UnifiedRel>(network.unifiedSuccRels, handle.offset, handle.count);
            }

            /// <summary>Fills succs with the successor relationships of activity that exist (relExists by relationship id).</summary>
            public static void getExistingSuccessors(Types.UnifiedNetwork network, UtilFs.Collections.TypedIndexArray<bool> relExists, int activity, System.Collections.Generic.List<Types.UnifiedRel> succs)
            {
                // The list is cleared first, so a caller can reuse one buffer across many
                // activities. Its previous contents are lost.
                succs.Clear();
                foreach (Types.UnifiedRel rel in getSuccessors(network, activity))
                {
                    // relExists is indexed by relationship id, not by position in the span, so it
                    // must cover every id the network uses.
                    if (relExists.rawArrayUnsafe[rel.id])
                        succs.Add(rel);
                }
            }

            /// <summary>
            /// Counts only predecessors whose relationship flag is set. An activity with none, or
            /// with all flags cleared, gives 0.
            /// </summary>
            public static int getNumExistingPredecessors(Types.UnifiedNetwork network, UtilFs.Collections.TypedIndexArray<bool> relExists, int activity)
            {
                int count = 0;
                foreach (Types.UnifiedRel rel in getPredecessors(network, activity))
                {
                    if (relExists.rawArrayUnsafe[rel.id])
                        count++;
                }
                return count;
            }
        }
    }
}
