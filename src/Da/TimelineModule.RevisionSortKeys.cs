/*
 * Defines an F# record of revision sort keys, plus helpers that filter revisions and describe
 * which timeline nodes are collapsed. RevisionSortKeys stores one (RevisionKey,
 * RevisionKeyDirection) pair per revision category. Its ordering, equality and hashing check the
 * network pairs here and hand the rest to TimelineModule helpers, passing along any comparer they
 * are given. revisionKeyDirections builds a predicate that matches a pair against a key, and
 * revisionCategoryKeyDirections builds a constant direction mapping. findRevisionsForCategory
 * pulls one category's group nodes out of a period's revision nodes, and IsCollapsedChoice is a
 * three-case union describing the collapse state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Da.Shared;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class TimelineModule
    {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class RevisionSortKeys : IEquatable<RevisionSortKeys>, IStructuralEquatable, IComparable<RevisionSortKeys>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Each accessor returns the pair the constructor stored; these properties have no
            /// setters.
            /// </summary>
            public (RevisionKey, RevisionKeyDirection) CalendarAssignmentRevised1 => _calendarAssignmentRevised1;
            public (RevisionKey, RevisionKeyDirection) CalendarAssignmentRevised2 => _calendarAssignmentRevised2;
            public (RevisionKey, RevisionKeyDirection) ActivityTypeRevised1 => _activityTypeRevised1;
            public (RevisionKey, RevisionKeyDirection) ActivityTypeRevised2 => _activityTypeRevised2;
            public (RevisionKey, RevisionKeyDirection) ConstraintRevised1 => _constraintRevised1;
            public (RevisionKey, RevisionKeyDirection) ConstraintRevised2 => _constraintRevised2;
            public (RevisionKey, RevisionKeyDirection) ActualStartRevised1 => _actualStartRevised1;
            public (RevisionKey, RevisionKeyDirection) ActualStartRevised2 => _actualStartRevised2;
            public (RevisionKey, RevisionKeyDirection) ActualFinishRevised1 => _actualFinishRevised1;
            public (RevisionKey, RevisionKeyDirection) ActualFinishRevised2 => _actualFinishRevised2;
            public (RevisionKey, RevisionKeyDirection) RemainingDurationRevised1 => _remainingDurationRevised1;
            public (RevisionKey, RevisionKeyDirection) RemainingDurationRevised2 => _remainingDurationRevised2;
            public (RevisionKey, RevisionKeyDirection) RemainingDurationRevised3 => _remainingDurationRevised3;
            public (RevisionKey, RevisionKeyDirection) SuspedResumeRevised1 => _suspedResumeRevised1;
            public (RevisionKey, RevisionKeyDirection) SuspedResumeRevised2 => _suspedResumeRevised2;
            public (RevisionKey, RevisionKeyDirection) WbsAssignmentRevised1 => _wbsAssignmentRevised1;
            public (RevisionKey, RevisionKeyDirection) WbsAssignmentRevised2 => _wbsAssignmentRevised2;
            public (RevisionKey, RevisionKeyDirection) ActivityRenamed1 => _activityRenamed1;
            public (RevisionKey, RevisionKeyDirection) ActivityRenamed2 => _activityRenamed2;
            public (RevisionKey, RevisionKeyDirection) LagRevised1 => _lagRevised1;
            public (RevisionKey, RevisionKeyDirection) LagRevised2 => _lagRevised2;
            public (RevisionKey, RevisionKeyDirection) LagRevised3 => _lagRevised3;

            /// <summary>
            /// Stores each argument in the backing field of the same name, with no checks. Callers
            /// must pass the pairs in exactly this parameter order, because every parameter has the
            /// same type and the compiler cannot catch a swap.
            /// </summary>
            public RevisionSortKeys(
                (RevisionKey, RevisionKeyDirection) networkRevised1,
                (RevisionKey, RevisionKeyDirection) networkRevised2,
                (RevisionKey, RevisionKeyDirection) networkRevised3,
                (RevisionKey, RevisionKeyDirection) calendarDefinitionRevised1,
                (RevisionKey, RevisionKeyDirection) calendarAssignmentRevised1,
                (RevisionKey, RevisionKeyDirection) calendarAssignmentRevised2,
                (RevisionKey, RevisionKeyDirection) activityTypeRevised1,
                (RevisionKey, RevisionKeyDirection) activityTypeRevised2,
                (RevisionKey, RevisionKeyDirection) constraintRevised1,
                (RevisionKey, RevisionKeyDirection) constraintRevised2,
                (RevisionKey, RevisionKeyDirection) actualStartRevised1,
                (RevisionKey, RevisionKeyDirection) actualStartRevised2,
                (RevisionKey, RevisionKeyDirection) actualFinishRevised1,
                (RevisionKey, RevisionKeyDirection) actualFinishRevised2,
                (RevisionKey, RevisionKeyDirection) remainingDurationRevised1,
                (RevisionKey, RevisionKeyDirection) remainingDurationRevised2,
                (RevisionKey, RevisionKeyDirection) remainingDurationRevised3,
                (RevisionKey, RevisionKeyDirection) suspedResumeRevised1,
                (RevisionKey, RevisionKeyDirection) suspedResumeRevised2,
                (RevisionKey, RevisionKeyDirection) wbsAssignmentRevised1,
                (RevisionKey, RevisionKeyDirection) wbsAssignmentRevised2,
                (RevisionKey, RevisionKeyDirection) activityRenamed1,
                (RevisionKey, RevisionKeyDirection) activityRenamed2,
                (RevisionKey, RevisionKeyDirection) lagRevised1,
                (RevisionKey, RevisionKeyDirection) lagRevised2,
                (RevisionKey, RevisionKeyDirection) lagRevised3)
            {
                _networkRevised1 = networkRevised1;
                _networkRevised2 = networkRevised2;
                _networkRevised3 = networkRevised3;
                _calendarDefinitionRevised1 = calendarDefinitionRevised1;
                _calendarAssignmentRevised1 = calendarAssignmentRevised1;
                _calendarAssignmentRevised2 = calendarAssignmentRevised2;
                _activityTypeRevised1 = activityTypeRevised1;
                _activityTypeRevised2 = activityTypeRevised2;
                _constraintRevised1 = constraintRevised1;
                _constraintRevised2 = constraintRevised2;
                _actualStartRevised1 = actualStartRevised1;
                _actualStartRevised2 = actualStartRevised2;
                _actualFinishRevised1 = actualFinishRevised1;
                _actualFinishRevised2 = actualFinishRevised2;
                _remainingDurationRevised1 = remainingDurationRevised1;
                _remainingDurationRevised2 = remainingDurationRevised2;
                _remainingDurationRevised3 = remainingDurationRevised3;
                _suspedResumeRevised1 = suspedResumeRevised1;
                _suspedResumeRevised2 = suspedResumeRevised2;
                _wbsAssignmentRevised1 = wbsAssignmentRevised1;
                _wbsAssignmentRevised2 = wbsAssignmentRevised2;
                _activityRenamed1 = activityRenamed1;
                _activityRenamed2 = activityRenamed2;
                _lagRevised1 = lagRevised1;
                _lagRevised2 = lagRevised2;
                _lagRevised3 = lagRevised3;
            }

            public override string ToString()
            {
                // Formats with F#'s "%+A" structured printer, so the output shows the record's
                // fields and their values rather than just the type name.
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<RevisionSortKeys, string>, Unit, string, string, RevisionSortKeys>("%+A"))
                    .Invoke(this);
            }

            public int CompareTo(RevisionSortKeys obj)
            {
                // A null argument sorts before this instance, so any non-null key set compares
                // greater than null.
                if (obj == null)
                    return 1;
                // _networkRevised1 decides first. For example, if this pair compares below obj's
                // pair, the result is negative whatever the later pairs hold.
                int result = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, _networkRevised1, obj._networkRevised1);
                if (result != 0)
                    return result;
                // Only on a tie does the result come from TimelineModule.CompareRemainingSortKeys.
                return TimelineModule.CompareRemainingSortKeys(this, obj, null);
            }

            public int CompareTo(object obj)
            {
                // A null obj casts to null and yields 1. An object of any other type throws
                // InvalidCastException here instead of returning a result.
                return CompareTo((RevisionSortKeys)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                // Same cast rules as the non-generic CompareTo: null gives 1 and a wrong type
                // throws.
                var other = (RevisionSortKeys)obj;
                if (other == null)
                    return 1;
                // Follows the same order as the typed CompareTo, but uses the caller's comparer
                // for the first pair and forwards it to the helper, so nested values are compared
                // under the same rules.
                int result = LanguagePrimitives.GenericComparisonWithComparer(comp, _networkRevised1, other._networkRevised1);
                if (result != 0)
                    return result;
                return TimelineModule.CompareRemainingSortKeysWith(comp, this, other, null);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // The whole hash comes from TimelineModule.HashSortKeys using the given comparer.
                return TimelineModule.HashSortKeys(comp, this, null);
            }

            public override int GetHashCode()
            {
                // The parameterless hash goes through the same helper with F#'s default generic
                // equality comparer.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Any object that is not a RevisionSortKeys, including null, is unequal.
                if (obj is RevisionSortKeys other)
                {
                    // Both network pairs are checked before the helper, and && short-circuits, so
                    // the helper runs only when they already match.
                    return LanguagePrimitives.GenericEqualityWithComparer(comp, _networkRevised1, other._networkRevised1)
                        && LanguagePrimitives.GenericEqualityWithComparer(comp, _networkRevised2, other._networkRevised2)
                        && TimelineModule.EqualsRemainingSortKeysWith(this, other, comp, null);
                }
                return false;
            }

            public bool Equals(RevisionSortKeys obj)
            {
                if (obj == null)
                    return false;
                // GenericEqualityER uses F#'s equivalence-relation equality, under which NaN
                // equals NaN. The comparer overload above instead follows whatever comp decides.
                return LanguagePrimitives.GenericEqualityER(_networkRevised1, obj._networkRevised1)
                    && LanguagePrimitives.GenericEqualityER(_networkRevised2, obj._networkRevised2)
                    && TimelineModule.EqualsRemainingSortKeys(this, obj, null);
            }

            public override bool Equals(object obj)
            {
                // Routes to the typed Equals, so both overloads agree for RevisionSortKeys
                // arguments.
                if (obj is RevisionSortKeys other)
                    return Equals(other);
                return false;
            }
        }

        /// <summary>
        /// Builds a predicate over a key/direction pair that ignores the direction and checks only
        /// whether the pair's key matches key.
        /// </summary>
        public static Func<(RevisionKey, RevisionKeyDirection), bool> revisionKeyDirections(RevisionKey key)
        {
            return keyDirection =>
            {
                RevisionKey revKey = keyDirection.Item1;
                // Magnitude and AbsoluteMagnitude count as interchangeable. For example, a pair
                // holding AbsoluteMagnitude matches a key of Magnitude, and a key of either kind
                // matches a pair of either kind.
                if (revKey.IsMagnitude || revKey.IsAbsoluteMagnitude)
                    return key.IsMagnitude || key.IsAbsoluteMagnitude;
                // Other keys match by union Tag alone, so two values of the same case match even
                // if any data they carry differs.
                return revKey.Tag == key.Tag;
            };
        }

        /// <summary>
        /// Returns a constant function: whatever direction it is given, it returns keyDir.
        /// </summary>
        public static Func<RevisionKeyDirection, RevisionKeyDirection> revisionCategoryKeyDirections(RevisionKeyDirection keyDir)
        {
            return _ => keyDir;
        }

        public static Func<PeriodTimelineEventNodes, IEnumerable<TimelineNode>> findRevisionsForCategory(SyntheticEventKind revKind)
        {
            // Looks only at the direct children of each revision node and keeps those whose type
            // is ScheduleRevisionGroup with a revisionKind equal to revKind. The sequence is lazy
            // and is evaluated on each enumeration.
            return timelineEventNodes =>
                timelineEventNodes.revision.SelectMany(revisionNode =>
                    revisionNode.childNodes.Where(categoryNode =>
                        categoryNode.nodeType is TimelineNodeType.ScheduleRevisionGroup group
                        && group.Item.revisionKind.Equals(revKind, LanguagePrimitives.GenericEqualityComparer)));
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public abstract partial class IsCollapsedChoice : IEquatable<IsCollapsedChoice>, IStructuralEquatable
        {
            /// <summary>
            /// The payload-free cases each use one shared instance, created once when the type is
            /// initialised.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly IsCollapsedChoice _unique_NothingIsCollapsed = new _NothingIsCollapsed();

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly IsCollapsedChoice _unique_EveryRevisionNodeIsCollapsed = new _EveryRevisionNodeIsCollapsed();

            /// <summary>
            /// Because the constructor is internal, only code in this assembly can add subclasses,
            /// so the union's cases stay limited to those declared here.
            /// </summary>
            internal IsCollapsedChoice()
            {
            }

            public static IsCollapsedChoice NothingIsCollapsed => _unique_NothingIsCollapsed;

            public bool IsNothingIsCollapsed => this is _NothingIsCollapsed;

            public static IsCollapsedChoice EveryRevisionNodeIsCollapsed => _unique_EveryRevisionNodeIsCollapsed;

            public bool IsEveryRevisionNodeIsCollapsed => this is _EveryRevisionNodeIsCollapsed;

            /// <summary>
            /// Unlike the two shared cases, each call allocates a new case that wraps the given
            /// collapsed-node sets.
            /// </summary>
            public static IsCollapsedChoice NewNodesInSetsAreCollapsed(CollapsedNodeSets<HashSet<(int, SyntheticEventKind)>, HashSet<int>, HashSet<int>> item)
            {
                return new NodesInSetsAreCollapsed(item);
            }

            public bool IsNodesInSetsAreCollapsed => this is NodesInSetsAreCollapsed;

            /// <summary>
            /// The case number, 0 to 2, matches the declared order of the cases.
            /// </summary>
            public int Tag
            {
                get
                {
                    // The payload case is checked first. Any instance that is neither
                    // NodesInSetsAreCollapsed nor _EveryRevisionNodeIsCollapsed falls through to
                    // 0, the NothingIsCollapsed case.
                    if (this is NodesInSetsAreCollapsed)
                        return 2;
                    if (this is _EveryRevisionNodeIsCollapsed)
                        return 1;
                    return 0;
                }
            }
        }
    }
}
