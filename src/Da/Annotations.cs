/*
 * Holds the view state of a loaded schedule dataset and turns schedule data into display values
 * for lists, legends and the network hover pane. GlobalActivityViews builds a searchable list of
 * every activity plus the project finish. TimeColorer maps calendar months to colours and labels.
 * Many sealed record classes carry per-view state, with F#-style structural equality, hashing,
 * comparison and printing. DatasetModel gathers that state and answers vertex hover queries
 * through VertexHoverData.forNode, which checks out the schedule outputs for the selected timeline
 * node, grades floats as critical, near-critical or normal, and collects predecessor and successor
 * vertices from the network tree. TimelineNodeDetailsModule supplies the list sources and
 * line-item records of a timeline node and maps a list handle back to an activity id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Da.Shared;
using UtilFs.Collections;

using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Color = Da.Shared.Color;
using IListSource = Da.Shared.IListSource;

namespace Da {
    public static partial class Annotations
    {
        /// <summary>
        /// Year hues come from the startup class. TimeColorer picks hues[y % hues.Length] for the
        /// y-th year of its span, so the array must hold at least one entry, because a modulo by
        /// zero throws DivideByZeroException. With k hues, the year at offset k reuses the first
        /// hue.
        /// </summary>
        internal static double[] hues => Da.Startup.Annotations.hues;

        /// <summary>
        /// Maps an activity type to its display label. Any value outside the six handled cases,
        /// including an undefined enum value cast from an integer, reads as "Unknown" rather than
        /// throwing.
        /// </summary>
        public static string getActivityTypeLabel(Primavera.ActivityType activityType) {
            switch (activityType) {
                case Primavera.ActivityType.taskDependent:
                    return "Task Dependent";
                case Primavera.ActivityType.startMilestone:
                    return "Start Milestone";
                case Primavera.ActivityType.finishMilestone:
                    return "Finish Milestone";
                case Primavera.ActivityType.levelOfEffort:
                    return "Level of Effort";
                case Primavera.ActivityType.wbsSummary:
                    return "WBS Summary";
                case Primavera.ActivityType.resourceDependent:
                    return "Resource Dependent";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// One visible section of a searchable list: which element indexes of section 0 pass the
        /// current filter, in ascending order, and whether element 0 is shown only as a
        /// placeholder. Equality, hashing and printing follow the F# record pattern used by the
        /// records below: fields are compared in declaration order and hashed in reverse order.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class QueryListVisibleSection : IEquatable<QueryListVisibleSection>, System.Collections.IStructuralEquatable, IListVisibleSection
        {
            /// <summary>
            /// This field is public and settable, unlike the other record fields, because
            /// GlobalActivityViews.Query rewrites it on its one shared instance after each search
            /// instead of building a new section.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool _isFirstElementPhantom;
            /// <summary>
            /// The list is held by reference. GlobalActivityViews passes its own List, which Query
            /// clears and refills, so this section always shows the latest query's indexes, and any
            /// earlier reader sees them change too.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IReadOnlyList<int> _sortedVisibleElementIdxs;
            public bool isFirstElementPhantom {
                get { return _isFirstElementPhantom; }
                set { _isFirstElementPhantom = value; }
            }

            public IReadOnlyList<int> sortedVisibleElementIdxs {
                get { return _sortedVisibleElementIdxs; }
            }

            /// <summary>
            /// Stores the list reference as given, with no copy, so later changes to that list show
            /// through this section.
            /// </summary>
            public QueryListVisibleSection(bool isFirstElementPhantom, IReadOnlyList<int> sortedVisibleElementIdxs) {
                this._isFirstElementPhantom = isFirstElementPhantom;
                this._sortedVisibleElementIdxs = sortedVisibleElementIdxs;
            }

            /// <summary>
            /// Folds each field into num as num = K + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt;
            /// 2)), with the fixed K shown, going from the last field back to the first. Both the
            /// index list and the flag therefore affect the result. The records below that define a
            /// comparer-taking GetHashCode use the same fold.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_sortedVisibleElementIdxs) + (((num << 6) + (num >> 2))));
                num = -1640531527 + ((_isFirstElementPhantom ? 1 : 0) + (((num << 6) + (num >> 2))));
                return num;
            }

            /// <summary>
            /// Prints the record through F#'s "%+A" structured format, which writes each field name
            /// with its value.
            /// </summary>
            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<QueryListVisibleSection, string>, Unit, string, string, QueryListVisibleSection>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Goes through the F# generic equality comparer, so the plain hash agrees with the
            /// comparer-taking overload used by structural collections.
            /// </summary>
            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// A null or differently typed obj returns false. The flag is checked before the list,
            /// so a differing flag returns false without comparing the lists.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as QueryListVisibleSection;
                if (obj2 == null) return false;
                if (_isFirstElementPhantom != obj2._isFirstElementPhantom) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _sortedVisibleElementIdxs, obj2._sortedVisibleElementIdxs);
            }

            /// <summary>
            /// GlobalActivityViews exposes a single section, so the visible section always reports
            /// index 0. The explicit members let the list control read the state through the
            /// interface.
            /// </summary>
            int IListVisibleSection.SectionIdx => 0;
            bool IListVisibleSection.IsFirstElementPhantom => _isFirstElementPhantom;
            IReadOnlyList<int> IListVisibleSection.SortedVisibleElementIdxs => _sortedVisibleElementIdxs;

            /// <summary>
            /// Typed equality uses F#'s ER generic equality for the list, while the comparer
            /// overload defers to the comparer it is given. The flag is still compared first.
            /// </summary>
            public bool Equals(QueryListVisibleSection obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (_isFirstElementPhantom != obj._isFirstElementPhantom) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_sortedVisibleElementIdxs, obj._sortedVisibleElementIdxs);
            }

            /// <summary>
            /// Returns false for null or any other type before the typed Equals runs, so from here
            /// the typed method only receives a non-null argument.
            /// </summary>
            public sealed override bool Equals(object obj) {
                var obj2 = obj as QueryListVisibleSection;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// The flat list of all activities plus the project finish, searchable by code or name.
        /// Rows are built once in the constructor. Each Query rewrites one shared visible-index
        /// list and one shared section, so only the latest query's result is valid at any time.
        /// </summary>
        [Serializable]
        public class GlobalActivityViews : ISearchableListSource
        {
            /// <summary>
            /// Row 0 is the project finish and row id + 1 is activity id. Element handles into
            /// section 0 index this array directly.
            /// </summary>
            internal Types.GlobalActivityView[] views;
            /// <summary>
            /// A one-element array holding a GlobalActivityViewsSection that points back at this
            /// object, so the list control reads views without a copy.
            /// </summary>
            internal IReadOnlyList<IListSection> sourceSections;
            /// <summary>
            /// Reused across queries: it is cleared at the start of each Query and filled in
            /// ascending row order.
            /// </summary>
            internal List<int> visibleElementIdxs;
            /// <summary>
            /// The single section returned by every Query, wrapping visibleElementIdxs. Its phantom
            /// flag is rewritten on each query.
            /// </summary>
            internal QueryListVisibleSection listVisibleSection;
            /// <summary>
            /// The same rows rotated by one: slot id holds activity id and the last slot holds the
            /// project finish. An optional id can therefore index it without adding 1.
            /// </summary>
            internal Types.GlobalActivityView[] lookupById;

            /// The activities of the network as the snapshot has them, after a first element for the project finish:
            /// element 0 is the project finish, element id + 1 the activity id (the handles of the target picker and the find box).
            public GlobalActivityViews(Types.UnifiedNetwork network, Types.ScheduleSnapshot snapshot) {
                // One extra slot in front holds the project finish, so a network with n activities
                // gives n + 1 rows.
                views = new Types.GlobalActivityView[network.numActivities + 1];
                // The finish row has no activity id, counts as existing and as a milestone, and
                // carries the fixed code and name that Query matches against like any other row.
                views[0] = new Types.GlobalActivityView { id = FSharpValueOption<int>.ValueNone, code = "FIN", name = "[Project Finish]", exists = true, isMilestone = true, color = Helpers.Colors.gray };
                for (int id = 0; id < network.numActivities; ++id) {
                    // The snapshot's per-activity arrays are indexed by activity id, so each must
                    // hold at least numActivities entries.
                    var type = snapshot.activityType.rawArrayUnsafe[id];
                    // The name is found in two steps: the snapshot gives an index into the
                    // network's shared name table. Only start and finish milestones set
                    // isMilestone. Every activity row starts gray, as the finish row does.
                    views[id + 1] = new Types.GlobalActivityView {
                        id = FSharpValueOption<int>.NewValueSome(id), code = network.activityCodes.rawArrayUnsafe[id],
                        name = network.activityNames.rawArrayUnsafe[snapshot.activityName.rawArrayUnsafe[id]], exists = snapshot.activityExists.rawArrayUnsafe[id],
                        isMilestone = type == Primavera.ActivityType.startMilestone || type == Primavera.ActivityType.finishMilestone, color = Helpers.Colors.gray };
                }
                // Example with three activities: views is [FIN, a0, a1, a2]. The copy moves a0..a2
                // into slots 0..2, and the finish goes into slot 3, giving [a0, a1, a2, FIN].
                lookupById = new Types.GlobalActivityView[views.Length];
                System.Array.Copy(views, 1, lookupById, 0, views.Length - 1);
                lookupById[views.Length - 1] = views[0];
                // A capacity of views.Length is the most a query can add (row 0 plus every
                // activity), so Query's Add calls never have to grow the list.
                visibleElementIdxs = new List<int>(views.Length);
                // The section starts with no phantom and an empty list, so a source that has never
                // been queried shows no rows.
                listVisibleSection = new QueryListVisibleSection(false, visibleElementIdxs);
                // The section holds a back reference rather than a copy, so it always sees this
                // object's views array.
                sourceSections = new IListSection[] { new GlobalActivityViewsSection { @this = this } };
            }

            /// <summary>
            /// Accepts only handles into section 0 whose element index lies within views, and
            /// throws ArgumentException otherwise. Element index 0 yields the project finish, and
            /// index id + 1 yields activity id.
            /// </summary>
            public Types.GlobalActivityView GetActivityView(ElementHandle handle) {
                if (handle.sectionIdx != 0 || handle.elementIdx < 0 || handle.elementIdx >= views.Length) {
                    throw new ArgumentException("out of range", nameof(handle));
                }
                return views[handle.elementIdx];
            }

            /// <summary>
            /// ValueNone (tag 0) stands for the project finish and returns the last slot of
            /// lookupById. Some id returns lookupById[id], which is views[id + 1]. With three
            /// activities, ValueNone gives slot 3 (FIN) and Some 1 gives a1.
            /// </summary>
            public Types.GlobalActivityView GetActivityView(FSharpValueOption<int> id) {
                int id2;
                if (id.Tag == 0)
                {
                    return this.lookupById[this.lookupById.Length - 1];
                }
                else
                {
                    id2 = id.Item;
                }
                return this.lookupById[id2];
            }

            /// <summary>
            /// The inverse of GetActivityView(handle): ValueNone maps to element 0 and Some id maps
            /// to element id + 1, both in section 0. Example: Some 2 gives handle (0, 3), and
            /// GetActivityView of that handle returns activity 2.
            /// </summary>
            public ElementHandle GetActivityElementHandle(FSharpValueOption<int> id) {
                if (id.Tag == 0) {
                    return new ElementHandle(0, 0);
                }
                int id2 = id.Item;
                return new ElementHandle(0, id2 + 1);
            }

            /// <summary>
            /// The list control reads rows through this one section, whose elements are the views
            /// array.
            /// </summary>
            IReadOnlyList<IListSection> ISearchableListSource.Sections => sourceSections;

            /// <summary>
            /// Keeps rows whose code or name contains searchText, ignoring case under the current
            /// culture. An empty searchText is contained in every string, so it lists every row and
            /// leaves the finish row unflagged.
            /// </summary>
            IReadOnlyList<IListVisibleSection> ISearchableListSource.Query(string searchText) {
                var sw = Stopwatch.StartNew();
                // Clearing the shared list drops the previous query's result, which the previously
                // returned section also referenced.
                this.visibleElementIdxs.Clear();
                var view1 = this.views[0];
                // The finish row is judged separately. When neither its code nor its name matches,
                // it is flagged as a phantom instead of being left out.
                bool isFirstElementPhantom =
                    !view1.code.Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                    && !view1.name.Contains(searchText, StringComparison.CurrentCultureIgnoreCase);
                // Index 0 is added on every query, match or not. The list therefore always starts
                // with the finish row, and the phantom flag decides how that row is shown.
                visibleElementIdxs.Add(0);
                // Scans rows 1 onward in order, so the indexes stay ascending, as the section's
                // sorted contract requires. Example: codes FIN, A100, B200, with no name matching,
                // searched for "a1" give [0, 1] and a phantom finish row.
                for (int i = 1; i < views.Length; ++i) {
                    var view = views[i];
                    if (view.code.Contains(searchText, StringComparison.CurrentCultureIgnoreCase) || view.name.Contains(searchText, StringComparison.CurrentCultureIgnoreCase)) {
                        visibleElementIdxs.Add(i);
                    }
                }
                sw.Stop();
                // The flag is set only after the scan. The returned array is new, but the section
                // inside it is the shared one, so a caller that kept an earlier result sees this
                // query's state.
                listVisibleSection.isFirstElementPhantom = isFirstElementPhantom;
                return new IListVisibleSection[] { listVisibleSection };
            }
        }

        /// <summary>
        /// A year entry of the time legend: the colours of the year's first and last months, and
        /// the year as text. Ordering compares the start colour, then the finish colour, then the
        /// year text ordinally.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class TimeRangeView : IEquatable<TimeRangeView>, System.Collections.IStructuralEquatable, IComparable<TimeRangeView>, IComparable, System.Collections.IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Color _startColor;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Color _finishColor;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _year;
            public Color startColor => _startColor;
            public Color finishColor => _finishColor;
            public string year => _year;

            public TimeRangeView(Color startColor, Color finishColor, string year) {
                this._startColor = startColor;
                this._finishColor = finishColor;
                this._year = year;
            }

            /// <summary>
            /// Lexicographic: the first field that differs decides. A null argument sorts first, so
            /// any instance compares greater than null.
            /// </summary>
            public int CompareTo(TimeRangeView obj) {
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = this._startColor.CompareTo(obj._startColor, LanguagePrimitives.GenericComparer);
                if (num != 0) return num;
                num = this._finishColor.CompareTo(obj._finishColor, LanguagePrimitives.GenericComparer);
                if (num != 0) return num;
                return string.CompareOrdinal(this._year, obj._year);
            }

            /// <summary>
            /// Casts first, so an argument of another type throws InvalidCastException. Null casts
            /// to null and compares as lower.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((TimeRangeView)obj);
            }

            /// <summary>
            /// Same order as the typed CompareTo, but the given comparer is passed to the colour
            /// comparisons. The year text is compared ordinally whatever comparer is given.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                var obj2 = (TimeRangeView)obj;
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = this._startColor.CompareTo(obj2._startColor, comp);
                if (num != 0) return num;
                num = this._finishColor.CompareTo(obj2._finishColor, comp);
                if (num != 0) return num;
                return string.CompareOrdinal(this._year, obj2._year);
            }

            /// <summary>
            /// Hashes the year text with string.GetHashCode, with null counting as 0. The two
            /// colours are then folded in through the comparer, using the shared pattern.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (((this._year == null) ? 0 : this._year.GetHashCode()) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_finishColor.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_startColor.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<TimeRangeView, string>, Unit, string, string, TimeRangeView>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The colours go through the comparer, while the year uses ordinal string equality,
            /// matching the hashing above.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as TimeRangeView;
                if (obj2 == null) return false;
                if (!_startColor.Equals(obj2._startColor, comp)) return false;
                if (!_finishColor.Equals(obj2._finishColor, comp)) return false;
                return string.Equals(this._year, obj2._year);
            }

            public bool Equals(TimeRangeView obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!_startColor.Equals(obj._startColor)) return false;
                if (!_finishColor.Equals(obj._finishColor)) return false;
                return string.Equals(this._year, obj._year);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as TimeRangeView;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// Turns dates into month colours and labels across the years of a schedule. Both are
        /// precomputed for every month from January of the start year to December of the finish
        /// year. Dates outside that span fall back to gray and to a label formatted on demand.
        /// </summary>
        [Serializable]
        public class TimeColorer
        {
            /// <summary>
            /// Anchor of the month ordinal: slot 0 is January of this year.
            /// </summary>
            internal int startYear;
            /// <summary>
            /// Twelve entries per year, indexed by 12 * (year - startYear) + month - 1.
            /// </summary>
            internal Color[] monthColors;
            /// <summary>
            /// Parallel to monthColors. Holds "MMMM yyyy" text formatted with the culture that is
            /// current at construction time.
            /// </summary>
            internal string[] monthLabels;
            /// <summary>
            /// One entry per year, for the legend.
            /// </summary>
            internal TimeRangeView[] yearViews;

            /// Colours the months of the years from start to finish: each year its own hue, its months from light to dark.
            public TimeColorer(DateTime start, DateTime finish) {
                // Only the years of start and finish are used; their months and days don't narrow
                // the span.
                startYear = start.Year;
                // Counts whole years inclusively, never fewer than one. A finish in the year after
                // start gives 2, and a finish in the same year gives 1. A finish before start also
                // gives 1, so the arrays never get a zero or negative size.
                int numYears = Math.Max(1, finish.Year - start.Year + 1);
                monthColors = new Color[12 * numYears];
                monthLabels = new string[12 * numYears];
                yearViews = new TimeRangeView[numYears];
                for (int y = 0; y < numYears; ++y) {
                    // Years cycle through the shared hues by their position in the span, not by
                    // calendar year, so the colour of a given year depends on startYear.
                    double hue = hues[y % hues.Length];
                    for (int m = 0; m < 12; ++m) {
                        // Within a year, saturation rises linearly from 0.25 to 1.0 and value
                        // falls from 1.0 to 0.55 over the twelve months, so January is pale and
                        // December dark. Example at hue 0: January gives (255, 191, 191) and
                        // December gives (140, 0, 0).
                        monthColors[12 * y + m] = hsvColor(hue, 0.25 + 0.75 * m / 11.0, 1.0 - 0.45 * m / 11.0);
                        // The day is fixed to 1 so every month is a valid date. The label is
                        // formatted once here so that GetLabel is a plain lookup.
                        monthLabels[12 * y + m] = new DateTime(startYear + y, m + 1, 1).ToString("MMMM yyyy");
                    }
                    // A year's legend colours are its January and December colours, so the legend
                    // shows each year's pale-to-dark range.
                    yearViews[y] = new TimeRangeView(monthColors[12 * y], monthColors[12 * y + 11], (startYear + y).ToString());
                }
            }

            /// <summary>
            /// Converts HSV to RGB, with hue in degrees and saturation and value in 0..1. c is the
            /// chroma, h the hue sector, x the middle component and m the amount added to all
            /// three. Sectors 0 to 4 are matched by number, and anything else takes the last arm.
            /// For a hue of exactly 360, x is 0, so that arm gives pure red, the same as hue 0.
            /// </summary>
            static Color hsvColor(double hue, double saturation, double value) {
                double c = value * saturation, h = hue / 60.0, x = c * (1 - Math.Abs(h % 2 - 1)), m = value - c;
                var (r, g, b) = (int)h switch { 0 => (c, x, 0.0), 1 => (x, c, 0.0), 2 => (0.0, c, x), 3 => (0.0, x, c), 4 => (x, 0.0, c), _ => (c, 0.0, x) };
                // For inputs in range, each r + m stays within 0..1, so scaling by 255 and
                // rounding fits a byte. Math.Round rounds exact halves to even.
                return new Color((byte)Math.Round(255 * (r + m)), (byte)Math.Round(255 * (g + m)), (byte)Math.Round(255 * (b + m)));
            }

            /// <summary>
            /// Example: startYear Y and a date in March of year Y + 1 give ordinal 12 * 1 + 3 - 1 =
            /// 14, the fifteenth month. Dates before January of startYear give a negative ordinal,
            /// and dates after the last December give one that is too large; both come back gray.
            /// </summary>
            public Color GetColor(DateTime dt) {
                int ordinal = 12 * (dt.Year - this.startYear) + dt.Month - 1;
                if (ordinal >= 0 && ordinal < this.monthColors.Length) {
                    return this.monthColors[ordinal];
                }
                return Helpers.Colors.gray;
            }

            /// <summary>
            /// Uses the same ordinal as GetColor. In range, it returns the precomputed label.
            /// Outside, it formats the date with the same "MMMM yyyy" pattern, so every date gets a
            /// label even where it gets no colour.
            /// </summary>
            public string GetLabel(DateTime dt) {
                int ordinal = 12 * (dt.Year - this.startYear) + dt.Month - 1;
                if (ordinal >= 0 && ordinal < this.monthColors.Length) {
                    return this.monthLabels[ordinal];
                }
                return dt.ToString("MMMM yyyy");
            }

            /// <summary>
            /// Returns the internal array itself, so callers share it with this object.
            /// </summary>
            public TimeRangeView[] YearViews => this.yearViews;
        }

        /// <summary>
        /// The annotation pages of a view and which page is selected. Equality and hashing compare
        /// the pages array and the dictionary through F# generic equality. That walks arrays
        /// element by element, but it compares a Dictionary through its own Equals, which
        /// Dictionary does not override, so by reference.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class AnnotationState : IEquatable<AnnotationState>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _show;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Guid _setId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AnnotationPage[] _pages;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _selectedPageIdx;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<int, int> _cachedSelectedPageByTimelineNode;

            public bool show => this._show;
            public Guid setId => this._setId;
            public AnnotationPage[] pages => this._pages;
            public int selectedPageIdx => this._selectedPageIdx;
            public Dictionary<int, int> cachedSelectedPageByTimelineNode => this._cachedSelectedPageByTimelineNode;

            /// <summary>
            /// Stores the array and the dictionary without copying, so this state shares them with
            /// the caller.
            /// </summary>
            public AnnotationState(bool show, Guid setId, AnnotationPage[] pages, int selectedPageIdx, Dictionary<int, int> cachedSelectedPageByTimelineNode) {
                this._show = show;
                this._setId = setId;
                this._pages = pages;
                this._selectedPageIdx = selectedPageIdx;
                this._cachedSelectedPageByTimelineNode = cachedSelectedPageByTimelineNode;
            }

            /// <summary>
            /// Folds the fields from the dictionary back to show. setId, pages and the dictionary
            /// go through the comparer's generic hashing; the int and bool are added directly.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_cachedSelectedPageByTimelineNode) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_selectedPageIdx + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_pages) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_setId) + (((num << 6) + (num >> 2))));
                num = -1640531527 + ((_show ? 1 : 0) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<AnnotationState, string>, Unit, string, string, AnnotationState>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares the cheap bool first, then setId, pages, selectedPageIdx and the
            /// dictionary, returning on the first difference.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as AnnotationState;
                if (obj2 == null) return false;
                if (this._show != obj2._show) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._setId, obj2._setId)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._pages, obj2._pages)) return false;
                if (this._selectedPageIdx != obj2._selectedPageIdx) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._cachedSelectedPageByTimelineNode, obj2._cachedSelectedPageByTimelineNode);
            }

            public bool Equals(AnnotationState obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (this._show != obj._show) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._setId, obj._setId)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._pages, obj._pages)) return false;
                if (this._selectedPageIdx != obj._selectedPageIdx) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._cachedSelectedPageByTimelineNode, obj._cachedSelectedPageByTimelineNode);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as AnnotationState;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// Display settings of the network view, together with its render inputs, its annotation
        /// state and two label caches. showNearCritical and nearCriticalThreshold drive the
        /// near-critical styles that VertexHoverData computes for hovered activities and chain
        /// edges.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class NetworkViewState : IEquatable<NetworkViewState>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isLegendPaneExpanded;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ColorsMode _colorsMode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LabelsMode _labelsMode;
            /// <summary>
            /// When false, no float reaches a near-critical style; only a zero or negative float is
            /// still shown as critical.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _showNearCritical;
            /// <summary>
            /// Compared with an activity's or relationship's float using &lt;=. With a threshold of
            /// 5, a float of 5 is near-critical and a float of 6 is normal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _nearCriticalThreshold;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _nearCriticalThresholdMax;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AnnotationState _annotations;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NetworkRenderInputs _renderInputs;
            /// <summary>
            /// Label caches keyed by int tuples. They take part in equality and hashing, where a
            /// Dictionary counts by reference.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<(int, int), string> _chainCodeOnlyLabelCache;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Dictionary<(int, int, int, int, int), string> _chainCodeAndNameLabelCache;

            public bool isLegendPaneExpanded => this._isLegendPaneExpanded;
            public ColorsMode colorsMode => this._colorsMode;
            public LabelsMode labelsMode => this._labelsMode;
            public bool showNearCritical => this._showNearCritical;
            public int nearCriticalThreshold => this._nearCriticalThreshold;
            public int nearCriticalThresholdMax => this._nearCriticalThresholdMax;
            public AnnotationState annotations => this._annotations;
            public NetworkRenderInputs renderInputs => this._renderInputs;
            public Dictionary<(int, int), string> chainCodeOnlyLabelCache => this._chainCodeOnlyLabelCache;
            public Dictionary<(int, int, int, int, int), string> chainCodeAndNameLabelCache => this._chainCodeAndNameLabelCache;

            public NetworkViewState(bool isLegendPaneExpanded, ColorsMode colorsMode, LabelsMode labelsMode, bool showNearCritical, int nearCriticalThreshold, int nearCriticalThresholdMax, AnnotationState annotations, NetworkRenderInputs renderInputs, Dictionary<(int, int), string> chainCodeOnlyLabelCache, Dictionary<(int, int, int, int, int), string> chainCodeAndNameLabelCache) {
                this._isLegendPaneExpanded = isLegendPaneExpanded;
                this._colorsMode = colorsMode;
                this._labelsMode = labelsMode;
                this._showNearCritical = showNearCritical;
                this._nearCriticalThreshold = nearCriticalThreshold;
                this._nearCriticalThresholdMax = nearCriticalThresholdMax;
                this._annotations = annotations;
                this._renderInputs = renderInputs;
                this._chainCodeOnlyLabelCache = chainCodeOnlyLabelCache;
                this._chainCodeAndNameLabelCache = chainCodeAndNameLabelCache;
            }

            /// <summary>
            /// Ten fields are folded, from chainCodeAndNameLabelCache back to isLegendPaneExpanded.
            /// The enums and the nested annotation state hash through their own comparer-taking
            /// GetHashCode, so annotations must not be null here.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_chainCodeAndNameLabelCache) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_chainCodeOnlyLabelCache) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_renderInputs) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_annotations.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_nearCriticalThresholdMax + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_nearCriticalThreshold + (((num << 6) + (num >> 2))));
                num = -1640531527 + ((_showNearCritical ? 1 : 0) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_labelsMode.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_colorsMode.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + ((_isLegendPaneExpanded ? 1 : 0) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<NetworkViewState, string>, Unit, string, string, NetworkViewState>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The scalars are checked before the nested annotation state, the render inputs and
            /// the caches, so most differences return early. annotations is dereferenced and must
            /// not be null.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as NetworkViewState;
                if (obj2 == null) return false;
                if (this._isLegendPaneExpanded != obj2._isLegendPaneExpanded) return false;
                if (!this._colorsMode.Equals(obj2._colorsMode, comp)) return false;
                if (!this._labelsMode.Equals(obj2._labelsMode, comp)) return false;
                if (this._showNearCritical != obj2._showNearCritical) return false;
                if (this._nearCriticalThreshold != obj2._nearCriticalThreshold) return false;
                if (this._nearCriticalThresholdMax != obj2._nearCriticalThresholdMax) return false;
                if (!_annotations.Equals(obj2._annotations, comp)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._renderInputs, obj2._renderInputs)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._chainCodeOnlyLabelCache, obj2._chainCodeOnlyLabelCache)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._chainCodeAndNameLabelCache, obj2._chainCodeAndNameLabelCache);
            }

            public bool Equals(NetworkViewState obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (this._isLegendPaneExpanded != obj._isLegendPaneExpanded) return false;
                if (!this._colorsMode.Equals(obj._colorsMode)) return false;
                if (!this._labelsMode.Equals(obj._labelsMode)) return false;
                if (this._showNearCritical != obj._showNearCritical) return false;
                if (this._nearCriticalThreshold != obj._nearCriticalThreshold) return false;
                if (this._nearCriticalThresholdMax != obj._nearCriticalThresholdMax) return false;
                if (!this._annotations.Equals(obj._annotations)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._renderInputs, obj._renderInputs)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._chainCodeOnlyLabelCache, obj._chainCodeOnlyLabelCache)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._chainCodeAndNameLabelCache, obj._chainCodeAndNameLabelCache);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as NetworkViewState;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// A Gantt row key: either an activity within its WBS node, or a WBS node on its own, which
        /// is marked by Int32.MinValue in place of an activity id. As a struct it needs no null
        /// checks. The default value reads as activity 0 in WBS node 0.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public struct ActivityOrWbsNode : IEquatable<ActivityOrWbsNode>, IComparable<ActivityOrWbsNode>, IComparable, System.Collections.IStructuralComparable, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _wbsNodeId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _activityId;

            internal int wbsNodeId => this._wbsNodeId;
            internal int activityId => this._activityId;

            /// <summary>
            /// Internal: outside code builds keys through CreateActivity and CreateWbsNode.
            /// </summary>
            internal ActivityOrWbsNode(int wbsNodeId, int activityId) {
                this._wbsNodeId = wbsNodeId;
                this._activityId = activityId;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityOrWbsNode, string>, Unit, string, string, ActivityOrWbsNode>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by WBS node, then by activity id. A WBS node carries Int32.MinValue, so it
            /// sorts before every activity of the same node: (3, MinValue) &lt; (3, 0) &lt; (3, 7)
            /// &lt; (4, MinValue).
            /// </summary>
            public int CompareTo(ActivityOrWbsNode obj) {
                int num = this._wbsNodeId.CompareTo(obj._wbsNodeId);
                if (num < 0) return num;
                if (num > 0) return num;
                return this._activityId.CompareTo(obj._activityId);
            }

            public int CompareTo(object obj) {
                return CompareTo((ActivityOrWbsNode)obj);
            }

            /// <summary>
            /// The comparer is not used; the ints compare directly, so the result always matches
            /// the typed CompareTo.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                var obj2 = (ActivityOrWbsNode)obj;
                int num = this._wbsNodeId.CompareTo(obj2._wbsNodeId);
                if (num < 0) return num;
                if (num > 0) return num;
                return this._activityId.CompareTo(obj2._activityId);
            }

            /// <summary>
            /// Folds activityId, then wbsNodeId, in the shared pattern, adding the raw ints. No
            /// null check is needed for a struct.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                int num = 0;
                num = -1640531527 + (_activityId + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_wbsNodeId + (((num << 6) + (num >> 2))));
                return num;
            }

            public override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Returns false unless obj is a boxed ActivityOrWbsNode. The comparer is not used,
            /// since both fields are ints.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<ActivityOrWbsNode>(obj)) return false;
                var obj2 = (ActivityOrWbsNode)obj;
                if (_wbsNodeId != obj2._wbsNodeId) return false;
                return _activityId == obj2._activityId;
            }

            /// <summary>
            /// True for keys made by CreateActivity with any id other than Int32.MinValue. An
            /// activity created with that id would read as a WBS node, so activity ids must not use
            /// it.
            /// </summary>
            public bool IsActivity => _activityId != Int32.MinValue;
            public int ActivityId => _activityId;
            public int WbsNodeId => _wbsNodeId;

            /// <summary>
            /// actId is not checked; the caller must pass a real activity id.
            /// </summary>
            public static ActivityOrWbsNode CreateActivity(int wbsNodeId, int actId) {
                return new ActivityOrWbsNode(wbsNodeId, actId);
            }

            /// <summary>
            /// Fills the activity slot with Int32.MinValue, the value IsActivity tests.
            /// </summary>
            public static ActivityOrWbsNode CreateWbsNode(int wbsNodeId) {
                return new ActivityOrWbsNode(wbsNodeId, Int32.MinValue);
            }

            public bool Equals(ActivityOrWbsNode obj) {
                if (this._wbsNodeId != obj._wbsNodeId) return false;
                return this._activityId == obj._activityId;
            }

            public override bool Equals(object obj) {
                if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<ActivityOrWbsNode>(obj)) return false;
                return Equals((ActivityOrWbsNode)obj);
            }
        }

        /// <summary>
        /// Wraps one typed index array of ActivityOrWbsNode keys. Equality and hashing defer to F#
        /// generic handling of that array.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class GanttWbsActivityUnificationTree : IEquatable<GanttWbsActivityUnificationTree>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<ActivityOrWbsNode> _barLookup;
            public TypedIndexArray<ActivityOrWbsNode> barLookup => this._barLookup;

            public GanttWbsActivityUnificationTree(TypedIndexArray<ActivityOrWbsNode> barLookup) {
                this._barLookup = barLookup;
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_barLookup) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<GanttWbsActivityUnificationTree, string>, Unit, string, string, GanttWbsActivityUnificationTree>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as GanttWbsActivityUnificationTree;
                return obj2 != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._barLookup, obj2._barLookup);
            }

            public bool Equals(GanttWbsActivityUnificationTree obj) {
                if (this == null) return obj == null;
                return obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._barLookup, obj._barLookup);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as GanttWbsActivityUnificationTree;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// State of the Gantt view: its render inputs, the tree of activity-or-WBS keys, and the
        /// grid row view models. The tree is compared and hashed through its own methods, so it
        /// must not be null for equality or hashing.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class GanttViewState : IEquatable<GanttViewState>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GanttRenderInputs _renderInputs;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GanttWbsActivityUnificationTree _wbsActivityUnificationTree;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<GanttGridRowViewModel> _gridRowViewModels;
            public GanttRenderInputs renderInputs => this._renderInputs;
            public GanttWbsActivityUnificationTree wbsActivityUnificationTree => this._wbsActivityUnificationTree;
            public TypedIndexArray<GanttGridRowViewModel> gridRowViewModels => this._gridRowViewModels;

            public GanttViewState(GanttRenderInputs renderInputs, GanttWbsActivityUnificationTree wbsActivityUnificationTree, TypedIndexArray<GanttGridRowViewModel> gridRowViewModels) {
                this._renderInputs = renderInputs;
                this._wbsActivityUnificationTree = wbsActivityUnificationTree;
                this._gridRowViewModels = gridRowViewModels;
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_gridRowViewModels) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_wbsActivityUnificationTree.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_renderInputs) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<GanttViewState, string>, Unit, string, string, GanttViewState>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as GanttViewState;
                if (obj2 == null) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._renderInputs, obj2._renderInputs)) return false;
                if (!_wbsActivityUnificationTree.Equals(obj2._wbsActivityUnificationTree, comp)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._gridRowViewModels, obj2._gridRowViewModels);
            }

            public bool Equals(GanttViewState obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._renderInputs, obj._renderInputs)) return false;
                if (!this._wbsActivityUnificationTree.Equals(obj._wbsActivityUnificationTree)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._gridRowViewModels, obj._gridRowViewModels);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as GanttViewState;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// The details shown for a selected timeline node: title fragments, node type, description,
        /// line items, callout geometry and a summary. Through ITimelineNodeDetails it always
        /// reports its callout data as present, whereas EmptyNodeDetails reports none.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class TimelineNodeDetails : IEquatable<TimelineNodeDetails>, System.Collections.IStructuralEquatable, ITimelineNodeDetails
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TextFragment[] _title;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimelineNodeType _nodeType;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ITimelineEventDescription _description;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ITimelineEventLineItems _lineItems;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GeometryCalloutData _geometryCalloutData;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PushPullSummary _summary;
            
            public TextFragment[] title => this._title;
            public TimelineNodeType nodeType => this._nodeType;
            public ITimelineEventDescription description => this._description;
            public ITimelineEventLineItems lineItems => this._lineItems;
            public GeometryCalloutData geometryCalloutData => this._geometryCalloutData;
            public PushPullSummary summary => this._summary;
            /// <summary>
            /// The stored callout is wrapped in ValueSome on every read.
            /// </summary>
            FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.NewValueSome(_geometryCalloutData);

            public TimelineNodeDetails(TextFragment[] title, TimelineNodeType nodeType, ITimelineEventDescription description, ITimelineEventLineItems lineItems, GeometryCalloutData geometryCalloutData, PushPullSummary summary) {
                this._title = title;
                this._nodeType = nodeType;
                this._description = description;
                this._lineItems = lineItems;
                this._geometryCalloutData = geometryCalloutData;
                this._summary = summary;
            }

            /// <summary>
            /// Folds summary, callout data, line items, description, node type and title in that
            /// order. Description and line items are interface-typed and are hashed through F#
            /// generic hashing of whatever instance they hold.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (_summary.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_geometryCalloutData.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_lineItems) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_description) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _nodeType) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_title) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<TimelineNodeDetails, string>, Unit, string, string, TimelineNodeDetails>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares title, node type, description and line items through the comparer, then the
            /// callout data and summary through their own comparer-taking Equals.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;

                var obj2 = obj as TimelineNodeDetails;
                if (obj2 == null) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._title, obj2._title)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._nodeType, obj2._nodeType)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._description, obj2._description)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._lineItems, obj2._lineItems)) return false;
                if (!_geometryCalloutData.Equals(obj2._geometryCalloutData, comp)) return false;
                PushPullSummary summary = this._summary;
                return summary.Equals(obj2._summary, comp);
            }

            public bool Equals(TimelineNodeDetails obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._title, obj._title)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._nodeType, obj._nodeType)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._description, obj._description)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._lineItems, obj._lineItems)) return false;
                if (!_geometryCalloutData.Equals(obj._geometryCalloutData)) return false;
                return _summary.Equals(obj._summary);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as TimelineNodeDetails;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// Legend entry for one constraint kind: its label and its colour. Ordering is by the
        /// ordinal label text first, so entries with the same label are ordered by colour.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ActivityConstraintView : IEquatable<ActivityConstraintView>, System.Collections.IStructuralEquatable, IComparable<ActivityConstraintView>, IComparable, System.Collections.IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _actConstraint;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Color _color;
            public string actConstraint => _actConstraint;
            public Color color => _color;

            public ActivityConstraintView(string actConstraint, Color color) {
                this._actConstraint = actConstraint;
                this._color = color;
            }

            public int CompareTo(ActivityConstraintView obj) {
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = string.CompareOrdinal(this._actConstraint, obj._actConstraint);
                if (num != 0) return num;
                return this._color.CompareTo(obj._color, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((ActivityConstraintView)obj);
            }

            public int CompareTo(object obj, IComparer comp) { 
                var obj2 = (ActivityConstraintView)obj;
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = string.CompareOrdinal(this._actConstraint, obj2._actConstraint);
                if (num != 0) return num;
                return this._color.CompareTo(obj2._color, comp);
            }

            /// <summary>
            /// Hashes the colour first, then the label (null counts as 0), using the shared fold.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (_color.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (((this._actConstraint == null) ? 0 : this._actConstraint.GetHashCode()) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityConstraintView, string>, Unit, string, string, ActivityConstraintView>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as ActivityConstraintView;
                if (obj2 == null) return false;
                if (!string.Equals(this._actConstraint, obj2._actConstraint)) return false;
                return this._color.Equals(obj2._color, comp);
            }

            public bool Equals(ActivityConstraintView obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!string.Equals(this._actConstraint, obj._actConstraint)) return false;
                return this._color.Equals(obj._color);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as ActivityConstraintView;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// Lookup views built per schedule and read when a vertex is described.
        /// getActivityViewModel takes WBS node views, calendar views or the time colourer from
        /// here, depending on the colour mode. GlobalActivityViews and TimeColorer don't override
        /// Equals, so in equality and hashing they count by reference.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ScheduleElementViews : IEquatable<ScheduleElementViews>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GlobalActivityViews _activityViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<Types.CalendarView> _calendarViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ActivityConstraintView[] _constraintViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Types.CalendarView[] _sortedCalendarViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TypedIndexArray<WbsTrees.WbsNodeView> _wbsNodeViews;
            /// <summary>
            /// Compared and hashed through its own methods, so it must not be null for equality or
            /// hashing.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal WbsTrees.WbsNodeView _rootWbsNodeView;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimeColorer _timeColorer;
            public GlobalActivityViews activityViews => this._activityViews;
            public TypedIndexArray<Types.CalendarView> calendarViews => this._calendarViews;
            public ActivityConstraintView[] constraintViews => this._constraintViews;
            public Types.CalendarView[] sortedCalendarViews => this._sortedCalendarViews;
            public TypedIndexArray<WbsTrees.WbsNodeView> wbsNodeViews => this._wbsNodeViews;
            public WbsTrees.WbsNodeView rootWbsNodeView => this._rootWbsNodeView;
            public TimeColorer timeColorer => this._timeColorer;


            /// <summary>
            /// Takes each view as given, with no copy, so the arrays and the activity list are
            /// shared with the caller.
            /// </summary>
            public ScheduleElementViews(GlobalActivityViews activityViews, TypedIndexArray<Types.CalendarView> calendarViews, ActivityConstraintView[] constraintViews, Types.CalendarView[] sortedCalendarViews, TypedIndexArray<WbsTrees.WbsNodeView> wbsNodeViews, WbsTrees.WbsNodeView rootWbsNodeView, TimeColorer timeColorer) {
                this._activityViews = activityViews;
                this._calendarViews = calendarViews;
                this._constraintViews = constraintViews;
                this._sortedCalendarViews = sortedCalendarViews;
                this._wbsNodeViews = wbsNodeViews;
                this._rootWbsNodeView = rootWbsNodeView;
                this._timeColorer = timeColorer;
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_timeColorer) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_rootWbsNodeView.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_wbsNodeViews) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_sortedCalendarViews) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_constraintViews) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_calendarViews) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_activityViews) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<ScheduleElementViews, string>, Unit, string, string, ScheduleElementViews>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as ScheduleElementViews;
                if (obj2 == null) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._activityViews, obj2._activityViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._calendarViews, obj2._calendarViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._constraintViews, obj2._constraintViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._sortedCalendarViews, obj2._sortedCalendarViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._wbsNodeViews, obj2._wbsNodeViews)) return false;
                if (!_rootWbsNodeView.Equals(obj2._rootWbsNodeView, comp)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._timeColorer, obj2._timeColorer);
            }

            public bool Equals(ScheduleElementViews obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._activityViews, obj._activityViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._calendarViews, obj._calendarViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._constraintViews, obj._constraintViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._sortedCalendarViews, obj._sortedCalendarViews)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._wbsNodeViews, obj._wbsNodeViews)) return false;
                if (!this._rootWbsNodeView.Equals(obj._rootWbsNodeView)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._timeColorer, obj._timeColorer);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as ScheduleElementViews;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// Timeline position and selection. forNode returns the empty hover data while selectedNode
        /// is ValueNone. Otherwise forNode resolves selectedNode to the event whose schedule it
        /// checks out.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class TimelineState : IEquatable<TimelineState>, System.Collections.IStructuralEquatable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<TimelineNodePtr> _selectedNode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime _instant;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime _targetFinish;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimelineModule.RevisionSortKeys _revisionSortKeys;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ITimelineNodeDetails _nodeDetails;
            public FSharpValueOption<TimelineNodePtr> selectedNode => this._selectedNode;
            public DateTime instant => this._instant;
            public DateTime targetFinish => this._targetFinish;
            public TimelineModule.RevisionSortKeys revisionSortKeys => this._revisionSortKeys;
            public ITimelineNodeDetails nodeDetails => _nodeDetails;

            public TimelineState(FSharpValueOption<TimelineNodePtr> selectedNode, DateTime instant, DateTime targetFinish, TimelineModule.RevisionSortKeys revisionSortKeys, ITimelineNodeDetails nodeDetails) {
                this._selectedNode = selectedNode;
                this._instant = instant;
                this._targetFinish = targetFinish;
                this._revisionSortKeys = revisionSortKeys;
                this._nodeDetails = nodeDetails;
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_nodeDetails) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (_revisionSortKeys.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_targetFinish) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, (object)_instant) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (((FSharpValueOption<TimelineNodePtr>)_selectedNode).GetHashCode(comp) + (((num << 6) + (num >> 2))));
                return num;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<TimelineState, string>, Unit, string, string, TimelineState>("%+A")).Invoke(this);
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as TimelineState;
                if (obj2 == null) return false;
                // The selected node is compared first, through FSharpValueOption's comparer-taking
                // Equals. The two instants use DateTime.Equals, which compares ticks and ignores
                // Kind.
                if (!((FSharpValueOption<TimelineNodePtr>)this._selectedNode).Equals((object)obj2._selectedNode, comp)) return false;
                if (!DateTime.Equals(_instant, obj2._instant)) return false;
                if (!DateTime.Equals(_targetFinish, obj2._targetFinish)) return false;
                if (!_revisionSortKeys.Equals(obj2._revisionSortKeys, comp)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._nodeDetails, obj2._nodeDetails);
            }

            public bool Equals(TimelineState obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._selectedNode, obj._selectedNode)) return false;
                if (!DateTime.Equals(_instant, obj._instant)) return false;
                if (!DateTime.Equals(_targetFinish, obj._targetFinish)) return false;
                if (!_revisionSortKeys.Equals(obj._revisionSortKeys)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._nodeDetails, obj._nodeDetails);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as TimelineState;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// An activity the find feature is pointing at: its list handle and its optional activity,
        /// vertex and bar ids. Ordering is by handle, then by each optional id in turn, using F#
        /// ValueOption ordering, where ValueNone sorts before any ValueSome.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ActivityToFind : IEquatable<ActivityToFind>, System.Collections.IStructuralEquatable, IComparable<ActivityToFind>, IComparable, System.Collections.IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ElementHandle _handle;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<int> _activityId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<int> _vertexId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<int> _barId;

            public ElementHandle handle => this._handle;
            public FSharpValueOption<int> activityId => this._activityId;
            public FSharpValueOption<int> vertexId => this._vertexId;
            public FSharpValueOption<int> barId => this._barId;

            public ActivityToFind(ElementHandle handle, FSharpValueOption<int> activityId, FSharpValueOption<int> vertexId, FSharpValueOption<int> barId) {
                this._handle = handle;
                this._activityId = activityId;
                this._vertexId = vertexId;
                this._barId = barId;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityToFind, string>, Unit, string, string, ActivityToFind>("%+A")).Invoke(this);
            }

            public int CompareTo(ActivityToFind obj) {
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                // The handle decides first; the ids only break ties between equal handles.
                int num = this._handle.CompareTo(obj._handle, LanguagePrimitives.GenericComparer);
                if (num != 0) return num;
                num = this._activityId.CompareTo(obj._activityId, LanguagePrimitives.GenericComparer);
                if (num != 0) return num;
                num = this._vertexId.CompareTo(obj._vertexId, LanguagePrimitives.GenericComparer);
                if (num != 0) return num;
                return this._barId.CompareTo(obj._barId, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((ActivityToFind)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                var obj2 = (ActivityToFind)obj;
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = this._handle.CompareTo(obj2._handle, comp);
                if (num != 0) return num;
                num = this._activityId.CompareTo(obj2._activityId, comp);
                if (num != 0) return num;
                num = this._vertexId.CompareTo(obj2._vertexId, comp);
                if (num != 0) return num;
                return this._barId.CompareTo(obj2._barId, comp);
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (this._barId.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (this._vertexId.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (this._activityId.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (this._handle.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                return num;
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as ActivityToFind;
                if (obj2 == null) return false;
                if (!this._handle.Equals(obj2._handle, comp)) return false;
                if (!this._activityId.Equals((object)obj2._activityId, comp)) return false;
                if (!this._vertexId.Equals((object)obj2._vertexId, comp)) return false;
                return this._barId.Equals((object)obj2._barId, comp);
            }

            public bool Equals(ActivityToFind obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!this._handle.Equals(obj._handle)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._activityId, obj._activityId)) return false;
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._vertexId, obj._vertexId)) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._barId, obj._barId);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as ActivityToFind;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// State of the find feature. getActivityViewModel highlights an activity only while
        /// isActive is true and activity holds that activity's id, so clearing either one ends the
        /// highlight.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ActivityFindState : IEquatable<ActivityFindState>, System.Collections.IStructuralEquatable, IComparable<ActivityFindState>, IComparable, System.Collections.IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isActive;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _openFindSearchAutomatically;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpValueOption<ActivityToFind> _activity;

            public bool isActive => this._isActive;
            public bool openFindSearchAutomatically => this._openFindSearchAutomatically;
            public FSharpValueOption<ActivityToFind> activity => this._activity;

            public ActivityFindState(bool isActive, bool openFindSearchAutomatically, FSharpValueOption<ActivityToFind> activity) {
                this._isActive = isActive;
                this._openFindSearchAutomatically = openFindSearchAutomatically;
                this._activity = activity;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityFindState, string>, Unit, string, string, ActivityFindState>("%+A")).Invoke(this);
            }

            public int CompareTo(ActivityFindState obj) {
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                // Booleans order false before true, so an inactive state sorts before an active
                // one whose other fields are equal.
                int num = this._isActive.CompareTo(obj._isActive);
                if (num != 0) return num;
                num = this._openFindSearchAutomatically.CompareTo(obj._openFindSearchAutomatically);
                if (num != 0) return num;
                return this._activity.CompareTo(obj._activity, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((ActivityFindState)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                var obj2 = (ActivityFindState)obj;
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = this._isActive.CompareTo(obj2._isActive);
                if (num != 0) return num;
                num = this._openFindSearchAutomatically.CompareTo(obj2._openFindSearchAutomatically);
                if (num != 0) return num;
                return this._activity.CompareTo(obj2._activity, comp);
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (this._activity.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + ((_openFindSearchAutomatically ? 1 : 0) + (((num << 6) + (num >> 2))));
                num = -1640531527 + ((_isActive ? 1 : 0) + (((num << 6) + (num >> 2))));
                return num;
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as ActivityFindState;
                if (obj2 == null) return false;
                if (this._isActive != obj2._isActive) return false;
                if (this._openFindSearchAutomatically != obj2._openFindSearchAutomatically) return false;
                return this._activity.Equals((object)obj2._activity, comp);
            }

            public bool Equals(ActivityFindState obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (this._isActive != obj._isActive) return false;
                if (this._openFindSearchAutomatically != obj._openFindSearchAutomatically) return false;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._activity, obj._activity);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as ActivityFindState;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// Simulation options. target is the backward-pass target that forNode passes to the
        /// schedule checkout.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class SimulationSettings : IEquatable<SimulationSettings>, System.Collections.IStructuralEquatable, IComparable<SimulationSettings>, IComparable, System.Collections.IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Primavera.Scheduling.Engine.BackwardPassTarget _target;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ElementHandle _targetHandle;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _isEditingNearCritical;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal double _nearCriticalMaxDays;

            public Primavera.Scheduling.Engine.BackwardPassTarget target => this._target;
            public ElementHandle targetHandle => this._targetHandle;
            public bool isEditingNearCritical => this._isEditingNearCritical;
            public double nearCriticalMaxDays => this._nearCriticalMaxDays;

            public SimulationSettings(Primavera.Scheduling.Engine.BackwardPassTarget target, ElementHandle targetHandle, bool isEditingNearCritical, double nearCriticalMaxDays) {
                this._target = target;
                this._targetHandle = targetHandle;
                this._isEditingNearCritical = isEditingNearCritical;
                this._nearCriticalMaxDays = nearCriticalMaxDays;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<SimulationSettings, string>, Unit, string, string, SimulationSettings>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders two day counts. When none of &lt;, &gt; or == holds, which happens only with
            /// a NaN involved, it falls back to F# generic comparison with the given comparer.
            /// </summary>
            private static int CompareDays(double x, double y, IComparer comp) {
                if (x < y) return -1;
                if (x > y) return 1;
                if (x == y) return 0;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x, y);
            }

            public int CompareTo(SimulationSettings obj) {
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = this._target.CompareTo(obj._target, LanguagePrimitives.GenericComparer);
                if (num != 0) return num;
                num = this._targetHandle.CompareTo(obj._targetHandle, LanguagePrimitives.GenericComparer);
                if (num != 0) return num;
                num = this._isEditingNearCritical.CompareTo(obj._isEditingNearCritical);
                if (num != 0) return num;
                return CompareDays(this._nearCriticalMaxDays, obj._nearCriticalMaxDays, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((SimulationSettings)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                var obj2 = (SimulationSettings)obj;
                if (this == null) return obj == null ? 0 : -1;
                if (obj == null) return 1;
                int num = this._target.CompareTo(obj2._target, comp);
                if (num != 0) return num;
                num = this._targetHandle.CompareTo(obj2._targetHandle, comp);
                if (num != 0) return num;
                num = this._isEditingNearCritical.CompareTo(obj2._isEditingNearCritical);
                if (num != 0) return num;
                return CompareDays(this._nearCriticalMaxDays, obj2._nearCriticalMaxDays, comp);
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this == null) return 0;
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _nearCriticalMaxDays) + (((num << 6) + (num >> 2))));
                num = -1640531527 + ((_isEditingNearCritical ? 1 : 0) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (this._targetHandle.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                num = -1640531527 + (this._target.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                return num;
            }

            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                if (this == null) return obj == null;
                var obj2 = obj as SimulationSettings;
                if (obj2 == null) return false;
                if (!this._target.Equals(obj2._target, comp)) return false;
                if (!this._targetHandle.Equals(obj2._targetHandle, comp)) return false;
                if (this._isEditingNearCritical != obj2._isEditingNearCritical) return false;
                // Compared with ==, under which a NaN never equals anything, not even itself.
                return this._nearCriticalMaxDays == obj2._nearCriticalMaxDays;
            }

            public bool Equals(SimulationSettings obj) {
                if (this == null) return obj == null;
                if (obj == null) return false;
                if (!this._target.Equals(obj._target)) return false;
                if (!this._targetHandle.Equals(obj._targetHandle)) return false;
                if (this._isEditingNearCritical != obj._isEditingNearCritical) return false;
                // Compared with double.Equals, under which a NaN equals another NaN.
                return this._nearCriticalMaxDays.Equals(obj._nearCriticalMaxDays);
            }

            public sealed override bool Equals(object obj) {
                var obj2 = obj as SimulationSettings;
                return obj2 != null && Equals(obj2);
            }
        }

        /// <summary>
        /// Everything loaded for one dataset: identity, simulation settings, the unified schedule
        /// and its partitioned analysis, timeline position, schedule cache, report data and each
        /// view's state. It defines no Equals or GetHashCode, so instances compare by reference. It
        /// also answers hover queries for network vertices.
        /// </summary>
        [Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class DatasetModel : IVertexHoverDataLookup
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Guid _id;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal SimulationSettings _simulationSettings;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> _unifiedSchedule;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.PartitionedDataset _partitioned;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TimelineState _timelineState;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DelayCalculation.ScheduleInputsOutputsCache _scheduleCache;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Report.ReportData _reportView;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NetworkViewState _networkView;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal GanttViewState _ganttView;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ScheduleElementViews _scheduleElementViews;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ActivityFindState _activityFind;

            public Guid id => this._id;
            public string name => this._name;
            public SimulationSettings simulationSettings => this._simulationSettings;
            public Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule => this._unifiedSchedule;
            public DelayCalculation.PartitionedDataset partitioned => this._partitioned;
            public TimelineState timelineState => this._timelineState;
            public DelayCalculation.ScheduleInputsOutputsCache scheduleCache => this._scheduleCache;
            public Report.ReportData reportView => this._reportView;
            public NetworkViewState networkView => this._networkView;
            public GanttViewState ganttView => this._ganttView;
            public ScheduleElementViews scheduleElementViews => this._scheduleElementViews;
            public ActivityFindState activityFind => this._activityFind;

            /// <summary>
            /// Takes every part as given, with no checks. forNode reads timelineState,
            /// scheduleCache, simulationSettings and the view states without null checks, and
            /// tolerates null only for partitioned.
            /// </summary>
            public DatasetModel(Guid id, string name, SimulationSettings simulationSettings, Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule, DelayCalculation.PartitionedDataset partitioned, TimelineState timelineState, DelayCalculation.ScheduleInputsOutputsCache scheduleCache, Report.ReportData reportView, NetworkViewState networkView, GanttViewState ganttView, ScheduleElementViews scheduleElementViews, ActivityFindState activityFind) {
                this._id = id;
                this._name = name;
                this._simulationSettings = simulationSettings;
                this._unifiedSchedule = unifiedSchedule;
                this._partitioned = partitioned;
                this._timelineState = timelineState;
                this._scheduleCache = scheduleCache;
                this._reportView = reportView;
                this._networkView = networkView;
                this._ganttView = ganttView;
                this._scheduleElementViews = scheduleElementViews;
                this._activityFind = activityFind;
            }

            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<DatasetModel, string>, Unit, string, string, DatasetModel>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Hover queries go to VertexHoverData.forNode with this model, which reads the
            /// timeline selection, partitioned data, schedule cache and view states from it.
            /// </summary>
            Da.Shared.VertexHoverData IVertexHoverDataLookup.Query(int vertexId) {
                return VertexHoverData.forNode(this, vertexId);
            }
        }

        /// <summary>
        /// The single section of GlobalActivityViews. It has no header item and uses the views
        /// array itself as its elements, so element indexes equal row indexes.
        /// </summary>
        [Serializable]
        internal sealed class GlobalActivityViewsSection : IListSection
        {
            /// <summary>
            /// Back reference to the owning list, read on each access so the section follows its
            /// views array.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public GlobalActivityViews @this;

            object IListSection.SectionItem => null;
            IList IListSection.Elements => @this.views;
        }

        public static partial class TimelineNodeDetailsModule
        {
            public static ITimelineNodeDetails emptyNodeDetails => Da.Startup.Annotations.emptyNodeDetails;

            public static TimelineNodeDetails empty => Da.Startup.Annotations.emptyTimelineNodeDetails;

            /// <summary>
            /// Wraps the array in a one-section source without copying it, so later changes to the
            /// array show through the source.
            /// </summary>
            internal static IListSource getFlatListSource<T>(Guid id, T[] elements) {
                return new FlatListSource<T>(id, elements);
            }

            internal static HashSet<int> selectedPageIds => Da.Startup.Annotations.idSet;

            /// <summary>
            /// Maps a handle into a node's line-item list back to an activity id. Structure-change
            /// lists use both parts of the handle. The other list kinds read section 0 and ignore
            /// handle.sectionIdx. Empty line items and any unhandled kind give ValueNone.
            /// </summary>
            public static FSharpValueOption<int> getLineItemActivityId(TimelineNodeDetails details, Simulation.DiffSimulation simulation, ElementHandle handle) {
                var items = details.lineItems;
                if (items is EmptyLineItems) {
                    return FSharpValueOption<int>.ValueNone;
                }
                // Elements are cast to the expected row type, so a source holding other element
                // types throws InvalidCastException. A handle part out of range throws from the
                // list indexing.
                if (items is StructureChangesLineItems structureChangesItems) {
                    var sections = structureChangesItems.structureChangesListSource.Sections;
                    var section = sections[handle.sectionIdx];
                    var element = (ActivityOrRelationshipLineItem)section.Elements[handle.elementIdx];
                    // The id comes from the row's activity view, so a row whose view has no id,
                    // such as the project finish row, yields ValueNone.
                    return element.activityView.id;
                }
                if (items is ActivitiesListLineItems activitiesListItems) {
                    var section = activitiesListItems.activitiesListSource.Sections[0];
                    // Activity rows sit in a single section, so only the element index matters.
                    var element = (ActivityLineItem)section.Elements[handle.elementIdx];
                    return element.activityView.id;
                }
                if (items is ActivityDelayListLineItems activityDelaysListItems) {
                    var section = activityDelaysListItems.activitiyDelaysListSource.Sections[0];
                    var element = (ActivityOrDelayLineItem)section.Elements[handle.elementIdx];
                    return element.activityView.id;
                }
                if (items is RelationshipsListLineItems relationshipListItems) {
                    var section = relationshipListItems.relationshipsListSource.Sections[0];
                    var element = (ActivityOrRelationshipLineItem)section.Elements[handle.elementIdx];
                    return element.activityView.id;
                }
                return FSharpValueOption<int>.ValueNone;
            }

            /// <summary>
            /// Header item of a category section: the category text and a number. Ordering is by
            /// ordinal category, then number.
            /// </summary>
            [Serializable]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
            public sealed class SectionCategoryHeader : IEquatable<SectionCategoryHeader>, System.Collections.IStructuralEquatable, IComparable<SectionCategoryHeader>, IComparable, System.Collections.IStructuralComparable
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string _category;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int _number;

                public string category => this._category;
                public int number => this._number;

                public SectionCategoryHeader(string category, int number) {
                    this._category = category;
                    this._number = number;
                }

                public int CompareTo(SectionCategoryHeader obj) {
                    if (this == null) return obj == null ? 0 : -1;
                    if (obj == null) return 1;
                    int num = string.CompareOrdinal(this._category, obj._category);
                    if (num != 0) return num;
                    return this._number.CompareTo(obj._number);
                }

                public int CompareTo(object obj) {
                    return CompareTo((SectionCategoryHeader)obj);
                }

                public int CompareTo(object obj, IComparer comp) {
                    var obj2 = (SectionCategoryHeader)obj;
                    if (this == null) return obj == null ? 0 : -1;
                    if (obj == null) return 1;
                    int num = string.CompareOrdinal(_category, obj2._category);
                    if (num != 0) return num;
                    return _number.CompareTo(obj2._number);
                }

                /// <summary>
                /// Folds the number first, then the category's string hash (null counts as 0).
                /// </summary>
                public int GetHashCode(IEqualityComparer comp) {
                    if (this == null) return 0;
                    int num = 0;
                    num = -1640531527 + (_number + (((num << 6) + (num >> 2))));
                    num = -1640531527 + (((_category == null) ? 0 : _category.GetHashCode()) + (((num << 6) + (num >> 2))));
                    return num;
                }

                public override string ToString() {
                    return PrintFormatToString(new PrintfFormat<FSharpFunc<SectionCategoryHeader, string>, Unit, string, string, SectionCategoryHeader>("%+A")).Invoke(this);
                }

                public sealed override int GetHashCode() {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(object obj, IEqualityComparer comp) {
                    if (this == null) return obj == null;
                    var obj2 = obj as SectionCategoryHeader;
                    if (obj2 == null) return false;
                    if (!string.Equals(_category, obj2._category)) return false;
                    return _number == obj2._number;
                }

                public bool Equals(SectionCategoryHeader obj) {
                    if (this == null) return obj == null;
                    if (obj == null) return false;
                    if (!string.Equals(this._category, obj._category)) return false;
                    return this._number == obj._number;
                }

                public sealed override bool Equals(object obj) {
                    var obj2 = obj as SectionCategoryHeader;
                    return obj2 != null && Equals(obj2);
                }
            }

            /// <summary>
            /// Details of a node with nothing to show. It reports no callout data, unlike
            /// TimelineNodeDetails.
            /// </summary>
            [Serializable]
            internal sealed class EmptyNodeDetails : ITimelineNodeDetails
            {
                FSharpValueOption<GeometryCalloutData> ITimelineNodeDetails.CalloutData => FSharpValueOption<GeometryCalloutData>.ValueNone;
            }

            /// No description / no line items (the empty details).
            [Serializable]
            public sealed class EmptyDescription : ITimelineEventDescription { }

            /// <summary>
            /// Marks a node with no line items; getLineItemActivityId returns ValueNone for it
            /// before reading any list.
            /// </summary>
            [Serializable]
            public sealed class EmptyLineItems : ITimelineEventLineItems { }

            /// The counts of a network revision (structure change or inversion).
            public sealed record NetworkRevisionDescription(int numAddedActs, int numRemovedActs, int numAddedRels, int numRemovedRels, bool isInversion)
                : FsRecord, ITimelineEventDescription;

            /// <summary>
            /// The line-item lists of a node. getLineItemActivityId tells them apart by record type
            /// and casts their elements to the row types that follow.
            /// </summary>
            public sealed record StructureChangesLineItems(IListSource structureChangesListSource) : FsRecord, ITimelineEventLineItems;
            public sealed record ActivitiesListLineItems(IListSource activitiesListSource) : FsRecord, ITimelineEventLineItems;
            public sealed record ActivityDelayListLineItems(IListSource activitiyDelaysListSource) : FsRecord, ITimelineEventLineItems;
            public sealed record RelationshipsListLineItems(IListSource relationshipsListSource) : FsRecord, ITimelineEventLineItems;
            /// <summary>
            /// Rows that pair a list entry with its activity view; getLineItemActivityId returns
            /// that view's id.
            /// </summary>
            public sealed record ActivityLineItem(Types.GlobalActivityView activityView) : FsRecord;
            public sealed record ActivityOrDelayLineItem(Types.GlobalActivityView activityView) : FsRecord;

            /// A section under a category header (the header is the section item).
            [Serializable]
            internal sealed class CategorySection : IListSection
            {
                /// <summary>
                /// Exposed as the section item, so each section carries its category header.
                /// </summary>
                internal SectionCategoryHeader header;
                /// <summary>
                /// Any IList; rows are read by index through IListSection.Elements.
                /// </summary>
                internal IList elements;
                internal CategorySection(SectionCategoryHeader header, IList elements) { this.header = header; this.elements = elements; }
                object IListSection.SectionItem => header;
                IList IListSection.Elements => elements;
            }

            [Serializable]
            internal sealed class SectionedListSource : IListSource
            {
                internal Guid id;
                /// <summary>
                /// Indexed by handle.sectionIdx when a row of this source is looked up.
                /// </summary>
                internal IListSection[] sections;
                internal SectionedListSource(Guid id, IListSection[] sections) { this.id = id; this.sections = sections; }
                Guid IListSource.Id => id;
                IReadOnlyList<IListSection> IListSource.Sections => sections;
            }

            [Serializable]
            internal sealed partial class FlatListSection<T> : IListSection
            {
                /// <summary>
                /// The array itself is exposed as the section's IList, with no header item.
                /// </summary>
                public T[] elements;

                internal FlatListSection(T[] elements) {
                    this.elements = elements;
                }

                object IListSection.SectionItem => null;
                IList IListSection.Elements => elements;
            }

            [Serializable]
            internal sealed partial class FlatListSource<T> : IListSource
            {
                /// <summary>
                /// Identity and rows of a source with a single header-less section.
                /// </summary>
                public Guid id;
                public T[] elements;

                internal FlatListSource(Guid id, T[] elements) {
                    this.id = id;
                    this.elements = elements;
                }

                Guid IListSource.Id => id;
                /// <summary>
                /// Builds a new section array and a new FlatListSection on every read, each
                /// wrapping the same elements array. Readers get the same contents but never the
                /// same section object twice.
                /// </summary>
                IReadOnlyList<IListSection> IListSource.Sections => new IListSection[] { new FlatListSection<T>(elements) };
            }

            /// <summary>
            /// An F# function value that views a section's elements as
            /// ActivityOrRelationshipLineItem rows. Seq.cast is lazy, so an element of the wrong
            /// type throws only when the sequence is enumerated. Instance is the single shared
            /// value.
            /// </summary>
            [Serializable]
            internal sealed class SectionLineItemsCast : FSharpFunc<IListSection, IEnumerable<ActivityOrRelationshipLineItem>>
            {
                internal SectionLineItemsCast() {
                }

                public override IEnumerable<ActivityOrRelationshipLineItem> Invoke(IListSection section) {
                    IList elements = section.Elements;
                    return SeqModule.Cast<ActivityOrRelationshipLineItem>(elements);
                }

                internal static readonly SectionLineItemsCast Instance = new SectionLineItemsCast();
            }

            [Serializable]
            public partial class ActivityOrRelationshipLineItem : INotifyPropertyChanged
            {
                /// <summary>
                /// relType, lineType, id and activityView are fixed at construction. The two
                /// highlight flags and isCalloutVisible start false and hold view state.
                /// activityView gives getLineItemActivityId its activity id.
                /// </summary>
                internal string relType;
                internal StructureChangesLineItemType lineType;
                internal bool isHighlightedRel;
                internal bool isHighlightedAct;
                internal FSharpValueOption<int> id;
                internal Types.GlobalActivityView activityView;
                /// <summary>
                /// Backs PropertyChanged: handlers are added to and removed from its published
                /// event.
                /// </summary>
                internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> propertyChangedEvent = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
                internal bool isCalloutVisible;

                internal ActivityOrRelationshipLineItem(string relType, StructureChangesLineItemType lineType, FSharpValueOption<int> id, Types.GlobalActivityView activityView) {
                    this.relType = relType;
                    this.lineType = lineType;
                    this.id = id;
                    this.activityView = activityView;
                }

                public event PropertyChangedEventHandler PropertyChanged {
                    add => propertyChangedEvent.Publish.AddHandler(value);
                    remove => propertyChangedEvent.Publish.RemoveHandler(value);
                }
            }
        }

        public static partial class VertexHoverData
        {
            internal static ActivityViewModel emptyActivityViewModel => Da.Startup.Annotations.emptyActivityViewModel;

            /// <summary>
            /// Returned by forNode whenever no hover pane can be built.
            /// </summary>
            public static Da.Shared.VertexHoverData empty => Da.Startup.Annotations.emptyVertexHoverData;

            /// The predecessor vertices of a tree node: its tree parent and its non-tree parents, through existing
            /// relationships, hammocks left out; a master-source parent stands for the project start (no activity).
            internal static void addPredecessorIdPairs(TypedIndexArray<Primavera.Scheduling.RelationshipInputs> predRelationships, NetworkRenderInputs networkRendering, Trees.TreeNode treeNode, List<VertexEdgeIdPair> predecessorIdPairs, Unit unitVar) {
                // Copies the non-tree parents so that inserting the tree parent at position 0
                // doesn't change the node's own list. The result lists the tree parent first, then
                // the non-tree parents in their stored order.
                var parentEdges = new List<Trees.TreeEdge>(treeNode.nonTreeParents);
                if (treeNode.parent.IsSome) parentEdges.Insert(0, treeNode.parent.Item);
                foreach (var parentEdge in parentEdges) {
                    int vertexId = parentEdge.parent.nodeId;
                    // A negative relationship id marks an edge with no relationship. It is
                    // reported with a null edge id instead of being looked up, since a negative
                    // index would throw.
                    if (parentEdge.relId < 0) {
                        predecessorIdPairs.Add(new VertexEdgeIdPair(vertexId, null));
                        continue;
                    }
                    var rel = predRelationships.rawArrayUnsafe[parentEdge.relId];
                    // Masks the packed relationship field with Int32.MinValue, which is its sign
                    // bit. Relationships without that bit set are skipped, and so are parents
                    // drawn as hammocks.
                    if ((rel.exists_ignored_hasLag_unused_isFinal_relType_id & Int32.MinValue) != 0) {
                        if (networkRendering.VertexData[vertexId].style != VertexStyle.Hammock) {
                            // The pair carries the relationship's other-end activity id as its
                            // edge id.
                            predecessorIdPairs.Add(new VertexEdgeIdPair(vertexId, FSharpOption<int>.Some(rel.OtherActivityId)));
                        }
                    }
                }
            }

            /// The hover pane of a network vertex, at the timeline node selected: the activity (or the chain of
            /// activities) with its dates, colour label and criticality, and its predecessor and successor vertices.
            public static Da.Shared.VertexHoverData forNode(DatasetModel model, int vertexId) {
                // Returns the empty hover data while no timeline node is selected or the dataset
                // has no partitioned data.
                var selected = model.timelineState.selectedNode;
                var partitioned = model.partitioned;
                if (selected.IsNone || partitioned == null) return empty;
                // The selected node is resolved to its event, whose schedule inputs and outputs
                // are checked out. The using declaration disposes the checkout when forNode
                // returns, so everything taken from it is read before then.
                var ptr = TimelineDetails.getEventPtr(selected.Item);
                using var inputsOutputs = DelayCalculation.checkOutWithOutputs(model.scheduleCache, ptr, partitioned, model.simulationSettings.target, null);
                var inputs = inputsOutputs.inputs;
                // The visual structure belongs to the structure of the checked-out inputs. Without
                // one, or with a vertex id outside its tree, there is nothing to describe.
                var visual = partitioned.analyzed.structures.rawArrayUnsafe[inputs.structure].visual;
                if (visual.IsNone || vertexId < 0 || vertexId >= visual.Item.tree.nodesById.rawArrayUnsafe.Length) return empty;
                var rendering = visual.Item.rendering;
                var treeNode = visual.Item.tree.nodesById.rawArrayUnsafe[vertexId];
                var schedule = partitioned.unified.schedule;
                // Forward-pass remaining dates and backward-pass total floats feed the activity
                // models.
                var forward = inputsOutputs.outputs.forwardPass;
                var backward = inputsOutputs.outputs.backwardPass;
                var preds = inputs.predecessorRelationships.rawArrayUnsafe;
                // a relationship's float, biased to its successor: the successor's start float, while the relationship is active
                var relFloats = new TypedIndexArray<int>(System.Array.ConvertAll(schedule.network.unifiedRels.rawArrayUnsafe, r => backward.actStartTotalFloats.rawArrayUnsafe[r.succActId]));
                // Marks whether each predecessor relationship is active, by relationship id.
                // getActivityChainViewModel treats an inactive relationship as having unlimited
                // float.
                var relIsActive = new TypedIndexArray<bool>(System.Array.ConvertAll(preds, r => r.IsActive));
                VertexViewModel vertex;
                // Single activities and simple chains get a model, and any other node type gets
                // the empty activity model. For every node type, the predecessor and successor
                // lists are still built.
                switch (treeNode.nodeType) {
                    case Trees.NodeType.Activity activity: {
                        int actId = activity.item;
                        // An activity with an actual finish gets Int32.MaxValue, which never
                        // counts as critical. Otherwise the slack is the smaller of its start and
                        // finish total floats. Example: floats 3 and 5 give 3, which is
                        // near-critical when showNearCritical is on and the threshold is 3 or
                        // more, and normal otherwise.
                        int slack = inputs.activities.rawArrayUnsafe[actId].actualFinish < Int32.MaxValue ? Int32.MaxValue
                            : Math.Min(backward.actStartTotalFloats.rawArrayUnsafe[actId], backward.actFinishTotalFloats.rawArrayUnsafe[actId]);
                        var glowStyle = slack <= 0 ? OverlayNodeGlowStyle.Critical
                            : model.networkView.showNearCritical && slack <= model.networkView.nearCriticalThreshold ? OverlayNodeGlowStyle.NearCritical : OverlayNodeGlowStyle.Normal;
                        // A single activity has no incoming edge drawn in the pane, so its edge
                        // style is NoOverlay.
                        vertex = VertexViewModel.NewActivityViewModel(getActivityViewModel(model, schedule.baseDate, schedule.network, inputs, backward.actStartTotalFloats, backward.actFinishTotalFloats,
                            forward.actRemStarts, forward.actRemFinishes, glowStyle, OverlayEdgeStyle.NoOverlay, actId));
                        break;
                    }
                    case Trees.NodeType.SimpleChain:
                        // Hands the chain the per-relationship floats and active flags built
                        // above, so each link can style its incoming edge.
                        vertex = getActivityChainViewModel(model, schedule.baseDate, schedule.network, schedule.network.unifiedRels, inputs, backward.actStartTotalFloats, backward.actFinishTotalFloats,
                            relFloats, relIsActive, forward.actStatuses, forward.actRemStarts, forward.actRemFinishes, treeNode.nodeType, null);
                        break;
                    default:
                        vertex = VertexViewModel.NewActivityViewModel(emptyActivityViewModel);
                        break;
                }
                // Predecessors come from the node's parent edges. Successors come from its tree
                // children, then its non-tree children, in that order.
                var predecessorIdPairs = new List<VertexEdgeIdPair>();
                addPredecessorIdPairs(inputs.predecessorRelationships, rendering, treeNode, predecessorIdPairs, null);
                var successorIdPairs = new List<VertexEdgeIdPair>();
                var collector = new SuccessorIdPairCollector(inputs.predecessorRelationships, visual.Item, rendering, successorIdPairs);
                foreach (var edge in treeNode.children) collector.Invoke(edge);
                foreach (var edge in treeNode.nonTreeChildren) collector.Invoke(edge);
                return new Da.Shared.VertexHoverData(vertex, predecessorIdPairs, successorIdPairs);
            }

            /// <summary>
            /// Builds the pane model of one activity. The shown start is the actual start when one
            /// is recorded, otherwise the forward pass's remaining start, and the finish is chosen
            /// the same way; both are minutes after baseDate. The colour follows the network view's
            /// colour mode, and the find highlight is set when the find feature points at this
            /// activity. Both callers pass the backward-pass start and finish floats as the two
            /// driving-date arrays.
            /// </summary>
            internal static ActivityViewModel getActivityViewModel(DatasetModel model, DateTime baseDate, Types.UnifiedNetwork globalNetwork, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs, TypedIndexArray<int> actRelForwDrivingDates, TypedIndexArray<int> actRelBackDrivingDates, TypedIndexArray<int> actRemStarts, TypedIndexArray<int> actRemFinishes, OverlayNodeGlowStyle glowStyle, OverlayEdgeStyle predEdgeStyle, int actId) {
                var act = inputs.activities.rawArrayUnsafe[actId];
                var (actualStart, hasAct, actualFinish, hasActualFinish, minDrivingDate, remaining_duration) =
                    new System.Func<(DateTime, bool, DateTime, bool, int, int)>(() => {
                        DateTime start;
                        // For one value of the low three bits of the packed type field, the start
                        // is set to DateTime.MaxValue, and for another value the finish is. The
                        // has-date flags below treat DateTime.MaxValue as no date.
                        if ((act.predsOffset_activityType & 7) == 2)
                        {
                            start = DateTime.MaxValue;
                        }
                        else if (act.actualStart < Int32.MaxValue)
                        {
                            // Int32.MaxValue in actualStart means that no actual start was
                            // recorded. A recorded value counts minutes after baseDate; 1440, for
                            // example, gives baseDate plus one day.
                            int startTime = act.actualStart;
                            start = baseDate.AddMinutes(startTime);
                        }
                        else
                        {
                            // Without an actual start, the forward pass's remaining start is shown
                            // instead.
                            int startTime = actRemStarts.rawArrayUnsafe[actId];
                            start = baseDate.AddMinutes(startTime);
                        }
                        DateTime finish;
                        if ((act.predsOffset_activityType & 7) == 1)
                        {
                            finish = DateTime.MaxValue;
                        }
                        else if (act.actualFinish < Int32.MaxValue)
                        {
                            int finishTime = act.actualFinish;
                            finish = baseDate.AddMinutes(finishTime);
                        }
                        else
                        {
                            int finishTime = actRemFinishes.rawArrayUnsafe[actId];
                            finish = baseDate.AddMinutes(finishTime);
                        }
                        // minDrivingDate is the smaller of the two arrays' values for this
                        // activity: a start float of 4 and a finish float of 2 give 2.
                        int startValue = actRelForwDrivingDates.rawArrayUnsafe[actId];
                        int finishValue = actRelBackDrivingDates.rawArrayUnsafe[actId];
                        int minDate;
                        if (startValue < finishValue)
                        {
                            minDate = startValue;
                        }
                        else
                        {
                            minDate = finishValue;
                        }
                        int remaining = act.remainingDuration;

                        // The second and fourth values record whether actual dates were recorded,
                        // separately from the DateTime.MaxValue placeholder set above.
                        return (start, (act.actualStart < Int32.MaxValue), finish, (act.actualFinish < Int32.MaxValue), minDate, remaining);
                    })();

                (Color color, string wbsCode, string wbsName, string calendar, _, string constraint) =
                    new System.Func<(Color, string, string, string, string, string)>(() =>
                    {
                        (Color, string, string, string, string, string) tuple;
                        // Colour-mode tags: 1 uses the colour, code and name of the WBS node's
                        // lowest visible ancestor; 2 uses the activity's calendar colour and name;
                        // 3 uses the constraint colour and label; 4 and 5 use the month colour of
                        // the start or finish chosen above. Any other tag gives gray with empty
                        // labels.
                        switch (model.networkView.colorsMode.Tag) {
                            case 1: {
                                var wbsNodeId = inputs.activityWbsNodes.rawArrayUnsafe[actId];
                                var wbsNodeView = model.scheduleElementViews.wbsNodeViews.rawArrayUnsafe[wbsNodeId];
                                // Goes from the activity's own WBS node to its lowest visible
                                // ancestor, so activities take the colour of the ancestor that is
                                // shown.
                                var rootWbsNodeId = wbsNodeView.mutableVm.lowestVisibleAncestorId;
                                var rootWbsNodeView = model.scheduleElementViews.wbsNodeViews.rawArrayUnsafe[rootWbsNodeId];
                                tuple = (rootWbsNodeView.mutableVm.color, rootWbsNodeView.code, rootWbsNodeView.mutableVm.name, "", "", "");
                                break;
                            }
                            case 2: {
                                // The activity's calendar id picks a calendar version, whose id in
                                // turn indexes the calendar views.
                                var calendarVersion = inputs.calendarVersions.rawArrayUnsafe[act.calendarId];
                                var calendarView = model.scheduleElementViews.calendarViews.rawArrayUnsafe[calendarVersion.id];
                                tuple = (calendarView.color, "", "", calendarView.calendar.calName, "", "");
                                break;
                            }
                            case 3: {
                                tuple = getActivityConstraintLabel(inputs, actId);
                                break;
                            }
                            case 4: {
                                // Colours by the start computed above, actual or remaining. A
                                // DateTime.MaxValue start lies past every colour year and comes
                                // back gray.
                                var earlyStart = model.scheduleElementViews.timeColorer.GetColor(actualStart);
                                // The month label goes in the fifth slot, which the deconstruction
                                // above discards, so only the colour reaches the model.
                                tuple = (earlyStart, "", "", "", model.scheduleElementViews.timeColorer.GetLabel(actualStart), "");
                                break;
                            }
                            case 5: {
                                var earlyFinish = model.scheduleElementViews.timeColorer.GetColor(actualFinish);
                                tuple = (earlyFinish, "", "", "", model.scheduleElementViews.timeColorer.GetLabel(actualFinish), "");
                                break;
                            }
                            default: {
                                tuple = (Helpers.Colors.gray, "", "", "", "", "");
                                break;
                            }
                        }

                        return tuple;
                    })();

                // The find highlight needs an active find, an activity to find that has an id, and
                // that id equal to actId.
                var activityToFind = model.activityFind.activity;
                bool doHighlightByHover = activityToFind.IsSome && activityToFind.Item.activityId.IsSome && model.activityFind.isActive && activityToFind.Item.activityId.Item == actId;
                var actId5 = FSharpValueOption<int>.NewValueSome(actId);
                var name1 = globalNetwork.activityCodes.rawArrayUnsafe[actId];
                // The name goes through the inputs' name index into the network's shared name
                // table, as in GlobalActivityViews.
                var name2 = globalNetwork.activityNames.rawArrayUnsafe[inputs.activityNames.rawArrayUnsafe[actId]];
                // A date counts as actual only when it was recorded and is not the
                // DateTime.MaxValue placeholder set above.
                bool hasActualStartDate = hasAct && !DateTime.Equals(actualStart, DateTime.MaxValue);
                bool hasActualFinishDate = hasActualFinish && !DateTime.Equals(actualFinish, DateTime.MaxValue);

                return new ActivityViewModel(actId5, name1, name2, color, wbsCode, wbsName, calendar, constraint, actualStart, actualFinish, hasActualStartDate, hasActualFinishDate, minDrivingDate, remaining_duration, glowStyle, predEdgeStyle, doHighlightByHover);
            }

            /// <summary>
            /// Builds the pane model of a simple chain: one activity model per link, each with its
            /// own glow and the style of the edge into it, returned in reverse link order.
            /// matchValue must be a SimpleChain node type; any other case throws
            /// InvalidCastException at the cast.
            /// </summary>
            internal static VertexViewModel getActivityChainViewModel(DatasetModel model, DateTime baseDate, Types.UnifiedNetwork globalNetwork, TypedIndexArray<Types.UnifiedRel> globalRels, Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs, TypedIndexArray<int> actRelForwDrivingDates, TypedIndexArray<int> actRelBackDrivingDates, TypedIndexArray<int> relSuccBiasedFloats, TypedIndexArray<bool> relDrivingDateIsActive, TypedIndexArray<Primavera.Scheduling.ActivityStatus> actStatuses, TypedIndexArray<int> actRemStarts, TypedIndexArray<int> actRemFinishes, Trees.NodeType matchValue, Unit unitVar) {
                var nodeType10 = (Trees.NodeType.SimpleChain)matchValue;

                var array10 = nodeType10.item;
                // A null link array throws ArgumentNullException before any model is built.
                if (array10 == null) {
                    throw new System.ArgumentNullException("array");
                }

                var array13 = new ActivityViewModel[array10.Length];
                for (int i = 0; i < array13.Length; ++i) {
                    var link = array10[i];
                    var actId = link.activityId;
                    var activity = inputs.activities.rawArrayUnsafe[actId];
                    // As in forNode, an activity with an actual finish gets Int32.MaxValue and so
                    // never glows; otherwise the smaller of its two floats decides.
                    int encodedSlot = activity.actualFinish < Int32.MaxValue
                        ? Int32.MaxValue
                        : Math.Min(actRelForwDrivingDates.rawArrayUnsafe[actId], actRelBackDrivingDates.rawArrayUnsafe[actId]);
                    var glowStyle =
                        (encodedSlot <= 0
                            ? OverlayNodeGlowStyle.Critical
                            : (model.networkView.showNearCritical && encodedSlot <= model.networkView.nearCriticalThreshold ? OverlayNodeGlowStyle.NearCritical : OverlayNodeGlowStyle.Normal));

                    var predecessorRelationshipId = link.predRelationshipId;
                    OverlayEdgeStyle predecessorEdgeStyle;
                    // A link with a predecessor relationship styles its incoming edge by that
                    // relationship's successor-biased float, or by Int32.MaxValue when the
                    // relationship is inactive. A link without a predecessor relationship gets
                    // NoOverlay.
                    if (predecessorRelationshipId.IsSome) {
                        int relId = predecessorRelationshipId.Item;
                        // Example: an active relationship whose successor has start float 0 draws
                        // as Critical. With float 4, a threshold of 5 and showNearCritical on, it
                        // draws as NearCritical. An inactive relationship draws as Normal unless
                        // the threshold is Int32.MaxValue.
                        int relFloat = relDrivingDateIsActive.rawArrayUnsafe[relId] ? relSuccBiasedFloats.rawArrayUnsafe[relId] : Int32.MaxValue;
                        predecessorEdgeStyle =
                            (relFloat <= 0
                                ? OverlayEdgeStyle.Critical
                                : (model.networkView.showNearCritical && relFloat <= model.networkView.nearCriticalThreshold ? OverlayEdgeStyle.NearCritical : OverlayEdgeStyle.Normal));
                    }
                    else {
                        predecessorEdgeStyle = OverlayEdgeStyle.NoOverlay;
                    }

                    array13[i] = getActivityViewModel(model, baseDate, globalNetwork, inputs, actRelForwDrivingDates, actRelBackDrivingDates, actRemStarts, actRemFinishes, glowStyle, predecessorEdgeStyle, actId);
                }

                var actViews = array13;
                // Reversing puts the chain's first link, the one chainFirstActivity reports as
                // reached by incoming relationships, last in the returned array.
                System.Array.Reverse(actViews);
                return VertexViewModel.NewActivityChainViewModel(new ActivityChainViewModel(actViews));
            }

            /// <summary>
            /// Gives the colour and label of an activity's constraint in the first and sixth slots
            /// of the six-field tuple that getActivityViewModel expects, leaving the other slots
            /// empty. Dates are formatted by the shared helper that includes the year.
            /// </summary>
            internal static (Color, string, string, string, string, string) getActivityConstraintLabel(Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs, int actId) {
                string niceDate(DateTime dt) => Da.Shared.Helpers.getNiceDateTimeStringWithYear(dt);

                // Formats the late half of a constraint pair. Anything that isn't FinishOnOrBefore
                // is cast as StartOnOrBefore.
                string lateDateLabel(Primavera.LateDateConstraint late) {
                    if (late is Primavera.LateDateConstraint.FinishOnOrBefore lateFinish) {
                        return $"Finish On Or Before {niceDate(lateFinish.Item)}";
                    }
                    return $"Start On Or Before {niceDate(((Primavera.LateDateConstraint.StartOnOrBefore)late).Item)}";
                }

                (Color color, string label) view;
                var constraint = inputs.activityConstraints.rawArrayUnsafe[actId];
                // Tags 1 to 4 hold one date each. Tag 5 holds an early-date constraint with an
                // optional late one, and tag 6 a late-date constraint with an optional early one.
                // Tag 7 is as late as possible, and any other tag reads as as soon as possible.
                switch (constraint.Tag) {
                    case 1: {
                        var startOn = (Primavera.ActivityConstraint.StartOn)constraint;
                        view = (ActivityConstraintColors.startOn, $"Start On {niceDate(startOn.Item)}");
                        break;
                    }
                    case 2: {
                        var finishOn = (Primavera.ActivityConstraint.FinishOn)constraint;
                        view = (ActivityConstraintColors.finishOn, $"Finish On {niceDate(finishOn.Item)}");
                        break;
                    }
                    case 3: {
                        var mandatoryStart = (Primavera.ActivityConstraint.MandatoryStart)constraint;
                        view = (ActivityConstraintColors.mandatoryStartOn, $"Mandatory Start On {niceDate(mandatoryStart.Item)}");
                        break;
                    }
                    case 4: {
                        var mandatoryFinish = (Primavera.ActivityConstraint.MandatoryFinish)constraint;
                        view = (ActivityConstraintColors.mandatoryFinishOn, $"Mandatory Finish On {niceDate(mandatoryFinish.Item)}");
                        break;
                    }
                    // An early-date constraint takes the early colour, and the paired late
                    // constraint, when present, is appended in parentheses. Example: start on or
                    // after D paired with finish on or before E reads "Start On Or After D (and
                    // Finish On Or Before E)".
                    case 5: {
                        var earlyDate = ((Primavera.ActivityConstraint.EarlyDate)constraint).Item;
                        var lateOfEarly = earlyDate.Item2;
                        if (earlyDate.Item1 is Primavera.EarlyDateConstraint.FinishOnOrAfter earlyFinish) {
                            view = lateOfEarly.IsSome
                                ? (ActivityConstraintColors.finishOnOrAfter, $"Finish On Or After {niceDate(earlyFinish.Item)} (and {lateDateLabel(lateOfEarly.Item)})")
                                : (ActivityConstraintColors.finishOnOrAfter, $"Finish On Or After {niceDate(earlyFinish.Item)}");
                        }
                        else {
                            var earlyStart = (Primavera.EarlyDateConstraint.StartOnOrAfter)earlyDate.Item1;
                            view = lateOfEarly.IsSome
                                ? (ActivityConstraintColors.startOnOrAfter, $"Start On Or After {niceDate(earlyStart.Item)} (and {lateDateLabel(lateOfEarly.Item)})")
                                : (ActivityConstraintColors.startOnOrAfter, $"Start On Or After {niceDate(earlyStart.Item)}");
                        }
                        break;
                    }
                    // A lone late-date constraint takes the late colour. When paired with an early
                    // one, it is labelled and coloured from the early half first, so the same pair
                    // reads alike whether stored under tag 5 or tag 6.
                    case 6: {
                        var lateDate = ((Primavera.ActivityConstraint.LateDate)constraint).Item;
                        var earlyOfLate = lateDate.Item2;
                        if (earlyOfLate.IsNone) {
                            if (lateDate.Item1 is Primavera.LateDateConstraint.FinishOnOrBefore lateOnlyFinish) {
                                view = (ActivityConstraintColors.finishOnOrBefore, $"Finish On Or Before {niceDate(lateOnlyFinish.Item)}");
                            }
                            else {
                                var lateOnlyStart = (Primavera.LateDateConstraint.StartOnOrBefore)lateDate.Item1;
                                view = (ActivityConstraintColors.startOnOrBefore, $"Start On Or Before {niceDate(lateOnlyStart.Item)}");
                            }
                        }
                        else if (earlyOfLate.Item is Primavera.EarlyDateConstraint.FinishOnOrAfter pairedFinish) {
                            view = (ActivityConstraintColors.finishOnOrAfter, $"Finish On Or After {niceDate(pairedFinish.Item)} (and {lateDateLabel(lateDate.Item1)})");
                        }
                        else {
                            var pairedStart = (Primavera.EarlyDateConstraint.StartOnOrAfter)earlyOfLate.Item;
                            view = (ActivityConstraintColors.startOnOrAfter, $"Start On Or After {niceDate(pairedStart.Item)} (and {lateDateLabel(lateDate.Item1)})");
                        }
                        break;
                    }
                    case 7: {
                        view = (ActivityConstraintColors.alap, "As Late As Possible");
                        break;
                    }
                    default: {
                        view = (ActivityConstraintColors.asap, "As Soon As Possible");
                        break;
                    }
                }
                return (view.color, "", "", "", "", view.label);
            }

            /// The activity a relationship into a tree node reaches: the node's activity, or the first of its chain.
            internal static int chainFirstActivity(Trees.TreeNode node) =>
                node.nodeType is Trees.NodeType.SimpleChain chain ? chain.item[0].activityId : ((Trees.NodeType.Activity)node.nodeType).item;

            /// <summary>
            /// Collects the successor vertices of a tree node as an F# function value that forNode
            /// applies to each child edge. An edge without a relationship points to the tree's
            /// master sink. Other edges are kept only when their relationship has the sign bit set
            /// and the child is not drawn as a hammock.
            /// </summary>
            [Serializable]
            internal sealed class SuccessorIdPairCollector : FSharpFunc<Trees.TreeEdge, Unit>
            {
                public TypedIndexArray<Primavera.Scheduling.RelationshipInputs> predRelationships;
                public ScheduleStructure.VisualStructure visual;
                public NetworkRenderInputs networkRendering;
                public List<VertexEdgeIdPair> successorIdPairs;

                internal SuccessorIdPairCollector(TypedIndexArray<Primavera.Scheduling.RelationshipInputs> predRelationships, ScheduleStructure.VisualStructure visual, NetworkRenderInputs networkRendering, List<VertexEdgeIdPair> successorIdPairs) {
                    this.predRelationships = predRelationships;
                    this.visual = visual;
                    this.networkRendering = networkRendering;
                    this.successorIdPairs = successorIdPairs;
                }
                
                public override Unit Invoke(Trees.TreeEdge parentEdge) {
                    if (parentEdge.relId >= 0) {
                        int relId = parentEdge.relId;
                        Primavera.Scheduling.RelationshipInputs rel = predRelationships.rawArrayUnsafe[relId];
                        // Relationships without the sign bit in the packed field are skipped, as
                        // in addPredecessorIdPairs.
                        if ((rel.exists_ignored_hasLag_unused_isFinal_relType_id & Int32.MinValue) == 0) {
                            return null;
                        }
                        int vertexId = parentEdge.child.nodeId;
                        if (networkRendering.VertexData[vertexId].style != VertexStyle.Hammock) {
                            // The edge id is the activity the relationship reaches in the child:
                            // the child's own activity, or the first link of its chain.
                            successorIdPairs.Add(new VertexEdgeIdPair(vertexId, FSharpOption<int>.Some(chainFirstActivity(parentEdge.child))));
                        }
                    }
                    else {
                        // A child edge with no relationship is reported against the master sink
                        // with no edge id, mirroring the predecessor case with no relationship.
                        successorIdPairs.Add(new VertexEdgeIdPair(visual.tree.masterSink.nodeId, null));
                    }
                    // Returns null, the runtime value of F# unit.
                    return null;
                }
            }
        }

        public static partial class ActivityConstraintColors
        {
            /// <summary>
            /// A fixed colour per constraint kind, read by getActivityConstraintLabel; activities
            /// without a constraint fall to the asap colour.
            /// </summary>
            public static Color asap => Da.Startup.Annotations.defaultColor;
            public static Color startOn => Da.Startup.Annotations.green;
            public static Color finishOn => Da.Startup.Annotations.lime;
            public static Color mandatoryStartOn => Da.Startup.Annotations.violet;
            public static Color mandatoryFinishOn => Da.Startup.Annotations.pink;
            public static Color startOnOrAfter => Da.Startup.Annotations.periwinkle;
            public static Color finishOnOrAfter => Da.Startup.Annotations.skyBlue;
            public static Color startOnOrBefore => Da.Startup.Annotations.paleYellow;
            public static Color finishOnOrBefore => Da.Startup.Annotations.paleOrange;
            public static Color alap => Da.Startup.Annotations.brown;
        }

        [Serializable]
        public partial class GanttGridRowViewModel : INotifyPropertyChanged
        {
            /// <summary>
            /// Row view model of the Gantt grid. code and name are typed as object, so any
            /// displayable value fits. PropertyChanged is backed by propertyChangedEvent.
            /// </summary>
            internal object code;
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> propertyChangedEvent = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
            internal object name;
            internal bool isEnabled;
            internal bool isPhantom;

            public event PropertyChangedEventHandler PropertyChanged {
                add => propertyChangedEvent.Publish.AddHandler(value);
                remove => propertyChangedEvent.Publish.RemoveHandler(value);
            }
        }
    }
}
