/*
 * Pairs one annotated revision event with the properties of the thing it targets, and presents the
 * pair as a flat row of typed columns. Ordering, equality and hashing all work through both
 * fields, and ordering compares the revision before the target. The six integer ColumnN getters
 * switch on the kind of revision and read counts, beforeFloat/afterFloat values or computed
 * differences from its payload or from a structure-change target, returning int.MinValue where a
 * column does not apply. The string getters switch on the target kind instead and return null
 * where that kind lacks the field.
 */
namespace Da
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.FSharp.Core;
    using Operators = Microsoft.FSharp.Core.Operators;

    /// <summary>
    /// Marked as an F# record type with two fields in declaration order, revision then targetProps,
    /// matching the index in each field's CompilationMapping attribute.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ScheduleRevisionProps : IEquatable<ScheduleRevisionProps>, IStructuralEquatable, IComparable<ScheduleRevisionProps>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Internal and assigned only by the constructor in this class; every comparison, hash and
        /// equality method reads it directly.
        /// </summary>
        internal AnnotatedSyntheticEvent _revision;
        internal RevisionTargetProps _targetProps;

        /// <summary>
        /// Neither argument is checked, but comparison, hashing and equality call methods on both
        /// fields, so both must be non-null for those to work.
        /// </summary>
        public ScheduleRevisionProps(AnnotatedSyntheticEvent revision, RevisionTargetProps targetProps)
        {
            _revision = revision;
            _targetProps = targetProps;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public AnnotatedSyntheticEvent revision
        {
            get { return _revision; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public RevisionTargetProps targetProps
        {
            get { return _targetProps; }
        }

        public override string ToString()
        {
            // Uses F#'s structured "%+A" printer, so the text is built from the record's field
            // values rather than written by hand.
            var format = new PrintfFormat<FSharpFunc<ScheduleRevisionProps, string>, Unit, string, string, ScheduleRevisionProps>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleRevisionProps, string>>(format).Invoke(this);
        }

        public int CompareTo(ScheduleRevisionProps obj)
        {
            // A null argument sorts before any instance, so this instance compares greater and 1
            // is returned.
            if (obj == null)
            {
                return 1;
            }
            // The revision decides the order; the target is compared only when the revisions tie,
            // so two rows with the same event are ordered by their target.
            int result = _revision.CompareTo(obj._revision, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }
            return _targetProps.CompareTo(obj._targetProps, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type; a null reference
            // casts to null and reaches the null check, which returns 1.
            return CompareTo((ScheduleRevisionProps)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (ScheduleRevisionProps)obj;
            if (other == null)
            {
                return 1;
            }
            // Same revision-then-target order as the typed CompareTo, but the caller's comparer is
            // passed down instead of the generic one.
            int result = _revision.CompareTo(other._revision, comp);
            if (result != 0)
            {
                return result;
            }
            return _targetProps.CompareTo(other._targetProps, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The target is folded in first and the revision second, so swapping the two fields'
            // values would usually give a different hash. Each step adds a fixed constant, the
            // field's hash and a shifted copy of the running value. Starting from 0, the first
            // step gives the constant plus the target's hash, and the second step mixes that
            // result with the revision's hash.
            int hash = 0;
            hash = -1640531527 + (_targetProps.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (_revision.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Delegates to the comparer overload with F#'s generic equality comparer, so both
            // hashing paths share one formula.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The 'as' cast turns both null and objects of another type into null, so either case
            // returns false rather than throwing.
            var other = obj as ScheduleRevisionProps;
            if (other == null)
            {
                return false;
            }
            // Short-circuits: the target is compared only when the revisions are equal under the
            // given comparer.
            return _revision.Equals(other._revision, comp) && _targetProps.Equals(other._targetProps, comp);
        }

        public bool Equals(ScheduleRevisionProps obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Uses the fields' own parameterless Equals instead of a supplied comparer.
            return _revision.Equals(obj._revision) && _targetProps.Equals(obj._targetProps);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ScheduleRevisionProps;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        public int Column0
        {
            get
            {
                // Structure revisions take their numbers from the target props; every other listed
                // revision reads its own payload.
                switch (_revision)
                {
                    case AnnotatedSyntheticEvent.AnnotatedStructureChanged _:
                    case AnnotatedSyntheticEvent.AnnotatedStructureInverted _:
                        // A structure revision is expected to come with a StructureChange target;
                        // any other target breaks that pairing and throws.
                        if (_targetProps is RevisionTargetProps.StructureChange structureChange)
                        {
                            return structureChange.Item.numAddedActs;
                        }
                        throw new Exception("impossible");
                    // Calendar edits fill this column with numActivitiesAfter, yet Column1 has no
                    // calendar-edit case and returns int.MinValue for them.
                    case AnnotatedSyntheticEvent.AnnotatedCalendarEdited e:
                        return e.Item.numActivitiesAfter;
                    case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedConstraintChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedLagChanged e:
                        return e.Item.beforeFloat;
                    // Any revision kind not listed, such as a WBS node added or removed, yields
                    // int.MinValue, which callers cannot tell apart from a real int.MinValue
                    // value.
                    default:
                        return int.MinValue;
                }
            }
        }

        public int Column1
        {
            get
            {
                // For structure revisions this column holds removed activities; for the
                // float-carrying events it holds the after value that pairs with Column0's before
                // value.
                switch (_revision)
                {
                    case AnnotatedSyntheticEvent.AnnotatedStructureChanged _:
                    case AnnotatedSyntheticEvent.AnnotatedStructureInverted _:
                        if (_targetProps is RevisionTargetProps.StructureChange structureChange)
                        {
                            return structureChange.Item.numRemovedActs;
                        }
                        throw new Exception("impossible");
                    case AnnotatedSyntheticEvent.AnnotatedCalendarReassigned e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedConstraintChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedActivityNameChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedLagChanged e:
                        return e.Item.afterFloat;
                    default:
                        return int.MinValue;
                }
            }
        }

        public int Column2
        {
            get
            {
                // Only structure changes and two change events fill this column; the change events
                // report a signed difference, not a stored count.
                switch (_revision)
                {
                    case AnnotatedSyntheticEvent.AnnotatedStructureChanged _:
                    case AnnotatedSyntheticEvent.AnnotatedStructureInverted _:
                        if (_targetProps is RevisionTargetProps.StructureChange structureChange)
                        {
                            return structureChange.Item.numAddedRels;
                        }
                        throw new Exception("impossible");
                    case AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged e:
                        {
                            ForecastDurationChangedEvent durationEvent = e.Item.@event;
                            // After minus before, so a remaining duration going from 4 to 10 gives
                            // 6, and going from 10 to 4 gives -6.
                            return durationEvent.afterRemDur - durationEvent.beforeRemDur;
                        }
                    case AnnotatedSyntheticEvent.AnnotatedLagChanged e:
                        {
                            LagChangedEvent lagEvent = e.Item.@event;
                            // Same signed difference for lags: a lag going from 2 to 5 gives 3,
                            // and from 5 to 2 gives -3.
                            return lagEvent.afterLag - lagEvent.beforeLag;
                        }
                    default:
                        return int.MinValue;
                }
            }
        }

        public int Column3
        {
            get
            {
                // Completes the structure counts as added activities, removed activities, added
                // relationships and removed relationships in Column0 to Column3; only structure
                // revisions fill this one.
                switch (_revision)
                {
                    case AnnotatedSyntheticEvent.AnnotatedStructureChanged _:
                    case AnnotatedSyntheticEvent.AnnotatedStructureInverted _:
                        if (_targetProps is RevisionTargetProps.StructureChange structureChange)
                        {
                            return structureChange.Item.numRemovedRels;
                        }
                        throw new Exception("impossible");
                    default:
                        return int.MinValue;
                }
            }
        }

        public int Column4
        {
            get
            {
                // Unlike Column0 to Column3, structure revisions here read their own beforeFloat
                // payload, not the target props, so no target check is needed.
                switch (_revision)
                {
                    case AnnotatedSyntheticEvent.AnnotatedStructureChanged e:
                        return e.Item.beforeFloat;
                    case AnnotatedSyntheticEvent.AnnotatedStructureInverted e:
                        return e.Item.beforeFloat;
                    default:
                        return int.MinValue;
                }
            }
        }

        public int Column5
        {
            get
            {
                // Pairs with Column4: the after value of the same structure revision, and
                // int.MinValue for every other kind.
                switch (_revision)
                {
                    case AnnotatedSyntheticEvent.AnnotatedStructureChanged e:
                        return e.Item.afterFloat;
                    case AnnotatedSyntheticEvent.AnnotatedStructureInverted e:
                        return e.Item.afterFloat;
                    default:
                        return int.MinValue;
                }
            }
        }

        public bool Flag
        {
            get
            {
                // Only WBS node additions or removals can be true, so false means either a removal
                // or a revision of another kind.
                if (_revision is AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved e)
                {
                    return e.Item.isAdded;
                }
                return false;
            }
        }

        public string Code
        {
            get
            {
                // Only activity and WBS node targets carry a code; calendar, relationship and any
                // other target give null.
                switch (_targetProps)
                {
                    case RevisionTargetProps.Activity activity:
                        return activity.Item.code;
                    case RevisionTargetProps.WbsNode wbsNode:
                        return wbsNode.Item.code;
                    default:
                        return null;
                }
            }
        }

        public string Name
        {
            get
            {
                // Calendars have a name but no code, so this switch has one more case than Code.
                switch (_targetProps)
                {
                    case RevisionTargetProps.Activity activity:
                        return activity.Item.name;
                    case RevisionTargetProps.Calendar calendar:
                        return calendar.Item.name;
                    case RevisionTargetProps.WbsNode wbsNode:
                        return wbsNode.Item.name;
                    default:
                        return null;
                }
            }
        }

        public string PredCode
        {
            get
            {
                // Each of the five relationship getters follows the same pattern: the value for a
                // Relationship target, null for any other target kind.
                if (_targetProps is RevisionTargetProps.Relationship relationship)
                {
                    return relationship.Item.predCode;
                }
                return null;
            }
        }

        public string PredName
        {
            get
            {
                if (_targetProps is RevisionTargetProps.Relationship relationship)
                {
                    return relationship.Item.predName;
                }
                return null;
            }
        }

        public string SuccCode
        {
            get
            {
                if (_targetProps is RevisionTargetProps.Relationship relationship)
                {
                    return relationship.Item.succCode;
                }
                return null;
            }
        }

        public string SuccName
        {
            get
            {
                if (_targetProps is RevisionTargetProps.Relationship relationship)
                {
                    return relationship.Item.succName;
                }
                return null;
            }
        }

        public string RelType
        {
            get
            {
                if (_targetProps is RevisionTargetProps.Relationship relationship)
                {
                    // The relationship type is returned as the stored string, with no parsing or
                    // check against a set of known types.
                    return relationship.Item.relType;
                }
                return null;
            }
        }
    }
}
