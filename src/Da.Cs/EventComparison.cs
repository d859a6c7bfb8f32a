/*
 * Orders pairs of event records, and batches of synthetic events, by comparing a fixed sequence of
 * fields one after another. Each method returns at the first field that differs, so earlier fields
 * outrank later ones, and it returns zero only when every compared field ties. Integer, boolean
 * and enum fields are compared directly. Value options, constraints and arrays go through an
 * IComparer, which is either F#'s default generic comparer or one supplied by the caller. Where a
 * record needs no comparer, the paired method repeats the same field order and gives the same
 * result.
 */
namespace Da.Cs
{
    /// <summary>
    /// Static helpers only; no state is kept between calls, so any method can be called in any
    /// order and from any thread that owns its arguments.
    /// </summary>
    internal static class EventComparison
    {
        internal static int CompareStructureInverted(Da.StructureInvertedEvent @this, Da.StructureInvertedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.sourceProject;
            int right = obj.sourceProject;
            // The nested ternary yields exactly -1, 0 or 1 without subtracting, because left -
            // right can overflow: int.MinValue minus 1 would wrap to a large positive value and
            // reverse the order. For example, sourceProject 3 against 7 gives -1, and the method
            // returns at once.
            int result = left < right ? -1 : (left > right ? 1 : 0);
            // Together these two checks end the comparison on any nonzero result. Only a tie moves
            // on to the next field.
            if (result < 0) return result;
            if (result > 0) return result;

            // The arrays are compared structurally by F# generic comparison, using the default
            // GenericComparer. Each StructureChangeBatch element is compared through that comparer
            // as well.
            result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.ScheduleStructure.StructureChangeBatch[]>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.batches, obj.batches);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.beforeStructure;
            right = obj.beforeStructure;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // The last field settles the result. For example, afterStructure 5 against 5 gives 0,
            // which means the two events are equal on every compared field.
            left = @this.afterStructure;
            right = obj.afterStructure;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// Uses the same field order as CompareStructureInverted. The only difference is that comp
        /// is handed to the array comparison, so the caller's comparer governs the nested batch
        /// elements. The integer fields are still compared directly.
        /// </summary>
        internal static int CompareStructureInvertedWithComparer(System.Collections.IComparer comp, Da.StructureInvertedEvent @this, Da.StructureInvertedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.sourceProject;
            int right = objTemp.sourceProject;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // The caller's comp replaces the default comparer for the batches array and its
            // elements.
            result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.ScheduleStructure.StructureChangeBatch[]>(comp, @this.batches, objTemp.batches);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.beforeStructure;
            right = objTemp.beforeStructure;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterStructure;
            right = objTemp.afterStructure;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// Every field here is an int. The order is beforeVersionId, beforeProcessedId,
        /// afterVersionId, then afterProcessedId. For example, with beforeVersionId 2 on both sides
        /// and beforeProcessedId 4 against 1, the result is 1 and the after fields are never read.
        /// </summary>
        internal static int CompareCalendarEdited(Da.CalendarEditedEvent @this, Da.CalendarEditedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.beforeVersionId;
            int right = obj.beforeVersionId;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.beforeProcessedId;
            right = obj.beforeProcessedId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // This point is reached only when both before identifiers tie, so the after pair acts
            // purely as a tie-breaker.
            left = @this.afterVersionId;
            right = obj.afterVersionId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterProcessedId;
            right = obj.afterProcessedId;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// Takes no comparer because no field needs one. It walks the same four fields in the same
        /// order, so it returns the same value as CompareCalendarEdited for every pair.
        /// </summary>
        internal static int CompareCalendarEditedTemp(Da.CalendarEditedEvent @this, Da.CalendarEditedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.beforeVersionId;
            int right = objTemp.beforeVersionId;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.beforeProcessedId;
            right = objTemp.beforeProcessedId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterVersionId;
            right = objTemp.afterVersionId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterProcessedId;
            right = objTemp.afterProcessedId;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// The order is sourceProject, then actId, then beforeType, then afterType. Events for the
        /// same project and activity therefore stay adjacent when sorted, ordered by their type
        /// change.
        /// </summary>
        internal static int CompareActivityTypeChanged(Da.ActivityTypeChangedEvent @this, Da.ActivityTypeChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.sourceProject;
            int right = obj.sourceProject;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.actId;
            right = obj.actId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Primavera.ActivityType leftType = @this.beforeType;
            Primavera.ActivityType rightType = obj.beforeType;
            // Casting to int orders ActivityType by its underlying numeric values, not by the
            // names of its members.
            result = (int)leftType < (int)rightType ? -1 : ((int)leftType > (int)rightType ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // afterType is compared only when project, activity and before type all tie.
            leftType = @this.afterType;
            rightType = obj.afterType;
            if ((int)leftType < (int)rightType) return -1;
            return (int)leftType > (int)rightType ? 1 : 0;
        }

        /// <summary>
        /// Repeats CompareActivityTypeChanged field for field with no comparer, so the two methods
        /// agree on every pair.
        /// </summary>
        internal static int CompareActivityTypeChangedTemp(Da.ActivityTypeChangedEvent @this, Da.ActivityTypeChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.sourceProject;
            int right = objTemp.sourceProject;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.actId;
            right = objTemp.actId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Primavera.ActivityType leftType = @this.beforeType;
            Primavera.ActivityType rightType = objTemp.beforeType;
            result = (int)leftType < (int)rightType ? -1 : ((int)leftType > (int)rightType ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            leftType = @this.afterType;
            rightType = objTemp.afterType;
            if ((int)leftType < (int)rightType) return -1;
            return (int)leftType > (int)rightType ? 1 : 0;
        }

        /// <summary>
        /// This record has no project or activity key. The order alternates between constraint
        /// objects and integer calculation constraints: the before pair first, then the after pair.
        /// </summary>
        internal static int CompareConstraintChanged(Da.ConstraintChangedEvent @this, Da.ConstraintChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The default comparer is fetched once and reused for both ActivityConstraint
            // comparisons.
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            Primavera.ActivityConstraint leftConstraint = @this.beforeConstraint;
            Primavera.ActivityConstraint rightConstraint = obj.beforeConstraint;
            // ActivityConstraint's own CompareTo decides this field. Only the sign of its result
            // is tested, and a nonzero result is returned unchanged.
            int result = leftConstraint.CompareTo(rightConstraint, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.beforeCalculationConstraint;
            int right = obj.beforeCalculationConstraint;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            leftConstraint = @this.afterConstraint;
            rightConstraint = obj.afterConstraint;
            result = leftConstraint.CompareTo(rightConstraint, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterCalculationConstraint;
            right = obj.afterCalculationConstraint;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// Same order as CompareConstraintChanged, except that the caller's comp is passed to both
        /// constraint comparisons.
        /// </summary>
        internal static int CompareConstraintChangedWithComparer(System.Collections.IComparer comp, Da.ConstraintChangedEvent @this, Da.ConstraintChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            Primavera.ActivityConstraint leftConstraint = @this.beforeConstraint;
            Primavera.ActivityConstraint rightConstraint = objTemp.beforeConstraint;
            int result = leftConstraint.CompareTo(rightConstraint, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.beforeCalculationConstraint;
            int right = objTemp.beforeCalculationConstraint;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            leftConstraint = @this.afterConstraint;
            rightConstraint = objTemp.afterConstraint;
            result = leftConstraint.CompareTo(rightConstraint, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterCalculationConstraint;
            right = objTemp.afterCalculationConstraint;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// The order is sourceProject, actId, beforeActualStart, then afterActualStart. The two
        /// start values are optional ints.
        /// </summary>
        internal static int CompareActualStartChanged(Da.ActualStartImproperlyChangedEvent @this, Da.ActualStartImproperlyChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            int left = @this.sourceProject;
            int right = obj.sourceProject;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.actId;
            right = obj.actId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.beforeActualStart;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = obj.beforeActualStart;
            // For value options, ValueNone sorts before any ValueSome, and two ValueSome values
            // compare their contained ints. For example, ValueNone against ValueSome 10 gives a
            // negative result.
            result = leftOption.CompareTo(rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterActualStart;
            rightOption = obj.afterActualStart;
            // The option comparison of the final field is returned as-is, rather than being mapped
            // to -1, 0 or 1 the way the integer fields are.
            return leftOption.CompareTo(rightOption, comparer);
        }

        /// <summary>
        /// Same order as CompareActualStartChanged, with comp used for both option comparisons.
        /// </summary>
        internal static int CompareActualStartChangedWithComparer(System.Collections.IComparer comp, Da.ActualStartImproperlyChangedEvent @this, Da.ActualStartImproperlyChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.sourceProject;
            int right = objTemp.sourceProject;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.actId;
            right = objTemp.actId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.beforeActualStart;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = objTemp.beforeActualStart;
            result = leftOption.CompareTo(rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterActualStart;
            rightOption = objTemp.afterActualStart;
            return leftOption.CompareTo(rightOption, comp);
        }

        /// <summary>
        /// Follows CompareActualStartChanged step for step, but reads the actual finish fields
        /// instead.
        /// </summary>
        internal static int CompareActualFinishChanged(Da.ActualFinishImproperlyChangedEvent @this, Da.ActualFinishImproperlyChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            int left = @this.sourceProject;
            int right = obj.sourceProject;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.actId;
            right = obj.actId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.beforeActualFinish;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = obj.beforeActualFinish;
            result = leftOption.CompareTo(rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterActualFinish;
            rightOption = obj.afterActualFinish;
            return leftOption.CompareTo(rightOption, comparer);
        }

        /// <summary>
        /// Same order as CompareActualFinishChanged, with the caller's comp used for both option
        /// comparisons.
        /// </summary>
        internal static int CompareActualFinishChangedWithComparer(System.Collections.IComparer comp, Da.ActualFinishImproperlyChangedEvent @this, Da.ActualFinishImproperlyChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.sourceProject;
            int right = objTemp.sourceProject;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.actId;
            right = objTemp.actId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.beforeActualFinish;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = objTemp.beforeActualFinish;
            result = leftOption.CompareTo(rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterActualFinish;
            rightOption = objTemp.afterActualFinish;
            return leftOption.CompareTo(rightOption, comp);
        }

        /// <summary>
        /// actIsStarted is compared first. As a result, every event whose activity is not started
        /// sorts before every started one, whatever their progress or durations. After that come
        /// availableProgress, beforeRemDur and afterRemDur.
        /// </summary>
        internal static int CompareForecastDurationChanged(Da.ForecastDurationChangedEvent @this, Da.ForecastDurationChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Mapping the bool to 0 or 1 makes false sort before true.
            int leftFlag = @this.actIsStarted ? 1 : 0;
            int rightFlag = obj.actIsStarted ? 1 : 0;
            int result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.availableProgress;
            int right = obj.availableProgress;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // The remaining durations break ties only after the started flag and availableProgress
            // are equal.
            left = @this.beforeRemDur;
            right = obj.beforeRemDur;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterRemDur;
            right = obj.afterRemDur;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// Repeats CompareForecastDurationChanged with no comparer, because bools and ints need
        /// none. The two methods agree on every pair.
        /// </summary>
        internal static int CompareForecastDurationChangedTemp(Da.ForecastDurationChangedEvent @this, Da.ForecastDurationChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int leftFlag = @this.actIsStarted ? 1 : 0;
            int rightFlag = objTemp.actIsStarted ? 1 : 0;
            int result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.availableProgress;
            int right = objTemp.availableProgress;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.beforeRemDur;
            right = objTemp.beforeRemDur;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterRemDur;
            right = objTemp.afterRemDur;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// Four optional values are compared in the order beforeSuspend, beforeResume,
        /// afterSuspend, then afterResume. Each comparison uses the default comparer.
        /// </summary>
        internal static int CompareSuspendResumeChanged(Da.SuspendResumeChangedEvent @this, Da.SuspendResumeChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.beforeSuspend;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = obj.beforeSuspend;
            int result = leftOption.CompareTo(rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.beforeResume;
            rightOption = obj.beforeResume;
            result = leftOption.CompareTo(rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterSuspend;
            rightOption = obj.afterSuspend;
            result = leftOption.CompareTo(rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterResume;
            rightOption = obj.afterResume;
            return leftOption.CompareTo(rightOption, comparer);
        }

        /// <summary>
        /// Takes an extra int n, which is checked before any field is read, along with the caller's
        /// comparer for the four options.
        /// </summary>
        internal static int CompareSuspendResumeChangedWithComparer(System.Collections.IComparer comp, Da.SuspendResumeChangedEvent @this, Da.SuspendResumeChangedEvent objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            // A positive n is returned straight away and neither event is read. A zero or negative
            // n is dropped and the field comparison decides. For example, n = 1 returns 1, while n
            // = -1 leads to the same result the fields alone would give.
            if (n > 0) return n;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.beforeSuspend;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = objTemp.beforeSuspend;
            int result = leftOption.CompareTo(rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.beforeResume;
            rightOption = objTemp.beforeResume;
            result = leftOption.CompareTo(rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterSuspend;
            rightOption = objTemp.afterSuspend;
            result = leftOption.CompareTo(rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.afterResume;
            rightOption = objTemp.afterResume;
            return leftOption.CompareTo(rightOption, comp);
        }

        /// <summary>
        /// The order is predId, succId, beforeLag, then afterLag. This groups events by
        /// predecessor, then by successor, before comparing lag values.
        /// </summary>
        internal static int CompareLagChanged(Da.LagChangedEvent @this, Da.LagChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.predId;
            int right = obj.predId;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.succId;
            right = obj.succId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // Lags may be negative. The ternary compares signed values correctly, so -2 sorts
            // before 0.
            left = @this.beforeLag;
            right = obj.beforeLag;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterLag;
            right = obj.afterLag;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// Repeats CompareLagChanged with no comparer, so both methods return the same value for
        /// every pair.
        /// </summary>
        internal static int CompareLagChangedTemp(Da.LagChangedEvent @this, Da.LagChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.predId;
            int right = objTemp.predId;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.succId;
            right = objTemp.succId;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.beforeLag;
            right = objTemp.beforeLag;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.afterLag;
            right = objTemp.afterLag;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        /// <summary>
        /// The order is id, then instant, then isDefaultBatch, then the events array. The first
        /// field that differs decides the result.
        /// </summary>
        internal static int CompareSyntheticBatch(Da.SyntheticBatch @this, Da.SyntheticBatch obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.id;
            int right = obj.id;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.instant;
            right = obj.instant;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // When id and instant tie, a batch with isDefaultBatch false sorts before one with it
            // true.
            int leftFlag = @this.isDefaultBatch ? 1 : 0;
            int rightFlag = obj.isDefaultBatch ? 1 : 0;
            result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // The events arrays are compared last, through the default GenericComparer. Their
            // result becomes the method's result.
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.SyntheticEvent[]>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.events, obj.events);
        }

        /// <summary>
        /// Same order as CompareSyntheticBatch, except that comp is passed to the events array
        /// comparison.
        /// </summary>
        internal static int CompareSyntheticBatchWithComparer(System.Collections.IComparer comp, Da.SyntheticBatch @this, Da.SyntheticBatch objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.id;
            int right = objTemp.id;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.instant;
            right = objTemp.instant;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            int leftFlag = @this.isDefaultBatch ? 1 : 0;
            int rightFlag = objTemp.isDefaultBatch ? 1 : 0;
            result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            // The caller's comp governs the SyntheticEvent elements as well as the array
            // comparison itself.
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.SyntheticEvent[]>(comp, @this.events, objTemp.events);
        }
    }
}
