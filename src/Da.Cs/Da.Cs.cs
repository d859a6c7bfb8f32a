namespace Da.Cs
{
    internal static class EventComparison
    {
        internal static int CompareStructureInverted(Da.StructureInvertedEvent @this, Da.StructureInvertedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.aks;
            int right = obj.aks;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.ScheduleStructure.StructureChangeBatch[]>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.akt, obj.akt);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.aku;
            right = obj.aku;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.akv;
            right = obj.akv;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareStructureInvertedWithComparer(System.Collections.IComparer comp, Da.StructureInvertedEvent @this, Da.StructureInvertedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.aks;
            int right = objTemp.aks;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.ScheduleStructure.StructureChangeBatch[]>(comp, @this.akt, objTemp.akt);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.aku;
            right = objTemp.aku;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.akv;
            right = objTemp.akv;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareCalendarEdited(Da.CalendarEditedEvent @this, Da.CalendarEditedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.akx;
            int right = obj.akx;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.aky;
            right = obj.aky;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.akz;
            right = obj.akz;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.ala;
            right = obj.ala;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareCalendarEditedTemp(Da.CalendarEditedEvent @this, Da.CalendarEditedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.akx;
            int right = objTemp.akx;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.aky;
            right = objTemp.aky;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.akz;
            right = objTemp.akz;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.ala;
            right = objTemp.ala;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareActivityTypeChanged(Da.ActivityTypeChangedEvent @this, Da.ActivityTypeChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.ale;
            int right = obj.ale;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alf;
            right = obj.alf;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Primavera.ActivityType leftType = @this.alg;
            Primavera.ActivityType rightType = obj.alg;
            result = (int)leftType < (int)rightType ? -1 : ((int)leftType > (int)rightType ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            leftType = @this.alh;
            rightType = obj.alh;
            if ((int)leftType < (int)rightType) return -1;
            return (int)leftType > (int)rightType ? 1 : 0;
        }

        internal static int CompareActivityTypeChangedTemp(Da.ActivityTypeChangedEvent @this, Da.ActivityTypeChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.ale;
            int right = objTemp.ale;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alf;
            right = objTemp.alf;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Primavera.ActivityType leftType = @this.alg;
            Primavera.ActivityType rightType = objTemp.alg;
            result = (int)leftType < (int)rightType ? -1 : ((int)leftType > (int)rightType ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            leftType = @this.alh;
            rightType = objTemp.alh;
            if ((int)leftType < (int)rightType) return -1;
            return (int)leftType > (int)rightType ? 1 : 0;
        }

        internal static int CompareConstraintChanged(Da.ConstraintChangedEvent @this, Da.ConstraintChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            Primavera.ActivityConstraint leftConstraint = @this.alj;
            Primavera.ActivityConstraint rightConstraint = obj.alj;
            int result = leftConstraint.CompareTo((object)rightConstraint, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.alk;
            int right = obj.alk;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            leftConstraint = @this.alm;
            rightConstraint = obj.alm;
            result = leftConstraint.CompareTo((object)rightConstraint, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.aln;
            right = obj.aln;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareConstraintChangedWithComparer(System.Collections.IComparer comp, Da.ConstraintChangedEvent @this, Da.ConstraintChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            Primavera.ActivityConstraint leftConstraint = @this.alj;
            Primavera.ActivityConstraint rightConstraint = objTemp.alj;
            int result = leftConstraint.CompareTo((object)rightConstraint, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.alk;
            int right = objTemp.alk;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            leftConstraint = @this.alm;
            rightConstraint = objTemp.alm;
            result = leftConstraint.CompareTo((object)rightConstraint, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.aln;
            right = objTemp.aln;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareActualStartChanged(Da.ActualStartImproperlyChangedEvent @this, Da.ActualStartImproperlyChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            int left = @this.alo;
            int right = obj.alo;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alp;
            right = obj.alp;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.alq;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = obj.alq;
            result = leftOption.CompareTo((object)rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.alr;
            rightOption = obj.alr;
            return leftOption.CompareTo((object)rightOption, comparer);
        }

        internal static int CompareActualStartChangedWithComparer(System.Collections.IComparer comp, Da.ActualStartImproperlyChangedEvent @this, Da.ActualStartImproperlyChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.alo;
            int right = objTemp.alo;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alp;
            right = objTemp.alp;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.alq;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = objTemp.alq;
            result = leftOption.CompareTo((object)rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.alr;
            rightOption = objTemp.alr;
            return leftOption.CompareTo((object)rightOption, comp);
        }

        internal static int CompareActualFinishChanged(Da.ActualFinishImproperlyChangedEvent @this, Da.ActualFinishImproperlyChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            int left = @this.als;
            int right = obj.als;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alt;
            right = obj.alt;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.alu;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = obj.alu;
            result = leftOption.CompareTo((object)rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.alv;
            rightOption = obj.alv;
            return leftOption.CompareTo((object)rightOption, comparer);
        }

        internal static int CompareActualFinishChangedWithComparer(System.Collections.IComparer comp, Da.ActualFinishImproperlyChangedEvent @this, Da.ActualFinishImproperlyChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.als;
            int right = objTemp.als;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alt;
            right = objTemp.alt;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.alu;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = objTemp.alu;
            result = leftOption.CompareTo((object)rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.alv;
            rightOption = objTemp.alv;
            return leftOption.CompareTo((object)rightOption, comp);
        }

        internal static int CompareForecastDurationChanged(Da.ForecastDurationChangedEvent @this, Da.ForecastDurationChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int leftFlag = @this.alx ? 1 : 0;
            int rightFlag = obj.alx ? 1 : 0;
            int result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.aly;
            int right = obj.aly;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alz;
            right = obj.alz;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.ama;
            right = obj.ama;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareForecastDurationChangedTemp(Da.ForecastDurationChangedEvent @this, Da.ForecastDurationChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int leftFlag = @this.alx ? 1 : 0;
            int rightFlag = objTemp.alx ? 1 : 0;
            int result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            int left = @this.aly;
            int right = objTemp.aly;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.alz;
            right = objTemp.alz;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.ama;
            right = objTemp.ama;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareSuspendResumeChanged(Da.SuspendResumeChangedEvent @this, Da.SuspendResumeChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            System.Collections.IComparer comparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.amc;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = obj.amc;
            int result = leftOption.CompareTo((object)rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.amd;
            rightOption = obj.amd;
            result = leftOption.CompareTo((object)rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.ame;
            rightOption = obj.ame;
            result = leftOption.CompareTo((object)rightOption, comparer);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.amf;
            rightOption = obj.amf;
            return leftOption.CompareTo((object)rightOption, comparer);
        }

        internal static int CompareSuspendResumeChangedWithComparer(System.Collections.IComparer comp, Da.SuspendResumeChangedEvent @this, Da.SuspendResumeChangedEvent objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            if (n > 0) return n;

            Microsoft.FSharp.Core.FSharpValueOption<int> leftOption = @this.amc;
            Microsoft.FSharp.Core.FSharpValueOption<int> rightOption = objTemp.amc;
            int result = leftOption.CompareTo((object)rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.amd;
            rightOption = objTemp.amd;
            result = leftOption.CompareTo((object)rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.ame;
            rightOption = objTemp.ame;
            result = leftOption.CompareTo((object)rightOption, comp);
            if (result < 0) return result;
            if (result > 0) return result;

            leftOption = @this.amf;
            rightOption = objTemp.amf;
            return leftOption.CompareTo((object)rightOption, comp);
        }

        internal static int CompareLagChanged(Da.LagChangedEvent @this, Da.LagChangedEvent obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.amn;
            int right = obj.amn;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amo;
            right = obj.amo;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amp;
            right = obj.amp;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amq;
            right = obj.amq;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareLagChangedTemp(Da.LagChangedEvent @this, Da.LagChangedEvent objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.amn;
            int right = objTemp.amn;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amo;
            right = objTemp.amo;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amp;
            right = objTemp.amp;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amq;
            right = objTemp.amq;
            if (left < right) return -1;
            return left > right ? 1 : 0;
        }

        internal static int CompareSyntheticBatch(Da.SyntheticBatch @this, Da.SyntheticBatch obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.amx;
            int right = obj.amx;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amy;
            right = obj.amy;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            int leftFlag = @this.amz ? 1 : 0;
            int rightFlag = obj.amz ? 1 : 0;
            result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.SyntheticEvent[]>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.ana, obj.ana);
        }

        internal static int CompareSyntheticBatchWithComparer(System.Collections.IComparer comp, Da.SyntheticBatch @this, Da.SyntheticBatch objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            int left = @this.amx;
            int right = objTemp.amx;
            int result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            left = @this.amy;
            right = objTemp.amy;
            result = left < right ? -1 : (left > right ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            int leftFlag = @this.amz ? 1 : 0;
            int rightFlag = objTemp.amz ? 1 : 0;
            result = leftFlag < rightFlag ? -1 : (leftFlag > rightFlag ? 1 : 0);
            if (result < 0) return result;
            if (result > 0) return result;

            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Da.SyntheticEvent[]>(comp, @this.ana, objTemp.ana);
        }
    }
}
