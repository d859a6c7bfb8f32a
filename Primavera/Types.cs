using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Primavera
{
    /// P6 task_type. The value is packed into the low 3 bits of ActivityInputs.predsOffset_activityType.
    public enum ActivityType
    {
        TaskDependent = 0, StartMilestone = 1, FinishMilestone = 2, LevelOfEffort = 3, WbsSummary = 4, ResourceDependent = 5,
        taskDependent = 0, startMilestone = 1, finishMilestone = 2, levelOfEffort = 3, wbsSummary = 4, resourceDependent = 5,
    }

    /// P6 pred_type (PR_FS, PR_SS, PR_FF, PR_SF). The value is packed into bits 25-26 of a RelationshipInputs.
    public enum RelationshipType { FinishStart = 0, StartStart = 1, FinishFinish = 2, StartFinish = 3 }

    internal static class Union
    {
        internal static int Compare(IComparer comparer, int tagA, object fieldA, int tagB, object fieldB) =>
            tagA != tagB ? tagA.CompareTo(tagB) : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, fieldA, fieldB);
    }

    /// The primary (and secondary) constraint of an activity; dates are absolute.
    public abstract record ActivityConstraint : IStructuralEquatable, IStructuralComparable, IComparable
    {
        public static class Tags
        {
            public const int AsSoonAsPossible = 0, StartOn = 1, FinishOn = 2, MandatoryStart = 3, MandatoryFinish = 4, EarlyDate = 5, LateDate = 6, AsLateAsPossible = 7;
        }
        public abstract int Tag { get; }
        internal virtual object Field => null;
        public static ActivityConstraint AsSoonAsPossible { get; } = new _AsSoonAsPossible();
        public static ActivityConstraint AsLateAsPossible { get; } = new _AsLateAsPossible();
        public static ActivityConstraint NewStartOn(DateTime item) => new StartOn(item);
        public static ActivityConstraint NewFinishOn(DateTime item) => new FinishOn(item);
        public static ActivityConstraint NewMandatoryStart(DateTime item) => new MandatoryStart(item);
        public static ActivityConstraint NewMandatoryFinish(DateTime item) => new MandatoryFinish(item);
        public static ActivityConstraint NewEarlyDate(Tuple<EarlyDateConstraint, FSharpValueOption<LateDateConstraint>> item) => new EarlyDate(item);
        public static ActivityConstraint NewLateDate(Tuple<LateDateConstraint, FSharpValueOption<EarlyDateConstraint>> item) => new LateDate(item);
        public bool IsAsSoonAsPossible => Tag == 0;
        public bool IsStartOn => Tag == 1;
        public bool IsFinishOn => Tag == 2;
        public bool IsMandatoryStart => Tag == 3;
        public bool IsMandatoryFinish => Tag == 4;
        public bool IsEarlyDate => Tag == 5;
        public bool IsLateDate => Tag == 6;
        public bool IsAsLateAsPossible => Tag == 7;
        public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
        public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
        public int CompareTo(object other, IComparer comparer) => Union.Compare(comparer, Tag, Field, ((ActivityConstraint)other).Tag, ((ActivityConstraint)other).Field);
        public int CompareTo(object other) => CompareTo(other, LanguagePrimitives.GenericComparer);

        internal sealed record _AsSoonAsPossible : ActivityConstraint { public override int Tag => 0; }
        public sealed record StartOn(DateTime Item) : ActivityConstraint { public override int Tag => 1; internal override object Field => Item; }
        public sealed record FinishOn(DateTime Item) : ActivityConstraint { public override int Tag => 2; internal override object Field => Item; }
        public sealed record MandatoryStart(DateTime Item) : ActivityConstraint { public override int Tag => 3; internal override object Field => Item; }
        public sealed record MandatoryFinish(DateTime Item) : ActivityConstraint { public override int Tag => 4; internal override object Field => Item; }
        public sealed record EarlyDate(Tuple<EarlyDateConstraint, FSharpValueOption<LateDateConstraint>> Item) : ActivityConstraint { public override int Tag => 5; internal override object Field => Item; }
        public sealed record LateDate(Tuple<LateDateConstraint, FSharpValueOption<EarlyDateConstraint>> Item) : ActivityConstraint { public override int Tag => 6; internal override object Field => Item; }
        internal sealed record _AsLateAsPossible : ActivityConstraint { public override int Tag => 7; }
    }

    /// P6 CS_MSOA / CS_MEOA.
    public abstract record EarlyDateConstraint : IStructuralEquatable, IStructuralComparable, IComparable
    {
        public abstract int Tag { get; }
        public abstract DateTime Item { get; }
        public static EarlyDateConstraint NewStartOnOrAfter(DateTime item) => new StartOnOrAfter(item);
        public static EarlyDateConstraint NewFinishOnOrAfter(DateTime item) => new FinishOnOrAfter(item);
        public bool IsStartOnOrAfter => Tag == 0;
        public bool IsFinishOnOrAfter => Tag == 1;
        public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
        public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
        public int CompareTo(object other, IComparer comparer) => Union.Compare(comparer, Tag, Item, ((EarlyDateConstraint)other).Tag, ((EarlyDateConstraint)other).Item);
        public int CompareTo(object other) => CompareTo(other, LanguagePrimitives.GenericComparer);
        public sealed record StartOnOrAfter(DateTime Item) : EarlyDateConstraint { public override int Tag => 0; public override DateTime Item { get; } = Item; }
        public sealed record FinishOnOrAfter(DateTime Item) : EarlyDateConstraint { public override int Tag => 1; public override DateTime Item { get; } = Item; }
    }

    /// P6 CS_MSOB / CS_MEOB.
    public abstract record LateDateConstraint : IStructuralEquatable, IStructuralComparable, IComparable
    {
        public abstract int Tag { get; }
        public abstract DateTime Item { get; }
        public static LateDateConstraint NewStartOnOrBefore(DateTime item) => new StartOnOrBefore(item);
        public static LateDateConstraint NewFinishOnOrBefore(DateTime item) => new FinishOnOrBefore(item);
        public bool IsStartOnOrBefore => Tag == 0;
        public bool IsFinishOnOrBefore => Tag == 1;
        public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
        public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
        public int CompareTo(object other, IComparer comparer) => Union.Compare(comparer, Tag, Item, ((LateDateConstraint)other).Tag, ((LateDateConstraint)other).Item);
        public int CompareTo(object other) => CompareTo(other, LanguagePrimitives.GenericComparer);
        public sealed record StartOnOrBefore(DateTime Item) : LateDateConstraint { public override int Tag => 0; public override DateTime Item { get; } = Item; }
        public sealed record FinishOnOrBefore(DateTime Item) : LateDateConstraint { public override int Tag => 1; public override DateTime Item { get; } = Item; }
    }

    /// P6 critical_path_type: CT_TotFloat (with critical_drtn_hr_cnt in minutes) or CT_DrivPath.
    public abstract record CriticalPathType : IStructuralEquatable
    {
        public abstract int Tag { get; }
        public static CriticalPathType NewTotalFloatMinutesAtMost(int item) => new TotalFloatMinutesAtMost(item);
        public static CriticalPathType LongestPath { get; } = new _LongestPath();
        public bool IsTotalFloatMinutesAtMost => Tag == 0;
        public bool IsLongestPath => Tag == 1;
        public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
        public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
        public sealed record TotalFloatMinutesAtMost(int Item) : CriticalPathType { public override int Tag => 0; }
        internal sealed record _LongestPath : CriticalPathType { public override int Tag => 1; }
    }

    /// Calendar hour counts (day_hr_cnt, week_hr_cnt, month_hr_cnt, year_hr_cnt).
    public sealed record TimeConversionFactors(double HoursPerDay, double HoursPerWeek, double HoursPerMonth, double HoursPerYear) : IStructuralEquatable
    {
        public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
        public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
    }

    /// One PROJECT row. Index is the row's position in the file's PROJECT table (-1 when not read from a file).
    public sealed record ProjectInfo(int Index, string ContainingFile, int ProjectId, string ProjectName, DateTime DataDate, DateTime PlanStart,
        FSharpValueOption<DateTime> ScheduledFinish, FSharpValueOption<DateTime> MustFinishBy, FSharpValueOption<int> DefaultCalendarId,
        CriticalPathType CriticalPath) : IStructuralEquatable
    {
        public bool Equals(object other, IEqualityComparer comparer) => Equals(other);
        public int GetHashCode(IEqualityComparer comparer) => GetHashCode();
    }

    /// A working period within a day, minutes from midnight in [0, 1440].
    public sealed record WorkShift(int StartMinute, int FinishMinute);

    /// A dated exception: the day's shifts replace the standard week's (none = holiday).
    public sealed record CalendarException(DateTime Date, WorkShift[] Shifts);

    /// A parsed CALENDAR row. StandardShifts is indexed by DayOfWeek (Sunday = 0); Exceptions are sorted by Date.
    /// Data is the raw clndr_data; equality compares the identifying fields and Data, from which the arrays derive.
    public sealed record Calendar(int Id, string Name, TimeConversionFactors ConversionFactors, WorkShift[][] StandardShifts, CalendarException[] Exceptions, string Data)
    {
        public bool Equals(Calendar other) => other is not null && Id == other.Id && Name == other.Name && ConversionFactors == other.ConversionFactors && Data == other.Data;
        public override int GetHashCode() => HashCode.Combine(Id, Name, ConversionFactors, Data);
    }

    /// A PROJWBS row; Parent is the index of the parent node in Schedule.WbsNodes, -1 for the project node.
    public sealed record WbsNode(int Id, int Parent, string Code, string Name);

    /// A TASK row. Calendar and Wbs are indices into Schedule.Calendars / Schedule.WbsNodes; durations are working minutes.
    public sealed record Activity(int Id, string Code, string Name, ActivityType ActivityType, int Calendar, int Wbs, ActivityConstraint Constraint,
        int RemainingDuration, int OriginalDuration, FSharpValueOption<DateTime> ActualStart, FSharpValueOption<DateTime> ActualFinish,
        FSharpValueOption<DateTime> SuspendDate, FSharpValueOption<DateTime> ResumeDate);

    /// The dates P6 stored in the TASK row: actual date if any, else the early date; none where the type has no start/finish.
    public sealed record ActivityCalculatedFields(FSharpValueOption<DateTime> Start, FSharpValueOption<DateTime> Finish);

    /// A TASKPRED row between two activities of the schedule (indices into Schedule.Activities); Lag in working minutes.
    public sealed record Relationship(int Predecessor, int Successor, RelationshipType Type, int Lag);

    /// One parsed project.
    public sealed record Schedule(int ProjectId, DateTime DataDate, DateTime PlanStart, FSharpValueOption<DateTime> ScheduledFinish,
        FSharpValueOption<DateTime> MustFinishBy, int DefaultCalendar, TypedIndexArray<Calendar> Calendars, TypedIndexArray<WbsNode> WbsNodes,
        TypedIndexArray<Activity> Activities, TypedIndexArray<ActivityCalculatedFields> ActivityCalculatedFields, TypedIndexArray<Relationship> Relationships);

    public static class Helpers
    {
        /// The engine's "calculation constraint" (ActivityInputs.activityConstraint):
        ///   bits 0-2: kind: 0 ASAP, 1 StartOn, 2 FinishOn, 3 MandatoryStart, 4 MandatoryFinish, 5 ALAP,
        ///             6 primary "on or after" (EarlyDate), 7 primary "on or before" (LateDate);
        ///   bit 3:    for kinds 6 and 7, set when the primary constraint is on the finish;
        ///   bits 4-31 (signed, value >> 4): the primary date in minutes since baseDate.
        /// A secondary constraint is read by the engine from ScheduleInputs.activityConstraints.
        public static int mapActivityConstraint(DateTime baseDate, ActivityConstraint constraint)
        {
            int Pack(int kind, bool onFinish, DateTime date) => ((int)((date - baseDate).Ticks / TimeSpan.TicksPerMinute) << 4) | (onFinish ? 8 : 0) | kind;
            switch (constraint)
            {
                case ActivityConstraint.StartOn c: return Pack(1, false, c.Item);
                case ActivityConstraint.FinishOn c: return Pack(2, true, c.Item);
                case ActivityConstraint.MandatoryStart c: return Pack(3, false, c.Item);
                case ActivityConstraint.MandatoryFinish c: return Pack(4, true, c.Item);
                case ActivityConstraint.EarlyDate c: return Pack(6, c.Item.Item1.IsFinishOnOrAfter, c.Item.Item1.Item);
                case ActivityConstraint.LateDate c: return Pack(7, c.Item.Item1.IsFinishOnOrBefore, c.Item.Item1.Item);
                default: return constraint.IsAsLateAsPossible ? 5 : 0;
            }
        }

        /// Interns keys: the first key gets id 0, the next new key 1, ...
        public sealed class AutoIncrementDictionary<T>
        {
            readonly Dictionary<T, int> ids = new Dictionary<T, int>();
            readonly List<T> keys = new List<T>();
            public int GetOrIncrement(T key)
            {
                if (!ids.TryGetValue(key, out var id)) { id = keys.Count; ids.Add(key, id); keys.Add(key); }
                return id;
            }
            public int Count => keys.Count;
            /// The keys in id order.
            public T[] Keys => keys.ToArray();
        }
    }
}
