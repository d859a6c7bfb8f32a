/*
 * Builds the detail objects shown for a selected timeline node. getForNode gathers the node's
 * period diff, simulation, callout scale and activity geometry, then dispatches on the node-type
 * tag; schedule revisions dispatch again on the revised-event tag to per-kind builders. Most
 * activity builders pair an activity data context with a callout on the activity's rendered node,
 * or an empty callout when there is no geometry. Calendar edits and reassignments become a flat,
 * parent-linked item list: the standard week is diffed day by day with diffShifts, and exceptions
 * are merged by date. Static buffers such as calendarDiffBuf and the exception index lists are
 * cleared and refilled inside each call, so such calls must not overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Da.Shared;
using Microsoft.Collections.Extensions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera;
using SuperListBoxItem = Controls.SuperListBoxItem;

namespace Da
{
    public static partial class TimelineDetails
    {
        /// <summary>
        /// Static scratch dictionary from an int key to impacts. It is created once with the class,
        /// and every caller shares this same instance.
        /// </summary>
        internal static Dictionary<int, TimelineAggregation.Impacts> progressIntervalImpactsDict { get; } = new Dictionary<int, TimelineAggregation.Impacts>();

        /// <summary>
        /// Static scratch list of (int, impacts) pairs. Like the dictionary above, it is a single
        /// instance shared across calls.
        /// </summary>
        internal static List<(int, TimelineAggregation.Impacts)> progressIntervalImpactsBuf { get; } = new List<(int, TimelineAggregation.Impacts)>();
        /// <summary>
        /// Static text buffer shared across calls. Its contents persist between uses until someone
        /// clears it.
        /// </summary>
        internal static StringBuilder progressIntervalLabelBuf { get; } = new StringBuilder();

        /// <summary>
        /// Immutable record of an activity view, a push/pull summary and a show-summary flag.
        /// Equality, hashing and ToString cover all three fields, so two instances with equal
        /// fields compare equal and hash alike.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ProgressIntervalLine1DataContext : IEquatable<ProgressIntervalLine1DataContext>, IStructuralEquatable
        {
            /// <summary>
            /// Backing fields read by the properties below. The equality and hash members also
            /// compare these fields directly rather than going through the properties.
            /// </summary>
            internal Types.GlobalActivityView _activityView;
            internal Da.Shared.PushPullSummary _pushPullSummary;
            internal bool _showSummary;

            public Types.GlobalActivityView activityView => _activityView;
            public Da.Shared.PushPullSummary pushPullSummary => _pushPullSummary;
            public bool showSummary => _showSummary;

            public ProgressIntervalLine1DataContext(
                Types.GlobalActivityView activityView,
                Da.Shared.PushPullSummary pushPullSummary, bool showSummary)
            {
                this._activityView = activityView;
                this._pushPullSummary = pushPullSummary;
                this._showSummary = showSummary;
            }

            /// <summary>
            /// Formats the record with F#'s structured "%+A" printer, which lists each field by
            /// name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<ProgressIntervalLine1DataContext, string>, Unit, string, string, ProgressIntervalLine1DataContext>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Folds the fields into the hash in reverse declaration order: showSummary, then
            /// pushPullSummary, then activityView. Each step adds a constant, the field's hash, and
            /// the running hash shifted left 6 and right 2. Reordering these steps changes every
            /// hash value but does not affect equality.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;

                var hashCode = 0;
                // Worked first step from 0: a true showSummary gives -1640531527 + 1 + (0 + 0) =
                // -1640531526. That value is then shifted and mixed into the next step. In an
                // unchecked context the sums wrap on overflow.
                hashCode = -1640531527 + (_showSummary ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2));
                hashCode = -1640531527 + (_pushPullSummary.GetHashCode(comp) + ((hashCode << 6) + (hashCode >> 2)));
                // The activity view is hashed through the supplied comparer, so it contributes a
                // structural hash rather than a reference hash.
                hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityView) + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            }
            /// <summary>
            /// The parameterless hash uses F#'s generic equality comparer, which keeps it
            /// consistent with the structural Equals below.
            /// </summary>
            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Returns false for any argument that is not this record type, including null.
            /// Otherwise it compares activityView through the comparer, pushPullSummary through its
            /// own comparer-taking Equals, and showSummary directly, stopping at the first
            /// mismatch.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                if (!(obj is ProgressIntervalLine1DataContext))
                    return false;
                var that = (ProgressIntervalLine1DataContext)obj;
                return
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._activityView, that._activityView) &&
                this._pushPullSummary.Equals(that._pushPullSummary, comp) &&
                this._showSummary == that._showSummary;
            }

            /// <summary>
            /// A null argument gives false. activityView is compared with F#'s ER equality, under
            /// which NaN equals NaN, and the other two fields are compared directly.
            /// </summary>
            public bool Equals(ProgressIntervalLine1DataContext obj)
            {
                if (this is null) return obj is null;

                return obj != null &&
                    LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._activityView, obj._activityView) &&
                    this._pushPullSummary.Equals(obj._pushPullSummary) &&
                    this._showSummary == obj._showSummary;
            }

            /// <summary>
            /// Type-tests first, so null and any other type give false. A match is passed on to the
            /// typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj) =>
                obj is ProgressIntervalLine1DataContext that ? Equals(that) : false;
        }

        /// <summary>
        /// Immutable record pairing an activity view with an icon mode and a relationship type. The
        /// builders below pass NoIcon or Suspend together with the default relationship type; only
        /// the lag successor row sets Successor with the real relationship type.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class NetworkRevisionDetailActivityDataContext : IEquatable<NetworkRevisionDetailActivityDataContext>, IStructuralEquatable
        {
            internal Types.GlobalActivityView _activityView;
            internal Da.Shared.IconMode _iconMode;
            internal Primavera.RelationshipType _successorType;

            public Types.GlobalActivityView activityView => _activityView;
            public Da.Shared.IconMode iconMode => _iconMode;
            public Primavera.RelationshipType successorType => _successorType;

            public NetworkRevisionDetailActivityDataContext(
                Types.GlobalActivityView activityView, Da.Shared.IconMode iconMode, Primavera.RelationshipType successorType)
            {
                this._activityView = activityView;
                this._iconMode = iconMode;
                this._successorType = successorType;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<NetworkRevisionDetailActivityDataContext, string>, Unit, string, string, NetworkRevisionDetailActivityDataContext>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Hashes successorType, then iconMode, then activityView, using the same shift-and-add
            /// step as the record above.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;

                var hashCode = 0;
                // Both enums contribute their integer values. Two rows that differ only in icon
                // mode therefore hash differently.
                hashCode = -1640531527 + ((int)_successorType + ((hashCode << 6) + (hashCode >> 2)));
                hashCode = -1640531527 + ((int)_iconMode + ((hashCode << 6) + (hashCode >> 2)));
                hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityView) + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            }
            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Structural comparison through the comparer for the activity view. The two enums
            /// compare by value, and any mismatch ends the check.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                if (!(obj is NetworkRevisionDetailActivityDataContext))
                    return false;
                var that = (NetworkRevisionDetailActivityDataContext)obj;
                return
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._activityView, that._activityView) &&
                this._iconMode == that._iconMode &&
                this._successorType == that._successorType;
            }

            /// <summary>
            /// Typed equality uses ER semantics for the activity view. A null argument gives false.
            /// </summary>
            public bool Equals(NetworkRevisionDetailActivityDataContext obj)
            {
                if (this is null) return obj is null;

                return obj != null &&
                    LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._activityView, obj._activityView) &&
                    this._iconMode == obj._iconMode &&
                    this._successorType == obj._successorType;
            }

            public sealed override bool Equals(object obj) =>
                obj is NetworkRevisionDetailActivityDataContext that ? Equals(that) : false;
        }

        /// <summary>
        /// Immutable record of a flag and an edited-day count. Unlike the other records here, it is
        /// also ordered: by isStandard first, then by numEditedDays.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class CalendarDiffCategoryDataContext : IEquatable<CalendarDiffCategoryDataContext>, IStructuralEquatable, IComparable<CalendarDiffCategoryDataContext>, IComparable, IStructuralComparable
        {
            internal bool _isStandard;
            internal int _numEditedDays;

            public bool isStandard => _isStandard;
            public int numEditedDays => _numEditedDays;

            public CalendarDiffCategoryDataContext(
                bool isStandard,
                int numEditedDays)
            {
                this._isStandard = isStandard;
                this._numEditedDays = numEditedDays;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<CalendarDiffCategoryDataContext, string>, Unit, string, string, CalendarDiffCategoryDataContext>("%+A")).Invoke(this);
            }
            /// <summary>
            /// A null argument sorts before any instance (result 1). Example: comparing (false, 9)
            /// with (true, 0) returns -1 at the first field, so numEditedDays is never consulted.
            /// </summary>
            public int CompareTo(CalendarDiffCategoryDataContext obj)
            {
                if (this is null)
                    return (obj is null) ? 0 : -1;
                if (obj is null)
                    return 1;
                // bool.CompareTo returns -1, 0 or 1, with false before true. The two checks below
                // therefore return on any difference and fall through only on a tie.
                var compareVal = this._isStandard.CompareTo(obj._isStandard);
                if (1 == compareVal)
                    return compareVal;
                if (-1 == compareVal)
                    return compareVal;
                // On a tie the result is the numEditedDays comparison. The branches after it
                // return the same value whether it is 1, -1 or 0.
                compareVal = LanguagePrimitives.GenericComparer.Compare(this._numEditedDays, obj._numEditedDays);
                if (1 == compareVal)
                    return compareVal;
                return compareVal;
            }

            /// <summary>
            /// Casts the argument. Any other type throws InvalidCastException, while null sorts
            /// this instance after it (result 1).
            /// </summary>
            public int CompareTo(object obj) =>
                CompareTo((CalendarDiffCategoryDataContext)obj);

            /// <summary>
            /// Gives the same ordering as the typed CompareTo. The comparer argument is not
            /// consulted.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var that = (CalendarDiffCategoryDataContext)obj;
                if (this is null)
                    return ((CalendarDiffCategoryDataContext)obj is null) ? 0 : -1;
                if ((CalendarDiffCategoryDataContext)obj is null)
                    return 1;
                var compareVal = this._isStandard.CompareTo(that._isStandard);
                if (1 == compareVal)
                    return compareVal;
                if (-1 == compareVal)
                    return compareVal;
                compareVal = this._numEditedDays.CompareTo(that._numEditedDays);
                if (1 == compareVal)
                    return compareVal;
                return compareVal;
            }

            /// <summary>
            /// Folds numEditedDays first, then isStandard. Example: (true, 3) starts with
            /// -1640531527 + 3 = -1640531524, and that value is shifted and mixed with the flag's
            /// 1.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;

                var hashCode = 0;
                hashCode = -1640531527 + (_numEditedDays + ((hashCode << 6) + (hashCode >> 2)));
                hashCode = -1640531527 + ((_isStandard ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            }
            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Compares only the two plain fields, so the comparer argument has no effect on the
            /// result.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                if (!(obj is CalendarDiffCategoryDataContext))
                    return false;
                var that = (CalendarDiffCategoryDataContext)obj;
                return
                this._isStandard == that._isStandard &&
                this._numEditedDays == that._numEditedDays;
            }

            /// <summary>
            /// A null argument gives false. Otherwise both fields must match exactly.
            /// </summary>
            public bool Equals(CalendarDiffCategoryDataContext obj)
            {
                if (this is null) return obj is null;

                return obj != null &&
                    this._isStandard == obj._isStandard &&
                    this._numEditedDays == obj._numEditedDays;
            }

            public sealed override bool Equals(object obj) =>
                obj is CalendarDiffCategoryDataContext that ? Equals(that) : false;
        }

        /// <summary>
        /// Immutable data for one calendar-diff row: a label with its minimum width and monospace
        /// flag, an emphasis flag, the shift labels shown beside it, and a left indentation.
        /// Hashing and typed equality are delegated to hashCalendarDiffLabeledShifts and
        /// equalsCalendarDiffLabeledShifts further down.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class CalendarDiffLabeledShiftsDataContext : IEquatable<CalendarDiffLabeledShiftsDataContext>, IStructuralEquatable
        {
            internal string _label;
            internal bool _isLabelMonospace;
            internal double _labelMinWidth;
            internal bool _isEmphasized;
            internal IEnumerable<CalendarDiffShiftLabel> _shiftLabels;
            internal bool _areShiftLabelsMonospace;
            internal double _leftIndentation;

            public string label => _label;
            public bool isLabelMonospace => _isLabelMonospace;
            public double labelMinWidth => _labelMinWidth;
            public bool isEmphasized => _isEmphasized;
            public IEnumerable<CalendarDiffShiftLabel> shiftLabels => _shiftLabels;
            public bool areShiftLabelsMonospace => _areShiftLabelsMonospace;
            public double leftIndentation => _leftIndentation;

            public CalendarDiffLabeledShiftsDataContext(
                string label, bool isLabelMonospace, double labelMinWidth,
                bool isEmphasized, IEnumerable<CalendarDiffShiftLabel> shiftLabels, bool areShiftLabelsMonospace,
                double leftIndentation)
            {
                this._label = label;
                this._isLabelMonospace = isLabelMonospace;
                this._labelMinWidth = labelMinWidth;
                this._isEmphasized = isEmphasized;
                this._shiftLabels = shiftLabels;
                this._areShiftLabelsMonospace = areShiftLabelsMonospace;
                this._leftIndentation = leftIndentation;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<CalendarDiffLabeledShiftsDataContext, string>, Unit, string, string, CalendarDiffLabeledShiftsDataContext>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Delegates to the shared static hash helper so the field order lives in one place.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;
                return TimelineDetails.hashCalendarDiffLabeledShifts(comp, this);
            }
            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Compares the doubles with ==, so a NaN width or indentation never equals itself
            /// here. The typed Equals instead uses double.Equals, which treats NaN as equal. The
            /// shift-label sequences go through the comparer, which compares arrays element by
            /// element.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                if (!(obj is CalendarDiffLabeledShiftsDataContext))
                    return false;
                var that = (CalendarDiffLabeledShiftsDataContext)obj;
                return
                string.Equals(this._label, that._label) &&
                this._isLabelMonospace == that._isLabelMonospace &&
                this._labelMinWidth == that._labelMinWidth &&
                this._isEmphasized == that._isEmphasized &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._shiftLabels, that._shiftLabels) &&
                this._areShiftLabelsMonospace == that._areShiftLabelsMonospace &&
                this._leftIndentation == that._leftIndentation;
            }

            /// <summary>
            /// Null gives false; every other comparison is done by equalsCalendarDiffLabeledShifts.
            /// </summary>
            public bool Equals(CalendarDiffLabeledShiftsDataContext obj)
            {
                if (this is null) return obj is null;

                return obj != null &&
                    TimelineDetails.equalsCalendarDiffLabeledShifts(this, obj);
            }

            public sealed override bool Equals(object obj) =>
                obj is CalendarDiffLabeledShiftsDataContext that ? Equals(that) : false;
        }

        /// <summary>
        /// Immutable root-row data for a calendar reassignment. It holds the activity context as an
        /// object (getCalendarReassignedDetails passes a NetworkRevisionDetailActivityDataContext)
        /// plus the calendar names before and after.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class CalendarAssigmentRevisedRootNodeDataContext : IEquatable<CalendarAssigmentRevisedRootNodeDataContext>, IStructuralEquatable
        {
            internal object _activityView;
            internal string _beforeCalendarName;
            internal string _afterCalendarName;

            public object activityView => _activityView;
            public string beforeCalendarName => _beforeCalendarName;
            public string afterCalendarName => _afterCalendarName;

            public CalendarAssigmentRevisedRootNodeDataContext(
                object activityView,
                string beforeCalendarName, string afterCalendarName)
            {
                this._activityView = activityView;
                this._beforeCalendarName = beforeCalendarName;
                this._afterCalendarName = afterCalendarName;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<CalendarAssigmentRevisedRootNodeDataContext, string>, Unit, string, string, CalendarAssigmentRevisedRootNodeDataContext>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Folds afterCalendarName, then beforeCalendarName, then activityView. The
            /// object-typed view is hashed through the comparer, so a record value inside it hashes
            /// structurally.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is null)
                    return 0;

                var hashCode = 0;
                // A null calendar name contributes 0 instead of throwing.
                hashCode = -1640531527 + ((this._afterCalendarName?.GetHashCode() ?? 0) + ((hashCode << 6) + (hashCode >> 2)));
                hashCode = -1640531527 + ((this._beforeCalendarName?.GetHashCode() ?? 0) + ((hashCode << 6) + (hashCode >> 2)));
                hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _activityView) + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            }
            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Strings compare ordinally with string.Equals, where two nulls are equal. The
            /// activity object goes through the comparer.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this is null)
                    return obj is null;
                if (!(obj is CalendarAssigmentRevisedRootNodeDataContext))
                    return false;
                var that = (CalendarAssigmentRevisedRootNodeDataContext)obj;
                return
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._activityView, that._activityView) &&
                string.Equals(this._beforeCalendarName, that._beforeCalendarName) &&
                string.Equals(this._afterCalendarName, that._afterCalendarName);
            }

            /// <summary>
            /// The typed form uses ER equality for the activity object and ordinal equality for
            /// both names.
            /// </summary>
            public bool Equals(CalendarAssigmentRevisedRootNodeDataContext obj)
            {
                if (this is null) return obj is null;

                return obj != null &&
                    LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._activityView, obj._activityView) &&
                    string.Equals(this._beforeCalendarName, obj._beforeCalendarName) &&
                    string.Equals(this._afterCalendarName, obj._afterCalendarName);
            }

            public sealed override bool Equals(object obj) =>
                obj is CalendarAssigmentRevisedRootNodeDataContext that ? Equals(that) : false;
        }

        /// <summary>
        /// Two-case tag struct that marks a diffed minute range as added (tag 0) or removed (tag
        /// 1). Because default(DiffType) has tag 0, an uninitialised value reads as Addition.
        /// </summary>
        [Serializable]
        internal readonly struct DiffType : IEquatable<DiffType>, IStructuralEquatable, IComparable<DiffType>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The only state. Comparison, hashing and equality all work on this integer alone.
            /// </summary>
            private readonly int _tag;

            private DiffType(int tag)
            {
                _tag = tag;
            }

            /// <summary>
            /// Each access builds a fresh value. Since equality is by tag, these values compare
            /// equal to earlier ones.
            /// </summary>
            internal static DiffType Addition => new DiffType(0);
            internal static DiffType Removal => new DiffType(1);

            internal int Tag => _tag;
            internal bool IsAddition => Tag == 0;
            internal bool IsRemoval => Tag == 1;

            /// <summary>
            /// Only two tags can be constructed, so any value that is not Addition prints as
            /// "Removal".
            /// </summary>
            public override string ToString() => IsAddition ? "Addition" : "Removal";

            /// <summary>
            /// Orders by tag, so Addition sorts before Removal. Removal.CompareTo(Addition) returns
            /// 1 - 0 = 1.
            /// </summary>
            public int CompareTo(DiffType obj) =>
                _tag == obj._tag ? 0 : _tag - obj._tag;

            public int CompareTo(object obj) =>
                CompareTo((DiffType)obj);

            /// <summary>
            /// Ignores the comparer. Unboxing a non-DiffType throws InvalidCastException, and
            /// unboxing null throws NullReferenceException.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) =>
                CompareTo((DiffType)obj);

            /// <summary>
            /// The hash is the tag itself, 0 or 1, which matches equality by tag.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => _tag;

            public override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is DiffType that && _tag == that._tag;

            public bool Equals(DiffType obj) => _tag == obj._tag;

            public override bool Equals(object obj) =>
                obj is DiffType that && Equals(that);
        }

        /// <summary>
        /// Folds the seven fields into one hash, starting from the last declared field
        /// (leftIndentation) and ending with label. It uses the same shift-and-add step as the
        /// records above. Doubles and the shift-label sequence go through F#'s generic hash with
        /// the given comparer, so arrays hash by their contents.
        /// </summary>
        internal static int hashCalendarDiffLabeledShifts(IEqualityComparer comp, CalendarDiffLabeledShiftsDataContext @this)
        {
            var hashCode = 0;
            // Doubles go through the F# generic hash rather than double.GetHashCode directly, so
            // they follow the comparer's rules.
            hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this._leftIndentation) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + ((@this._areShiftLabelsMonospace ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this._shiftLabels) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + ((@this._isEmphasized ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this._labelMinWidth) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + ((@this._isLabelMonospace ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + ((@this._label?.GetHashCode() ?? 0) + ((hashCode << 6) + (hashCode >> 2)));
            return hashCode;
        }

        /// <summary>
        /// Typed equality used by CalendarDiffLabeledShiftsDataContext.Equals, whose caller has
        /// already excluded null. Doubles compare with double.Equals, and the shift labels with
        /// F#'s ER equality, which compares arrays element by element and stops at the first
        /// mismatch.
        /// </summary>
        internal static bool equalsCalendarDiffLabeledShifts(CalendarDiffLabeledShiftsDataContext @this, CalendarDiffLabeledShiftsDataContext obj)
        {
            return
                string.Equals(@this._label, obj._label) &&
                @this._isLabelMonospace == obj._isLabelMonospace &&
                @this._labelMinWidth.Equals(obj._labelMinWidth) &&
                @this._isEmphasized == obj._isEmphasized &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this._shiftLabels, obj._shiftLabels) &&
                @this._areShiftLabelsMonospace == obj._areShiftLabelsMonospace &&
                @this._leftIndentation.Equals(obj._leftIndentation);
        }

        /// <summary>
        /// Formats a shift given as minutes past midnight. Both minutes are added to one fixed
        /// anchor date, so only the time of day differs, and a finish of 1440 lands on midnight of
        /// the following day. Example: (480, 1020) passes the anchor plus 8 hours and the anchor
        /// plus 17 hours to getNiceShiftTimeString.
        /// </summary>
        internal static string getShiftTimeString(int start, int finish)
        {
            var baseTime = new System.DateTime(2020, 1, 1);
            return Da.Shared.Helpers.getNiceShiftTimeString(baseTime.AddMinutes(start), baseTime.AddMinutes(finish));
        }

        /// <summary>
        /// Turns one day's shifts into non-modifying labels, one per shift, with the optional
        /// prefix attached to the first label only. Example: prefix "(std.)" with two shifts gives
        /// two labels, and the first reads "(std.) " followed by its time range.
        /// </summary>
        internal static CalendarDiffShiftLabel[] getDayShiftsLabels(
            FSharpValueOption<string> prefix, WorkShift[] shifts)
        {
            // A day with no shifts still gets one label, so the row is never empty: "nonworking",
            // or "(std.) nonworking" when the prefix is "(std.)".
            if (shifts.Length == 0)
            {
                var baseLabel = prefix.IsSome ? $"{prefix.Item} nonworking" : "nonworking";
                return
                    new[]
                    {
                        new CalendarDiffShiftLabel (CalendarDiffShiftLabelType.NonModifying, baseLabel)
                    };
            }

            // Each shift becomes a time-range label in array order. All labels use NonModifying,
            // because these rows show state rather than change.
            var shiftLabels =
            Array.ConvertAll(shifts, shift => new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, getShiftTimeString(shift.StartMinute, shift.FinishMinute)));
            // Labels are immutable, so the first one is rebuilt with the prefix instead of edited
            // in place. The array returned is the same one built above.
            if (prefix.IsSome)
            {
                var lhs = shiftLabels[0];
                shiftLabels[0] =
                    new CalendarDiffShiftLabel(lhs.labelType, $"{prefix.Item} {lhs.label}");
                return shiftLabels;
            }

            return shiftLabels;
        }

        /// <summary>
        /// Converts diffShifts output into labels in the same order. Removal entries become Removed
        /// labels and Addition entries become Added labels, each showing its minute range as a time
        /// span.
        /// </summary>
        internal static CalendarDiffShiftLabel[] getDayDiffLabels(List<(DiffType, int, int)> diffBuf)
        {
            // An empty buffer means the day did not change. It yields the single non-modifying
            // label "none", which is what an unchanged day's Change row shows.
            if (diffBuf.Count == 0)
            {
                return
                    new[]
                    {
                        new CalendarDiffShiftLabel (CalendarDiffShiftLabelType.NonModifying, "none")
                    };
            }

            var diffLabels = new List<CalendarDiffShiftLabel>(2 * diffBuf.Count);
            foreach (var entry in diffBuf)
            {
                var finish = entry.Item3;
                var start = entry.Item2;
                var diff = entry.Item1;
                // Anything that is not Removal is treated as Added; DiffType has only these two
                // cases.
                var labelType =
                diff.IsRemoval
                    ? CalendarDiffShiftLabelType.Removed
                    : CalendarDiffShiftLabelType.Added;
                diffLabels.Add(new CalendarDiffShiftLabel(labelType, getShiftTimeString(start, finish)));
            }

            return diffLabels.ToArray();
        }

        /// <summary>
        /// Computes the minute ranges that differ between two shift lists for one day. It appends
        /// (Removal, start, finish) for time covered only by beforeShifts and (Addition, start,
        /// finish) for time covered only by afterShifts. A cursor currMin sweeps the day while each
        /// array is stepped through in order, so each array is read as a sorted, non-overlapping
        /// run; time covered by both sides emits nothing. Example: before [480-1020] and after
        /// [540-1020] give only (Removal, 480, 540). Results are appended to output, which the
        /// caller must clear first.
        /// </summary>
        internal static void diffShifts(WorkShift[] beforeShifts, WorkShift[] afterShifts, List<(DiffType, int, int)> output)
        {
            var left = 0;
            var right = 0;
            var currMin = 0;
            // The loop runs while the cursor is inside the 1440-minute day. The last branch pushes
            // the cursor to int.MaxValue once both lists are exhausted, which stops the loop.
            while (currMin < 1440)
            {
                // Start of the current before-shift, clamped to the cursor so a partly consumed
                // shift resumes at currMin. int.MaxValue marks the list as exhausted. nextRight
                // works the same way for the after side.
                var nextLeft =
                left < beforeShifts.Length
                    ? Math.Max(currMin, beforeShifts[left].StartMinute)
                    : int.MaxValue;
                var nextRight =
                right < afterShifts.Length
                    ? Math.Max(currMin, afterShifts[right].StartMinute)
                    : int.MaxValue;
                // From nextLeft only the before-shift is active. The removed range runs until that
                // shift ends or the after-shift begins, whichever comes first. Trace: nextLeft
                // 480, finish 1020 and nextRight 540 give stop 540 and (Removal, 480, 540).
                if (nextLeft < nextRight)
                {
                    var nextFinishLeft = beforeShifts[left].FinishMinute;
                    // Clamping the finish to currMin keeps stop from moving backwards when a shift
                    // ends at or before the cursor. A zero-length shift is an example: no range is
                    // emitted, and the shift is skipped because its finish is not past stop.
                    var stop = Math.Min(Math.Max(currMin, nextFinishLeft), nextRight);
                    if (nextLeft < stop)
                    {
                        output.Add((DiffType.Removal, nextLeft, stop));
                    }

                    // Advances only when the whole shift is consumed. When the after-shift cut the
                    // range short, the rest is revisited next pass; there both starts equal the
                    // cursor, and the shared branch handles it.
                    if (nextFinishLeft <= stop)
                    {
                        left = left + 1;
                    }

                    currMin = stop;
                }
                else if (nextRight < nextLeft)
                {
                    // Mirror of the branch above for time covered only by the after-shift,
                    // emitting Addition ranges. Trace: after [480-600] with before [540-600] gives
                    // (Addition, 480, 540).
                    var nextFinishRight = afterShifts[right].FinishMinute;
                    var stop = Math.Min(Math.Max(currMin, nextFinishRight), nextLeft);
                    if (nextRight < stop)
                    {
                        output.Add((DiffType.Addition, nextRight, stop));
                    }

                    if (nextFinishRight <= stop)
                    {
                        right = right + 1;
                    }

                    currMin = stop;
                }
                else if (nextRight != int.MaxValue)
                {
                    // Both shifts start at the same minute, so the time up to the earlier finish
                    // is common and emits nothing. Whichever shift ends there is advanced,
                    // possibly both. Trace: both at 540 ending at 1020 give stop 1020, and both
                    // indices advance.
                    var nextFinishLeft = beforeShifts[left].FinishMinute;
                    var nextFinishRight = afterShifts[right].FinishMinute;
                    // The outer Max keeps the cursor from going back when a shift's finish lies
                    // behind it.
                    var stop = Math.Max(currMin, Math.Min(nextFinishLeft, nextFinishRight));
                    if (nextFinishLeft <= stop)
                    {
                        left = left + 1;
                    }

                    if (nextFinishRight <= stop)
                    {
                        right = right + 1;
                    }

                    currMin = stop;
                }
                else
                {
                    // Both starts are int.MaxValue, meaning both lists are exhausted, so the loop
                    // ends.
                    currMin = int.MaxValue;
                }
            }
        }

        /// <summary>
        /// Shared scratch list of diffShifts results. createItemsForCalendarDay always reads it but
        /// refills it only when performDiff is true, so a caller that passes false must first fill
        /// or clear it for the day being added.
        /// </summary>
        internal static List<(DiffType, int, int)> calendarDiffBuf { get; } = new List<(DiffType, int, int)>();

        /// <summary>
        /// Appends the rows for one calendar day: a day row under parentId, then Before, After and
        /// Change rows beneath it. Each row's id is output.Count at the moment it is inserted, so
        /// ids equal list indices; the calendar builders rely on this when they overwrite
        /// placeholder rows by index. A child with more than three labels also gets one row per
        /// label.
        /// </summary>
        public static void createItemsForCalendarDay(
            bool performDiff, WorkShift[] beforeShifts, FSharpValueOption<string> beforePrefix,
            WorkShift[] afterShifts, FSharpValueOption<string> afterPrefix,
            string dayLabel, double dayLabelMinWidth,
            int parentId, double baseIndentation,
            List<SuperListBoxItem> output)
        {
            // With performDiff false the buffer is used as the caller left it.
            // getCalendarEditedDetails relies on this to reuse a diff it already computed, or to
            // show an empty diff after clearing.
            if (performDiff)
            {
                calendarDiffBuf.Clear();
                diffShifts(beforeShifts, afterShifts, calendarDiffBuf);
            }

            // Labels are built for both sides whatever the diff says. The Change labels come from
            // whatever calendarDiffBuf holds at this point.
            var beforeLabels = getDayShiftsLabels(beforePrefix, beforeShifts);
            var afterLabels = getDayShiftsLabels(afterPrefix, afterShifts);
            var diffLabels = getDayDiffLabels(calendarDiffBuf);

            // The day row shows the after-side labels and is emphasized exactly when the diff is
            // non-empty.
            var dayItemData = new CalendarDiffLabeledShiftsDataContext(dayLabel, true, dayLabelMinWidth, calendarDiffBuf.Count > 0, afterLabels, true, baseIndentation);
            var dayItemId = output.Count;
            // The day row's flag in this position is set only when the day has no change; the
            // three child rows below always set it.
            output.Add(new SuperListBoxItem(dayItemId, dayItemData, parentId, 3, false, false, false, calendarDiffBuf.Count == 0, false));

            {
                // The Before row is indented 20 beyond the base, uses a fixed 40-wide label, and
                // is never emphasized.
                var itemData = new CalendarDiffLabeledShiftsDataContext("Before", true, 40.0, false, beforeLabels, true, baseIndentation + 20);
                var nextItemId = output.Count;
                output.Add(new SuperListBoxItem(nextItemId, itemData, dayItemId, 3, false, false, false, true, false));
                // Only lists longer than three get per-label rows. These use 4 instead of 3 in the
                // fourth argument, and each carries a one-element sequence holding its label.
                if (beforeLabels.Length > 3)
                {
                    for (var index = 0; index < beforeLabels.Length; ++index)
                    {
                        var item = beforeLabels[index];
                        output.Add(new SuperListBoxItem(output.Count, SeqModule.Singleton(item), nextItemId, 4, false, false, false, false, false));
                    }
                }
            }

            {
                // The After and Change rows are emphasized when the diff found any change, unlike
                // the Before row.
                var itemData = new CalendarDiffLabeledShiftsDataContext("After", true, 40.0, calendarDiffBuf.Count > 0, afterLabels, true, baseIndentation + 20);
                var nextItemId = output.Count;
                output.Add(new SuperListBoxItem(nextItemId, itemData, dayItemId, 3, false, false, false, true, false));
                if (afterLabels.Length > 3)
                {
                    for (var index = 0; index < afterLabels.Length; ++index)
                    {
                        var item = afterLabels[index];
                        output.Add(new SuperListBoxItem(output.Count, SeqModule.Singleton(item), nextItemId, 4, false, false, false, false, false));
                    }
                }
            }

            {
                // The Change row lists the diff labels, or the single "none" when the buffer is
                // empty.
                var itemData = new CalendarDiffLabeledShiftsDataContext("Change", true, 40.0, calendarDiffBuf.Count > 0, diffLabels, true, baseIndentation + 20);
                var nextItemId = output.Count;
                output.Add(new SuperListBoxItem(nextItemId, itemData, dayItemId, 3, false, false, false, true, false));
                if (diffLabels.Length > 3)
                {
                    for (var index = 0; index < diffLabels.Length; ++index)
                    {
                        var item = diffLabels[index];
                        output.Add(new SuperListBoxItem(output.Count, SeqModule.Singleton(item), nextItemId, 4, false, false, false, false, false));
                    }
                }
            }
        }


        /// <summary>
        /// Scratch index lists for the exception merge in the calendar builders. They hold
        /// before-array indices of removed exceptions, after-array indices of added ones, (before,
        /// after) pairs for dates found on both sides, and after indices of pairs whose shifts
        /// match. Each builder clears all four before filling them.
        /// </summary>
        internal static List<int> removedExceptionIdxs { get; } = new List<int>();
        internal static List<int> addedExceptionIdxs { get; } = new List<int>();
        internal static List<(int, int)> retainedExceptionIdxPairs { get; } = new List<(int, int)>();
        internal static List<int> unchangedExceptionAfterIdxs { get; } = new List<int>();

        /// <summary>
        /// Shared static multimap from an int key to (int, RelationshipType) pairs. A single
        /// instance is reused by every caller.
        /// </summary>
        internal static MultiValueDictionary<int, (int, RelationshipType)> successorsGrouper { get; }
        = new MultiValueDictionary<int, (int, RelationshipType)>();


        /// <summary>
        /// Builds a callout with one annotation on an activity's node. The annotation sits at the
        /// vertex centre for nodeId, is titled with the activity code and name, and holds one item
        /// with the given label and a zero contribution. An activity view without an id is
        /// annotated with id -1. rendering.VertexData is indexed by nodeId, so that node must exist
        /// in this rendering.
        /// </summary>
        internal static Da.Shared.GeometryCalloutData getSimpleActivityCalloutData
        (Da.Shared.NetworkRenderInputs rendering, Guid setId,
         int calloutId, int nodeId,
         double barScalar,
         Types.GlobalActivityView globalActivityView, string label)
        =>
        new Da.Shared.GeometryCalloutData(
                    rendering.Id,
                    setId,
                    calloutId,
                    barScalar,
                    new[]
                    {
                        new GeometryAnnotation(
                            UtilFs.ValueOption.getOrElse(-1, globalActivityView.id),
                            Da.Shared.GeometryType.Node,
                            rendering.VertexData[nodeId].center,
                            new[]
                            {
                                new GeometrySubannotation(
                                    globalActivityView.code,
                                    globalActivityView.name,
                                    GeometrySubannotationIcon.Nothing,
                                    new[]
                                    {
                                        new GeometrySubannotationItem(
                                            label,
                                            GeometrySubannotationMeasurement.NewContribution(0))
                                    })
                            })
                    }
        );

        /// <summary>
        /// Chooses where an edge's callout is anchored. For a straight edge that is the midpoint
        /// between its centres; for an edge bent through midpoint it is the point halfway along the
        /// two segments.
        /// </summary>
        internal static Point getEdgeAnnotationPosition(EdgeStaticData edge)
        {
            var p1 = edge.center1;
            var p2 = edge.center2;
            if (edge.useMidpoint)
            {
                var mid = edge.midpoint;
                var vecToP1 = p1 - mid;
                var vecToP2 = p2 - mid;
                var p1Length = vecToP1.Length;
                var p2Length = vecToP2.Length;
                // dist is half the total length of the two segments. Walking from the bend along
                // the longer segment by dist minus the shorter length lands exactly halfway.
                // Example: p1 at 30 from the bend and p2 at 10 give dist 20 and a point 10 along
                // the p1 side, which is 20 from each end along the path.
                var dist = 0.5 * (p1Length + p2Length);
                // On a tie the p1 side is chosen. The offset is then zero, and the anchor is the
                // bend itself.
                if (p1Length >= p2Length)
                {
                    vecToP1.Normalize();
                    return mid + (dist - p2Length) * vecToP1;
                }
                else
                {
                    vecToP2.Normalize();
                    return mid + (dist - p1Length) * vecToP2;
                }
            }
            else
            {
                // A straight edge is anchored halfway between its two centres.
                return p1 + 0.5 * (p2 - p1);
            }
        }

        /// <summary>
        /// Converts an optional minute offset from baseDate into a date, returning null when the
        /// offset is absent.
        /// </summary>
        internal static DateTime? toDateTime(DateTime baseDate, FSharpValueOption<int> minutes) =>
            minutes.IsSome ? baseDate.AddMinutes(minutes.Item) : null;

        /// <summary>
        /// Same conversion, formatted with getNiceDateTimeString, or "N/A" when the offset is
        /// absent.
        /// </summary>
        internal static string toNiceDateTimeString(DateTime baseDate, FSharpValueOption<int> minutes) =>
            minutes.IsSome ? Da.Shared.Helpers.getNiceDateTimeString(baseDate.AddMinutes(minutes.Item)) : "N/A";

        /// <summary>
        /// Sums added and removed activity and relationship counts over a group's children. Every
        /// child must be a schedule revision whose target is a structure change; otherwise it
        /// throws. Example: children (2,0,3,1) and (1,1,0,0) total (3,1,3,1).
        /// </summary>
        internal static (int, int, int, int) getStructureChangeTotals(TimelineNode node)
        {
            // The seedless Aggregate throws InvalidOperationException when the node has no
            // children. A single child is returned unchanged.
            return node.childNodes
                .Select(child =>
                {
                    if (child.nodeType is TimelineNodeType.ScheduleRevision revision
                        && revision.item.targetProps is RevisionTargetProps.StructureChange change)
                    {
                        var x = change.Item;
                        return (x.numAddedActs, x.numRemovedActs, x.numAddedRels, x.numRemovedRels);
                    }

                    // Any child that is not a structure-change revision aborts the whole summary
                    // with this exception.
                    throw new Exception("impossible");
                })
                .Aggregate((acc, next) =>
                    (acc.Item1 + next.Item1, acc.Item2 + next.Item2, acc.Item3 + next.Item3, acc.Item4 + next.Item4));
        }

        /// <summary>
        /// Chooses the group-details type from the group's revisionKind tag. Tags 0 and 1 summarize
        /// structure changes using getStructureChangeTotals, and the other tags carry only the
        /// group's revision count.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getRevisionGroupDetails(TimelineNode node, int periodNum, TimelineNodeType matchValue)
        {
            // matchValue must be a ScheduleRevisionGroup; any other node type fails this cast.
            var group = ((TimelineNodeType.ScheduleRevisionGroup)matchValue).item;
            switch (group.revisionKind.Tag)
            {
                // Tag 1 builds the inversion variant, which takes the totals and period number but
                // no revision count.
                case 1:
                    {
                        var totals = getStructureChangeTotals(node);
                        return new NetworkRevisedWithInversionGroupDetails(periodNum, totals.Item1, totals.Item2, totals.Item3, totals.Item4);
                    }
                case 2:
                    return new CalendarDefinitionRevisedGroupDetails(group.numRevisions);
                case 3:
                    return new CalendarAssignmentRevisedGroupDetails(group.numRevisions);
                case 4:
                    return new ActivityTypeRevisedGroupDetails(group.numRevisions);
                case 5:
                    return new ConstraintRevisedGroupDetails(group.numRevisions);
                case 6:
                    return new ActualStartRevisedGroupDetails(group.numRevisions);
                case 7:
                    return new ActualFinishRevisedGroupDetails(group.numRevisions);
                case 8:
                    return new RemainingDurationRevisedGroupDetails(group.numRevisions);
                case 9:
                    return new SuspendResumeRevisedGroupDetails(group.numRevisions);
                case 10:
                    return new WbsAssignmentRevisedGroupDetails(group.numRevisions);
                case 11:
                    return new ActivityNameRevisedGroupDetails(group.numRevisions);
                case 12:
                    return new LagRevisedGroupDetails(group.numRevisions);
                case 13:
                    return new WbsNodeAddedOrRemovedGroupDetails(group.numRevisions);
                case 14:
                    return new WbsNodeNameRevisedGroupDetails(group.numRevisions);
                // Tag 0 and any unknown tag build the plain network group, which also includes the
                // revision count.
                case 0:
                default:
                    {
                        var totals = getStructureChangeTotals(node);
                        return new NetworkRevisedGroupDetails(periodNum, totals.Item1, totals.Item2, totals.Item3, totals.Item4, group.numRevisions);
                    }
            }
        }

        /// <summary>
        /// Builds details for one schedule revision by dispatching on the revised event's tag. Most
        /// kinds go to helpers below; activity type, constraint, name and WBS node changes are
        /// built inline. Callout-producing cases return an empty callout when
        /// activityGeometryLookup is absent; otherwise they index it by activity id, so a present
        /// lookup must contain the revised activity. Tag 0 and unknown tags go to the activity
        /// status builder.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getRevisionDetails(
            Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned, Guid annotationSetId,
            Da.Shared.NetworkRenderInputs rendering, DateTime baseDate,
            Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs,
            TimelineNode node, int periodNum,
            Customization.CustomizedDiff diff, DateTime beforeDate, DateTime afterDate,
            double calloutBarScalar,
            FSharpValueOption<ScheduleStructure.VisualStructure> visualStructure,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup,
            int calloutId,
            TimelineNodeType matchValue)
        {
            // matchValue must be a ScheduleRevision. Its revision field carries the event whose
            // tag picks the branch.
            var revision = ((TimelineNodeType.ScheduleRevision)matchValue).item;
            var revisedEvent = revision.revision;
            switch (revisedEvent.Tag)
            {
                case 1:
                    return getActivityRemainingWorkRevisedDetails(views, partitioned, revision, revisedEvent);
                case 2:
                    return getCalendarEditedDetails(views, partitioned, inputs, revisedEvent);
                case 3:
                    return getCalendarReassignedDetails(
                                views, partitioned, annotationSetId, rendering,
                                diff, calloutBarScalar, activityGeometryLookup, calloutId, revisedEvent);
                // Activity rows here use NoIcon and the default relationship type; only the lag
                // builder's successor row differs.
                case 4:
                    {
                        var typeChange = ((AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged)revisedEvent).item.@event;
                        var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(typeChange.actId)), IconMode.NoIcon, default);
                        var beforeActivityType = Annotations.getActivityTypeLabel(typeChange.beforeType);
                        var afterActivityType = Annotations.getActivityTypeLabel(typeChange.afterType);
                        // The callout label shows the type change as before → after, and the same
                        // two strings go into the details.
                        var f = $"Activity Type: {beforeActivityType} → {afterActivityType}";
                        var calloutData =
                        activityGeometryLookup.IsNone
                            ? Da.Shared.GeometryCalloutDataModule.empty :
                            (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[typeChange.actId].nodeId, calloutBarScalar, v.activityView, f));
                        return new ActivityTypeRevisedDetails(v,
                        beforeActivityType,
                        afterActivityType,
                        calloutData);
                    }
                case 5:
                    {
                        var constraintChange = ((AnnotatedSyntheticEvent.AnnotatedConstraintChanged)revisedEvent).item.@event;
                        var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(constraintChange.actId)), IconMode.NoIcon, default);
                        var constraintLabel = $"Constraint: {Helpers.printConstraintAbbrev(constraintChange.beforeConstraint)} → {Helpers.printConstraintAbbrev(constraintChange.afterConstraint)}";
                        var calloutData =
                        activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                        (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[constraintChange.actId].nodeId, calloutBarScalar, v.activityView, constraintLabel));
                        // Each side is flagged when its constraint differs from AsSoonAsPossible
                        // and is passed with its full text. The callout uses the abbreviated
                        // forms.
                        return new ConstraintRevisedDetails(v,
                        !constraintChange.beforeConstraint.Equals(ActivityConstraint.AsSoonAsPossible, LanguagePrimitives.GenericEqualityComparer),
                        Helpers.printConstraint(constraintChange.beforeConstraint),
                        !constraintChange.afterConstraint.Equals(ActivityConstraint.AsSoonAsPossible, LanguagePrimitives.GenericEqualityComparer),
                        Helpers.printConstraint(constraintChange.afterConstraint),
                        calloutData);
                    }
                case 6:
                    return getActualStartChangedDetails(views, annotationSetId, rendering, baseDate, beforeDate, calloutBarScalar, activityGeometryLookup, calloutId, revisedEvent);
                case 7:
                    return getActualFinishChangedDetails(views, annotationSetId, rendering, baseDate, beforeDate, calloutBarScalar, activityGeometryLookup, calloutId, revisedEvent);
                case 8:
                    return getRemainingDurationChangedDetails(views, annotationSetId, rendering, inputs, periodNum, diff, beforeDate, afterDate, calloutBarScalar, activityGeometryLookup, calloutId, revisedEvent);
                case 9:
                    return getSuspendResumeChangedDetails(views, annotationSetId, rendering, baseDate, calloutBarScalar, activityGeometryLookup, calloutId, revisedEvent);
                case 10:
                    return getWbsAssignmentChangedDetails(views, partitioned, annotationSetId, rendering, diff, calloutBarScalar, activityGeometryLookup, calloutId, revisedEvent);
                case 11:
                    {
                        var nameChange = ((AnnotatedSyntheticEvent.AnnotatedActivityNameChanged)revisedEvent).item.@event;
                        var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(nameChange.actId)), IconMode.NoIcon, default);
                        // beforeName and afterName are indices into the network's activity-name
                        // table, not the names themselves.
                        var names = partitioned.unified.schedule.network.activityNames;
                        var beforeName = names.rawArrayUnsafe[nameChange.beforeName];
                        var afterName = names.rawArrayUnsafe[nameChange.afterName];
                        var nameLabel = $"Name: {beforeName} → {afterName}";
                        return new ActivityNameRevisedDetails(
                                    v, beforeName, afterName,
                                    activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                                    (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[nameChange.actId].nodeId, calloutBarScalar, v.activityView, nameLabel))
                               );
                    }
                case 12:
                    return getLagChangedDetails(views, partitioned, annotationSetId, rendering, inputs, node, calloutBarScalar, visualStructure, revisedEvent);
                case 13:
                    {
                        var wbsChange = ((AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved)revisedEvent).item;
                        var wbs = partitioned.unified.schedule.wbs;
                        // The node's name index is read from the after schedule when the node was
                        // added and from the before schedule when it was removed. It is then
                        // resolved through the WBS name table, and the code comes from the node's
                        // fullCode.
                        var schedule = wbsChange.isAdded ? diff.after : diff.before;
                        var title = wbs.nodeNames.rawArrayUnsafe[schedule.wbsNodeName.rawArrayUnsafe[wbsChange.wbsNodeId]];
                        return new WbsNodeAddedOrRemovedDetails(
                                    title,
                                    wbs.nodes.rawArrayUnsafe[wbsChange.wbsNodeId].fullCode, wbsChange.isAdded);
                    }
                case 14:
                    {
                        // The before and after names are name-table indices, resolved against the
                        // WBS name table. The node is identified by its fullCode.
                        var wbsChange = ((AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged)revisedEvent).item;
                        var wbs = partitioned.unified.schedule.wbs;
                        return new WbsNodeNameRevisedDetails(
                                    wbs.nodes.rawArrayUnsafe[wbsChange.wbsNodeId].fullCode,
                                    wbs.nodeNames.rawArrayUnsafe[wbsChange.beforeName],
                                    wbs.nodeNames.rawArrayUnsafe[wbsChange.afterName]);
                    }
                // Tag 0 and any tag not listed above are treated as an activity status revision.
                case 0:
                default:
                    return getActivityStatusRevisedDetails(views, partitioned, revision, revisedEvent);
            }
        }

        /// <summary>
        /// Builds the details for a calendar edit. It first lists suspended activities that use
        /// this calendar, then builds a tree of items. The root row holds the calendar name, a
        /// Standard Week group holds one day subtree per weekday, and an Exceptions group holds
        /// Removed, Added, Updated and Unchanged subgroups. Group rows whose summaries depend on
        /// counts are added as null placeholders and overwritten once the counts are known. It
        /// shares calendarDiffBuf and the exception index lists with other builders.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getCalendarEditedDetails(
            Annotations.ScheduleElementViews views,
            DelayCalculation.PartitionedDataset partitioned,
            Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs,
            AnnotatedSyntheticEvent matchValue)
        {
            {
                var calendarEdit = ((AnnotatedSyntheticEvent.AnnotatedCalendarEdited)matchValue).item.@event;
                var calID = calendarEdit.calId;
                var exSuspends = new List<SuperListBoxItem>();
                // Scans every activity for one whose suspension bit is set and whose calendar is
                // the edited one. Each match becomes a row keyed by its activity index, with the
                // Suspend icon and parent -1.
                for (var actId = 0; actId < inputs.activities.rawArrayUnsafe.Length; ++actId)
                {
                    var activity = inputs.activities.rawArrayUnsafe[actId];
                    if ((activity.exists_hasSuspension & Primavera.Scheduling.ActivityInputs.HasSuspensionBit) != 0 && activity.calendarId == calID)
                    {
                        var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(actId)), IconMode.Suspend, default);
                        exSuspends.Add(new SuperListBoxItem(
                            actId, (v), -1, 0, false, false, false, false, false));
                    }
                }

                // The calendar definition supplies the display name. The before and after shifts
                // come from the processed calendar versions named by the edit.
                var calendarStructure = partitioned.unified.schedule.calendars;
                var calendarBeforeDef = calendarStructure.calendars.rawArrayUnsafe[calID];
                var before = calendarStructure.processedCalendars.rawArrayUnsafe[calendarEdit.beforeProcessedId].SourceCalendar;
                var after = calendarStructure.processedCalendars.rawArrayUnsafe[calendarEdit.afterProcessedId].SourceCalendar;
                var items = new List<SuperListBoxItem>();
                var weekdaysUpdated = 0;
                var weekdaysAdded = 0;
                var weekdaysRemoved = 0;
                // The root row gets id 0. placeholder1Id follows at 1 and is filled with the
                // Standard Week summary after the loop.
                var weekItemId = items.Count;
                items.Add(new SuperListBoxItem(
                    weekItemId, (calendarBeforeDef.name), -1, 0, false, false, false, false, false));
                var placeholder1Id = items.Count;
                items.Add(new SuperListBoxItem(
                    placeholder1Id, null, -1, 0, false, false, false, false, false));
                // The loop index serves both as the AbbreviatedDayNames index, where 0 is Sunday,
                // and as the StandardShifts index. This matches the (int)DayOfWeek lookups used
                // for exceptions below.
                for (var weekday = 0; weekday < 7; ++weekday)
                {
                    var before_1 = before.StandardShifts[weekday];
                    var after_1 = after.StandardShifts[weekday];
                    var label = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[weekday];
                    createItemsForCalendarDay(
                        true, before_1, FSharpValueOption<string>.ValueNone, after_1, FSharpValueOption<string>.ValueNone, label, 20.0,
                        placeholder1Id, 40.0,
                        items);
                    // createItemsForCalendarDay has left this weekday's diff in calendarDiffBuf. A
                    // changed day counts as removed when it has no after shifts, as added when it
                    // had no before shifts, and as updated otherwise. Example: a day going from no
                    // shifts to 480-1020 counts as added.
                    if (calendarDiffBuf.Count > 0)
                    {
                        if (after_1.Length == 0)
                        {
                            weekdaysRemoved = 1 + weekdaysRemoved;
                        }
                        else
                        {
                            if (before_1.Length == 0)
                            {
                                weekdaysAdded = 1 + weekdaysAdded;
                            }
                            else
                            {
                                weekdaysUpdated = 1 + weekdaysUpdated;
                            }
                        }
                    }
                }

                // The summary reads "no changes", "one week day edited", or the count, e.g. 3
                // gives "3 week days edited".
                var totalWeekdaysUpdated = (weekdaysAdded + weekdaysRemoved) + weekdaysUpdated;
                var weekDayLabel =
                    totalWeekdaysUpdated <= 0
                    ? (("no changes"))
                    : totalWeekdaysUpdated == 1
                      ? (("one week day edited"))
                      : $"{totalWeekdaysUpdated} week days edited";
                var placeholder1Label = new CalendarDiffLabeledShiftsDataContext(
                    "Standard Week", false, 89.0, totalWeekdaysUpdated > 0, SeqModule.Singleton(new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.NonModifying, weekDayLabel)), false, 20.0);
                // Replaces the placeholder by index. The new row hangs under the root row, and its
                // flag is set when no weekday changed.
                items[placeholder1Id] = new SuperListBoxItem(
                    placeholder1Id, (placeholder1Label), weekItemId, 3, false, false, false, totalWeekdaysUpdated == 0, false);
                // All four index lists are shared statics, so they are emptied before this merge
                // refills them.
                removedExceptionIdxs.Clear();
                addedExceptionIdxs.Clear();
                retainedExceptionIdxPairs.Clear();
                unchangedExceptionAfterIdxs.Clear();
                var beforeExceptions = before.Exceptions;
                var afterExceptions = after.Exceptions;
                var leftIdx = 0;
                var rightIdx = 0;
                // Merges the two exception arrays by date, reading each as sorted in ascending
                // date order. An exhausted side reads as DateTime.MaxValue so the other side
                // drains. Example: before dates d1, d2 and after dates d2, d3 give d1 removed,
                // (d2, d2) retained and d3 added.
                while (leftIdx < beforeExceptions.Length || rightIdx < afterExceptions.Length)
                {
                    var dateLeft = leftIdx < beforeExceptions.Length ? (beforeExceptions[leftIdx].Date) : DateTime.MaxValue;
                    var dateRight = rightIdx < afterExceptions.Length ? (afterExceptions[rightIdx].Date) : DateTime.MaxValue;
                    if (DateTime.Compare(dateLeft, dateRight) < 0)
                    {
                        removedExceptionIdxs.Add(leftIdx);
                        leftIdx = 1 + leftIdx;
                    }
                    else if (DateTime.Compare(dateRight, dateLeft) < 0)
                    {
                        addedExceptionIdxs.Add(rightIdx);
                        rightIdx = 1 + rightIdx;
                    }
                    else
                    {
                        // The same date appears on both sides. The pair is kept and diffed further
                        // down to decide whether it counts as updated or unchanged.
                        retainedExceptionIdxPairs.Add((leftIdx, rightIdx));
                        leftIdx = 1 + leftIdx;
                        rightIdx = 1 + rightIdx;
                    }
                }

                // Placeholder for the Exceptions group, overwritten after all subgroups have been
                // counted.
                var placeholder2Id = items.Count;
                items.Add(new SuperListBoxItem(
                    placeholder2Id, null, -1, 0, false, false, false, false, false));
                // The Removed header shows "none" or the count, e.g. "2 exceptions removed". Its
                // flag is set when nothing was removed.
                var removedExceptionLabel =
                    removedExceptionIdxs.Count == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{removedExceptionIdxs.Count} exceptions removed"));
                var removedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Removed", false, 62.0, removedExceptionIdxs.Count > 0, SeqModule.Singleton(removedExceptionLabel), false, 40.0);
                var removedExceptionParentId = items.Count;
                items.Add(new SuperListBoxItem(
                    removedExceptionParentId, (removedExceptionParentLabel), placeholder2Id, 3, false, false, false, removedExceptionIdxs.Count == 0, false));
                // Each removed exception is diffed against the after calendar's standard shifts
                // for its weekday, labelled "(std.)", so its rows compare the exception's shifts
                // with that weekday's standard week.
                foreach (var idx in removedExceptionIdxs)
                {
                    var exception = beforeExceptions[idx];
                    var label_1 = exception.Date.ToString("ddd, MM/dd/yy");
                    createItemsForCalendarDay(
                        true,
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        after.StandardShifts[(int)exception.Date.DayOfWeek], FSharpValueOption<string>.NewValueSome("(std.)"),
                        label_1, 88.0,
                        removedExceptionParentId, 60.0,
                        items);
                }

                var addedExceptionLabel =
                    addedExceptionIdxs.Count == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{addedExceptionIdxs.Count} exceptions added"));
                var addedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Added", false, 62.0, addedExceptionIdxs.Count > 0, SeqModule.Singleton(addedExceptionLabel), false, 40.0);
                var addedExceptionParentId = items.Count;
                items.Add(new SuperListBoxItem(
                    addedExceptionParentId, (addedExceptionParentLabel), placeholder2Id, 3, false, false, false, addedExceptionIdxs.Count == 0, false));
                // Each added exception is diffed against the before calendar's standard shifts for
                // its weekday, labelled "(std.)" on the before side.
                foreach (var idx in addedExceptionIdxs)
                {
                    var exception = afterExceptions[idx];
                    var label_1 = exception.Date.ToString("ddd, MM/dd/yy");
                    createItemsForCalendarDay(
                        true,
                        before.StandardShifts[(int)exception.Date.DayOfWeek], FSharpValueOption<string>.NewValueSome("(std.)"),
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        label_1, 88.0,
                        addedExceptionParentId, 60.0,
                        items);
                }

                var updatedExceptionCount = 0;
                var unchangedExceptionCount = 0;
                // Placeholder for the Updated subgroup. It is added before its day rows so they
                // can name it as their parent, and overwritten once the count is known.
                var placeholder3Id = items.Count;
                items.Add(new SuperListBoxItem(
                    placeholder3Id, null, -1, 0, false, false, false, false, false));
                foreach (var pair in retainedExceptionIdxPairs)
                {
                    var idx1 = pair.Item1;
                    var idx2 = pair.Item2;
                    // Each retained pair is diffed here. A non-empty diff is then passed on with
                    // performDiff false, so createItemsForCalendarDay uses this result instead of
                    // recomputing it.
                    calendarDiffBuf.Clear();
                    var shifts1 = beforeExceptions[idx1].Shifts;
                    var shifts2 = afterExceptions[idx2].Shifts;
                    diffShifts(shifts1, shifts2, calendarDiffBuf);
                    // Matching shifts count as unchanged. Only the after index is kept, because
                    // those rows show the same shifts on both sides.
                    if (calendarDiffBuf.Count == 0)
                    {
                        unchangedExceptionCount = 1 + unchangedExceptionCount;
                        unchangedExceptionAfterIdxs.Add(idx2);
                    }
                    else
                    {
                        updatedExceptionCount = 1 + updatedExceptionCount;
                        var label_1 = beforeExceptions[idx1].Date.ToString("ddd, MM/dd/yy");
                        createItemsForCalendarDay(
                            false,
                            shifts1, FSharpValueOption<string>.ValueNone,
                            shifts2, FSharpValueOption<string>.ValueNone,
                            label_1, 88.0,
                            placeholder3Id, 60.0,
                            items);
                    }
                }

                var updatedExceptionLabel =
                    updatedExceptionCount == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{updatedExceptionCount} exceptions updated"));
                var updatedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Updated", false, 62.0, updatedExceptionCount > 0, SeqModule.Singleton(updatedExceptionLabel), false, 40.0);
                // The Updated header is placed by index, like the other placeholders, under the
                // Exceptions group.
                items[placeholder3Id] = new SuperListBoxItem(
                    placeholder3Id, (updatedExceptionParentLabel), placeholder2Id, 3, false, false, false, updatedExceptionCount == 0, false);
                var unchangedExceptionLabel =
                    unchangedExceptionCount == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{unchangedExceptionCount} exceptions unchanged"));
                // The Unchanged header is never emphasized and always has its flag set, whatever
                // the count.
                var unchangedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Unchanged", false, 62.0, false, SeqModule.Singleton(unchangedExceptionLabel), false, 40.0);
                var unchangedExceptionParentId = items.Count;
                items.Add(new SuperListBoxItem(
                    unchangedExceptionParentId, (unchangedExceptionParentLabel), placeholder2Id, 3, false, false, false, true, false));
                // Cleared so that the unchanged days, added with performDiff false, read an empty
                // diff. Their Change rows show "none", and the rows are not emphasized.
                calendarDiffBuf.Clear();
                foreach (var idx in unchangedExceptionAfterIdxs)
                {
                    var exception = afterExceptions[idx];
                    createItemsForCalendarDay(
                        false,
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        exception.Date.ToString("ddd, MM/dd/yy"), 88.0,
                        unchangedExceptionParentId, 60.0,
                        items);
                }

                // Unchanged exceptions do not count towards the edited total. Example: 1 removed,
                // 2 added and 1 updated give "4 exceptions edited".
                var exceptionsTotal = (removedExceptionIdxs.Count + addedExceptionIdxs.Count) + updatedExceptionCount;
                var exceptionLabel =
                    exceptionsTotal <= 0
                    ? (("no changes"))
                    : exceptionsTotal == 1
                      ? (("one exception edited"))
                      : $"{exceptionsTotal} exceptions edited";
                var placeholder2Label = new CalendarDiffLabeledShiftsDataContext(
                    "Exceptions", false, 89.0, exceptionsTotal > 0, SeqModule.Singleton(new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.NonModifying, exceptionLabel)), false, 20.0);
                // The Exceptions group hangs under the root row beside Standard Week, with its
                // flag set when the total is zero.
                items[placeholder2Id] = new SuperListBoxItem(
                    placeholder2Id, (placeholder2Label), weekItemId, 3, false, false, false, exceptionsTotal == 0, false);
                // Returns the name, the weekday and exception counts, the item tree, and the
                // suspended-activity rows with their count.
                var this0 = calendarStructure.calendars.rawArrayUnsafe[calID];
                return new CalendarDefinitionRevisedDetails(
                    this0.name, weekdaysAdded, weekdaysRemoved, weekdaysUpdated, addedExceptionIdxs.Count, removedExceptionIdxs.Count, updatedExceptionCount, items, exSuspends.Count,
                    exSuspends);
            }
        }

        /// <summary>
        /// Builds the details for an activity moved from one calendar to another. The tree is built
        /// as for a calendar edit, but it compares the calendar versions that the reassignment
        /// references in the before and after schedules, and its root row holds the activity and
        /// both calendar names. It also returns a callout on the activity's node labelled with the
        /// change. It scans no suspended activities and uses the same static buffers.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getCalendarReassignedDetails(
            Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned,
            Guid annotationSetId, Da.Shared.NetworkRenderInputs rendering,
            Customization.CustomizedDiff diff, double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId,
            AnnotatedSyntheticEvent matchValue)
        {
            {
                var reassignment = ((AnnotatedSyntheticEvent.AnnotatedCalendarReassigned)matchValue).item.@event;
                // beforeCal and afterCal index the calendar-version tables of the before and after
                // schedules. Each version names a processed calendar and carries the display name.
                var beforeVersion = diff.before.calendarVersion.rawArrayUnsafe[reassignment.beforeCal];
                var afterVersion = diff.after.calendarVersion.rawArrayUnsafe[reassignment.afterCal];
                var calendarStructure = partitioned.unified.schedule.calendars;
                var calendarBefore = calendarStructure.processedCalendars.rawArrayUnsafe[beforeVersion.processedId].SourceCalendar;
                var calendarAfter = calendarStructure.processedCalendars.rawArrayUnsafe[afterVersion.processedId].SourceCalendar;
                var items = new List<SuperListBoxItem>();
                var weekdaysAdded = 0;
                var weekdaysRemoved = 0;
                var weekdaysUpdated = 0;
                var v1 = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(reassignment.actId)), IconMode.NoIcon, default);
                // The root row's data is reused below for the callout label and the returned
                // names.
                var props = new CalendarAssigmentRevisedRootNodeDataContext(v1, beforeVersion.calName, afterVersion.calName);
                var weekItemId = items.Count;
                items.Add(new SuperListBoxItem(
                    weekItemId, (props), -1, 0, false, false, false, false, false));
                var placeholder1Id = items.Count;
                items.Add(new SuperListBoxItem(
                    placeholder1Id, null, -1, 0, false, false, false, false, false));
                for (var weekday = 0; weekday < 7; ++weekday)
                {
                    var before_1 = calendarBefore.StandardShifts[weekday];
                    var after_1 = calendarAfter.StandardShifts[weekday];
                    var label = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[weekday];
                    createItemsForCalendarDay(
                        true, before_1, FSharpValueOption<string>.ValueNone, after_1, FSharpValueOption<string>.ValueNone, label, 20.0,
                        placeholder1Id, 40.0,
                        items);
                    if (calendarDiffBuf.Count > 0)
                    {
                        if (after_1.Length == 0)
                        {
                            weekdaysRemoved = 1 + weekdaysRemoved;
                        }
                        else
                        {
                            if (before_1.Length == 0)
                            {
                                weekdaysAdded = 1 + weekdaysAdded;
                            }
                            else
                            {
                                weekdaysUpdated = 1 + weekdaysUpdated;
                            }
                        }
                    }
                }

                var totalWeekdaysUpdated = (weekdaysAdded + weekdaysRemoved) + weekdaysUpdated;
                var weekDayLabel =
                    totalWeekdaysUpdated <= 0
                    ? (("no changes"))
                    : totalWeekdaysUpdated == 1
                      ? (("one week day edited"))
                      : $"{totalWeekdaysUpdated} week days edited";
                var placeholder1Label = new CalendarDiffLabeledShiftsDataContext(
                    "Standard Week", false, 89.0, totalWeekdaysUpdated > 0, SeqModule.Singleton(new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.NonModifying, weekDayLabel)), false, 20.0);
                items[placeholder1Id] = new SuperListBoxItem(
                    placeholder1Id, (placeholder1Label), weekItemId, 3, false, false, false, totalWeekdaysUpdated == 0, false);
                // The merge, subgroup and placeholder steps below match getCalendarEditedDetails
                // step for step, including clearing calendarDiffBuf before the unchanged days.
                removedExceptionIdxs.Clear();
                addedExceptionIdxs.Clear();
                retainedExceptionIdxPairs.Clear();
                unchangedExceptionAfterIdxs.Clear();
                var beforeExceptions = calendarBefore.Exceptions;
                var afterExceptions = calendarAfter.Exceptions;
                var leftIdx = 0;
                var rightIdx = 0;
                while (leftIdx < beforeExceptions.Length || rightIdx < afterExceptions.Length)
                {
                    var dateLeft = leftIdx < beforeExceptions.Length ? (beforeExceptions[leftIdx].Date) : DateTime.MaxValue;
                    var dateRight = rightIdx < afterExceptions.Length ? (afterExceptions[rightIdx].Date) : DateTime.MaxValue;
                    if (DateTime.Compare(dateLeft, dateRight) < 0)
                    {
                        removedExceptionIdxs.Add(leftIdx);
                        leftIdx = 1 + leftIdx;
                    }
                    else if (DateTime.Compare(dateRight, dateLeft) < 0)
                    {
                        addedExceptionIdxs.Add(rightIdx);
                        rightIdx = 1 + rightIdx;
                    }
                    else
                    {
                        retainedExceptionIdxPairs.Add((leftIdx, rightIdx));
                        leftIdx = 1 + leftIdx;
                        rightIdx = 1 + rightIdx;
                    }
                }

                var placeholder2Id = items.Count;
                items.Add(new SuperListBoxItem(
                    placeholder2Id, null, -1, 0, false, false, false, false, false));
                var removedExceptionLabel =
                    removedExceptionIdxs.Count == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{removedExceptionIdxs.Count} exceptions removed"));
                var removedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Removed", false, 62.0, removedExceptionIdxs.Count > 0, SeqModule.Singleton(removedExceptionLabel), false, 40.0);
                var removedExceptionParentId = items.Count;
                items.Add(new SuperListBoxItem(
                    removedExceptionParentId, (removedExceptionParentLabel), placeholder2Id, 3, false, false, false, removedExceptionIdxs.Count == 0, false));
                foreach (var idx in removedExceptionIdxs)
                {
                    var exception = beforeExceptions[idx];
                    var label_1 = exception.Date.ToString("ddd, MM/dd/yy");
                    // As in the edit builder, a removed exception is compared with the after
                    // calendar's standard shifts for that weekday.
                    createItemsForCalendarDay(
                        true,
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        calendarAfter.StandardShifts[(int)exception.Date.DayOfWeek], FSharpValueOption<string>.NewValueSome("(std.)"),
                        label_1, 88.0,
                        removedExceptionParentId, 60.0,
                        items);
                }

                var addedExceptionLabel =
                    addedExceptionIdxs.Count == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{addedExceptionIdxs.Count} exceptions added"));
                var addedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Added", false, 62.0, addedExceptionIdxs.Count > 0, SeqModule.Singleton(addedExceptionLabel), false, 40.0);
                var addedExceptionParentId = items.Count;
                items.Add(new SuperListBoxItem(
                    addedExceptionParentId, (addedExceptionParentLabel), placeholder2Id, 3, false, false, false, addedExceptionIdxs.Count == 0, false));
                foreach (var idx in addedExceptionIdxs)
                {
                    var exception = afterExceptions[idx];
                    var label_1 = exception.Date.ToString("ddd, MM/dd/yy");
                    createItemsForCalendarDay(
                        true,
                        calendarBefore.StandardShifts[(int)exception.Date.DayOfWeek], FSharpValueOption<string>.NewValueSome("(std.)"),
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        label_1, 88.0,
                        addedExceptionParentId, 60.0,
                        items);
                }

                var updatedExceptionCount = 0;
                var unchangedExceptionCount = 0;
                var placeholder3Id = items.Count;
                items.Add(new SuperListBoxItem(
                    placeholder3Id, null, -1, 0, false, false, false, false, false));
                foreach (var pair in retainedExceptionIdxPairs)
                {
                    var idx1 = pair.Item1;
                    var idx2 = pair.Item2;
                    calendarDiffBuf.Clear();
                    var shifts1 = beforeExceptions[idx1].Shifts;
                    var shifts2 = afterExceptions[idx2].Shifts;
                    diffShifts(shifts1, shifts2, calendarDiffBuf);
                    if (calendarDiffBuf.Count == 0)
                    {
                        unchangedExceptionCount = 1 + unchangedExceptionCount;
                        unchangedExceptionAfterIdxs.Add(idx2);
                    }
                    else
                    {
                        updatedExceptionCount = 1 + updatedExceptionCount;
                        var label_1 = beforeExceptions[idx1].Date.ToString("ddd, MM/dd/yy");
                        createItemsForCalendarDay(
                            false,
                            shifts1, FSharpValueOption<string>.ValueNone,
                            shifts2, FSharpValueOption<string>.ValueNone,
                            label_1, 88.0,
                            placeholder3Id, 60.0,
                            items);
                    }
                }

                var updatedExceptionLabel =
                    updatedExceptionCount == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{updatedExceptionCount} exceptions updated"));
                var updatedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Updated", false, 62.0, updatedExceptionCount > 0, SeqModule.Singleton(updatedExceptionLabel), false, 40.0);
                items[placeholder3Id] = new SuperListBoxItem(
                    placeholder3Id, (updatedExceptionParentLabel), placeholder2Id, 3, false, false, false, updatedExceptionCount == 0, false);
                var unchangedExceptionLabel =
                    unchangedExceptionCount == 0
                    ? (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, "none"))
                    : (new CalendarDiffShiftLabel(CalendarDiffShiftLabelType.NonModifying, $"{unchangedExceptionCount} exceptions unchanged"));
                var unchangedExceptionParentLabel = new CalendarDiffLabeledShiftsDataContext(
                    "Unchanged", false, 62.0, false, SeqModule.Singleton(unchangedExceptionLabel), false, 40.0);
                var unchangedExceptionParentId = items.Count;
                items.Add(new SuperListBoxItem(
                    unchangedExceptionParentId, (unchangedExceptionParentLabel), placeholder2Id, 3, false, false, false, true, false));
                // The unchanged days must read an empty buffer, since they are added with
                // performDiff false.
                calendarDiffBuf.Clear();
                foreach (var idx in unchangedExceptionAfterIdxs)
                {
                    var exception = afterExceptions[idx];
                    createItemsForCalendarDay(
                        false,
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        exception.Shifts, FSharpValueOption<string>.ValueNone,
                        exception.Date.ToString("ddd, MM/dd/yy"), 88.0,
                        unchangedExceptionParentId, 60.0,
                        items);
                }

                var exceptionsTotal = (removedExceptionIdxs.Count + addedExceptionIdxs.Count) + updatedExceptionCount;
                var exceptionLabel =
                    exceptionsTotal <= 0
                    ? (("no changes"))
                    : exceptionsTotal == 1
                      ? (("one exception edited"))
                      : $"{exceptionsTotal} exceptions edited";
                var placeholder2Label = new CalendarDiffLabeledShiftsDataContext(
                    "Exceptions", false, 89.0, exceptionsTotal > 0, SeqModule.Singleton(new CalendarDiffShiftLabel(
                        CalendarDiffShiftLabelType.NonModifying, exceptionLabel)), false, 20.0);
                items[placeholder2Id] = new SuperListBoxItem(
                    placeholder2Id, (placeholder2Label), weekItemId, 3, false, false, false, exceptionsTotal == 0, false);
                // The callout label reads "Assigned Calendar: before → after" using the two
                // version names.
                var lbl = $"Assigned Calendar: {props.beforeCalendarName} → {props.afterCalendarName}";
                var calloutData =
                    activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                    (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[reassignment.actId].nodeId, calloutBarScalar, v1.activityView, lbl));
                // The returned details carry the activity context, both names, the weekday and
                // exception counts, the item tree and the callout.
                return new CalendarAssignmentRevisedDetails(v1, props.beforeCalendarName, props.afterCalendarName, weekdaysAdded, weekdaysRemoved, weekdaysUpdated, addedExceptionIdxs.Count, removedExceptionIdxs.Count, updatedExceptionCount, items,
                calloutData);
            }
        }

        /// <summary>
        /// Details for a changed actual start. Both minute offsets become optional dates from
        /// baseDate and are wrapped, together with beforeDate, in a description flagged true for a
        /// start.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getActualStartChangedDetails(
            Annotations.ScheduleElementViews views, Guid annotationSetId,
            Da.Shared.NetworkRenderInputs rendering,
            DateTime baseDate, DateTime beforeDate,
            double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId,
            AnnotatedSyntheticEvent matchValue)
        {
            {
                var startChange = ((AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged)matchValue).item.@event;
                var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(startChange.actId)), IconMode.NoIcon, default);
                // An absent offset becomes null here, which the labels below render as "N/A".
                var description = new ActualDateImproperlyChangedDescription(true, toDateTime(baseDate, startChange.beforeActualStart), toDateTime(baseDate, startChange.afterActualStart), beforeDate);
                // Labels come from the description's dates, formatted with DateTime.ToString in
                // the current culture.
                var beforeLabel = description.beforeDate.HasValue ? description.beforeDate.Value.ToString() : "N/A";
                var afterLabel = description.afterDate.HasValue ? description.afterDate.Value.ToString() : "N/A";
                var calloutData =
                    activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                    (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[startChange.actId].nodeId,
                    calloutBarScalar, v.activityView,
                    $"Actual Start: {beforeLabel} → {afterLabel}"));
                return new ActualStartRevisedDetails(v,
                    description.beforeDate,
                    description.afterDate,
                    description,
                    calloutData);
            }
        }

        /// <summary>
        /// Same as the actual start builder, for the actual finish. The description flag is false,
        /// and the callout label reads "Actual Finish".
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getActualFinishChangedDetails(
            Annotations.ScheduleElementViews views, Guid annotationSetId,
            Da.Shared.NetworkRenderInputs rendering,
            DateTime baseDate, DateTime beforeDate,
            double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId,
            AnnotatedSyntheticEvent matchValue)
        {
            {
                var finishChange = ((AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged)matchValue).item.@event;
                var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(finishChange.actId)), IconMode.NoIcon, default);
                // The flag false marks this description as a finish rather than a start.
                var description = new ActualDateImproperlyChangedDescription(false, toDateTime(baseDate, finishChange.beforeActualFinish), toDateTime(baseDate, finishChange.afterActualFinish), beforeDate);
                var beforeLabel = description.beforeDate.HasValue ? description.beforeDate.Value.ToString() : "N/A";
                var afterLabel = description.afterDate.HasValue ? description.afterDate.Value.ToString() : "N/A";
                var calloutData =
                    activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                    (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[finishChange.actId].nodeId,
                    calloutBarScalar, v.activityView,
                    $"Actual Finish: {beforeLabel} → {afterLabel}"));
                return new ActualFinishRevisedDetails(v,
                    description.beforeDate,
                    description.afterDate,
                    description,
                    calloutData);
            }
        }

        /// <summary>
        /// Details for a change in remaining duration. Minutes convert to calendar days by dividing
        /// by 1440, and to work days by dividing by the activity calendar's HoursPerDay times 60.
        /// Example: 4800 minutes on an 8-hour calendar is 3.33 days, printed "3.3" by the "0.#"
        /// format, and 10 work days, printed "10".
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getRemainingDurationChangedDetails(
            Annotations.ScheduleElementViews views, Guid annotationSetId,
            Da.Shared.NetworkRenderInputs rendering,
            Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs,
            int periodNum, Customization.CustomizedDiff diff,
            DateTime beforeDate, DateTime afterDate,
            double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId,
            AnnotatedSyntheticEvent matchValue)
        {
            var durationChange = ((AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged)matchValue).item.@event;
            var actIdx = durationChange.actId;
            // The conversion factors come from the calendar assigned to this activity in the
            // current inputs.
            var calId = inputs.activities.rawArrayUnsafe[actIdx].calendarId;
            var convFactors = inputs.calendars.rawArrayUnsafe[calId].SourceCalendar.ConversionFactors;
            // The current remaining duration is read from the before schedule. durDiffMin is its
            // gap from the event's before value; e.g. 2400 current against 1440 before gives 960
            // minutes, or 0.67 days.
            var currentDuration = diff.before.activityRemainingDuration.rawArrayUnsafe[actIdx];
            var durDiffMin = currentDuration - durationChange.beforeRemDur;
            var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(actIdx)), IconMode.NoIcon, default);
            var beforeDays = durationChange.beforeRemDur / (24.0 * 60);
            var beforeWorkDays = durationChange.beforeRemDur / (convFactors.HoursPerDay * 60);
            var afterDays = durationChange.afterRemDur / (24.0 * 60);
            var afterWorkDays = durationChange.afterRemDur / (convFactors.HoursPerDay * 60);
            // The callout label shows both days and work days for each side, with one optional
            // decimal.
            var label = $"Rem. Duration: {beforeDays.ToString("0.#")} d ({beforeWorkDays.ToString("0.#")} wd) → {afterDays.ToString("0.#")} d ({afterWorkDays.ToString("0.#")} wd)";
            var calloutData =
                activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[actIdx].nodeId, calloutBarScalar, v.activityView, label));
            // Passes, in order: the started flag, the period, both data dates, then the current,
            // before, after, available-progress and difference durations as day and work-day
            // pairs, then the activity and the callout.
            return new RemainingDurationRevisedDetails(
                durationChange.actIsStarted, periodNum, beforeDate, afterDate,
                currentDuration / (24.0 * 60), currentDuration / (convFactors.HoursPerDay * 60),
                beforeDays, beforeWorkDays,
                afterDays, afterWorkDays,
                durationChange.availableProgress / (24.0 * 60), durationChange.availableProgress / (convFactors.HoursPerDay * 60),
                durDiffMin / (24.0 * 60), durDiffMin / (convFactors.HoursPerDay * 60),
                v,
                calloutData);
        }

        /// <summary>
        /// Details for changed suspend or resume dates. A label is built only for a value that
        /// differs between before and after; when both change, the two labels are joined with a
        /// comma.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getSuspendResumeChangedDetails(
            Annotations.ScheduleElementViews views, Guid annotationSetId,
            Da.Shared.NetworkRenderInputs rendering, DateTime baseDate,
            double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId,
            AnnotatedSyntheticEvent matchValue)
        {
            var change = ((AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged)matchValue).item.@event;
            var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(change.actId)), IconMode.NoIcon, default);
            // ValueOption equality treats two absent values as equal, so a suspend date that is
            // missing on both sides produces no label.
            var suspendLabel =
                change.beforeSuspend.Equals(change.afterSuspend)
                    ? FSharpValueOption<string>.ValueNone
                    : FSharpValueOption<string>.NewValueSome($"Suspend: {toNiceDateTimeString(baseDate, change.beforeSuspend)} → {toNiceDateTimeString(baseDate, change.afterSuspend)}");
            var resumeLabel =
                change.beforeResume.Equals(change.afterResume)
                    ? FSharpValueOption<string>.ValueNone
                    : FSharpValueOption<string>.NewValueSome($"Resume: {toNiceDateTimeString(baseDate, change.beforeResume)} → {toNiceDateTimeString(baseDate, change.afterResume)}");
            string f;
            // At least one of the two labels must exist. An event where neither changed reaches
            // the throw below.
            if (suspendLabel.IsSome && resumeLabel.IsSome)
            {
                f = $"{suspendLabel.Item}, {resumeLabel.Item}";
            }
            else if (suspendLabel.IsSome)
            {
                f = suspendLabel.Item;
            }
            else if (resumeLabel.IsSome)
            {
                f = resumeLabel.Item;
            }
            else
            {
                throw new Exception("impossible");
            }

            return new SuspendResumeRevisedDetails(v,
                toDateTime(baseDate, change.beforeSuspend),
                toDateTime(baseDate, change.afterSuspend),
                toDateTime(baseDate, change.beforeResume),
                toDateTime(baseDate, change.afterResume),
                activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[change.actId].nodeId, calloutBarScalar, v.activityView, f))
            );
        }

        /// <summary>
        /// Details for an activity moved between WBS nodes. The callout and the paths use each
        /// node's fullCode, while the names come from each node's name index in the before or after
        /// schedule, resolved through the WBS name table.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getWbsAssignmentChangedDetails(
            Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned,
            Guid annotationSetId, Da.Shared.NetworkRenderInputs rendering,
            Customization.CustomizedDiff diff, double calloutBarScalar,
            FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>> activityGeometryLookup, int calloutId,
            AnnotatedSyntheticEvent matchValue)
        {
            var change = ((AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged)matchValue).item.@event;
            var v = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(change.actId)), IconMode.NoIcon, default);
            var wbs = partitioned.unified.schedule.wbs;
            // The node ids index the unified WBS node table shared by both schedules.
            var beforeNode = wbs.nodes.rawArrayUnsafe[change.beforeNode];
            var afterNode = wbs.nodes.rawArrayUnsafe[change.afterNode];
            var beforePath = beforeNode.fullCode;
            var afterPath = afterNode.fullCode;
            var label = $"WBS: {beforePath} → {afterPath}";
            var calloutData =
                activityGeometryLookup.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                (getSimpleActivityCalloutData(rendering, annotationSetId, calloutId, activityGeometryLookup.Item[change.actId].nodeId, calloutBarScalar, v.activityView, label));
            // Names are looked up per side: the before node through the before schedule's name
            // index, and the after node through the after schedule's.
            return new WbsAssignmentRevisedDetails(v, wbs.nodeNames.rawArrayUnsafe[diff.before.wbsNodeName.rawArrayUnsafe[beforeNode.id]], beforePath,
                wbs.nodeNames.rawArrayUnsafe[diff.after.wbsNodeName.rawArrayUnsafe[afterNode.id]], afterPath, calloutData);
        }

        /// <summary>
        /// Details for a changed relationship lag. Lags convert using the predecessor's calendar,
        /// dividing minutes by 1440 for days and by HoursPerDay × 60 for work days; e.g. 960
        /// minutes on an 8-hour calendar prints as 0.7 d and 2 wd.
        /// </summary>
        internal static Da.Shared.ITimelineNodeDetails getLagChangedDetails(
            Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned,
            Guid annotationSetId, Da.Shared.NetworkRenderInputs rendering,
            Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs,
            TimelineNode node, double calloutBarScalar,
            FSharpValueOption<ScheduleStructure.VisualStructure> visualStructure,
            AnnotatedSyntheticEvent matchValue)
        {
            var lagEvent = ((AnnotatedSyntheticEvent.AnnotatedLagChanged)matchValue).item.@event;
            // The predecessor's calendar is used for both the before and the after lag.
            var lagCalId = inputs.activities.rawArrayUnsafe[lagEvent.predId].calendarId;
            var lagConvFac = inputs.calendars.rawArrayUnsafe[lagCalId].SourceCalendar.ConversionFactors;
            var relType = partitioned.unified.schedule.network.unifiedRels.rawArrayUnsafe[lagEvent.relId].relType;
            var v1 = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(lagEvent.predId)), IconMode.NoIcon, default);
            // The successor row carries the Successor icon and the relationship's type; the
            // predecessor row has neither.
            var v2 = new NetworkRevisionDetailActivityDataContext(views.activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(lagEvent.succId)), IconMode.Successor, partitioned.unified.schedule.network.unifiedRels.rawArrayUnsafe[lagEvent.relId].relType);
            var beforeLagDays = lagEvent.beforeLag / (24.0 * 60);
            var beforeLagWorkDays = lagEvent.beforeLag / (lagConvFac.HoursPerDay * 60);
            var afterLagDays = lagEvent.afterLag / (24.0 * 60);
            var afterLagWorkDays = lagEvent.afterLag / (lagConvFac.HoursPerDay * 60);
            // Unlike the activity builders, this callout depends on visualStructure rather than
            // activityGeometryLookup.
            var calloutData =
                visualStructure.IsNone ? Da.Shared.GeometryCalloutDataModule.empty :
                getLagCalloutData(annotationSetId, rendering, node, calloutBarScalar, visualStructure, lagEvent, relType, v1, v2, beforeLagDays, beforeLagWorkDays, afterLagDays, afterLagWorkDays);
            return new LagRevisedDetails(
                        beforeLagDays, beforeLagWorkDays, afterLagDays, afterLagWorkDays,
                        v1, v2,
                        calloutData);
        }

        /// <summary>
        /// Anchors a lag callout on the relationship's geometry: a tree or non-tree edge is
        /// annotated at getEdgeAnnotationPosition, while a collapsed relationship is annotated at
        /// its node's centre. Any other geometry case fails the cast and throws. The callout id is
        /// the timeline node's id, as elsewhere in getForNode.
        /// </summary>
        internal static Da.Shared.GeometryCalloutData getLagCalloutData(
            Guid annotationSetId, Da.Shared.NetworkRenderInputs rendering,
            TimelineNode node, double calloutBarScalar,
            FSharpValueOption<ScheduleStructure.VisualStructure> visualStructure,
            LagChangedEvent lagEvent, Primavera.RelationshipType relType,
            NetworkRevisionDetailActivityDataContext predView, NetworkRevisionDetailActivityDataContext succView,
            double beforeLagDays, double beforeLagWorkDays, double afterLagDays, double afterLagWorkDays)
        {
            // visualStructure must hold a value, and its lookup must contain relId; otherwise this
            // line throws.
            var relGeometry = visualStructure.Item.tree.relationshipGeometryLookup[lagEvent.relId];
            (int, Da.Shared.GeometryType, Point) target;
            // Tree and non-tree edges both anchor on the edge's position and are keyed by their
            // own edge id.
            if (relGeometry is Trees.RelationshipGeometry.TreeEdge treeEdge)
            {
                target = (treeEdge.treeEdgeId, Da.Shared.GeometryType.Edge, getEdgeAnnotationPosition(rendering.EdgeStaticData[treeEdge.treeEdgeId]));
            }
            else if (relGeometry is Trees.RelationshipGeometry.NonTreeEdge nonTreeEdge)
            {
                target = (nonTreeEdge.nonTreeEdgeId, Da.Shared.GeometryType.Edge, getEdgeAnnotationPosition(rendering.EdgeStaticData[nonTreeEdge.nonTreeEdgeId]));
            }
            else
            {
                var collapsed = (Trees.RelationshipGeometry.Collapsed)relGeometry;
                target = (collapsed.nodeId, Da.Shared.GeometryType.Node, rendering.VertexData[collapsed.nodeId].center);
            }

            var label = $"Lag: {beforeLagDays.ToString("0.#")} d ({beforeLagWorkDays.ToString("0.#")} wd) → {afterLagDays.ToString("0.#")} d ({afterLagWorkDays.ToString("0.#")} wd)";
            // The title chains the predecessor code, the abbreviated relationship type and the
            // successor code. The subtitle chains the two activity names.
            var title = $"{predView.activityView.code} ⮞ {Helpers.printRelTypeAbbrev(relType)} ⮞ {succView.activityView.code}";
            var subtitle = $"{predView.activityView.name} ⮞ {succView.activityView.name}";
            var subannotation = new GeometrySubannotation(
                title,
                subtitle,
                GeometrySubannotationIcon.Nothing,
                new[]
                {
                    new GeometrySubannotationItem(label, GeometrySubannotationMeasurement.NewContribution(0))
                });
            var annotation = new GeometryAnnotation(target.Item1, target.Item2, target.Item3, new[] { subannotation });
            // A single annotation with a single subannotation makes up the whole callout.
            return new Da.Shared.GeometryCalloutData(rendering.Id, annotationSetId, node.id, calloutBarScalar, new[] { annotation });
        }

        /// The timeline event a node belongs to (a period: its last event), as the pointer the inputs cache checks out.
        public static TimelineEventPtr getEventPtr(TimelineNodePtr nodePtr)
        {
            // periodId is read from the original node before the climb below reassigns node.
            var node = nodePtr.Node;
            var periodId = TimelineModule.getPeriodId(node);
            var events = nodePtr.timeline.timelineEventNodesByPeriod.rawArrayUnsafe[periodId].all.rawArrayUnsafe;
            // Climbs until the node's parent is the root, so the node becomes a direct child of
            // the root; a root node stays where it is. Example: root → event → group → revision
            // climbs from the revision to the event.
            while (node.parentNode.IsSome && node.parentNode.Item.parentNode.IsSome)
            {
                node = node.parentNode.Item;
            }

            // A child found this way is looked up in the period's event array, where IndexOf
            // returns -1 if it is absent. The root itself maps to the last event.
            var eventIdx = node.parentNode.IsSome ? System.Array.IndexOf(events, node) : events.Length - 1;
            return new TimelineEventPtr(nodePtr.timeline, periodId, eventIdx, nodePtr.dataDate);
        }

        /// <summary>
        /// Entry point. It resolves the period's diff, simulation, data dates, finish target and
        /// callout scale, then returns details for the node type. Tags 1 to 6 are instants,
        /// progress intervals, revised-event summaries, engine events, revision groups and single
        /// revisions. Tag 0 and unknown tags are treated as a period.
        /// </summary>
        public static Da.Shared.ITimelineNodeDetails getForNode(
            Annotations.ScheduleElementViews views, DelayCalculation.PartitionedDataset partitioned,
            DelayCalculation.CachedScheduleInputsAndOutputs inputsOutputs, Guid annotationSetId,
            Da.Shared.NetworkRenderInputs rendering, TimelineNodePtr nodePtr)
        {
            var baseDate = partitioned.unified.schedule.baseDate;
            var inputs = inputsOutputs.inputs;
            var node = nodePtr.Node;
            var periodId = TimelineModule.getPeriodId(node);
            var periodNum = TimelineModule.getPeriodNumber(node);
            // Diffs and simulations are both indexed by periodId, so every branch reads data from
            // the node's own period.
            var diff = partitioned.customized.diffs.rawArrayUnsafe[periodId];
            var simulation = partitioned.simulated.simulations.rawArrayUnsafe[periodId];
            var beforeDate = diff.before.xerProject.DataDate;
            var afterDate = diff.after.xerProject.DataDate;
            // True when the simulation targets the project finish. Several detail types receive
            // this flag.
            var isProjectFinishTarget = partitioned.simulated.simulationParameters.target.Equals(Primavera.Scheduling.Engine.BackwardPassTarget.ProjectFinish, LanguagePrimitives.GenericEqualityComparer);
            // Callout bars are scaled against the timeline's largest push/pull. A zero maximum
            // gives a scale of 1 rather than dividing by zero; a maximum of 4 gives 0.25.
            var calloutBarScalar = nodePtr.timeline.maxPushPullSize == 0 ? 1.0 : 1.0 / nodePtr.timeline.maxPushPullSize;
            // The visual structure is optional. Its activity geometry lookup is lifted into an
            // option, which the builders test before creating callouts.
            var visualStructure = partitioned.analyzed.structures.rawArrayUnsafe[inputs.structure].visual;
            var activityGeometryLookup =
                visualStructure.IsSome
                    ? FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>>.NewValueSome(visualStructure.Item.tree.activityGeometryLookup)
                    : FSharpValueOption<Dictionary<int, Trees.ActivityGeometry>>.ValueNone;
            var calloutId = node.id;
            var kind = node.nodeType;
            // Each branch casts kind to the node type matching its tag, so the tags and types must
            // stay in step.
            switch (kind.Tag)
            {
                case 1:
                    {
                        var instant = ((TimelineNodeType.TimelineInstant)kind).item;
                        // Only the instant at the before data date gets period-begin details. Any
                        // other instant returns the shared empty details.
                        if (instant.instant == diff.before.dataDate)
                        {
                            return new PeriodBeginInstantDetails(periodNum, beforeDate, diff.before.xerProject.ContainingFile);
                        }

                        return Annotations.TimelineNodeDetailsModule.emptyNodeDetails;
                    }
                case 2:
                    // Progress intervals pass the simulation and the target flag on, along with
                    // the shared callout inputs.
                    return getProgressIntervalDetails(views, partitioned, annotationSetId, rendering, baseDate, diff, simulation, isProjectFinishTarget, calloutBarScalar, activityGeometryLookup, calloutId, kind);
                case 3:
                    {
                        var revisedEvent = ((TimelineNodeType.ScheduleRevisedEvent)kind).item;
                        // Counts annotated events across every revision batch in the period's
                        // simulation.
                        var numRevisions = simulation.scheduleRevisionEvents.Sum(batch => batch.Item2.annotatedEvents.Length);
                        // A revised-event node's root must be a period, whose target finish stats
                        // supply the impacts.
                        if (!(TimelineModule.getRoot(node).nodeType is TimelineNodeType.TimelinePeriod rootPeriod))
                        {
                            throw new Exception("impossible");
                        }

                        var impacts = rootPeriod.item.targetFinishStats;
                        // Net progress effect in minutes. Example: a push of 2880 and a pull of
                        // 720 give 2160, reported as 1.5 days and added to the initial target
                        // finish to give the date after progress. Synthetic push minus pull is
                        // reported the same way, in days.
                        var finishDelayMin = impacts.progressPush - impacts.progressPull;
                        return new ScheduleRevisedEventDetails(
                            periodNum, beforeDate, afterDate, isProjectFinishTarget,
                            baseDate.AddMinutes(simulation.initialTargetFinish),
                            finishDelayMin / (24.0 * 60),
                            baseDate.AddMinutes(simulation.initialTargetFinish + finishDelayMin),
                            (impacts.syntheticPush - impacts.syntheticPull) / (24.0 * 60),
                            baseDate.AddMinutes(simulation.finalTargetFinish),
                            numRevisions, revisedEvent.pushPullSummary);
                    }
                case 4:
                    {
                        var engineEvent = ((TimelineNodeType.EngineEvent)kind).item;
                        // Reads the first simulation event in the engine event's partition. Only a
                        // forward pass mode change yields details: a flag that is true when the
                        // new mode is P6, and the net target finish impact in days.
                        var detail = simulation.events.rawArrayUnsafe[engineEvent.simulationPartition.firstIdx].detail;
                        if (detail is Simulation.SimulationEventDetail.ForwardPassModeChangedTo modeChange)
                        {
                            return new ForwardPassModeChangedDetails(
                                modeChange.item.Equals(Primavera.Scheduling.ForwardPassMode.P6, LanguagePrimitives.GenericEqualityComparer),
                                engineEvent.targetFinishStats.net / (24.0 * 60), isProjectFinishTarget, engineEvent.description.detailFragments);
                        }

                        return Annotations.TimelineNodeDetailsModule.emptyNodeDetails;
                    }
                case 5:
                    return getRevisionGroupDetails(node, periodNum, kind);
                case 6:
                    return getRevisionDetails(views, partitioned, annotationSetId, rendering, baseDate, inputs, node, periodNum, diff, beforeDate, afterDate, calloutBarScalar, visualStructure, activityGeometryLookup, calloutId, kind);
                case 0:
                default:
                    {
                        // Period summary. The progress impact is computed as in the revised-event
                        // case, alongside the files for both sides, the synthetic and net impacts
                        // in days, and the final target finish.
                        var period = ((TimelineNodeType.TimelinePeriod)kind).item;
                        var numRevisions = simulation.scheduleRevisionEvents.Sum(batch => batch.Item2.annotatedEvents.Length);
                        var impacts = period.targetFinishStats;
                        // A period's own stats are used here, where the revised-event case reads
                        // them from the root.
                        var finishDelayMin = impacts.progressPush - impacts.progressPull;
                        return new TimelinePeriodDetails(
                            periodNum, beforeDate, afterDate,
                            diff.before.xerProject.ContainingFile, diff.after.xerProject.ContainingFile,
                            isProjectFinishTarget,
                            baseDate.AddMinutes(simulation.initialTargetFinish),
                            finishDelayMin / (24.0 * 60),
                            baseDate.AddMinutes(simulation.initialTargetFinish + finishDelayMin),
                            (impacts.syntheticPush - impacts.syntheticPull) / (24.0 * 60),
                            baseDate.AddMinutes(simulation.finalTargetFinish),
                            impacts.net / (24.0 * 60),
                            numRevisions, period.pushPullSummary);
                    }
            }
        }
    }
}
