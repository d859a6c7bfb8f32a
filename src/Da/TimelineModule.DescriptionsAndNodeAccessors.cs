/*
 * Turns simulation event partitions into display text for timeline nodes, and reads values from a
 * timeline node tree by walking up or down its parent and child links. Event start and finish are
 * minute offsets from the schedule's base date. getProgressEventDescription picks a layout by
 * partition scheme. The weekly scheme then cascades from getWeeklyPartitionDescription to
 * getWeekAlignedStartDescription, getWeekUnalignedStartDescription and getDayAlignmentDescription,
 * depending on whether each end falls on a midnight or a Sunday midnight. Each description step
 * returns the text fragments together with a duration type for that layout. The node accessors
 * find the nearest node whose type they handle and throw when none exists up to the root.
 */
namespace Da
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using System;

    public static partial class TimelineModule
    {
        /// <summary>
        /// Describes one event of a weekly partition and classifies its duration. Equal start and
        /// finish make an Instant shown as a full date-time. A week-aligned end is midnight on a
        /// Sunday. When both ends are week-aligned, the normal text is only the start's short date
        /// and the detail text adds "through end of week", typed Week. For example, Sunday 00:00 to
        /// the next Sunday 00:00 shows "Sun, M/d" with that suffix. Other cases are handed on with
        /// the alignment flags already computed, so the helpers need not recompute them. Callers
        /// pass null for the trailing Unit argument.
        /// </summary>
        internal static ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType> getWeeklyPartitionDescription(SimulationEventPartition @event, DateTime startDt, DateTime finishDt, Unit unitVar)
        {
            Da.Shared.TextFragment[] description;
            if(@event.start == @event.finish)
            {
                description = Da.Shared.Helpers.getNiceDateTimeFragments(startDt);
                return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Instant);
            }
            else
            {
                // A DateTime is day-aligned when it equals its own Date, that is, its time of day
                // is exactly midnight.
                bool startDtIsDayAligned = startDt.Date.Equals(startDt);
                bool startDtIsWeekAligned = startDtIsDayAligned && (startDt.DayOfWeek == DayOfWeek.Sunday);
                bool finishDtIsDayAligned = finishDt.Date.Equals(finishDt);
                bool finishDtIsWeekAligned = finishDtIsDayAligned && (finishDt.DayOfWeek == DayOfWeek.Sunday);
                // The collector builds the longer detail text; the bare description array is kept
                // separately as the shorter normal text.
                var arr = new Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment>();
                if(startDtIsWeekAligned && finishDtIsWeekAligned)
                {
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d"), Da.Shared.TextFragmentEmphasis.Emphasized)
                    };
                    arr.AddMany(description);
                    arr.Add(new Da.Shared.TextFragment(" \u2006through end of week", Da.Shared.TextFragmentEmphasis.Plain));
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, arr.Close()), Da.Shared.TimelineEventDurationType.Week);
                }
                else if(startDtIsWeekAligned)
                {
                    // Only the start is a Sunday midnight; the finish may still be a midnight on
                    // another weekday.
                    return Da.TimelineModule.getWeekAlignedStartDescription(@event, startDt, finishDt, finishDtIsDayAligned, null);
                }
                else
                {
                    // The start is not a Sunday midnight. The day-alignment flags let the helper
                    // test for plain midnights as well.
                    return Da.TimelineModule.getWeekUnalignedStartDescription(@event, startDt, finishDt, startDtIsDayAligned, finishDtIsDayAligned, finishDtIsWeekAligned, null);
                }
            }
        }

        /// <summary>
        /// Describes a weekly-scheme event that starts at midnight on a Sunday and does not also
        /// end on one. Every branch uses the same fragments for normal and detail text. If the
        /// finish is a midnight, a span of exactly 1440 minutes (one day) is a Day. A longer span
        /// is shown as a range ending on the last whole day included. A finish later on the start's
        /// date shows only the finish time, and any other finish shows its full date-time.
        /// </summary>
        internal static ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType> getWeekAlignedStartDescription(SimulationEventPartition @event, DateTime startDt, DateTime finishDt, bool finishDtIsDayAligned, Unit unitVar)
        {
            Da.Shared.TextFragment[] description;
            if(finishDtIsDayAligned)
            {
                // Compares raw minute offsets, so exactly 1440 minutes means the event covers only
                // the start day.
                if(@event.finish - @event.start == 1440)
                {
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized),
                        new Da.Shared.TextFragment("through end of day", Da.Shared.TextFragmentEmphasis.Plain)
                    };
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Day);
                }
                else
                {
                    // A midnight finish marks the start of the first excluded day, so stepping
                    // back one day prints the last included day. For example, Sunday 00:00 to
                    // Wednesday 00:00 prints "Sun, … through Tue, …".
                    var finishDtExclusivePrintable = finishDt.AddDays(-1);
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized),
                        new Da.Shared.TextFragment("\u2006through\u2006 ", Da.Shared.TextFragmentEmphasis.Plain),
                        new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("M/d"), Da.Shared.TextFragmentEmphasis.Emphasized)
                    };
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Interval);
                }
            }
            else if(finishDt.Date.Equals(startDt.Date))
            {
                description = new Da.Shared.TextFragment[]
                {
                    new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                    new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized),
                    new Da.Shared.TextFragment($"until {Da.Shared.Helpers.getNiceTimeString(finishDt)}", Da.Shared.TextFragmentEmphasis.Plain)
                };
                return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.DayInterval);
            }
            else
            {
                var arr = new Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment>();
                arr.Add(new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued));
                arr.Add(new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized));
                arr.Add(new Da.Shared.TextFragment("until ", Da.Shared.TextFragmentEmphasis.Plain));
                // AddManyAndClose appends the finish's full date-time fragments and yields the
                // finished array in one call.
                description = arr.AddManyAndClose(Da.Shared.Helpers.getNiceDateTimeFragments(finishDt));
                return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Interval);
            }
        }

        /// <summary>
        /// Describes a weekly-scheme event whose start is not a Sunday midnight. A finish at a
        /// Sunday midnight gives the start, plus "through end of week" in the detail text only,
        /// typed Interval rather than Week. Spans where both ends are midnights are shown the same
        /// way as in the week-aligned helper. All other alignments go to
        /// getDayAlignmentDescription.
        /// </summary>
        internal static ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType> getWeekUnalignedStartDescription(SimulationEventPartition @event, DateTime startDt, DateTime finishDt, bool startDtIsDayAligned, bool finishDtIsDayAligned, bool finishDtIsWeekAligned, Unit unitVar)
        {
            Da.Shared.TextFragment[] description;
            Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment> arr = default, localArr = default;
            if(finishDtIsWeekAligned)
            {
                // This tests the same midnight condition as startDtIsDayAligned. A midnight start
                // can be shown as a short weekday and date, with no time.
                if(startDt.Date.Equals(startDt))
                {
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d"), Da.Shared.TextFragmentEmphasis.Emphasized)
                    };
                    arr = new Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment>();
                    arr.AddMany(description);
                    arr.Add(new Da.Shared.TextFragment(" \u2006through end of week", Da.Shared.TextFragmentEmphasis.Plain));
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, arr.Close()), Da.Shared.TimelineEventDurationType.Interval);
                }
                else
                {
                    // The start has a time of day, so its full date-time fragments are used as the
                    // normal text and as the base of the detail text.
                    description = Da.Shared.Helpers.getNiceDateTimeFragments(startDt);
                    localArr = new Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment>();
                    localArr.AddMany(description);
                    localArr.Add(new Da.Shared.TextFragment(" \u2006through end of week", Da.Shared.TextFragmentEmphasis.Plain));
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, localArr.Close()), Da.Shared.TimelineEventDurationType.Interval);
                }
            }
            else if(startDtIsDayAligned && finishDtIsDayAligned)
            {
                // Both ends are midnights, and 1440 minutes apart means the event is exactly one
                // calendar day.
                if(@event.finish - @event.start == 1440)
                {
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized),
                        new Da.Shared.TextFragment("through end of day", Da.Shared.TextFragmentEmphasis.Plain)
                    };
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Day);
                }
                else
                {
                    // The same last-included-day adjustment as above. Here the joining word has
                    // plain spaces rather than narrow ones.
                    var finishDtExclusivePrintable = finishDt.AddDays(-1);
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized),
                        new Da.Shared.TextFragment("through ", Da.Shared.TextFragmentEmphasis.Plain),
                        new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("M/d"), Da.Shared.TextFragmentEmphasis.Emphasized)
                    };
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Interval);
                }
            }
            else
            {
                // At most one end is a midnight here, and that end is not a Sunday, so only
                // day-level alignment is left to decide the layout.
                return Da.TimelineModule.getDayAlignmentDescription(startDt, finishDt, startDtIsDayAligned, finishDtIsDayAligned, null);
            }
        }

        /// <summary>
        /// Builds the text for spans where at most one end sits on a midnight, choosing among four
        /// layouts. The choice depends on which end is aligned and whether both ends share a
        /// calendar date. Layouts that stay within one date are typed DayInterval, and those that
        /// cross dates are typed Interval. The collectors are struct values, so a branch can add to
        /// a default instance without constructing one first.
        /// </summary>
        internal static ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType> getDayAlignmentDescription(DateTime startDt, DateTime finishDt, bool startDtIsDayAligned, bool finishDtIsDayAligned, Unit unitVar)
        {
            Da.Shared.TextFragment[] description;
            Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment> arr = default, localArr = default;
            if(startDtIsDayAligned)
            {
                // A midnight start with a finish later the same day is shown as the date followed
                // by "until" and the finish time.
                if(finishDt.Date.Equals(startDt.Date))
                {
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized),
                        new Da.Shared.TextFragment($"until {Da.Shared.Helpers.getNiceTimeString(finishDt)}", Da.Shared.TextFragmentEmphasis.Plain)
                    };
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.DayInterval);
                }
                else
                {
                    // The start is a midnight and the finish is on a later date with a time of
                    // day, so the full finish date-time follows "until".
                    arr.Add(new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued));
                    arr.Add(new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized));
                    arr.Add(new Da.Shared.TextFragment("until ", Da.Shared.TextFragmentEmphasis.Plain));
                    description = arr.AddManyAndClose(Da.Shared.Helpers.getNiceDateTimeFragments(finishDt));
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Interval);
                }
            }
            else if(finishDtIsDayAligned)
            {
                // Only the finish is a midnight; this compares the finish's date with the start's
                // date.
                if(finishDt.Date.Equals(startDt.Date))
                {
                    localArr.AddMany(Da.Shared.Helpers.getNiceDateTimeFragments(startDt));
                    localArr.Add(new Da.Shared.TextFragment(" through end of day", Da.Shared.TextFragmentEmphasis.Plain));
                    description = localArr.Close();
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.DayInterval);
                }
                else
                {
                    // A midnight finish excludes its own day, so the printed end is the day
                    // before. For example, a start Monday 09:00 and a finish Thursday 00:00 reads
                    // "Monday 09:00 through Wed".
                    var finishDtExclusivePrintable = finishDt.AddDays(-1);
                    localArr = new Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment>();
                    localArr.AddMany(Da.Shared.Helpers.getNiceDateTimeFragments(startDt));
                    localArr.Add(new Da.Shared.TextFragment(" through ", Da.Shared.TextFragmentEmphasis.Plain));
                    localArr.Add(new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued));
                    localArr.Add(new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("M/d"), Da.Shared.TextFragmentEmphasis.Emphasized));
                    description = localArr.Close();
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Interval);
                }
            }
            else if(finishDt.Date.Equals(startDt.Date))
            {
                // Both ends are on the same date, so that date is printed once and followed by a
                // "start - finish" time range.
                description = new Da.Shared.TextFragment[]
                {
                    new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                    new Da.Shared.TextFragment(startDt.ToString("M/d, "), Da.Shared.TextFragmentEmphasis.Emphasized),
                    new Da.Shared.TextFragment($"{Da.Shared.Helpers.getNiceTimeString(startDt)} - {Da.Shared.Helpers.getNiceTimeString(finishDt)}", Da.Shared.TextFragmentEmphasis.Plain)
                };
                return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.DayInterval);
            }
            else
            {
                // Neither end is a midnight and the dates differ, so both full date-times are
                // printed around " until ".
                localArr = new Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment>();
                localArr.AddMany(Da.Shared.Helpers.getNiceDateTimeFragments(startDt));
                localArr.Add(new Da.Shared.TextFragment(" until ", Da.Shared.TextFragmentEmphasis.Plain));
                description = localArr.AddManyAndClose(Da.Shared.Helpers.getNiceDateTimeFragments(finishDt));
                return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Interval);
            }
        }

        /// <summary>
        /// Entry point for describing a progress event under a given partition scheme. Minute
        /// offsets are first turned into DateTimes from the schedule's base date. The Daily and
        /// Weekly schemes are matched by reference against their shared instances and then
        /// delegated. Any other scheme gives Instant for zero-length events and Cohort for
        /// everything else.
        /// </summary>
        internal static ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType> getProgressEventDescription<T>(Da.Types.UnifiedSchedule<T> unifiedSchedule, Da.Shared.TimelinePartitionScheme scheme, SimulationEventPartition @event)
        {
            var arr = new Microsoft.FSharp.Core.CompilerServices.ArrayCollector<Da.Shared.TextFragment>();
            var schedStartDt = unifiedSchedule.baseDate;
            // Offsets are in minutes. For example, with a midnight base date, start 0 and finish
            // 2880 give the base day and two days later.
            var startDt = schedStartDt.AddMinutes(@event.start);
            var finishDt = schedStartDt.AddMinutes(@event.finish);
            Da.Shared.TextFragment[] description;
            if(object.ReferenceEquals(scheme, Da.Shared.TimelinePartitionScheme.Daily))
            {
                if(@event.start == @event.finish)
                {
                    description = Da.Shared.Helpers.getNiceDateTimeFragments(startDt);
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Instant);
                }
                else
                {
                    // Zero-length daily events are handled above, so the daily helper only
                    // receives spans of nonzero length.
                    return Da.TimelineModule.getDailyPartitionDescription(startDt, finishDt, null);
                }
            }
            else if(object.ReferenceEquals(scheme, Da.Shared.TimelinePartitionScheme.Weekly))
            {
                // The weekly helper does its own zero-length check, which is why the raw event is
                // passed along with the dates.
                return Da.TimelineModule.getWeeklyPartitionDescription(@event, startDt, finishDt, null);
            }
            else if(@event.start == @event.finish)
            {
                description = Da.Shared.Helpers.getNiceDateTimeFragments(startDt);
                return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Instant);
            }
            else
            {
                bool startDtIsDayAligned = startDt.Date.Equals(startDt);
                bool finishDtIsDayAligned = finishDt.Date.Equals(finishDt);
                // Midnight-to-midnight spans print whole days only, ending on the day before the
                // finish. With the offsets 0 and 2880, that is the base day through the following
                // day.
                if(startDtIsDayAligned && finishDtIsDayAligned)
                {
                    var finishDtExclusivePrintable = finishDt.AddDays(-1);
                    description = new Da.Shared.TextFragment[]
                    {
                        new Da.Shared.TextFragment(startDt.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(startDt.ToString("M/d "), Da.Shared.TextFragmentEmphasis.Emphasized),
                        new Da.Shared.TextFragment("\u2006through\u2006 ", Da.Shared.TextFragmentEmphasis.Plain),
                        new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("ddd, "), Da.Shared.TextFragmentEmphasis.Subdued),
                        new Da.Shared.TextFragment(finishDtExclusivePrintable.ToString("M/d"), Da.Shared.TextFragmentEmphasis.Emphasized)
                    };
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Cohort);
                }
                else
                {
                    // Non-midnight ends print both full date-times joined by " - ". The type is
                    // still Cohort.
                    arr.AddMany(Da.Shared.Helpers.getNiceDateTimeFragments(startDt));
                    arr.Add(new Da.Shared.TextFragment(" - ", Da.Shared.TextFragmentEmphasis.Plain));
                    description = arr.AddManyAndClose(Da.Shared.Helpers.getNiceDateTimeFragments(finishDt));
                    return new ValueTuple<TimelineNodeDescription, Da.Shared.TimelineEventDurationType>(new TimelineNodeDescription(description, null, description), Da.Shared.TimelineEventDurationType.Cohort);
                }
            }
        }

        /// <summary>
        /// Maps an engine event detail to a fixed, prebuilt description. Only a forward-pass mode
        /// change is handled, and the new mode's IsP6 flag picks one of two shared descriptions.
        /// Any other detail kind reaches the throw.
        /// </summary>
        internal static TimelineNodeDescription getEngineEventDescription(Simulation.SimulationEventDetail simEvtDetail)
        {
            if(simEvtDetail is Simulation.SimulationEventDetail.ForwardPassModeChangedTo modeChange)
            {
                if(modeChange.Item.IsP6)
                {
                    return Da.TimelineModule.changeToP6ModeDesc;
                }
                else
                {
                    return Da.TimelineModule.changeToSdaModeDesc;
                }
            }

            throw new System.Exception("impossible");
        }

        /// <summary>
        /// Describes a group of revisions of one kind by taking that kind's shared description and
        /// adding a " (count)" fragment to its normal fragments. The count is formatted through
        /// string interpolation, so any T works. The tooltip and detail fragments of the shared
        /// description are reused unchanged.
        /// </summary>
        internal static TimelineNodeDescription getRevisionGroupDescription<T>(T numRevisions, SyntheticEventKind kind)
        {
            TimelineNodeDescription root;
            if(kind.IsStructureChangedKind)
            {
                root = Da.TimelineModule.structuresChangedDesc;
            }
            else if(kind.IsStructureInvertedKind)
            {
                root = Da.TimelineModule.structuresInvertedDesc;
            }
            else if(kind.IsCalendarEditedKind)
            {
                root = Da.TimelineModule.calendarsEditedDesc;
            }
            else if(kind.IsCalendarReassignedKind)
            {
                root = Da.TimelineModule.calendarsReassignedDesc;
            }
            else if(kind.IsActivityTypeChangedKind)
            {
                root = Da.TimelineModule.activityTypesChangedDesc;
            }
            else if(kind.IsConstraintChangedKind)
            {
                root = Da.TimelineModule.constraintsChangedDesc;
            }
            else if(kind.IsSuspendResumeChangedKind)
            {
                root = Da.TimelineModule.suspendResumesChangedDesc;
            }
            else if(kind.IsActualStartImproperlyChangedKind)
            {
                root = Da.TimelineModule.actualStartsImproperlyChangedDesc;
            }
            else if(kind.IsActualFinishImproperlyChangedKind)
            {
                root = Da.TimelineModule.actualFinishesImproperlyChangedDesc;
            }
            else if(kind.IsForecastDurationChangedKind)
            {
                root = Da.TimelineModule.remainingDurationsRevisedDesc;
            }
            else if(kind.IsActivityWbsNodeChangedKind)
            {
                root = Da.TimelineModule.activityWbsNodesChangedDesc;
            }
            else if(kind.IsActivityNameChangedKind)
            {
                root = Da.TimelineModule.activityNamesChangedDesc;
            }
            else if(kind.IsLagChangedKind)
            {
                root = Da.TimelineModule.lagsChangedDesc;
            }
            else if(kind.IsWbsNodeAddedOrRemovedKind)
            {
                root = Da.TimelineModule.wbsNodesAddedOrRemovedDesc;
            }
            else
            {
                // Any kind not tested above falls through to the WBS node name description, so a
                // new kind needs its own branch to avoid that label.
                root = Da.TimelineModule.wbsNodeNamesChangedDesc;
            }
            var descriptionForRelLabel = root;
            var curDesc = descriptionForRelLabel.normalFragments;
            // A new array is built here, and the shared description's own normal fragments are
            // only read.
            var description = UtilFs.Collections.Array.add(new Da.Shared.TextFragment($" ({numRevisions})", Da.Shared.TextFragmentEmphasis.Plain), curDesc);
            return new TimelineNodeDescription(description, descriptionForRelLabel.normalToolTip, descriptionForRelLabel.detailFragments);
        }

        /// <summary>
        /// Finds the index of the last simulation event covered by a node. A period node delegates
        /// to its last child, repeatedly, until a leaf type answers. An instant without a recorded
        /// index gives -1. Node types not listed make the loop move to the parent, and reaching the
        /// root that way throws.
        /// </summary>
        internal static int getLastEventIdx(TimelineNode node)
        {
            while(true)
            {
                switch(node.nodeType)
                {
                    case TimelineNodeType.TimelinePeriod _:
                        // Takes the last child because children are expected in event order, so
                        // the last one holds the period's final event.
                        node = node.childNodes[node.childNodes.Count - 1];
                        continue;

                    case TimelineNodeType.TimelineInstant timelineInstant:
                        return timelineInstant.item.lastSimEvtIdx.IsSome ? timelineInstant.item.lastSimEvtIdx.Item : -1;

                    case TimelineNodeType.ProgressInterval progressInterval:
                        return progressInterval.item.simulationPartition.lastIdx;

                    case TimelineNodeType.ScheduleRevisedEvent revisedEvent:
                        return revisedEvent.item.simulationPartition.lastIdx;

                    case TimelineNodeType.EngineEvent engineEvent:
                        return engineEvent.item.simulationPartition.lastIdx;
                }

                var parentOption = node.parentNode;
                if(parentOption.IsNone)
                {
                    throw new System.Exception("impossible");
                }
                node = parentOption.Item;
            }
        }

        /// <summary>
        /// Follows parent links until a node has none and returns that node. A node that has no
        /// parent is returned as its own root.
        /// </summary>
        public static TimelineNode getRoot(TimelineNode node)
        {
            while(true)
            {
                var parentOption = node.parentNode;
                if(parentOption.IsNone)
                {
                    return node;
                }
                node = parentOption.Item;
            }
        }

        /// <summary>
        /// Reads the period id from the tree's root, which must be a TimelinePeriod; any other root
        /// type throws.
        /// </summary>
        public static int getPeriodId(TimelineNode node)
        {
            if(getRoot(node).nodeType is TimelineNodeType.TimelinePeriod period)
            {
                return period.item.periodId;
            }

            throw new System.Exception("impossible");
        }

        /// <summary>
        /// Same root lookup as getPeriodId, but returns the period's number instead of its id.
        /// </summary>
        public static int getPeriodNumber(TimelineNode node)
        {
            if(getRoot(node).nodeType is TimelineNodeType.TimelinePeriod period)
            {
                return period.item.periodNumber;
            }

            throw new System.Exception("impossible");
        }

        /// <summary>
        /// Returns the batch id of the nearest enclosing schedule revision event, starting with the
        /// node itself. Period, instant, progress and engine nodes stop the search with no value,
        /// so only a revised event's own id is ever returned. Unlisted node types climb to the
        /// parent, and running out of parents throws.
        /// </summary>
        public static FSharpValueOption<int> tryGetBatchId(TimelineNode node)
        {
            while(true)
            {
                switch(node.nodeType)
                {
                    case TimelineNodeType.ScheduleRevisedEvent revisedEvent:
                        return FSharpValueOption<int>.NewValueSome(revisedEvent.item.batchId);

                    case TimelineNodeType.TimelinePeriod _:
                    case TimelineNodeType.TimelineInstant _:
                    case TimelineNodeType.ProgressInterval _:
                    case TimelineNodeType.EngineEvent _:
                        return FSharpValueOption<int>.ValueNone;
                }

                var parentOption = node.parentNode;
                if(parentOption.IsNone)
                {
                    throw new System.Exception("impossible");
                }
                node = parentOption.Item;
            }
        }

        /// <summary>
        /// Returns the target-finish statistics held by the first node of a known type, found by
        /// walking from the node toward the root. Every listed type carries its own statistics, so
        /// the search climbs only past unlisted types.
        /// </summary>
        public static TargetFinishStats getTargetFinishStats(TimelineNode node)
        {
            while(true)
            {
                switch(node.nodeType)
                {
                    case TimelineNodeType.TimelinePeriod period:
                        return period.item.targetFinishStats;

                    case TimelineNodeType.TimelineInstant timelineInstant:
                        return timelineInstant.item.targetFinishStats;

                    case TimelineNodeType.ProgressInterval progressInterval:
                        return progressInterval.item.targetFinishStats;

                    case TimelineNodeType.ScheduleRevisedEvent revisedEvent:
                        return revisedEvent.item.targetFinishStats;

                    case TimelineNodeType.EngineEvent engineEvent:
                        return engineEvent.item.targetFinishStats;
                }

                var parentOption = node.parentNode;
                if(parentOption.IsNone)
                {
                    throw new System.Exception("impossible");
                }
                node = parentOption.Item;
            }
        }

        /// <summary>
        /// Tests whether a minute instant lies within the node's partition, with both ends
        /// included. For example, with partition 100 to 200, both 100 and 200 count. An instant
        /// node matches only its own exact minute. Unlisted node types defer to their parent.
        /// </summary>
        public static bool containsInstantInclusive(int instant, TimelineNode node)
        {
            while(true)
            {
                SimulationEventPartition partition;
                switch(node.nodeType)
                {
                    case TimelineNodeType.TimelinePeriod period:
                        partition = period.item.simulationPartition;
                        return partition.start <= instant && instant <= partition.finish;

                    case TimelineNodeType.TimelineInstant timelineInstant:
                        return timelineInstant.item.instant == instant;

                    case TimelineNodeType.ProgressInterval progressInterval:
                        partition = progressInterval.item.simulationPartition;
                        return partition.start <= instant && instant <= partition.finish;

                    case TimelineNodeType.ScheduleRevisedEvent revisedEvent:
                        partition = revisedEvent.item.simulationPartition;
                        return partition.start <= instant && instant <= partition.finish;

                    case TimelineNodeType.EngineEvent engineEvent:
                        partition = engineEvent.item.simulationPartition;
                        return partition.start <= instant && instant <= partition.finish;
                }

                var parentOption = node.parentNode;
                if(parentOption.IsNone)
                {
                    throw new System.Exception("impossible");
                }
                node = parentOption.Item;
            }
        }

        /// <summary>
        /// The strict counterpart of containsInstantInclusive: the instant must lie strictly
        /// between start and finish. With partition 100 to 200, 150 matches but 100 and 200 do not.
        /// An instant node has no interior, so it always gives false. Unlisted node types defer to
        /// their parent, and running out of parents throws.
        /// </summary>
        public static bool containsInstantExclusive(int instant, TimelineNode node)
        {
            while(true)
            {
                SimulationEventPartition partition;
                switch(node.nodeType)
                {
                    case TimelineNodeType.TimelinePeriod period:
                        partition = period.item.simulationPartition;
                        return partition.start < instant && instant < partition.finish;

                    case TimelineNodeType.TimelineInstant _:
                        return false;

                    case TimelineNodeType.ProgressInterval progressInterval:
                        partition = progressInterval.item.simulationPartition;
                        return partition.start < instant && instant < partition.finish;

                    case TimelineNodeType.ScheduleRevisedEvent revisedEvent:
                        partition = revisedEvent.item.simulationPartition;
                        return partition.start < instant && instant < partition.finish;

                    case TimelineNodeType.EngineEvent engineEvent:
                        partition = engineEvent.item.simulationPartition;
                        return partition.start < instant && instant < partition.finish;
                }

                var parentOption = node.parentNode;
                if(parentOption.IsNone)
                {
                    throw new System.Exception("impossible");
                }
                node = parentOption.Item;
            }
        }
    }
}
