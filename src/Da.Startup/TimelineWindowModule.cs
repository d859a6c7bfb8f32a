/*
 * Builds the shared display data for a schedule timeline view: one emphasized caption array and
 * one TimelineNodeDescription for each kind of revision event, plus start-of-period,
 * scheduling-mode and load-error nodes, the column header sets with their tooltip text, and
 * several lists that start empty. All of it lives in static fields that the static constructor
 * fills in dependency order, so no description is ever built from an unset caption array. Beside
 * that data sit ordering and equality helpers that take both operands explicitly.
 * TargetFinishStats values are ordered field by field, and each comparison chain splits its field
 * list across two methods. RevisionTargetProps values are ordered and matched by case tag first,
 * then by their single payload through the FSharp.Core generic comparer or equality comparer.
 */
#pragma warning disable CS8632
#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0164 // This label has not been referenced
#pragma warning disable CS0618 // Type or member is obsolete
namespace Da.Startup
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Controls;
    using Da;
    using Da.Shared;
    
    using Microsoft.FSharp.Core;
    
    /// <summary>
    /// A static class, so it has no instances and every field is shared program-wide, filled by the
    /// static constructor before any member is first used. Each field carries
    /// DebuggerBrowsable(Never), which only hides it from debugger variable windows and has no
    /// effect at run time.
    /// </summary>
    internal static class TimelineWindowModule
    {
        
        /// <summary>
        /// Partition built from the int extremes in the order MaxValue, MinValue, MaxValue,
        /// MinValue; readonly fixes the reference, so every reader shares this one instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SimulationEventPartition DefinitionNodePartition;
        
        /// <summary>
        /// A single plain-emphasis fragment of space, hyphen, space; any caller that composes
        /// fragment lists with it reuses this object rather than allocating a new one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment SeparatorTextFragment;
        
        /// <summary>
        /// Every revision kind below follows one pattern: a one-element array holding an emphasized
        /// caption, then a TimelineNodeDescription built from that same array. readonly only stops
        /// the field from being reassigned, not element writes, and the same array goes into the
        /// description's constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] RevisedNetworkRevisionMainTextFragments;
        
        /// <summary>
        /// Built with the caption array as both the first and third argument and null between them;
        /// the static constructor assigns the array first, so it is never null when passed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription RevisedNetworkRevisionNodeDesc;
        
        /// <summary>
        /// Kept as its own array with its own caption, rather than sharing the plain
        /// network-revision array above.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] RevisedNetworkRevisionInvertedMainTextFragments;
        
        /// <summary>
        /// Pairs with the inversion caption; like every other description here, it takes null as
        /// its middle argument.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription InvertedNetworkRevisionDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] CalendarDefinitionEditRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription RevisedCalendarDefinitionsRevisionNodeDesc;
        
        /// <summary>
        /// Separate from the calendar-definitions pair above: this caption speaks of calendar
        /// assignments, the other one of definitions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] CalendarReassignmentRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription RevisedCalendarAssignmentRevisionNodeDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] ActivityTypeChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedActivityTypeRevisionDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] ConstraintChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedConstraintRevisionDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] SuspendResumeChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedSuspendResumeRevisionDesc;
        
        /// <summary>
        /// The captions for the actual start and finish kinds are the only revision captions worded
        /// as inappropriate changes; the rest say only that something was revised.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] ActualStartImproperlyChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedActualStartRevisionDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] ActualFinishImproperlyChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedActualFinishRevisionDesc;
        
        /// <summary>
        /// The field name says forecast duration, while the caption assigned to it reads Remaining
        /// Durations Revised.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] ForecastDurationChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedForecastDurationRevisionDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] ActivityWbsNodeChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedActivityWbsNodeRevisionDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] ActivityNameChangedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedActivityNameRevisionDesc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] LagChangedRevisionMainTextFragments;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription ChangedLagRevisionDesc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] WbsNodeAddedOrRemovedRevisionMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription WbsNodeAddedOrRemovedRevisionDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] WbsNodeNameChangedRevisionMainTextFragments;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription WbsNodeNameChangedRevisionDesc;
        
        /// <summary>
        /// Not a revision kind: SyntheticEventKindsWithHyphen has no kind named for the start of
        /// the period.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] StartOfAnalysisMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription StartOfAnalysisRevisionNodeDesc;
        
        /// <summary>
        /// Both scheduling-mode captions contain a non-ASCII arrow character, so the source must
        /// stay in an encoding that preserves it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] SchedulingModeP6toSdaMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription P6ToSdaNodeDesc;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] SchedulingModeSdaToP6MainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription SdaToP6NodeDesc;
        
        /// <summary>
        /// Holds zero fragments: it is assigned Array.Empty, the runtime's shared cached empty
        /// array, so the load-error description gets an empty caption rather than null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TextFragment[] LoadErrorResultMainTextFragments;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineNodeDescription LoadErrorResultNodeDesc;
        
        /// <summary>
        /// Starts empty in the static constructor. readonly guards only the reference, so entries
        /// added anywhere are seen by every reader of this shared list; its elements are
        /// TimelineNode values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly List<TimelineNode> NodeDescs;
        /// <summary>
        /// Fifteen kinds, which match by name the fifteen revision descriptions above. The order
        /// differs from the field order: SuspendResumeChangedKind comes after
        /// ForecastDurationChangedKind here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly SyntheticEventKind[] SyntheticEventKindsWithHyphen;

        /// <summary>
        /// Two columns, fb and fa, each given as a short label followed by its tooltip sentence;
        /// the tooltips describe total float in calendar days before and after the revisions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineModule.RevisionGroup2ColumnHeaders OneFloatIsEnough;

        /// <summary>
        /// The same fb and fa pair as OneFloatIsEnough, plus a delta column whose tooltip gives the
        /// sign rule: a positive value means the remaining duration was revised upward.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineModule.RevisionGroup3ColumnHeaders RemainingDurationColumnHeaders;

        /// <summary>
        /// Six columns: counts of activities and relationships added and removed, then fb and fa,
        /// whose tooltips here speak of the smallest float over the batch and its immediate
        /// predecessors and successors.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineModule.RevisionGroup6ColumnHeaders TwoFloatsAreEnough;

        /// <summary>
        /// Shaped like RemainingDurationColumnHeaders, but its tooltips describe relationship lag
        /// rather than remaining duration.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly TimelineModule.RevisionGroup3ColumnHeaders LagColumnHeaders;

        /// <summary>
        /// Starts empty; only the list reference is fixed, and its items can change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly List<SuperListBoxItem> PresentationTypesItems;

        /// <summary>
        /// The only field here that is neither readonly nor set in the static constructor, so it
        /// starts at the int default of 0 and may be reassigned anywhere.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int CommandId;

        /// <summary>
        /// Orders two TargetFinishStats lexicographically by progressPush, then syntheticPush, then
        /// progressPull, and hands a full tie to CompareTo0 for the remaining four fields, so the
        /// result is always -1, 0 or 1. Both arguments are dereferenced at once, so neither may be
        /// null, and initial takes no part. Example: progressPush 2 against 2 ties, syntheticPush 5
        /// against 3 gives 1, and progressPull is never read.
        /// </summary>
        internal static int CompareTo(TargetFinishStats @this, TargetFinishStats obj, Unit unitVar0)
        {
            int scrutineeBindingValue1;
            int xtemp1 = @this.progressPush;
            int ytemp1 = obj.progressPush;
            // The sign comes from two explicit tests rather than a subtraction, which could
            // overflow for operands far apart, such as int.MaxValue and -1.
            if (xtemp1 < ytemp1)
            {
                scrutineeBindingValue1 = -1;
            }
            else
            {
                scrutineeBindingValue1 = xtemp1 > ytemp1 ? 1 : 0;
            }
            int result;
            // A nonzero result on the first field decides the order and is passed through
            // unchanged; only a tie goes on to the next field.
            if ((scrutineeBindingValue1) < 0)
            {
                result = (scrutineeBindingValue1);
            }
            else if ((scrutineeBindingValue1) > 0)
            {
                result = (scrutineeBindingValue1);
            }
            else
            {
                // Second key, reached only when progressPush is equal on both sides.
                int scrutineeBindingValue2;
                int xtemp2 = @this.syntheticPush;
                int ytemp2 = obj.syntheticPush;
                if (xtemp2 < ytemp2)
                {
                    scrutineeBindingValue2 = -1;
                }
                else
                {
                    scrutineeBindingValue2 = xtemp2 > ytemp2 ? 1 : 0;
                }
                if ((scrutineeBindingValue2) < 0)
                {
                    result = (scrutineeBindingValue2);
                }
                else if ((scrutineeBindingValue2) > 0)
                {
                    result = (scrutineeBindingValue2);
                }
                else
                {
                    int scrutineeBindingValue3;
                    int xtemp3 = @this.progressPull;
                    int ytemp3 = obj.progressPull;
                    if (xtemp3 < ytemp3)
                    {
                        scrutineeBindingValue3 = -1;
                    }
                    else
                    {
                        scrutineeBindingValue3 = xtemp3 > ytemp3 ? 1 : 0;
                    }

                    // The third field also tied: CompareTo0 settles the order using syntheticPull,
                    // net, largestSubEventPush and largestSubEventPull.
                    result = (scrutineeBindingValue3) < 0
                                 ? (scrutineeBindingValue3)
                                 : (scrutineeBindingValue3) > 0
                                     ? (scrutineeBindingValue3)
                                     : CompareTo0(@this, obj, null);
                }
            }
            return result;
        }

        /// <summary>
        /// The second half of the TargetFinishStats ordering, reached from CompareTo only after the
        /// first three fields tie. It walks syntheticPull, net, largestSubEventPush and
        /// largestSubEventPull in that order and returns at the first difference. Example:
        /// syntheticPull 0 against 0 ties, then net -4 against 1 gives -1.
        /// </summary>
        internal static int CompareTo0(TargetFinishStats @this, TargetFinishStats obj, Unit unitVar2)
        {
            int scrutineeBindingValue1;
            int xtemp1 = @this.syntheticPull;
            int ytemp1 = obj.syntheticPull;
            if (xtemp1 < ytemp1)
            {
                scrutineeBindingValue1 = -1;
            }
            else
            {
                scrutineeBindingValue1 = xtemp1 > ytemp1 ? 1 : 0;
            }
            int result;
            if ((scrutineeBindingValue1) < 0)
            {
                result = (scrutineeBindingValue1);
            }
            else if ((scrutineeBindingValue1) > 0)
            {
                result = (scrutineeBindingValue1);
            }
            else
            {
                int scrutineeBindingValue2;
                // net is compared as a plain signed int, so a negative net sorts below any zero or
                // positive one.
                int xtemp2 = @this.net;
                int ytemp2 = obj.net;
                if (xtemp2 < ytemp2)
                {
                    scrutineeBindingValue2 = -1;
                }
                else
                {
                    scrutineeBindingValue2 = xtemp2 > ytemp2 ? 1 : 0;
                }
                if ((scrutineeBindingValue2) < 0)
                {
                    result = (scrutineeBindingValue2);
                }
                else if ((scrutineeBindingValue2) > 0)
                {
                    result = (scrutineeBindingValue2);
                }
                else
                {
                    int scrutineeBindingValue3;
                    int xtemp3 = @this.largestSubEventPush;
                    int ytemp3 = obj.largestSubEventPush;
                    if (xtemp3 < ytemp3)
                    {
                        scrutineeBindingValue3 = -1;
                    }
                    else
                    {
                        scrutineeBindingValue3 = xtemp3 > ytemp3 ? 1 : 0;
                    }
                    if ((scrutineeBindingValue3) < 0)
                    {
                        result = (scrutineeBindingValue3);
                    }
                    else if ((scrutineeBindingValue3) > 0)
                    {
                        result = (scrutineeBindingValue3);
                    }
                    else
                    {
                        // Last field: its -1, 0 or 1 is the final answer, and 0 here means all
                        // seven compared fields match even if initial differs.
                        int xtemp4 = @this.largestSubEventPull;
                        int ytemp4 = obj.largestSubEventPull;
                        if (xtemp4 < ytemp4)
                        {
                            result = -1;
                        }
                        else
                        {
                            result = xtemp4 > ytemp4 ? 1 : 0;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A variant that takes an earlier result n. Any positive n is returned unchanged without
        /// either object being read, while zero or a negative n is discarded and the full
        /// seven-field comparison runs. Example: n = 3 returns 3; n = -2 returns whatever the field
        /// comparison gives, which may be 1.
        /// </summary>
        internal static int CompareTo(TargetFinishStats @this, TargetFinishStats objTemp, int n, Unit unitVar0)
        {
            int result;
            // For n of zero or less, this follows the same field chain as CompareTo above, except
            // that a tie on the third field goes to CompareTo1 instead of CompareTo0.
            if ((n) <= 0)
            {
                int scrutineeBindingValue1;
                int xtemp1 = @this.progressPush;
                int ytemp1 = objTemp.progressPush;
                if (xtemp1 < ytemp1)
                {
                    scrutineeBindingValue1 = -1;
                }
                else
                {
                    scrutineeBindingValue1 = xtemp1 > ytemp1 ? 1 : 0;
                }
                int result2;
                if ((scrutineeBindingValue1) < 0)
                {
                    result2 = (scrutineeBindingValue1);
                }
                else if ((scrutineeBindingValue1) > 0)
                {
                    result2 = (scrutineeBindingValue1);
                }
                else
                {
                    int scrutineeBindingValue2;
                    int xtemp2 = @this.syntheticPush;
                    int ytemp2 = objTemp.syntheticPush;
                    if (xtemp2 < ytemp2)
                    {
                        scrutineeBindingValue2 = -1;
                    }
                    else
                    {
                        scrutineeBindingValue2 = xtemp2 > ytemp2 ? 1 : 0;
                    }
                    int result3;
                    if ((scrutineeBindingValue2) < 0)
                    {
                        result3 = (scrutineeBindingValue2);
                    }
                    else if ((scrutineeBindingValue2) > 0)
                    {
                        result3 = (scrutineeBindingValue2);
                    }
                    else
                    {
                        int scrutineeBindingValue3;
                        int xtemp3 = @this.progressPull;
                        int ytemp3 = objTemp.progressPull;
                        if (xtemp3 < ytemp3)
                        {
                            scrutineeBindingValue3 = -1;
                        }
                        else
                        {
                            scrutineeBindingValue3 = xtemp3 > ytemp3 ? 1 : 0;
                        }

                        result3 = (scrutineeBindingValue3) < 0 ? (scrutineeBindingValue3) : (scrutineeBindingValue3) > 0 ? (scrutineeBindingValue3) : CompareTo1(@this, objTemp, null);
                    }
                    result2 = result3;
                }
                result = result2;
            }
            else
            {
                // The positive-n path never touches objTemp, so a null objTemp throws only on the
                // other path.
                result = n;
            }
            return result;
        }

        /// <summary>
        /// The same four-field tail as CompareTo0, called from the n-taking CompareTo. Both tails
        /// must keep the same field order, or the two CompareTo overloads would disagree on values
        /// that tie in the first three fields.
        /// </summary>
        internal static int CompareTo1(TargetFinishStats @this, TargetFinishStats objTemp, Unit unitVar2)
        {
            int scrutineeBindingValue1;
            int xtemp1 = @this.syntheticPull;
            int ytemp1 = objTemp.syntheticPull;
            if (xtemp1 < ytemp1)
            {
                scrutineeBindingValue1 = -1;
            }
            else
            {
                scrutineeBindingValue1 = xtemp1 > ytemp1 ? 1 : 0;
            }
            int result;
            if ((scrutineeBindingValue1) < 0)
            {
                result = (scrutineeBindingValue1);
            }
            else if ((scrutineeBindingValue1) > 0)
            {
                result = (scrutineeBindingValue1);
            }
            else
            {
                int scrutineeBindingValue2;
                int xtemp2 = @this.net;
                int ytemp2 = objTemp.net;
                if (xtemp2 < ytemp2)
                {
                    scrutineeBindingValue2 = -1;
                }
                else
                {
                    scrutineeBindingValue2 = xtemp2 > ytemp2 ? 1 : 0;
                }
                if ((scrutineeBindingValue2) < 0)
                {
                    result = (scrutineeBindingValue2);
                }
                else if ((scrutineeBindingValue2) > 0)
                {
                    result = (scrutineeBindingValue2);
                }
                else
                {
                    int scrutineeBindingValue3;
                    int xtemp3 = @this.largestSubEventPush;
                    int ytemp3 = objTemp.largestSubEventPush;
                    if (xtemp3 < ytemp3)
                    {
                        scrutineeBindingValue3 = -1;
                    }
                    else
                    {
                        scrutineeBindingValue3 = xtemp3 > ytemp3 ? 1 : 0;
                    }
                    if ((scrutineeBindingValue3) < 0)
                    {
                        result = (scrutineeBindingValue3);
                    }
                    else if ((scrutineeBindingValue3) > 0)
                    {
                        result = (scrutineeBindingValue3);
                    }
                    else
                    {
                        int xtemp4 = @this.largestSubEventPull;
                        int ytemp4 = objTemp.largestSubEventPull;
                        if (xtemp4 < ytemp4)
                        {
                            result = -1;
                        }
                        else
                        {
                            result = xtemp4 > ytemp4 ? 1 : 0;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Equality over all eight fields, checked in the order initial, progressPush,
        /// syntheticPush, progressPull, syntheticPull, net, largestSubEventPush,
        /// largestSubEventPull; the first mismatch returns false.
        /// </summary>
        internal static bool Equals(TargetFinishStats @this, object obj, Unit unitVar0)
        {
            bool result;
            // as yields null both for a null obj and for any object that is not a
            // TargetFinishStats, and both cases fall to the final false instead of throwing.
            TargetFinishStats objTemp = obj as TargetFinishStats;
            if (objTemp != null)
            {
                // initial is compared with ==; it is the one field checked here that the CompareTo
                // methods never read.
                if (@this.initial == objTemp.initial)
                {
                    if (@this.progressPush == objTemp.progressPush)
                    {
                        if (@this.syntheticPush == objTemp.syntheticPush)
                        {
                            if (@this.progressPull == objTemp.progressPull)
                            {
                                if (@this.syntheticPull == objTemp.syntheticPull)
                                {
                                    if (@this.net == objTemp.net)
                                    {
                                        if (@this.largestSubEventPush == objTemp.largestSubEventPush)
                                        {
                                            // Reached only when the first seven fields all match,
                                            // so this last comparison alone decides the result.
                                            result = @this.largestSubEventPull == objTemp.largestSubEventPull;
                                        }
                                        else
                                        {
                                            result = false;
                                        }
                                    }
                                    else
                                    {
                                        result = false;
                                    }
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Orders two RevisionTargetProps first by Tag and, when the tags match, by the single Item
        /// of that case using LanguagePrimitives.GenericComparer. Results are not limited to -1, 0
        /// and 1: different tags return their difference, so tag 1 against tag 3 gives -2, and
        /// callers should test only the sign.
        /// </summary>
        internal static int CompareTo(RevisionTargetProps @this, RevisionTargetProps obj, Unit unitVar0)
        {
            int scrutineeBindingValue1;
            int objectArg1 = @this.Tag;
            int objectArg2 = obj.Tag;
            // The tags must match before the switch, because each branch casts both operands to
            // that one case's type.
            if (objectArg1 == objectArg2)
            {
                // FSharp.Core's default generic comparer, used for the payload of every case here;
                // the IComparer overload below lets the caller supply a different one.
                IComparer gcomp = LanguagePrimitives.GenericComparer;
                // Tags 1 to 4 select Relationship, WbsNode, Calendar and StructureChange; every
                // other tag goes to default and is treated as Activity.
                switch (@this.Tag)
                {
                    case 1:
                    {
                        RevisionTargetProps.Relationship tempVar14 = (RevisionTargetProps.Relationship) @this;
                        RevisionTargetProps.Relationship tempVar15 = (RevisionTargetProps.Relationship) obj;
                        var item2 = tempVar14.Item;
                        var xtemp2 = tempVar15.Item;
                        scrutineeBindingValue1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(gcomp, item2, xtemp2);
                        break;
                    }
                    case 2:
                    {
                        RevisionTargetProps.WbsNode tempVar22 = (RevisionTargetProps.WbsNode) @this;
                        RevisionTargetProps.WbsNode tempVar23 = (RevisionTargetProps.WbsNode) obj;
                        var item3 = tempVar22.Item;
                        var xtemp3 = tempVar23.Item;
                        scrutineeBindingValue1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(gcomp, item3, xtemp3);
                        break;
                    }
                    case 3:
                    {
                        RevisionTargetProps.Calendar tempVar30 = (RevisionTargetProps.Calendar) @this;
                        RevisionTargetProps.Calendar tempVar31 = (RevisionTargetProps.Calendar) obj;
                        var item4 = tempVar30.Item;
                        var xtemp4 = tempVar31.Item;
                        scrutineeBindingValue1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(gcomp, item4, xtemp4);
                        break;
                    }
                    case 4:
                    {
                        RevisionTargetProps.StructureChange tempVar38 = (RevisionTargetProps.StructureChange) @this;
                        RevisionTargetProps.StructureChange tempVar39 = (RevisionTargetProps.StructureChange) obj;
                        var item5 = tempVar38.Item;
                        var xtemp5 = tempVar39.Item;
                        scrutineeBindingValue1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(gcomp, item5, xtemp5);
                        break;
                    }
                    // Reached for any tag outside 1–4, with both operands cast to Activity.
                    default:
                    {
                        RevisionTargetProps.Activity tempVar6 = (RevisionTargetProps.Activity) @this;
                        RevisionTargetProps.Activity tempVar7 = (RevisionTargetProps.Activity) obj;
                        var item = tempVar6.Item;
                        var xtemp = tempVar7.Item;
                        scrutineeBindingValue1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(gcomp, item, xtemp);
                        break;
                    }
                }
            }
            else
            {
                // Different cases: only the sign of this difference carries meaning, and its size
                // is simply the gap between the two tags.
                scrutineeBindingValue1 = objectArg1 - objectArg2;
            }

            return scrutineeBindingValue1;
        }

        /// <summary>
        /// Comparer-taking form, in which the caller's IComparer replaces GenericComparer for the
        /// payload. obj is read only by the null test; every tag and payload read comes from
        /// objTemp. A null obj returns 1, so a non-null value sorts after null.
        /// </summary>
        internal static int CompareTo(IComparer comp, RevisionTargetProps @this, object obj, RevisionTargetProps objTemp, Unit unitVar1)
        {
            int result;
            // The cast happens before the null test, so a non-null obj of another type throws
            // InvalidCastException here instead of producing a result.
            if (((RevisionTargetProps) obj) != null)
            {
                // Same tag-first rule as the overload above, including returning the tag
                // difference when the cases differ.
                int objectArg1 = @this.Tag;
                int objectArg2 = objTemp.Tag;
                if (objectArg1 == objectArg2)
                {
                    switch (@this.Tag)
                    {
                        case 1:
                        {
                            RevisionTargetProps.Relationship tempVar14 = (RevisionTargetProps.Relationship) @this;
                            RevisionTargetProps.Relationship tempVar15 = (RevisionTargetProps.Relationship) objTemp;
                            var item2 = tempVar14.Item;
                            var xtemp2 = tempVar15.Item;
                            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, item2, xtemp2);
                            break;
                        }
                        case 2:
                        {
                            RevisionTargetProps.WbsNode tempVar22 = (RevisionTargetProps.WbsNode) @this;
                            RevisionTargetProps.WbsNode tempVar23 = (RevisionTargetProps.WbsNode) objTemp;
                            var item3 = tempVar22.Item;
                            var xtemp3 = tempVar23.Item;
                            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, item3, xtemp3);
                            break;
                        }
                        case 3:
                        {
                            RevisionTargetProps.Calendar tempVar30 = (RevisionTargetProps.Calendar) @this;
                            RevisionTargetProps.Calendar tempVar31 = (RevisionTargetProps.Calendar) objTemp;
                            var item4 = tempVar30.Item;
                            var xtemp4 = tempVar31.Item;
                            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, item4, xtemp4);
                            break;
                        }
                        case 4:
                        {
                            RevisionTargetProps.StructureChange tempVar38 = (RevisionTargetProps.StructureChange) @this;
                            RevisionTargetProps.StructureChange tempVar39 = (RevisionTargetProps.StructureChange) objTemp;
                            var item5 = tempVar38.Item;
                            var xtemp5 = tempVar39.Item;
                            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, item5, xtemp5);
                            break;
                        }
                        default:
                        {
                            RevisionTargetProps.Activity tempVar6 = (RevisionTargetProps.Activity) @this;
                            RevisionTargetProps.Activity tempVar7 = (RevisionTargetProps.Activity) objTemp;
                            var item = tempVar6.Item;
                            var xtemp = tempVar7.Item;
                            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, item, xtemp);
                            break;
                        }
                    }
                }
                else
                {
                    result = objectArg1 - objectArg2;
                }
            }
            else
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Structural equality for RevisionTargetProps. It returns false for null, for an object
        /// that is not a RevisionTargetProps, or for differing tags; otherwise it compares the two
        /// payloads with the supplied IEqualityComparer through
        /// GenericEqualityWithComparerIntrinsic. Because it uses as rather than a cast, it returns
        /// false for a foreign type rather than throwing.
        /// </summary>
        internal static bool Equals(RevisionTargetProps @this, object obj, IEqualityComparer comp, Unit unitVar0)
        {
            bool result;
            RevisionTargetProps objTemp = obj as RevisionTargetProps;
            if (objTemp != null)
            {
                int objectArg1 = @this.Tag;
                int objectArg2 = objTemp.Tag;
                // Values of different cases are never equal, whatever their payloads, and matching
                // tags make the casts in the switch valid.
                if (objectArg1 == objectArg2)
                {
                    switch (@this.Tag)
                    {
                        case 1:
                        {
                            RevisionTargetProps.Relationship tempVar14 = (RevisionTargetProps.Relationship) @this;
                            RevisionTargetProps.Relationship tempVar15 = (RevisionTargetProps.Relationship) objTemp;
                            var item2 = tempVar14.Item;
                            var xtemp2 = tempVar15.Item;
                            result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item2, xtemp2);
                            break;
                        }
                        case 2:
                        {
                            RevisionTargetProps.WbsNode tempVar22 = (RevisionTargetProps.WbsNode) @this;
                            RevisionTargetProps.WbsNode tempVar23 = (RevisionTargetProps.WbsNode) objTemp;
                            var item3 = tempVar22.Item;
                            var xtemp3 = tempVar23.Item;
                            result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item3, xtemp3);
                            break;
                        }
                        case 3:
                        {
                            RevisionTargetProps.Calendar tempVar30 = (RevisionTargetProps.Calendar) @this;
                            RevisionTargetProps.Calendar tempVar31 = (RevisionTargetProps.Calendar) objTemp;
                            var item4 = tempVar30.Item;
                            var xtemp4 = tempVar31.Item;
                            result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item4, xtemp4);
                            break;
                        }
                        case 4:
                        {
                            RevisionTargetProps.StructureChange tempVar38 = (RevisionTargetProps.StructureChange) @this;
                            RevisionTargetProps.StructureChange tempVar39 = (RevisionTargetProps.StructureChange) objTemp;
                            var item5 = tempVar38.Item;
                            var xtemp5 = tempVar39.Item;
                            result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item5, xtemp5);
                            break;
                        }
                        // Any tag outside 1–4 is read as the Activity case, the same as in both
                        // comparison methods.
                        default:
                        {
                            RevisionTargetProps.Activity tempVar6 = (RevisionTargetProps.Activity) @this;
                            RevisionTargetProps.Activity tempVar7 = (RevisionTargetProps.Activity) objTemp;
                            var item = tempVar6.Item;
                            var xtemp = tempVar7.Item;
                            result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, xtemp);
                            break;
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Runs once, before the first use of any member of the class, and sets every readonly
        /// field. Inside it, reading a static field that is not yet assigned yields null, so each
        /// caption array must be assigned before the description built from it; swapping such a
        /// pair would pass null as both description arguments.
        /// </summary>
        static TimelineWindowModule()
        {
            // The int extremes in the pattern max, min, max, min; nothing else in this constructor
            // reads this partition.
            DefinitionNodePartition = new SimulationEventPartition(int.MaxValue, int.MinValue, int.MaxValue, int.MinValue);
            // Plain rather than Emphasized, unlike every caption fragment that follows.
            SeparatorTextFragment = new TextFragment(" - ", TextFragmentEmphasis.Plain);
            // Each caption array holds exactly one Emphasized fragment, and the description built
            // next receives the same array twice.
            RevisedNetworkRevisionMainTextFragments = new[]
                {new TextFragment("Network Revised", TextFragmentEmphasis.Emphasized)};
            RevisedNetworkRevisionNodeDesc = new TimelineNodeDescription(RevisedNetworkRevisionMainTextFragments,
                                                                         null,
                                                                         RevisedNetworkRevisionMainTextFragments);
            RevisedNetworkRevisionInvertedMainTextFragments = new[]
                {new TextFragment("Network Revised with Inversion", TextFragmentEmphasis.Emphasized)};
            InvertedNetworkRevisionDesc = new TimelineNodeDescription(RevisedNetworkRevisionInvertedMainTextFragments,
                                                                      null,
                                                                      RevisedNetworkRevisionInvertedMainTextFragments);
            CalendarDefinitionEditRevisionMainTextFragments = new[]
                {new TextFragment("Calendar Definitions Revised", TextFragmentEmphasis.Emphasized)};
            RevisedCalendarDefinitionsRevisionNodeDesc =
                new TimelineNodeDescription(CalendarDefinitionEditRevisionMainTextFragments,
                                            null,
                                            CalendarDefinitionEditRevisionMainTextFragments);
            CalendarReassignmentRevisionMainTextFragments = new[]
                {new TextFragment("Calendar Assignments Revised", TextFragmentEmphasis.Emphasized)};
            RevisedCalendarAssignmentRevisionNodeDesc =
                new TimelineNodeDescription(CalendarReassignmentRevisionMainTextFragments,
                                            null,
                                            CalendarReassignmentRevisionMainTextFragments);
            ActivityTypeChangedRevisionMainTextFragments = new[]
                {new TextFragment("Activity Types Revised", TextFragmentEmphasis.Emphasized)};
            ChangedActivityTypeRevisionDesc = new TimelineNodeDescription(ActivityTypeChangedRevisionMainTextFragments,
                                                                          null,
                                                                          ActivityTypeChangedRevisionMainTextFragments);
            ConstraintChangedRevisionMainTextFragments = new[]
                {new TextFragment("Constraints Revised", TextFragmentEmphasis.Emphasized)};
            ChangedConstraintRevisionDesc =
                new TimelineNodeDescription(ConstraintChangedRevisionMainTextFragments,
                                            null,
                                            ConstraintChangedRevisionMainTextFragments);
            SuspendResumeChangedRevisionMainTextFragments = new[]
                {new TextFragment("Suspend/Resume Dates Revised", TextFragmentEmphasis.Emphasized)};
            ChangedSuspendResumeRevisionDesc =
                new TimelineNodeDescription(SuspendResumeChangedRevisionMainTextFragments,
                                            null,
                                            SuspendResumeChangedRevisionMainTextFragments);
            // The caption text differs from the field name, which says improperly changed; the
            // timeline shows the caption.
            ActualStartImproperlyChangedRevisionMainTextFragments = new[]
                {new TextFragment("Actual Starts Revised Inappropriately", TextFragmentEmphasis.Emphasized)};
            ChangedActualStartRevisionDesc =
                new TimelineNodeDescription(ActualStartImproperlyChangedRevisionMainTextFragments,
                                            null,
                                            ActualStartImproperlyChangedRevisionMainTextFragments);
            ActualFinishImproperlyChangedRevisionMainTextFragments = new[]
                {new TextFragment("Actual Finishes Revised Inappropriately", TextFragmentEmphasis.Emphasized)};
            ChangedActualFinishRevisionDesc =
                new TimelineNodeDescription(ActualFinishImproperlyChangedRevisionMainTextFragments,
                                            null,
                                            ActualFinishImproperlyChangedRevisionMainTextFragments);
            ForecastDurationChangedRevisionMainTextFragments = new[]
                {new TextFragment("Remaining Durations Revised", TextFragmentEmphasis.Emphasized)};
            ChangedForecastDurationRevisionDesc =
                new TimelineNodeDescription(ForecastDurationChangedRevisionMainTextFragments,
                                            null,
                                            ForecastDurationChangedRevisionMainTextFragments);
            ActivityWbsNodeChangedRevisionMainTextFragments = new[]
                {new TextFragment("WBS Assignments Revised", TextFragmentEmphasis.Emphasized)};
            ChangedActivityWbsNodeRevisionDesc =
                new TimelineNodeDescription(ActivityWbsNodeChangedRevisionMainTextFragments,
                                            null,
                                            ActivityWbsNodeChangedRevisionMainTextFragments);
            ActivityNameChangedRevisionMainTextFragments = new[]
                {new TextFragment("Activities Renamed", TextFragmentEmphasis.Emphasized)};
            ChangedActivityNameRevisionDesc =
                new TimelineNodeDescription(ActivityNameChangedRevisionMainTextFragments,
                                            null,
                                            ActivityNameChangedRevisionMainTextFragments);
            LagChangedRevisionMainTextFragments = new[]
                {new TextFragment("Lags Revised", TextFragmentEmphasis.Emphasized)};
            ChangedLagRevisionDesc =
                new TimelineNodeDescription(LagChangedRevisionMainTextFragments,
                                            null,
                                            LagChangedRevisionMainTextFragments);
            WbsNodeAddedOrRemovedRevisionMainTextFragments = new[]
                {new TextFragment("WBS Revised", TextFragmentEmphasis.Emphasized)};
            WbsNodeAddedOrRemovedRevisionDesc = new TimelineNodeDescription(WbsNodeAddedOrRemovedRevisionMainTextFragments,
                                                                            null,
                                                                            WbsNodeAddedOrRemovedRevisionMainTextFragments);
            WbsNodeNameChangedRevisionMainTextFragments = new[]
                {new TextFragment("WBS Nodes Renamed", TextFragmentEmphasis.Emphasized)};
            WbsNodeNameChangedRevisionDesc =
                new TimelineNodeDescription(WbsNodeNameChangedRevisionMainTextFragments,
                                            null,
                                            WbsNodeNameChangedRevisionMainTextFragments);
            // The caption reads Start of Period, while the field names speak of the start of
            // analysis.
            StartOfAnalysisMainTextFragments = new[]
                {new TextFragment("Start of Period", TextFragmentEmphasis.Emphasized)};
            StartOfAnalysisRevisionNodeDesc = new TimelineNodeDescription(StartOfAnalysisMainTextFragments,
                                                                          null,
                                                                          StartOfAnalysisMainTextFragments);
            // The two scheduling-mode captions differ only in the direction of the arrow between
            // their two mode names.
            SchedulingModeP6toSdaMainTextFragments = new[]
                {new TextFragment("Scheduling Mode: P6 → SDA", TextFragmentEmphasis.Emphasized)};
            P6ToSdaNodeDesc = new TimelineNodeDescription(SchedulingModeP6toSdaMainTextFragments,
                                                          null,
                                                          SchedulingModeP6toSdaMainTextFragments);
            SchedulingModeSdaToP6MainTextFragments = new[]
                {new TextFragment("Scheduling Mode: SDA → P6", TextFragmentEmphasis.Emphasized)};
            SdaToP6NodeDesc = new TimelineNodeDescription(SchedulingModeSdaToP6MainTextFragments,
                                                          null,
                                                          SchedulingModeSdaToP6MainTextFragments);
            // Zero fragments: both description arguments receive the same empty array rather than
            // null.
            LoadErrorResultMainTextFragments = Array.Empty<TextFragment>();
            LoadErrorResultNodeDesc = new TimelineNodeDescription(LoadErrorResultMainTextFragments,
                                                                  null,
                                                                  LoadErrorResultMainTextFragments);
            // Begins with no nodes; anything added later goes into this one shared list.
            NodeDescs = new List<TimelineNode>();
            // Built in a local and assigned to the field in the next step; the array order set
            // here is the order every reader of SyntheticEventKindsWithHyphen sees.
            SyntheticEventKind[] tempVar42 = new[]
                {
                    SyntheticEventKind.StructureChangedKind, SyntheticEventKind.StructureInvertedKind, SyntheticEventKind.CalendarEditedKind,
                    SyntheticEventKind.CalendarReassignedKind, SyntheticEventKind.ActivityTypeChangedKind, SyntheticEventKind.ConstraintChangedKind,
                    SyntheticEventKind.ActualStartImproperlyChangedKind, SyntheticEventKind.ActualFinishImproperlyChangedKind,
                    SyntheticEventKind.ForecastDurationChangedKind, SyntheticEventKind.SuspendResumeChangedKind, SyntheticEventKind.ActivityWbsNodeChangedKind,
                    SyntheticEventKind.ActivityNameChangedKind, SyntheticEventKind.LagChangedKind, SyntheticEventKind.WbsNodeAddedOrRemovedKind,
                    SyntheticEventKind.WbsNodeNameChangedKind
                };
            SyntheticEventKindsWithHyphen = tempVar42;
            // The arguments come in pairs, each a short label such as fb followed by its longer
            // explanatory sentence.
            OneFloatIsEnough = new TimelineModule.RevisionGroup2ColumnHeaders(
                "fb", "Float Before: the amount of total float (in calendar days) that the activity had before schedule revisions were applied", "fa",
                "Float After: the amount of total float (in calendar days) that the activity had after schedule revisions were applied");
            // Adds delta, which per its tooltip is the change in remaining duration in calendar
            // days; for example, 5 days revised to 8 gives +3, and 8 revised to 5 gives -3.
            RemainingDurationColumnHeaders = new TimelineModule.RevisionGroup3ColumnHeaders(
                "fb", "Float Before: the amount of total float (in calendar days) that the activity had before schedule revisions were applied", "fa",
                "Float After: the amount of total float (in calendar days) that the activity had after schedule revisions were applied", "delta",
                "Delta: the amount (in calendar days) that the remaining duration increased. A positive delta means that the activity's RD was revised upward, a negative delta downard."
            );
            // Twelve strings forming six label-and-tooltip pairs: activities added, activities
            // removed, relationships added, relationships removed, then the batch-wide fb and fa.
            TwoFloatsAreEnough = new TimelineModule.RevisionGroup6ColumnHeaders(
                "+act", "Activities Added: the number of activities added in this network revision batch", "-act",
                "Activities Removed: the number of activities removed in this network revision batch", "+rel",
                "Relationships Added: the number of relationships added in this network revision batch", "-rel",
                "Relationships Removed: the number of relationships removed in this network revision batch", "fb",
                "Float Before: the smallest amount of total float (in calendar days) that any activity in this revision batch (as well as immediate predecessor and successor activities) had before schedule revisions were applied",
                "fa",
                "Float After: the smallest amount of total float (in calendar days) that any activity in this revision batch (as well as immediate predecessor and successor activities) had after schedule revisions were applied"
            );
            // The lag delta follows the same sign rule as the remaining-duration delta: a lag
            // revised from 2 days to 0 gives -2.
            LagColumnHeaders = new TimelineModule.RevisionGroup3ColumnHeaders(
                "fb", "Float Before: the the amount of total float (in calendar days) that the relationship lag had before schedule revisions were applied", "fa",
                "Float After: the the amount of total float (in calendar days) that the relationship lag had after schedule revisions were applied", "delta",
                "Delta: the amount (in calendar days) that the lag duration increased. A positive delta means that the activity's lag was revised upward, a negative delta downard."
            );
            // Left empty here, like NodeDescs; only the reference is fixed by readonly.
            PresentationTypesItems = new List<SuperListBoxItem>();
        }
    }
}
