/*
 * Defines four immutable record types, each pairing an activity id with before and after values of
 * one attribute; two of them also carry a source project id. A record's fields are set once by its
 * constructor and read through get-only properties, while the backing fields are hidden from the
 * debugger. Each type has value semantics. Equality and ordering walk the fields in declaration
 * order and stop at the first difference. Hashing folds the same fields in reverse order. The
 * structural overloads pass the caller's IComparer or IEqualityComparer down to nested
 * ActivityConstraint and value-option fields, while the typed overloads use the F# generic
 * defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Primavera;

namespace Da
{
    /// <summary>
    /// Immutable record holding an activity id and two integer calendar values. Two instances are
    /// equal, compare as 0 and hash alike exactly when all three integers match.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ActivityCalendarReassignedEvent : IEquatable<ActivityCalendarReassignedEvent>, IStructuralEquatable, IComparable<ActivityCalendarReassignedEvent>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are marked never-browsable, so a debugger shows only the public
        /// properties. They are internal, so code in the same assembly can still read them
        /// directly, as the comparison methods below do.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _actId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _beforeCal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _afterCal;
        /// <summary>
        /// The mapping index 0, 1 or 2 records the field's position in the record. That position is
        /// the order in which CompareTo and Equals test the fields.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int actId
        {
            get { return this._actId; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int beforeCal
        {
            get { return this._beforeCal; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int afterCal
        {
            get { return this._afterCal; }
        }
        /// <summary>
        /// Stores the arguments as given with no range or consistency checks, so negative ids, or
        /// equal before and after values, are accepted.
        /// </summary>
        public ActivityCalendarReassignedEvent(int actId, int beforeCal, int afterCal)
        {
            this._actId = actId;
            this._beforeCal = beforeCal;
            this._afterCal = afterCal;
        }
        /// <summary>
        /// Uses F#'s structured %+A printer, so the text names each field with its value rather
        /// than just the type name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityCalendarReassignedEvent, string>>(new PrintfFormat<FSharpFunc<ActivityCalendarReassignedEvent, string>, Unit, string, string, ActivityCalendarReassignedEvent>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders lexicographically by actId, then beforeCal, then afterCal, using three-way
        /// integer tests. No subtraction is used, so extreme values cannot overflow the result.
        /// Example: (5, 1, 2) against (5, 1, 3) ties on the first two fields and returns -1 from
        /// afterCal.
        /// </summary>
        public int CompareTo(ActivityCalendarReassignedEvent obj)
        {
            if (obj != null)
            {
                int num2 = this._actId;
                int num3 = obj._actId;
                int num4 = (num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0);
                int num5 = num4;
                // Any nonzero result from a field decides the order at once, and later fields are
                // only read on a tie.
                if (num5 < 0)
                {
                    return num5;
                }
                if (num5 > 0)
                {
                    return num5;
                }
                num3 = this._beforeCal;
                int other = obj._beforeCal;
                int num7 = (num3 < other) ? -1 : ((num3 > other) ? 1 : 0);
                num5 = num7;
                if (num5 < 0)
                {
                    return num5;
                }
                if (num5 > 0)
                {
                    return num5;
                }
                num2 = this._afterCal;
                other = obj._afterCal;
                return (num2 < other) ? -1 : ((num2 > other) ? 1 : 0);
            }
            // A null argument sorts before any instance, so a non-null record compares as greater
            // than null.
            return 1;
        }
        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when obj is some other type. A null obj casts
            // to null and reaches the null branch, which returns 1.
            return this.CompareTo((ActivityCalendarReassignedEvent)obj);
        }
        /// <summary>
        /// The comparer argument is not consulted because every field is an int. The result
        /// therefore matches the typed CompareTo for the same pair.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ActivityCalendarReassignedEvent x = (ActivityCalendarReassignedEvent)obj;
            if (x != null)
            {
                int num = this._actId;
                int num2 = x._actId;
                int num3 = (num < num2) ? -1 : ((num > num2) ? 1 : 0);
                int num4 = num3;
                if (num4 < 0)
                {
                    return num4;
                }
                if (num4 > 0)
                {
                    return num4;
                }
                num2 = this._beforeCal;
                int other = x._beforeCal;
                int num6 = (num2 < other) ? -1 : ((num2 > other) ? 1 : 0);
                num4 = num6;
                if (num4 < 0)
                {
                    return num4;
                }
                if (num4 > 0)
                {
                    return num4;
                }
                num = this._afterCal;
                other = x._afterCal;
                return (num < other) ? -1 : ((num > other) ? 1 : 0);
            }
            return 1;
        }
        public int GetHashCode(IEqualityComparer comp)
        {
            // Starts from 0 and folds the fields last to first: each step adds the field to a
            // shifted mix of the running value, plus a fixed constant. Example: with afterCal = 3,
            // the first step gives -1640531527 + 3 + 0 = -1640531524. Field order matters, so
            // swapping the values of beforeCal and afterCal generally changes the hash.
            int num = 0;
            num = -1640531527 + (this._afterCal + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._beforeCal + ((num << 6) + (num >> 2)));
            return -1640531527 + (this._actId + ((num << 6) + (num >> 2)));
        }
        public sealed override int GetHashCode()
        {
            // Delegates to the structural overload with the generic equality comparer. Since only
            // ints are hashed, the comparer has no effect and both overloads return the same
            // value.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Returns false for null or for any other type. Otherwise fields are compared in
            // declaration order and the method stops at the first mismatch.
            if (obj is ActivityCalendarReassignedEvent x)
            {
                if (this._actId == x._actId)
                {
                    if (this._beforeCal == x._beforeCal)
                    {
                        return this._afterCal == x._afterCal;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Null yields false. Two instances with the same three integers are equal, which is
        /// consistent with GetHashCode and with CompareTo returning 0.
        /// </summary>
        public bool Equals(ActivityCalendarReassignedEvent obj)
        {
            if (obj != null)
            {
                if (this._actId == obj._actId)
                {
                    if (this._beforeCal == obj._beforeCal)
                    {
                        return this._afterCal == obj._afterCal;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Pattern matching filters out null and other types before delegating to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is ActivityCalendarReassignedEvent x)
            {
                return this.Equals(x);
            }
            return false;
        }
    }

    /// <summary>
    /// Immutable record holding a source project id, an activity id and the activity type before
    /// and after a change. All four fields take part in equality, ordering and hashing.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ActivityTypeChangedEvent : IEquatable<ActivityTypeChangedEvent>, IStructuralEquatable, IComparable<ActivityTypeChangedEvent>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _sourceProject;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _actId;
        /// <summary>
        /// ActivityType values are compared with &lt; and &gt; and cast to int for hashing, so
        /// ordering and hashing follow the numeric value behind each ActivityType.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Primavera.ActivityType _beforeType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Primavera.ActivityType _afterType;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int sourceProject
        {
            get { return this._sourceProject; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int actId
        {
            get { return this._actId; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Primavera.ActivityType beforeType
        {
            get { return this._beforeType; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Primavera.ActivityType afterType
        {
            get { return this._afterType; }
        }
        /// <summary>
        /// Accepts any combination, including identical before and after types. No check ties actId
        /// to sourceProject.
        /// </summary>
        public ActivityTypeChangedEvent(int sourceProject, int actId, Primavera.ActivityType beforeType, Primavera.ActivityType afterType)
        {
            this._sourceProject = sourceProject;
            this._actId = actId;
            this._beforeType = beforeType;
            this._afterType = afterType;
        }
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActivityTypeChangedEvent, string>>(new PrintfFormat<FSharpFunc<ActivityTypeChangedEvent, string>, Unit, string, string, ActivityTypeChangedEvent>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by sourceProject first, so all records for one project sort together, then by
        /// actId, beforeType and afterType. Example: a record for project 2 sorts after every
        /// record for project 1, whatever its actId.
        /// </summary>
        public int CompareTo(ActivityTypeChangedEvent obj)
        {
            if (obj != null)
            {
                int num = (this._sourceProject < obj._sourceProject) ? -1 : ((this._sourceProject > obj._sourceProject) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                num = (this._actId < obj._actId) ? -1 : ((this._actId > obj._actId) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                // The type fields are only reached when the project and activity ids tie, so two
                // records with different activities never compare by type.
                num = (this._beforeType < obj._beforeType) ? -1 : ((this._beforeType > obj._beforeType) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                return (this._afterType < obj._afterType) ? -1 : ((this._afterType > obj._afterType) ? 1 : 0);
            }
            // A null argument makes this instance compare as greater.
            return 1;
        }
        public int CompareTo(object obj)
        {
            // Throws InvalidCastException for a non-matching type. A null argument reaches the
            // null branch and returns 1.
            return this.CompareTo((ActivityTypeChangedEvent)obj);
        }
        /// <summary>
        /// Ignores the supplied comparer, since every field compares directly, and gives the same
        /// result as the typed overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ActivityTypeChangedEvent x = (ActivityTypeChangedEvent)obj;
            if (x != null)
            {
                int num = (this._sourceProject < x._sourceProject) ? -1 : ((this._sourceProject > x._sourceProject) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                num = (this._actId < x._actId) ? -1 : ((this._actId > x._actId) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                num = (this._beforeType < x._beforeType) ? -1 : ((this._beforeType > x._beforeType) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                return (this._afterType < x._afterType) ? -1 : ((this._afterType > x._afterType) ? 1 : 0);
            }
            return 1;
        }
        /// <summary>
        /// Folds afterType, beforeType, actId and sourceProject in that order, last field first,
        /// using the same shift-and-add step as the other records. Each type value enters as its
        /// int cast.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + ((int)this._afterType + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((int)this._beforeType + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._actId + ((num << 6) + (num >> 2)));
            return -1640531527 + (this._sourceProject + ((num << 6) + (num >> 2)));
        }
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Tests sourceProject, actId, beforeType and afterType in turn, returning false at the
        /// first mismatch or when obj is not this type.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is ActivityTypeChangedEvent x)
            {
                if (this._sourceProject == x._sourceProject)
                {
                    if (this._actId == x._actId)
                    {
                        if (this._beforeType == x._beforeType)
                        {
                            return this._afterType == x._afterType;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Equality here matches CompareTo returning 0, because both test the same four fields.
        /// </summary>
        public bool Equals(ActivityTypeChangedEvent obj)
        {
            if (obj != null)
            {
                if (this._sourceProject == obj._sourceProject)
                {
                    if (this._actId == obj._actId)
                    {
                        if (this._beforeType == obj._beforeType)
                        {
                            return this._afterType == obj._afterType;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        public sealed override bool Equals(object obj)
        {
            if (obj is ActivityTypeChangedEvent x)
            {
                return this.Equals(x);
            }
            return false;
        }
    }

    /// <summary>
    /// Immutable record of an activity's constraint before and after a change, each paired with an
    /// integer calculation constraint. The two ActivityConstraint fields are compared, hashed and
    /// equated through that type's own structural members.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ConstraintChangedEvent : IEquatable<ConstraintChangedEvent>, IStructuralEquatable, IComparable<ConstraintChangedEvent>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _actId;
        /// <summary>
        /// Ordering of ActivityConstraint goes through F# generic comparison, and equality and
        /// hashing call its Equals and GetHashCode overloads. Changing how ActivityConstraint
        /// compares changes how these events sort.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ActivityConstraint _beforeConstraint;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _beforeCalculationConstraint;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ActivityConstraint _afterConstraint;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _afterCalculationConstraint;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int actId
        {
            get { return this._actId; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public ActivityConstraint beforeConstraint
        {
            get { return this._beforeConstraint; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int beforeCalculationConstraint
        {
            get { return this._beforeCalculationConstraint; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public ActivityConstraint afterConstraint
        {
            get { return this._afterConstraint; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int afterCalculationConstraint
        {
            get { return this._afterCalculationConstraint; }
        }
        /// <summary>
        /// Values are stored without checks, so an unchanged constraint, where the before and after
        /// fields are equal, is still a valid record.
        /// </summary>
        public ConstraintChangedEvent(int actId, ActivityConstraint beforeConstraint, int beforeCalculationConstraint, ActivityConstraint afterConstraint, int afterCalculationConstraint)
        {
            this._actId = actId;
            this._beforeConstraint = beforeConstraint;
            this._beforeCalculationConstraint = beforeCalculationConstraint;
            this._afterConstraint = afterConstraint;
            this._afterCalculationConstraint = afterCalculationConstraint;
        }
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConstraintChangedEvent, string>>(new PrintfFormat<FSharpFunc<ConstraintChangedEvent, string>, Unit, string, string, ConstraintChangedEvent>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Field order is actId, beforeConstraint, beforeCalculationConstraint, afterConstraint,
        /// afterCalculationConstraint. The integer fields use direct three-way tests, while the
        /// constraint fields use generic comparison with the default F# comparer.
        /// </summary>
        public int CompareTo(ConstraintChangedEvent obj)
        {
            if (obj != null)
            {
                // The default generic comparer is fetched once and reused for both constraint
                // comparisons in this call.
                IComparer comparer = LanguagePrimitives.GenericComparer;
                int num2 = this._actId;
                int num3 = obj._actId;
                int num4 = (num2 < num3) ? -1 : ((num2 > num3) ? 1 : 0);
                int num5 = num4;
                if (num5 < 0)
                {
                    return num5;
                }
                if (num5 > 0)
                {
                    return num5;
                }
                // Only a tie on actId reaches this step. A nonzero result from the constraint
                // comparison ends the walk.
                num5 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ActivityConstraint>(comparer, this._beforeConstraint, obj._beforeConstraint);
                if (num5 != 0)
                {
                    return num5;
                }
                num5 = (this._beforeCalculationConstraint < obj._beforeCalculationConstraint) ? -1 : ((this._beforeCalculationConstraint > obj._beforeCalculationConstraint) ? 1 : 0);
                if (num5 != 0)
                {
                    return num5;
                }
                num5 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ActivityConstraint>(comparer, this._afterConstraint, obj._afterConstraint);
                if (num5 != 0)
                {
                    return num5;
                }
                return (this._afterCalculationConstraint < obj._afterCalculationConstraint) ? -1 : ((this._afterCalculationConstraint > obj._afterCalculationConstraint) ? 1 : 0);
            }
            return 1;
        }
        public int CompareTo(object obj)
        {
            return this.CompareTo((ConstraintChangedEvent)obj);
        }
        /// <summary>
        /// Unlike the typed overload, this one hands the caller's comparer to the constraint
        /// comparisons. A custom IComparer can therefore change how ActivityConstraint values
        /// order, while the integer fields still compare directly.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ConstraintChangedEvent x = (ConstraintChangedEvent)obj;
            if (x != null)
            {
                int num = this._actId;
                int num2 = x._actId;
                int num3 = (num < num2) ? -1 : ((num > num2) ? 1 : 0);
                int num4 = num3;
                if (num4 < 0)
                {
                    return num4;
                }
                if (num4 > 0)
                {
                    return num4;
                }
                num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ActivityConstraint>(comp, this._beforeConstraint, x._beforeConstraint);
                if (num4 != 0)
                {
                    return num4;
                }
                num4 = (this._beforeCalculationConstraint < x._beforeCalculationConstraint) ? -1 : ((this._beforeCalculationConstraint > x._beforeCalculationConstraint) ? 1 : 0);
                if (num4 != 0)
                {
                    return num4;
                }
                num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ActivityConstraint>(comp, this._afterConstraint, x._afterConstraint);
                if (num4 != 0)
                {
                    return num4;
                }
                return (this._afterCalculationConstraint < x._afterCalculationConstraint) ? -1 : ((this._afterCalculationConstraint > x._afterCalculationConstraint) ? 1 : 0);
            }
            return 1;
        }
        /// <summary>
        /// Folds the five fields last to first. The constraint fields contribute their own
        /// structural hash under the supplied comparer, so hashing stays consistent with
        /// Equals(object, IEqualityComparer) under the same comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (this._afterCalculationConstraint + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._afterConstraint.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._beforeCalculationConstraint + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._beforeConstraint.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return -1640531527 + (this._actId + ((num << 6) + (num >> 2)));
        }
        /// <summary>
        /// Uses the generic equality comparer, so the parameterless hash matches the structural
        /// hash taken with that default.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Checks actId first, then each constraint with the supplied comparer and each
        /// calculation-constraint integer, stopping at the first mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is ConstraintChangedEvent x)
            {
                if (this._actId == x._actId)
                {
                    ActivityConstraint activityConstraint = this._beforeConstraint;
                    ActivityConstraint x2 = x._beforeConstraint;
                    if (activityConstraint.Equals(x2, comp))
                    {
                        if (this._beforeCalculationConstraint == x._beforeCalculationConstraint)
                        {
                            activityConstraint = this._afterConstraint;
                            x2 = x._afterConstraint;
                            if (activityConstraint.Equals(x2, comp))
                            {
                                return this._afterCalculationConstraint == x._afterCalculationConstraint;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// The constraint fields are compared with ActivityConstraint's own Equals rather than a
        /// passed comparer. Only the structural overload lets a caller change how constraints are
        /// equated.
        /// </summary>
        public bool Equals(ConstraintChangedEvent obj)
        {
            if (obj != null)
            {
                if (this._actId == obj._actId)
                {
                    if (this._beforeConstraint.Equals(obj._beforeConstraint))
                    {
                        if (this._beforeCalculationConstraint == obj._beforeCalculationConstraint)
                        {
                            if (this._afterConstraint.Equals(obj._afterConstraint))
                            {
                                return this._afterCalculationConstraint == obj._afterCalculationConstraint;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        public sealed override bool Equals(object obj)
        {
            if (obj is ConstraintChangedEvent x)
            {
                return this.Equals(x);
            }
            return false;
        }
    }

    /// <summary>
    /// Immutable record of a source project, an activity and the actual start value before and
    /// after a change. Either actual start may be ValueNone when no value is present.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ActualStartImproperlyChangedEvent : IEquatable<ActualStartImproperlyChangedEvent>, IStructuralEquatable, IComparable<ActualStartImproperlyChangedEvent>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _sourceProject;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _actId;
        /// <summary>
        /// A value option holds either ValueNone or ValueSome of an int. ValueNone and ValueSome 0
        /// are different values here for equality, ordering and hashing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpValueOption<int> _beforeActualStart;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpValueOption<int> _afterActualStart;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int sourceProject
        {
            get { return this._sourceProject; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int actId
        {
            get { return this._actId; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpValueOption<int> beforeActualStart
        {
            get { return this._beforeActualStart; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpValueOption<int> afterActualStart
        {
            get { return this._afterActualStart; }
        }
        /// <summary>
        /// Any pairing of present and absent values is accepted, such as ValueNone before and
        /// ValueSome after.
        /// </summary>
        public ActualStartImproperlyChangedEvent(int sourceProject, int actId, FSharpValueOption<int> beforeActualStart, FSharpValueOption<int> afterActualStart)
        {
            this._sourceProject = sourceProject;
            this._actId = actId;
            this._beforeActualStart = beforeActualStart;
            this._afterActualStart = afterActualStart;
        }
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActualStartImproperlyChangedEvent, string>>(new PrintfFormat<FSharpFunc<ActualStartImproperlyChangedEvent, string>, Unit, string, string, ActualStartImproperlyChangedEvent>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by sourceProject, then actId, then the before and after actual starts. The starts
        /// use F# generic comparison, under which ValueNone sorts before any ValueSome. Example:
        /// equal ids with before starts ValueNone and ValueSome 10 give -1.
        /// </summary>
        public int CompareTo(ActualStartImproperlyChangedEvent obj)
        {
            if (obj != null)
            {
                IComparer comparer = LanguagePrimitives.GenericComparer;
                int num = (this._sourceProject < obj._sourceProject) ? -1 : ((this._sourceProject > obj._sourceProject) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                num = (this._actId < obj._actId) ? -1 : ((this._actId > obj._actId) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                // The value-option comparison is reached only when both integer ids tie.
                num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpValueOption<int>>(comparer, this._beforeActualStart, obj._beforeActualStart);
                if (num != 0)
                {
                    return num;
                }
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpValueOption<int>>(comparer, this._afterActualStart, obj._afterActualStart);
            }
            return 1;
        }
        public int CompareTo(object obj)
        {
            return this.CompareTo((ActualStartImproperlyChangedEvent)obj);
        }
        /// <summary>
        /// Passes the caller's comparer to both value-option comparisons, while the id fields
        /// compare directly as integers.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ActualStartImproperlyChangedEvent x = (ActualStartImproperlyChangedEvent)obj;
            if (x != null)
            {
                int num = (this._sourceProject < x._sourceProject) ? -1 : ((this._sourceProject > x._sourceProject) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                num = (this._actId < x._actId) ? -1 : ((this._actId > x._actId) ? 1 : 0);
                if (num != 0)
                {
                    return num;
                }
                num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpValueOption<int>>(comp, this._beforeActualStart, x._beforeActualStart);
                if (num != 0)
                {
                    return num;
                }
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpValueOption<int>>(comp, this._afterActualStart, x._afterActualStart);
            }
            return 1;
        }
        /// <summary>
        /// Folds afterActualStart, beforeActualStart, actId and sourceProject, last field first.
        /// Each option field contributes its structural hash under the supplied comparer, so
        /// ValueNone and ValueSome values contribute different hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (this._afterActualStart.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._beforeActualStart.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this._actId + ((num << 6) + (num >> 2)));
            return -1640531527 + (this._sourceProject + ((num << 6) + (num >> 2)));
        }
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Compares the ids directly and the two actual starts with the supplied comparer,
        /// returning false at the first mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is ActualStartImproperlyChangedEvent x)
            {
                if (this._sourceProject == x._sourceProject)
                {
                    if (this._actId == x._actId)
                    {
                        FSharpValueOption<int> fSharpValueOption = this._beforeActualStart;
                        FSharpValueOption<int> x2 = x._beforeActualStart;
                        if (fSharpValueOption.Equals(x2, comp))
                        {
                            fSharpValueOption = this._afterActualStart;
                            x2 = x._afterActualStart;
                            return fSharpValueOption.Equals(x2, comp);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// The actual starts are compared with F# generic equality. Two ValueNone values are equal,
        /// and two ValueSome values are equal only when their ints match.
        /// </summary>
        public bool Equals(ActualStartImproperlyChangedEvent obj)
        {
            if (obj != null)
            {
                if (this._sourceProject == obj._sourceProject)
                {
                    if (this._actId == obj._actId)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._beforeActualStart, obj._beforeActualStart))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(this._afterActualStart, obj._afterActualStart);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Returns false for null or another type. Otherwise it defers to the typed Equals, so both
        /// overloads agree.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is ActualStartImproperlyChangedEvent x)
            {
                return this.Equals(x);
            }
            return false;
        }
    }
}
