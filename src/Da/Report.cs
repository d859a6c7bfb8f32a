/*
 * Builds the data behind a dataset's delay report and switches which section of it is shown.
 * createReportData turns a partitioned dataset into a ReportData: one current/cumulative chart
 * interval per simulation, one PeriodData per customized diff, and a section list whose entry 0 is
 * the project overview and entry k is period k - 1. Every period and activity record built there
 * holds the same ReportDataVM, which keeps the loaded period's bounds and the timeline zoom and
 * raises change notifications. goToSection saves the zoom of the section being left, restores or
 * resets the zoom of the section entered, and returns a new ReportData while changing the shared
 * view model in place.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static UtilFs.General;

namespace Da
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Report
    {
        /// <summary>
        /// Range used for the overview section and as each new view model's starting range. The
        /// getter reads Startup.Report.EmptyRange on every access instead of keeping a copy here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static TimescaleRange emptyRange
        {
            get
            {
                // goToSection compares against nothing here; it assigns this value to CurrentRange
                // when the overview is entered with no stored zoom.
                return global::Da.Startup.Report.EmptyRange;
            }
        }

        [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.ObjectType)]
        [Serializable]
        public partial class ReportDataVM : INotifyPropertyChanged
        {
            /// <summary>
            /// Mutable view state shared by a whole report. Listeners subscribe through
            /// PropertyChanged, which forwards to this event, and only the CurrentTransform and
            /// CurrentRange setters raise it, each only when its value really changes.
            /// </summary>
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> propertyChangedEvent = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
            /// <summary>
            /// Starts at the same four-argument value that goToSection treats as the unzoomed
            /// transform, so a new view model counts as unadjusted and leaving its section stores
            /// nothing.
            /// </summary>
            internal ActivityTimelineTransform currentTransform = new ActivityTimelineTransform(0.0, 1.0, 0.0, 1.0);
            /// <summary>
            /// Starting range before any section is entered; goToSection replaces it on every
            /// section change.
            /// </summary>
            internal TimescaleRange currentRange = emptyRange;

            /// <summary>
            /// Handlers are kept by the FSharpEvent's published event, so adding and removing here
            /// go straight to it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add => propertyChangedEvent.Publish.AddHandler(value);
                remove => propertyChangedEvent.Publish.RemoveHandler(value);
            }
            internal ActivityTimelineToolTipData currentToolTipData;
            /// <summary>
            /// Bounds of the loaded period that the CurrentTransform setter scales its fractions
            /// against. goToSection writes both fields directly, without notification, and sets
            /// them to DateTime.MinValue for the overview, which is also the default a new view
            /// model starts with.
            /// </summary>
            internal System.DateTime periodStart;
            internal System.DateTime periodFinish;

            public ActivityTimelineTransform CurrentTransform
            {
                get => currentTransform;
                set
                {
                    // Compared with F# generic equality before the assignment, so setting an equal
                    // value stores it but raises no events and leaves CurrentRange alone.
                    bool changed = !value.Equals(currentTransform, LanguagePrimitives.GenericEqualityComparer);
                    currentTransform = value;
                    if (changed)
                    {
                        // Worked example: a 10-day period is 14400 minutes; fractions 0.25 and 0.5
                        // give offsets of 3600 and 7200 minutes, so the visible range runs from
                        // 2.5 to 5 days after PeriodStart. Rounding keeps both ends on whole
                        // minutes. With the overview's MinValue bounds the length is 0, so both
                        // ends collapse to MinValue.
                        double totalMinutes = (periodFinish - periodStart).TotalMinutes;
                        System.DateTime visibleStart =
                          periodStart.AddMinutes(Math.Round(totalMinutes * currentTransform.visibleStartFraction));
                        System.DateTime visibleFinish =
                          periodStart.AddMinutes(Math.Round(totalMinutes * currentTransform.visibleFinishFraction));
                        // The range goes through its own setter, so listeners may see CurrentRange
                        // change before CurrentTransform. A caller that wants some other range
                        // must assign CurrentRange after the transform, as goToSection does with a
                        // stored range.
                        CurrentRange = new TimescaleRange(visibleStart, visibleFinish);
                        propertyChangedEvent.Trigger(this, new PropertyChangedEventArgs("CurrentTransform"));
                    }
                }
            }

            public TimescaleRange CurrentRange
            {
                get => currentRange;
                set
                {
                    // Same rule as for the transform: an equal range is stored silently; only a
                    // different one raises the notification.
                    bool changed = !value.Equals(currentRange, LanguagePrimitives.GenericEqualityComparer);
                    currentRange = value;
                    if (changed)
                    {
                        propertyChangedEvent.Trigger(this, new PropertyChangedEventArgs("CurrentRange"));
                    }
                }
            }

            /// <summary>
            /// Unlike the two properties above, this setter and PeriodFinish's raise no
            /// notification and do not recompute CurrentRange; new bounds only take effect at the
            /// next change of CurrentTransform.
            /// </summary>
            public System.DateTime PeriodStart
            {
                get
                {
                    return periodStart;
                }
                set
                {
                    periodStart = value;
                }
            }

            public System.DateTime PeriodFinish
            {
                get
                {
                    return periodFinish;
                }
                set
                {
                    periodFinish = value;
                }
            }
        }

        /// <summary>
        /// One activity's row in a period section: its index, code and name, its progress
        /// statistics, its timeline intervals and instants clipped to the period, and the report's
        /// shared view model. Equality and hashing are structural over all seven fields, the view
        /// model included.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class ActivitySummary : IEquatable<ActivitySummary>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _id;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _code;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimelineAggregation.ActivityProgressStats _stats;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ActivityTimelineData _timelineData;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<string> _nearCriticalThreshold;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Report.ReportDataVM _vm;

            /// <summary>
            /// Index into the network's per-activity arrays; makePeriodData uses the same index to
            /// pick the code, the name and the timeline data.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)] public int id => _id;

            [CompilationMapping(SourceConstructFlags.Field, 1)] public string code => _code;

            [CompilationMapping(SourceConstructFlags.Field, 2)] public string name => _name;

            [CompilationMapping(SourceConstructFlags.Field, 3)] public TimelineAggregation.ActivityProgressStats stats => _stats;

            [CompilationMapping(SourceConstructFlags.Field, 4)] public ActivityTimelineData timelineData => _timelineData;

            /// <summary>
            /// Copied from the report's settings; makePeriodData gives every summary in a report
            /// the same value.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpValueOption<string> nearCriticalThreshold => _nearCriticalThreshold;

            /// <summary>
            /// The report-wide view model, shared by reference with the PeriodData and ReportData
            /// that hold this summary.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 6)] public Report.ReportDataVM vm => _vm;

            public ActivitySummary(int id, string code, string name,
              TimelineAggregation.ActivityProgressStats stats, ActivityTimelineData timelineData,
              FSharpValueOption<string> nearCriticalThreshold, Report.ReportDataVM vm)
            {
                _id = id;
                _code = code;
                _name = name;
                _stats = stats;
                _timelineData = timelineData;
                _nearCriticalThreshold = nearCriticalThreshold;
                _vm = vm;
            }

            public override string ToString()
            {
                // Prints the whole record with F#'s %+A structured format, which walks every field
                // including the arrays inside the timeline data.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivitySummary, string>, Unit, string, string, ActivitySummary>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Delegates to activitySummaryHash; the parameterless GetHashCode below calls this
            /// with the F# generic comparer, so both paths give the same value for the default
            /// comparer.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return Report.activitySummaryHash(comp, this, null);
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Delegates to activitySummaryEquals, which returns false when obj is not an
            /// ActivitySummary, null included.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                    return Report.activitySummaryEquals(this, obj, comp, null);
                return !(obj != null);
            }

            /// <summary>
            /// Compares fields in declaration order and stops at the first mismatch. The static
            /// string.Equals is ordinal and counts two nulls as equal; the option and view-model
            /// fields use F# ER generic equality instead of a caller's comparer.
            /// </summary>
            public bool Equals(ActivitySummary obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return _id == obj._id
                               && string.Equals(_code, obj._code)
                               && string.Equals(_name, obj._name)
                               && _stats.Equals(obj._stats)
                               && _timelineData.Equals(obj._timelineData)
                               && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<string>>(_nearCriticalThreshold, obj._nearCriticalThreshold)
                               && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Report.ReportDataVM>(_vm, obj._vm);
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Anything that is not an ActivitySummary, null included, is unequal; otherwise the
            /// typed overload decides.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ActivitySummary other = obj as ActivitySummary;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Names one report section: the project overview, or a period by its zero-based index into
        /// ReportData.periods. Tag is 0 for the overview and 1 for a period, and ordering, equality
        /// and hashing all look at the tag first and the period index second.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.SumType)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public abstract class LoadedReportSection : IEquatable<LoadedReportSection>, System.Collections.IStructuralEquatable, IComparable<LoadedReportSection>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Single instance of the overview case; the ProjectOverview property always returns
            /// this one object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Report.LoadedReportSection _unique_ProjectOverview =
              new Report.LoadedReportSection._ProjectOverview();

            [DebuggerNonUserCode]
            internal LoadedReportSection()
            {
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.UnionCase, 0)]
            public static Report.LoadedReportSection ProjectOverview
            {
                get
                {
                    return _unique_ProjectOverview;
                }
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsProjectOverview
            {
                [DebuggerNonUserCode] get { return this is Report.LoadedReportSection._ProjectOverview; }
            }

            /// <summary>
            /// createReportData calls this with 0 to diffs.Length - 1 and stores Period(i) at
            /// section index i + 1.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.UnionCase, 1)]
            public static Report.LoadedReportSection NewPeriod(int item)
            {
                return new Report.LoadedReportSection.Period(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPeriod
            {
                [DebuggerNonUserCode] get { return this is Report.LoadedReportSection.Period; }
            }

            /// <summary>
            /// Any value that is not a Period, the overview included, reports 0.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode] get
                {
                    int tag;
                    if (this is Report.LoadedReportSection.Period)
                    {
                        tag = 1;
                    }
                    else
                    {
                        tag = 0;
                    }

                    return tag;
                }
            }

            [DebuggerNonUserCode]
            [System.Runtime.CompilerServices.SpecialName]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Report.LoadedReportSection, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Report.LoadedReportSection, string>, Unit, string, string, Report.LoadedReportSection>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Sections sort by tag first, so the overview comes before every period: overview (tag
            /// 0) against Period 5 (tag 1) gives 0 - 1 = -1. Two periods compare by index, so
            /// Period 2 against Period 7 gives -1 and the reverse gives 1. A non-null section sorts
            /// after null.
            /// </summary>
            public int CompareTo(Report.LoadedReportSection obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = Tag;
                        int objTag = obj.Tag;
                        if (thisTag == objTag)
                        {
                            if (this is Report.LoadedReportSection.Period)
                            {
                                // Equal tags of 1 mean obj is also a Period, so this cast cannot
                                // fail.
                                int thisItem = ((Report.LoadedReportSection.Period) this).item;
                                int objItem = ((Report.LoadedReportSection.Period) obj).item;
                                if (thisItem < objItem)
                                {
                                    return -1;
                                }
                                return thisItem > objItem ? 1 : 0;
                            }
                            return 0;
                        }
                        return thisTag - objTag;
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// Casts without a type test: an argument of another type throws InvalidCastException,
            /// while null passes through and sorts first.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((Report.LoadedReportSection) obj);
            }

            /// <summary>
            /// The comparer argument is ignored; the result is the same as the typed CompareTo.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((Report.LoadedReportSection) obj);
            }

            /// <summary>
            /// The overview hashes to its tag, 0. A period mixes its index into a seed of 1: the
            /// shift step gives (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64, so Period 3 hashes to
            /// -1640531527 + 3 + 64 = -1640531460.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (this is Report.LoadedReportSection.Period period)
                    {
                        int hash = 1;
                        hash = -1640531527 + (period.item + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    return Tag;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The comparer is not used; after the type test this falls back to the typed Equals,
            /// so null or a foreign type gives false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    Report.LoadedReportSection other = obj as Report.LoadedReportSection;
                    if (other != null)
                    {
                        return Equals(other);
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Equal when the tags match and, for periods, the indexes match; the overview case
            /// needs no further check.
            /// </summary>
            public bool Equals(Report.LoadedReportSection obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (Tag == obj.Tag)
                        {
                            if (this is Report.LoadedReportSection.Period period)
                            {
                                return period.item == ((Report.LoadedReportSection.Period) obj).item;
                            }
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            public sealed override bool Equals(object obj)
            {
                Report.LoadedReportSection other = obj as Report.LoadedReportSection;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

            /// <summary>
            /// Concrete class of the overview case; it is internal, so outside code reaches it only
            /// through ProjectOverview and IsProjectOverview.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof (Report.LoadedReportSection.ProjectOverviewDebugView))]
            [System.Runtime.CompilerServices.SpecialName]
            internal class _ProjectOverview : Report.LoadedReportSection
            {
                [DebuggerNonUserCode]
                internal _ProjectOverview()
                {
                }
            }

            /// <summary>
            /// Concrete class of the period case; its index is set once in the constructor and read
            /// through Item.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof (Report.LoadedReportSection.PeriodDebugView))]
            [System.Runtime.CompilerServices.SpecialName]
            public class Period : Report.LoadedReportSection
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;

                [DebuggerNonUserCode]
                internal Period(int item)
                {
                    this.item = item;
                }

                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 1, 0)]
                public int Item
                {
                    [DebuggerNonUserCode] get { return item; }
                }
            }

            /// <summary>
            /// Debugger proxies: the overview's view shows nothing because its one field is hidden,
            /// and the period's view shows only Item.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            internal class ProjectOverviewDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Report.LoadedReportSection._ProjectOverview _obj;

                [DebuggerNonUserCode]
                public ProjectOverviewDebugView(Report.LoadedReportSection._ProjectOverview obj)
                {
                    _obj = obj;
                }
            }

            [System.Runtime.CompilerServices.SpecialName]
            internal class PeriodDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Report.LoadedReportSection.Period _obj;

                [DebuggerNonUserCode]
                public PeriodDebugView(Report.LoadedReportSection.Period obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 1, 0)]
                public int Item
                {
                    [DebuggerNonUserCode] get { return _obj.item; }
                }
            }
        }

        /// <summary>
        /// Folds each field's hash into a running int with hash = -1640531527 + (fieldHash + (hash
        /// &lt;&lt; 6) + (hash &gt;&gt; 2)), starting from 0 and taking the fields in reverse
        /// declaration order, view model first and id last. The first step has (0 &lt;&lt; 6) + (0
        /// &gt;&gt; 2) = 0, so it yields -1640531527 plus the view model's hash. Null strings
        /// contribute 0.
        /// </summary>
        internal static int activitySummaryHash(System.Collections.IEqualityComparer comp, ActivitySummary @this,
          Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Report.ReportDataVM>
                                    (comp, @this._vm) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._nearCriticalThreshold.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._timelineData.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._stats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            string name = @this._name;
            int nameHash = name == null ? 0 : name.GetHashCode();
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
            string code = @this._code;
            int codeHash = code == null ? 0 : code.GetHashCode();
            hash = -1640531527 + (codeHash + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._id + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Comparer-aware equality behind Equals(object, comp): stats, timeline data, the option
        /// and the view model are compared with comp, while id and the strings compare directly.
        /// Returns false when obj is not an ActivitySummary, null included.
        /// </summary>
        internal static bool activitySummaryEquals(ActivitySummary @this, object obj,
          System.Collections.IEqualityComparer comp, Unit unitVar)
        {
            ActivitySummary other = obj as ActivitySummary;
            if (other != null)
            {
                return @this._id == other._id
                       && string.Equals(@this._code, other._code)
                       && string.Equals(@this._name, other._name)
                       && @this._stats.Equals(other._stats, comp)
                       && @this._timelineData.Equals(other._timelineData, comp)
                       && @this._nearCriticalThreshold.Equals((object) other._nearCriticalThreshold, comp)
                       && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Report.ReportDataVM>(comp,
                            @this._vm, other._vm);
            }
            return false;
        }

        /// <summary>
        /// One period section's content: the diff it came from, its section number and 1-based
        /// period number, its bounds as dates, its label fragments, the report's target and
        /// near-critical settings, the activity summaries, and the shared view model.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class PeriodData : IEquatable<PeriodData>, System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// The customized diff's id, not its position in the list; both equality paths compare
            /// it, with reportSectionId, before any other field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _diffId;
            /// <summary>
            /// Index of this period in ReportData.sections. makePeriodData sets it and periodNumber
            /// both to i + 1 because section 0 is the overview, so they are equal for data built
            /// there.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _reportSectionId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _periodNumber;
            /// <summary>
            /// Dates are baseDate plus the diff's before and after data dates in minutes;
            /// goToSection copies them into the view model when the section is entered.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal System.DateTime _periodStart;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal System.DateTime _periodFinish;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TextFragment[] _rangeFragments;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<string> _targetActivityId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<string> _nearCriticalThreshold;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Report.ActivitySummary[] _activitySummaries;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Report.ReportDataVM _vm;

            [CompilationMapping(SourceConstructFlags.Field, 0)] public int diffId => _diffId;

            [CompilationMapping(SourceConstructFlags.Field, 1)] public int reportSectionId => _reportSectionId;

            [CompilationMapping(SourceConstructFlags.Field, 2)] public int periodNumber => _periodNumber;

            [CompilationMapping(SourceConstructFlags.Field, 3)] public System.DateTime periodStart => _periodStart;

            [CompilationMapping(SourceConstructFlags.Field, 4)] public System.DateTime periodFinish => _periodFinish;

            [CompilationMapping(SourceConstructFlags.Field, 5)] public TextFragment[] rangeFragments => _rangeFragments;

            [CompilationMapping(SourceConstructFlags.Field, 6)] public FSharpValueOption<string> targetActivityId => _targetActivityId;

            [CompilationMapping(SourceConstructFlags.Field, 7)] public FSharpValueOption<string> nearCriticalThreshold => _nearCriticalThreshold;

            /// <summary>
            /// Rows in the order makePeriodData receives them from
            /// TimelineAggregation.computeProgressStats.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 8)] public Report.ActivitySummary[] activitySummaries => _activitySummaries;

            [CompilationMapping(SourceConstructFlags.Field, 9)] public Report.ReportDataVM vm => _vm;

            public PeriodData(int diffId, int reportSectionId, int periodNumber,
              System.DateTime periodStart, System.DateTime periodFinish, TextFragment[] rangeFragments,
              FSharpValueOption<string> targetActivityId, FSharpValueOption<string> nearCriticalThreshold,
              Report.ActivitySummary[] activitySummaries, Report.ReportDataVM vm)
            {
                _diffId = diffId;
                _reportSectionId = reportSectionId;
                _periodNumber = periodNumber;
                _periodStart = periodStart;
                _periodFinish = periodFinish;
                _rangeFragments = rangeFragments;
                _targetActivityId = targetActivityId;
                _nearCriticalThreshold = nearCriticalThreshold;
                _activitySummaries = activitySummaries;
                _vm = vm;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new
                                                                    PrintfFormat<FSharpFunc<Report.PeriodData, string>, Unit, string, string, Report.PeriodData>(
                                                                      "%+A")).Invoke(this);
            }

            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return Report.periodDataHash(comp, this, null);
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the two int ids first, then hands the remaining fields to
            /// periodDataEqualsWith with the caller's comparer; null or a foreign type gives false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    Report.PeriodData other = obj as Report.PeriodData;
                    if (other != null)
                    {
                        if (_diffId == other._diffId)
                        {
                            if (_reportSectionId == other._reportSectionId)
                                return Report.periodDataEqualsWith(this, other, comp, null);
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Goes through periodDataEquals, which checks the same ids and then uses the F#
            /// generic comparer for the rest.
            /// </summary>
            public bool Equals(Report.PeriodData obj)
            {
                if (this != null)
                {
                    if (obj != null)
                        return Report.periodDataEquals(this, obj, null);
                    return false;
                }
                return !(obj != null);
            }

            public sealed override bool Equals(object obj)
            {
                Report.PeriodData other = obj as Report.PeriodData;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Same fold as activitySummaryHash over all ten fields in reverse declaration order,
        /// starting with the view model and ending with diffId; arrays and dates are hashed through
        /// the F# generic hash with comp.
        /// </summary>
        internal static int periodDataHash(System.Collections.IEqualityComparer comp, PeriodData @this,
          Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Report.ReportDataVM>
                                    (comp, @this._vm) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Report.ActivitySummary[]>
                                    (comp, @this._activitySummaries) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._nearCriticalThreshold.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._targetActivityId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TextFragment[]>
                                    (comp, @this._rangeFragments) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp,
                                                                                                                    @this._periodFinish) +
                                  ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp,
                                                                                                                    @this._periodStart) +
                                  ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._periodNumber + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._reportSectionId + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this._diffId + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Compares every field except diffId and reportSectionId, which both callers check first.
        /// Array fields go through F# generic equality, which compares arrays element by element
        /// rather than by reference.
        /// </summary>
        internal static bool periodDataEqualsWith(PeriodData @this, PeriodData that,
          System.Collections.IEqualityComparer comp, Unit unitVar)
        {
            return @this._periodNumber == that._periodNumber
                   && System.DateTime.Equals(@this._periodStart, that._periodStart)
                   && System.DateTime.Equals(@this._periodFinish, that._periodFinish)
                   && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TextFragment[]>(comp,
                        @this._rangeFragments, that._rangeFragments)
                   && @this._targetActivityId.Equals((object) that._targetActivityId, comp)
                   && @this._nearCriticalThreshold.Equals((object) that._nearCriticalThreshold, comp)
                   && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Report.ActivitySummary[]>(comp,
                        @this._activitySummaries, that._activitySummaries)
                   && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Report.ReportDataVM>(comp,
                        @this._vm, that._vm);
        }

        /// <summary>
        /// The overview section's content: the dataset's name and the chart built from one interval
        /// per simulation.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class ProjectOverviewData : IEquatable<ProjectOverviewData>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _datasetName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CurCumChartData _overallCurCumChartData;

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 0)]
            public string datasetName
            {
                get { return _datasetName; }
            }

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 1)]
            public CurCumChartData overallCurCumChartData
            {
                get { return _overallCurCumChartData; }
            }

            public ProjectOverviewData(string datasetName, CurCumChartData overallCurCumChartData)
            {
                _datasetName = datasetName;
                _overallCurCumChartData = overallCurCumChartData;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Report.ProjectOverviewData, string>, Unit, string, string, Report.ProjectOverviewData>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Folds the chart's hash first and the name's second; a null name contributes 0.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    hash = -1640531527 + (_overallCurCumChartData.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    string name = _datasetName;
                    int nameHash;
                    if (name == null)
                    {
                        nameHash = 0;
                    }
                    else
                    {
                        nameHash = name.GetHashCode();
                    }
                    hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Name first with ordinal string equality, then the chart with the caller's comparer;
            /// null or a foreign type gives false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    Report.ProjectOverviewData other = obj as Report.ProjectOverviewData;
                    if (other != null)
                    {
                        if (string.Equals(_datasetName, other._datasetName))
                        {
                            return _overallCurCumChartData.Equals(other._overallCurCumChartData, comp);
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Same order as above, but the chart is compared through its own typed Equals instead
            /// of a comparer.
            /// </summary>
            public bool Equals(Report.ProjectOverviewData obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(_datasetName, obj._datasetName))
                        {
                            return _overallCurCumChartData.Equals(obj._overallCurCumChartData);
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            public sealed override bool Equals(object obj)
            {
                Report.ProjectOverviewData other = obj as Report.ProjectOverviewData;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Immutable snapshot of a report. goToSection returns a new one for each section change
        /// that reuses the overview, periods, sections and view model of the old one and differs
        /// only in the loaded section and the stored adjustments.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class ReportData : IEquatable<ReportData>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Report.ProjectOverviewData _overview;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<Report.PeriodData> _periods;
            /// <summary>
            /// Index into sections of the section on display; 0 is the overview and k is periods[k
            /// - 1].
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _loadedSection;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<Report.LoadedReportSection> _sections;
            /// <summary>
            /// Zoom saved per section id when a section is left with a transform other than the
            /// unzoomed one; a section with no entry opens unzoomed with its default range.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpMap<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>> _storedTimelineAdjustments;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Report.ReportDataVM _vm;

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 0)]
            public Report.ProjectOverviewData overview
            {
                get { return _overview; }
            }

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 1)]
            public TypedIndexArray<Report.PeriodData> periods
            {
                get { return _periods; }
            }

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 2)]
            public int loadedSection
            {
                get { return _loadedSection; }
            }

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 3)]
            public TypedIndexArray<Report.LoadedReportSection> sections
            {
                get { return _sections; }
            }

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 4)]
            public FSharpMap<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>>
              storedTimelineAdjustments
            {
                get { return _storedTimelineAdjustments; }
            }

            [Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 5)]
            public Report.ReportDataVM vm
            {
                get { return _vm; }
            }

            public ReportData(Report.ProjectOverviewData overview,
              TypedIndexArray<Report.PeriodData> periods, int loadedSection,
              TypedIndexArray<Report.LoadedReportSection> sections,
              FSharpMap<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>> storedTimelineAdjustments,
              Report.ReportDataVM vm)
            {
                _overview = overview;
                _periods = periods;
                _loadedSection = loadedSection;
                _sections = sections;
                _storedTimelineAdjustments = storedTimelineAdjustments;
                _vm = vm;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Report.ReportData, string>, Unit, string, string, Report.ReportData>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Same fold as the other records, over the six fields in reverse declaration order.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Report.ReportDataVM>
                                            (comp, _vm) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.
                                            GenericHashWithComparerIntrinsic<
                                              FSharpMap<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>>>(comp,
                                              _storedTimelineAdjustments) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<
                                            TypedIndexArray<Report.LoadedReportSection>>(comp, _sections) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (_loadedSection + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<
                                            TypedIndexArray<Report.PeriodData>>(comp, _periods) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (_overview.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Field by field in declaration order, using the caller's comparer for every field but
            /// the loaded section's int.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    Report.ReportData other = obj as Report.ReportData;
                    if (other != null)
                    {
                        return _overview.Equals(other._overview, comp)
                               && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<
                                    TypedIndexArray<Report.PeriodData>>(comp, _periods, other._periods)
                               && _loadedSection == other._loadedSection
                               && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<
                                    TypedIndexArray<Report.LoadedReportSection>>(comp, _sections, other._sections)
                               && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<
                                    FSharpMap<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>>>(
                                    comp, _storedTimelineAdjustments, other._storedTimelineAdjustments)
                               && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Report.ReportDataVM>(comp,
                                    _vm, other._vm);
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Same field order as above, with the overview's typed Equals and F# ER generic
            /// equality for the rest.
            /// </summary>
            public bool Equals(Report.ReportData obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return _overview.Equals(obj._overview)
                               && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<Report.PeriodData>>(_periods, obj._periods)
                               && _loadedSection == obj._loadedSection
                               && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<Report.LoadedReportSection>>(_sections, obj._sections)
                               && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>>>(_storedTimelineAdjustments, obj._storedTimelineAdjustments)
                               && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Report.ReportDataVM>(_vm, obj._vm);
                    }
                    return false;
                }
                return !(obj != null);
            }

            public sealed override bool Equals(Object obj)
            {
                Report.ReportData other = obj as Report.ReportData;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Closure over baseDate handed to ArrayModule.MapIndexed, which passes each diff's index
        /// and the diff on to periodRangeFragments.
        /// </summary>
        [Serializable]
        internal sealed class PeriodFragmentsFunc : OptimizedClosures.FSharpFunc<int, Customization.CustomizedDiff, TextFragment[]>
        {
            public System.DateTime baseDate;

            [DebuggerNonUserCode]
            internal PeriodFragmentsFunc(System.DateTime baseDate)
            {
                this.baseDate = baseDate;
            }

            public override TextFragment[] Invoke(int i, Customization.CustomizedDiff t)
            {
                return Report.periodRangeFragments(baseDate, i, t);
            }
        }

        /// <summary>
        /// Turns an xer finish, in minutes from baseDate, into an offset from the first
        /// simulation's initial target finish: with a base of 10080, 12960 becomes 2880. Applied
        /// through ValueOption.Map, so ValueNone stays ValueNone and then becomes a null Nullable.
        /// </summary>
        [Serializable]
        internal sealed class CumStartOffsetFunc : FSharpFunc<int, int>
        {
            public int baseTargetFinish;

            [DebuggerNonUserCode] internal CumStartOffsetFunc(int baseTargetFinish)
            {
                this.baseTargetFinish = baseTargetFinish;
            }

            public override int Invoke(int dt)
            {
                return dt - baseTargetFinish;
            }
        }

        /// <summary>
        /// Same subtraction as CumStartOffsetFunc, applied to the xer finish at the end of the
        /// period.
        /// </summary>
        [Serializable]
        internal sealed class CumFinishOffsetFunc : FSharpFunc<int, int>
        {
            public int baseTargetFinish;

            [DebuggerNonUserCode] internal CumFinishOffsetFunc(int baseTargetFinish)
            {
                this.baseTargetFinish = baseTargetFinish;
            }

            public override int Invoke(int dt)
            {
                return dt - baseTargetFinish;
            }
        }

        /// <summary>
        /// Builds the overview chart interval for simulation idx. It reads period root idx of the
        /// timeline, periodFragments[idx], and for idx above 0 simulation idx - 1, so the
        /// simulations, period roots and diffs must line up by position.
        /// </summary>
        [Serializable]
        internal sealed class IntervalValuesFunc : OptimizedClosures.FSharpFunc<int, Simulation.DiffSimulation, CurCumIntervalValues>
        {
            public DelayCalculation.PartitionedDataset partitioned;
            public System.DateTime baseDate;
            public FSharpValueOption<string> targetActivityId;
            public TypedIndexArray<TextFragment[]> periodFragments;
            public int baseTargetFinish;

            [DebuggerNonUserCode]
            internal IntervalValuesFunc(DelayCalculation.PartitionedDataset partitioned, System.DateTime baseDate,
              FSharpValueOption<string> targetActivityId,
              TypedIndexArray<TextFragment[]> periodFragments, int baseTargetFinish)
            {
                this.partitioned = partitioned;
                this.baseDate = baseDate;
                this.targetActivityId = targetActivityId;
                this.periodFragments = periodFragments;
                this.baseTargetFinish = baseTargetFinish;
            }

            public override CurCumIntervalValues Invoke(int idx, Simulation.DiffSimulation sim)
            {
                // Only a TimelinePeriod node carries target-finish stats; any other node type at a
                // period root throws.
                TimelineNodeType nodeType =
                  partitioned.timeline.periodRoots.rawArrayUnsafe[idx].nodeType;
                TargetFinishStats stats;
                if (nodeType is TimelineNodeType.TimelinePeriod period)
                {
                    stats = period.item.targetFinishStats;
                }
                else
                {
                    throw new System.Exception("impossible");
                }

                // Both ends are target finishes in minutes from baseDate, before and after the
                // period's changes are simulated.
                int cumStart = sim.initialTargetFinish;
                int cumFinish = sim.finalTargetFinish;
                FSharpValueOption<int> xerCumStart;
                // The schedule's own project finish is only comparable when the report targets the
                // whole project; with a target activity both xer values are ValueNone, and the
                // checks that use them pass without comparing.
                if (targetActivityId.IsNone)
                {
                    xerCumStart = sim.diff.before.xerProjectFinish;
                }
                else
                {
                    xerCumStart = FSharpValueOption<int>.ValueNone;
                }

                FSharpValueOption<int> xerCumFinish;
                if (targetActivityId.IsNone)
                {
                    xerCumFinish = sim.diff.after.xerProjectFinish;
                }
                else
                {
                    xerCumFinish = FSharpValueOption<int>.ValueNone;
                }

                bool startMatchesPrevFinish;
                // Continuity check: this period must start where the previous simulation finished;
                // the first period has nothing to match.
                if (idx == 0)
                {
                    startMatchesPrevFinish = true;
                }
                else
                {
                    startMatchesPrevFinish = partitioned.simulated.simulations.rawArrayUnsafe[idx - 1].finalTargetFinish == sim.initialTargetFinish;
                }

                bool startDatesMatch;
                if (xerCumStart.IsNone)
                {
                    startDatesMatch = true;
                }
                else
                {
                    // Equal only when the xer date has a value and that value equals the
                    // calculated start.
                    startDatesMatch = xerCumStart.Equals((object) FSharpValueOption<int>.NewValueSome(cumStart),
                                                         LanguagePrimitives.GenericEqualityComparer);
                }

                bool finishDatesMatch;
                if (xerCumFinish.IsNone)
                {
                    finishDatesMatch = true;
                }
                else
                {
                    finishDatesMatch = xerCumFinish.Equals((object) FSharpValueOption<int>.NewValueSome(cumFinish),
                                                           LanguagePrimitives.GenericEqualityComparer);
                }

                // Example: cumStart 10080 and cumFinish 12960 need stats.net to be 2880 minutes;
                // any other net fails the check.
                bool netAgreesWithDates = cumFinish - cumStart == stats.net;
                string error;
                // error stays null when every check passes; otherwise describeMismatch writes a
                // paragraph for each check that failed.
                if (startMatchesPrevFinish && startDatesMatch && finishDatesMatch && netAgreesWithDates)
                {
                    error = null;
                }
                else
                {
                    error = Report.describeMismatch(partitioned, baseDate, idx, sim, stats, cumStart, cumFinish,
                                                    xerCumStart, xerCumFinish, startMatchesPrevFinish, startDatesMatch,
                                                    finishDatesMatch, netAgreesWithDates, null);
                }

                // Offsets are taken from baseTargetFinish, so the first interval starts at 0; the
                // period number shown is idx + 1. The last argument flags a net mismatch on its
                // own, apart from the error text.
                int periodIndex = idx;
                return new CurCumIntervalValues(periodFragments.rawArrayUnsafe[periodIndex],
                                                idx + 1,
                                                sim.diff.before.dataDate,
                                                sim.diff.after.dataDate,
                                                cumStart - baseTargetFinish,
                                                cumFinish - baseTargetFinish,
                                                Microsoft.FSharp.Core.ValueOption
                                                         .ToNullable(Microsoft.FSharp.Core.ValueOption.Map(
                                                                       new CumStartOffsetFunc(baseTargetFinish), xerCumStart)),
                                                Microsoft.FSharp.Core.ValueOption
                                                         .ToNullable(Microsoft.FSharp.Core.ValueOption.Map(
                                                                       new CumFinishOffsetFunc(baseTargetFinish), xerCumFinish)),
                                                // removed / added: the delay pulled off / pushed on; logic / other: that of the revisions / of progress
                                                new CurDeltaBreakdown(-stats.TotalPull, stats.TotalPush),
                                                new CurDeltaBreakdown(stats.syntheticPush - stats.syntheticPull, stats.progressPush - stats.progressPull),
                                                stats.net,
                                                error,
                                                !netAgreesWithDates);
            }
        }

        /// <summary>
        /// Closure over the report-wide inputs handed to ArrayModule.MapIndexed over the diffs;
        /// each call forwards the diff's index and the diff to makePeriodData.
        /// </summary>
        [Serializable]
        internal sealed class PeriodDataFunc : OptimizedClosures.FSharpFunc<int, Customization.CustomizedDiff, Report.PeriodData>
        {
            public DelayCalculation.PartitionedDataset partitioned;
            public System.DateTime baseDate;
            public FSharpValueOption<string> targetActivityId;
            public FSharpValueOption<string> nearCriticalThreshold;
            public TypedIndexArray<TextFragment[]> periodFragments;
            public TypedIndexArray<string> codes;
            public TypedIndexArray<string> names;
            public Report.ReportDataVM vm;

            [DebuggerNonUserCode]
            internal PeriodDataFunc(DelayCalculation.PartitionedDataset partitioned, System.DateTime baseDate,
              FSharpValueOption<string> targetActivityId,
              FSharpValueOption<string> nearCriticalThreshold,
              TypedIndexArray<TextFragment[]> periodFragments, TypedIndexArray<string> codes,
              TypedIndexArray<string> names, Report.ReportDataVM vm)
            {
                this.partitioned = partitioned;
                this.baseDate = baseDate;
                this.targetActivityId = targetActivityId;
                this.nearCriticalThreshold = nearCriticalThreshold;
                this.periodFragments = periodFragments;
                this.codes = codes;
                this.names = names;
                this.vm = vm;
            }

            public override Report.PeriodData Invoke(int i, Customization.CustomizedDiff t)
            {
                return Report.makePeriodData(partitioned, baseDate, targetActivityId, nearCriticalThreshold, periodFragments,
                                             codes, names, vm, i, t);
            }
        }

        /// The report of a dataset: the project overview (the current/cumulative chart of the periods) and one
        /// section per period; the overview is loaded.
        public static Report.ReportData createReportData(DelayCalculation.PartitionedDataset partitioned, string datasetName,
          FSharpValueOption<string> targetActivityId, FSharpValueOption<string> nearCriticalThreshold)
        {
            // All minute counts below, data dates and target finishes alike, are offsets from this
            // date.
            System.DateTime baseDate = partitioned.unified.schedule.baseDate;
            // Read by position: diffs[i], sims[i] and period root i are taken to describe the same
            // period.
            Customization.CustomizedDiff[] diffs = partitioned.customized.diffs.rawArrayUnsafe;
            Simulation.DiffSimulation[] sims = partitioned.simulated.simulations.rawArrayUnsafe;
            Types.UnifiedNetwork network = partitioned.unified.schedule.network;
            // Built once per report and shared by the overview chart and the period sections.
            TypedIndexArray<TextFragment[]> periodFragments =
              new TypedIndexArray<TextFragment[]>(ArrayModule.MapIndexed(new PeriodFragmentsFunc(baseDate), diffs));
            // The first simulation's initial target finish becomes the chart's zero; with no
            // simulations the base is 0 and the chart is empty.
            int baseTargetFinish = sims.Length == 0 ? 0 : sims[0].initialTargetFinish;
            ProjectOverviewData overview = new ProjectOverviewData(datasetName, new CurCumChartData(ArrayModule.MapIndexed(
              new IntervalValuesFunc(partitioned, baseDate, targetActivityId, periodFragments, baseTargetFinish), sims)));
            // the activities' names as the last snapshot has them
            TypedIndexArray<string> names = new TypedIndexArray<string>(new string[network.numActivities]);
            // For each activity the name index comes from the last diff's after snapshot; with no
            // diffs it falls back to activityFirstNames. Either index then picks a string from
            // network.activityNames.
            for (int actId = 0; actId < network.numActivities; actId++)
            {
                int nameId = diffs.Length == 0 ? network.activityFirstNames.rawArrayUnsafe[actId] : diffs[diffs.Length - 1].after.activityName.rawArrayUnsafe[actId];
                names.rawArrayUnsafe[actId] = network.activityNames.rawArrayUnsafe[nameId];
            }
            // One view model is created here and handed to every PeriodData and ActivitySummary
            // and to the report, so goToSection's changes reach all of them.
            ReportDataVM vm = new ReportDataVM();
            TypedIndexArray<PeriodData> periods = new TypedIndexArray<PeriodData>(ArrayModule.MapIndexed(
              new PeriodDataFunc(partitioned, baseDate, targetActivityId, nearCriticalThreshold, periodFragments, network.activityCodes, names, vm), diffs));
            // Layout example: with 3 diffs the array is [ProjectOverview, Period 0, Period 1,
            // Period 2], so section k shows periods[k - 1].
            LoadedReportSection[] sections = new LoadedReportSection[diffs.Length + 1];
            sections[0] = LoadedReportSection.ProjectOverview;
            for (int i = 0; i < diffs.Length; i++)
            {
                sections[i + 1] = LoadedReportSection.NewPeriod(i);
            }
            // The overview is loaded at first and no zoom is stored; the new view model still has
            // default bounds, which equal the MinValue that goToSection uses for the overview.
            return new ReportData(overview, periods, 0, new TypedIndexArray<LoadedReportSection>(sections),
              MapModule.Empty<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>>(), vm);
        }

        /// A period's section: the activities that delayed or accelerated the target finish in it (with the
        /// near-critical ones when a near-critical threshold is shown), in the order they first did, each with its
        /// delay intervals and instants within the period.
        internal static Report.PeriodData makePeriodData(DelayCalculation.PartitionedDataset partitioned, System.DateTime baseDate,
          FSharpValueOption<string> targetActivityId, FSharpValueOption<string> nearCriticalThreshold,
          TypedIndexArray<TextFragment[]> periodFragments, TypedIndexArray<string> codes, TypedIndexArray<string> names,
          Report.ReportDataVM vm, int i, Customization.CustomizedDiff diff)
        {
            // The cast assumes period root i is a TimelinePeriod; any other node type throws
            // InvalidCastException.
            Simulation.DiffSimulation simulation = partitioned.simulated.simulations.rawArrayUnsafe[i];
            SimulationEventPartition partition = ((TimelineNodeType.TimelinePeriod)partitioned.timeline.periodRoots.rawArrayUnsafe[i].nodeType).item.simulationPartition;
            // A present threshold widens the stats to near-critical activities; without one only
            // critical activities are counted.
            Simulation.Criticality threshold = nearCriticalThreshold.IsSome ? Simulation.Criticality.NearCritical : Simulation.Criticality.Critical;
            TimelineAggregation.ActivityTimelineIntervalsAndInstants timelines = partitioned.activityTimelineIntervalsAndInstants;
            // Period bounds in minutes from baseDate: the data dates before and after the diff.
            int start = diff.before.dataDate, finish = diff.after.dataDate;
            var summaries = new System.Collections.Generic.List<ActivitySummary>();
            // Only activities that computeProgressStats yields get a row, and the rows keep the
            // order it yields them in.
            foreach ((int actId, TimelineAggregation.ActivityProgressStats stats) in TimelineAggregation.computeProgressStats(threshold, simulation, partition))
            {
                ActivityTimelineInterval[] intervals =
                  TimelineAggregation.windowActivityTimelineIntervals(start, finish, timelines.intervals.rawArrayUnsafe[actId]).ToArray();
                // Instants are kept when they fall within the period, both ends included: for a
                // period from 1440 to 2880, an instant at 2880 stays and one at 2881 is dropped.
                ActivityTimelineInstant[] instants = System.Array.FindAll(timelines.instants.rawArrayUnsafe[actId].ToArray(),
                  instant => instant.Instant >= start && instant.Instant <= finish);
                summaries.Add(new ActivitySummary(actId, codes.rawArrayUnsafe[actId], names.rawArrayUnsafe[actId], stats,
                  new ActivityTimelineData(intervals, instants), nearCriticalThreshold, vm));
            }
            // Section number and period number are both i + 1 because section 0 is the overview;
            // the bounds become dates for the view model.
            return new Report.PeriodData(diff.id, i + 1, i + 1, baseDate.AddMinutes(start), baseDate.AddMinutes(finish),
              periodFragments.rawArrayUnsafe[i], targetActivityId, nearCriticalThreshold, summaries.ToArray(), vm);
        }

        /// <summary>
        /// Typed equality: both int ids first, then periodDataEqualsWith with the F# generic
        /// comparer.
        /// </summary>
        internal static bool periodDataEquals(PeriodData @this, PeriodData that, Unit unitVar) =>
          @this._diffId == that._diffId && @this._reportSectionId == that._reportSectionId
          && periodDataEqualsWith(@this, that, LanguagePrimitives.GenericEqualityComparer, unitVar);

        /// <summary>
        /// The five fragments read as start month and day, start year, " to ", finish month and
        /// day, finish year. Only the year fragments are plain, the rest subdued. "MMM d " gives
        /// the abbreviated month and the day with a trailing space, and "\'yy" an apostrophe and
        /// the two-digit year, both in the current culture.
        /// </summary>
        internal static TextFragment[] periodRangeFragments(System.DateTime baseDate, int idx,
          Customization.CustomizedDiff diff)
        {
            System.DateTime start = baseDate.AddMinutes(diff.before.dataDate);
            System.DateTime finish = baseDate.AddMinutes(diff.after.dataDate);
            return new TextFragment[5]
            {
                new TextFragment(start.ToString("MMM d "), TextFragmentEmphasis.Subdued),
                new TextFragment(start.ToString("\\'yy"), TextFragmentEmphasis.Plain),
                new TextFragment(" to ", TextFragmentEmphasis.Subdued),
                new TextFragment(finish.ToString("MMM d "), TextFragmentEmphasis.Subdued),
                new TextFragment(finish.ToString("\\'yy"), TextFragmentEmphasis.Plain)
            };
        }

        /// <summary>
        /// Builds one paragraph per failed check, each followed by a blank line, then a closing
        /// sentence; dates are baseDate plus the minute counts, written with DateTime's default
        /// ToString.
        /// </summary>
        internal static string describeMismatch(DelayCalculation.PartitionedDataset partitioned, System.DateTime baseDate,
          int idx, Simulation.DiffSimulation sim, TargetFinishStats targetFinishStats, int cumStart,
          int cumFinish, FSharpValueOption<int> xerCumStart, FSharpValueOption<int> xerCumFinish,
          bool startMatchesPrevFinish, bool startDatesMatch,
          bool finishDatesMatch, bool netAgreesWithDates, Unit unitVar)
        {
            StringBuilder message = new StringBuilder();
            if (!startMatchesPrevFinish)
            {
                // Reached only when startMatchesPrevFinish is false, which IntervalValuesFunc
                // never sets for idx 0, so idx - 1 is a valid index.
                int prevCumFinish = partitioned.simulated.simulations.rawArrayUnsafe[idx - 1].finalTargetFinish;
                string prevFinishText = baseDate.AddMinutes(prevCumFinish).ToString();
                string startText = baseDate.AddMinutes(cumStart).ToString();
                message.AppendLine(
                         $"The calculated target finish date at the end of the previous period ({prevFinishText}) does not match the calculated target finish date at the start of the current period ({startText}).")
                       .AppendLine();
            }

            if (!startDatesMatch)
            {
                string calculatedText = baseDate.AddMinutes(cumStart).ToString();
                // xerCumStart has a value here, since startDatesMatch is only false when the xer
                // date was present and differed.
                string xerText = baseDate.AddMinutes(xerCumStart.Value).ToString();
                message.Append(
                         $"Calculated project finish date at period start is {calculatedText}, which does not match xer date of {xerText}. ")
                       .AppendLine(
                         $"Please verify that the .xer file ({sim.diff.before.xerProject.ContainingFile}) has up-to-date dates (i.e. the schedule was recalculated before exporting).")
                       .AppendLine();
            }

            if (!finishDatesMatch)
            {
                string calculatedText = baseDate.AddMinutes(cumFinish).ToString();
                // Likewise, finishDatesMatch is only false when xerCumFinish holds a value.
                string xerText = baseDate.AddMinutes(xerCumFinish.Value).ToString();
                message.Append(
                         $"Calculated project finish date at period finish is {calculatedText}, which does not match xer date of {xerText}. ")
                       .AppendLine(
                         $"Please verify that the .xer file ({sim.diff.after.xerProject.ContainingFile}) has up-to-date dates (i.e. the schedule was recalculated before exporting).")
                       .AppendLine();
            }

            // The net check is reported only when both xer comparisons passed. Minutes are divided
            // by 1440 to give days: 2880 shows as "2" and 2160 as "1.5", since "0.#" keeps at most
            // one decimal.
            if (startDatesMatch && finishDatesMatch && !netAgreesWithDates)
            {
                string netText = (targetFinishStats.net / 1440.0).ToString("0.#");
                string deltaText = ((cumFinish - cumStart) / 1440.0).ToString("0.#");
                message.AppendLine(
                         $"The calculated net impact to the target finish date ({netText} days) does not match the actual delta of that date from period start to period finish ({deltaText} days).")
                       .AppendLine();
            }

            // When the xer dates agree, the mismatch lies within the calculation itself, so the
            // closing line refers the user on without condition; otherwise the referral depends on
            // whether the cause is apparent.
            if (startDatesMatch && finishDatesMatch)
            {
                message.Append("Please contact Belrovel.");
            }
            else
            {
                message.Append("Please contact Belrovel if the source of the problem is not apparent.");
            }

            return message.ToString();
        }

        /// <summary>
        /// Switches the displayed section and returns the report unchanged when sectionId is
        /// already loaded. Otherwise it stores or drops the zoom of the section being left, points
        /// the shared view model at the new section's bounds and zoom, tells the list controller
        /// which two sections changed, and returns a new ReportData with the new loaded section.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] {1, 1, 1})]
        public static Report.ReportData goToSection(SuperListBoxController controller,
          Report.ReportData report, int sectionId)
        {
            if (sectionId != report._loadedSection)
            {
                FSharpMap<int, ValueTuple<ActivityTimelineTransform, TimescaleRange>> adjustments;
                ActivityTimelineTransform identity = new ActivityTimelineTransform(0.0, 1.0, 0.0, 1.0);
                // An unzoomed view needs no entry, so any old one is dropped; removing an absent
                // key leaves the map as it is. Any other transform is saved with its range under
                // the section being left.
                if (report._vm.currentTransform.Equals(identity, LanguagePrimitives.GenericEqualityComparer))
                {
                    adjustments = report._storedTimelineAdjustments.Remove(report._loadedSection);
                }
                else
                {
                    adjustments = report._storedTimelineAdjustments.Add(report._loadedSection,
                      new ValueTuple<ActivityTimelineTransform, TimescaleRange>(report._vm.currentTransform,
                                                                                report._vm.currentRange));
                }

                // The bounds must be set before CurrentTransform below, because its setter derives
                // the visible range from them.
                if (sectionId == 0)
                {
                    report._vm.periodStart = System.DateTime.MinValue;
                    report._vm.periodFinish = System.DateTime.MinValue;
                }
                else
                {
                    // Section k shows periods[k - 1], the layout that createReportData built.
                    Report.PeriodData period = report._periods.rawArrayUnsafe[sectionId - 1];
                    report._vm.periodStart = period._periodStart;
                    report._vm.periodFinish = period._periodFinish;
                }

                // Looked up in the old map; since sectionId differs from the section just saved or
                // dropped, the change above cannot affect this lookup.
                FSharpValueOption<ValueTuple<ActivityTimelineTransform, TimescaleRange>> stored =
                  Map.tryGetv(sectionId, report._storedTimelineAdjustments);
                if (stored.IsSome)
                {
                    // Transform first, then range: the transform's setter derives a range from the
                    // new bounds, and the stored range then replaces it, so the saved range wins.
                    report._vm.CurrentTransform = stored.Item.Item1;
                    report._vm.CurrentRange = stored.Item.Item2;
                }
                else
                {
                    TimescaleRange range;
                    if (sectionId == 0)
                    {
                        range = emptyRange;
                    }
                    else
                    {
                        Report.PeriodData period = report._periods.rawArrayUnsafe[sectionId - 1];
                        range = new TimescaleRange(period._periodStart, period._periodFinish);
                    }

                    // Resetting to the unzoomed transform may derive the full period as the range;
                    // assigning the default range afterwards makes the overview show emptyRange
                    // and a period its full span.
                    report._vm.CurrentTransform = new ActivityTimelineTransform(0.0, 1.0, 0.0, 1.0);
                    report._vm.CurrentRange = range;
                }

                // The section being left gets template id 0 and the entered section template id 1.
                controller.UpdateTemplateId(report._loadedSection, 0);
                controller.UpdateTemplateId(sectionId, 1);
                // Only the loaded section and the adjustment map differ; everything else, the view
                // model included, is shared with the old report.
                return new Report.ReportData(report._overview, report._periods, sectionId, report._sections, adjustments, report._vm);
            }

            return report;
        }
    }
}
