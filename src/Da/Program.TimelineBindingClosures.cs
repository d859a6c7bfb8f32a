/*
 * Provides the closures behind the timeline panel's bindings. The getters read either a ((parent),
 * RevisionSortKeys) pair or a (Model, DatasetModel) pair, and the setters turn a selected index or
 * a checked flag into a Msg. Each revision sort key slot uses four closures: Index finds the
 * current key's position in a shared key array through a Matches closure that captures the row's
 * sort keys, Selected reads that same array at the chosen index to build ChangeRevisionSortKey,
 * and IsAscending and DirectionSelected convert the key's direction to a bool and back. The Index
 * and Selected closures for a slot must use the same array and slot, or a selection would write a
 * different key than the one shown. The stateless closures are shared through a static Instance,
 * while the Matches and IsDatasetPartitionScheme closures are built per call to capture their
 * input.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Controls;
using Da.Shared;
using Da.Views;
using Dapper;
using Elmish;
using Elmish.WPF;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Newtonsoft.Json;
using Primavera;
using Serilog;
using UtilFs;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class ActivityNameKey2Matches : FSharpFunc<RevisionKey, bool>
        {
            /// <summary>
            /// Checks whether a candidate key equals the key half of ActivityRenamed2 in the sort
            /// keys this closure was built with. ArrayModule.FindIndex calls it on each element in
            /// order until one returns true.
            /// </summary>
            public override bool Invoke(RevisionKey key)
            {
                RevisionKey sortKey;
                var entry = r.ActivityRenamed2;
                sortKey = entry.Item1;
                // GenericEqualityComparer gives F# structural equality, so two RevisionKey values
                // with equal contents match even when they are different objects.
                return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Getter for the selector of the second activity-name sort key. It turns the current sort
        /// keys into a position in activityBeforeAfterFloatKeys, and that position is what the
        /// selector shows as selected.
        /// </summary>
        [Serializable]
        internal sealed class ActivityNameKey2Index<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal ActivityNameKey2Index()
            {
            }

            /// <summary>
            /// FindIndex scans from the left and returns the first match. F# Array.findIndex raises
            /// KeyNotFoundException when nothing matches, so the current key must be one of the
            /// array's entries. For example, if the second of three keys equals ActivityRenamed2's
            /// key, the result is 1.
            /// </summary>
            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                // A new Matches closure is built on every call because it has to capture this
                // row's sort keys. The cached Instance carries no state.
                return ArrayModule.FindIndex(new ActivityNameKey2Matches(sortKeys), activityBeforeAfterFloatKeys);
            }

            /// <summary>
            /// Each closed generic type, for example the one built for Model and DatasetModel, gets
            /// its own static Instance.
            /// </summary>
            internal static readonly ActivityNameKey2Index<a, b> Instance = new ActivityNameKey2Index<a, b>();
        }

        /// <summary>
        /// Setter paired with ActivityNameKey2Index. It maps the index the selector reports back to
        /// a key in the same array that Index searched.
        /// </summary>
        [Serializable]
        internal sealed class ActivityNameKey2Selected<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal ActivityNameKey2Selected()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                // The kind (ActivityNameChangedKind) and slot 2 are fixed here, so the message
                // targets the same pair that ActivityNameKey2Index and ActivityNameKey2IsAscending
                // read. For example, index 1 sends activityBeforeAfterFloatKeys[1].
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.ActivityNameChangedKind, 2, activityBeforeAfterFloatKeys[idx]);
            }

            internal static readonly ActivityNameKey2Selected<a, b> Instance = new ActivityNameKey2Selected<a, b>();
        }

        /// <summary>
        /// Getter that exposes the direction half of ActivityRenamed2 as a bool for a toggle
        /// control.
        /// </summary>
        [Serializable]
        internal sealed class ActivityNameKey2IsAscending<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal ActivityNameKey2IsAscending()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                RevisionKeyDirection direction;
                var entry = sortKeys.ActivityRenamed2;
                direction = entry.Item2;
                var ascending = RevisionKeyDirection.Ascending;
                // Only Ascending gives true, so any other RevisionKeyDirection value shows as
                // unchecked.
                return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly ActivityNameKey2IsAscending<a, b> Instance = new ActivityNameKey2IsAscending<a, b>();
        }

        /// <summary>
        /// Setter that is the inverse of ActivityNameKey2IsAscending. It turns the toggle's bool
        /// into a direction change for the same kind and slot.
        /// </summary>
        [Serializable]
        internal sealed class ActivityNameKey2DirectionSelected<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal ActivityNameKey2DirectionSelected()
            {
            }

            /// <summary>
            /// true maps to Ascending and false to Descending. An Ascending or Descending value
            /// read by the getter and written back here is therefore unchanged.
            /// </summary>
            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                var kind = SyntheticEventKind.ActivityNameChangedKind;
                int slot = 2;
                RevisionKeyDirection direction;
                if (isAsc)
                {
                    direction = RevisionKeyDirection.Ascending;
                }
                else
                {
                    direction = RevisionKeyDirection.Descending;
                }

                // The message carries the same kind and slot that ActivityNameKey2Selected sends,
                // so key and direction updates land on one sort key.
                return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
            }

            internal static readonly ActivityNameKey2DirectionSelected<a, b> Instance = new ActivityNameKey2DirectionSelected<a, b>();
        }

        /// <summary>
        /// Getter for the labels in the lag sort key selectors. It returns the same shared
        /// lagChangedKeyLabels array for every row.
        /// </summary>
        [Serializable]
        internal sealed class LagKeyLabels<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[]>
        {
            [DebuggerNonUserCode]
            internal LagKeyLabels()
            {
            }

            public override string[] Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                // The LagKey Index closures report positions in lagChangedKeys, and the Selected
                // closures read lagChangedKeys at the received index. A selector showing these
                // labels stays consistent only while both arrays have the same order and length.
                return lagChangedKeyLabels;
            }

            internal static readonly LagKeyLabels<a, b> Instance = new LagKeyLabels<a, b>();
        }

        /// <summary>
        /// Predicate for FindIndex that matches a candidate against the key half of LagRevised1.
        /// </summary>
        [Serializable]
        internal sealed class LagKey1Matches : FSharpFunc<RevisionKey, bool>
        {
            /// <summary>
            /// The sort keys captured for one lookup. The constructor sets them and every Invoke
            /// reads them.
            /// </summary>
            public TimelineModule.RevisionSortKeys r;

            [DebuggerNonUserCode]
            internal LagKey1Matches(TimelineModule.RevisionSortKeys r)
            {
                this.r = r;
            }

            /// <summary>
            /// Returns true when the candidate structurally equals LagRevised1's key. The direction
            /// half of the entry is ignored.
            /// </summary>
            public override bool Invoke(RevisionKey key)
            {
                RevisionKey sortKey;
                var entry = r.LagRevised1;
                sortKey = entry.Item1;
                return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Getter for the first lag sort key selector. It turns LagRevised1 into its position in
        /// lagChangedKeys.
        /// </summary>
        [Serializable]
        internal sealed class LagKey1Index<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal LagKey1Index()
            {
            }

            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                // Array.findIndex raises KeyNotFoundException if LagRevised1's key is absent from
                // lagChangedKeys. Otherwise it returns the first matching position.
                return ArrayModule.FindIndex(new LagKey1Matches(sortKeys), lagChangedKeys);
            }

            internal static readonly LagKey1Index<a, b> Instance = new LagKey1Index<a, b>();
        }


        /// <summary>
        /// Setter paired with LagKey1Index. The chosen index is read back from lagChangedKeys.
        /// </summary>
        [Serializable]
        internal sealed class LagKey1Selected<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal LagKey1Selected()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                // Slot 1 matches LagRevised1, the field LagKey1Index and LagKey1IsAscending read.
                // For example, index 0 sends lagChangedKeys[0] as the new first lag key.
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 1, lagChangedKeys[idx]);
            }

            internal static readonly LagKey1Selected<a, b> Instance = new LagKey1Selected<a, b>();
        }

        /// <summary>
        /// Getter that turns the direction of LagRevised1 into a bool for the ascending toggle.
        /// </summary>
        [Serializable]
        internal sealed class LagKey1IsAscending<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal LagKey1IsAscending()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                RevisionKeyDirection direction;
                var entry = sortKeys.LagRevised1;
                direction = entry.Item2;
                var ascending = RevisionKeyDirection.Ascending;
                // Only Ascending yields true. Descending and any other direction show as false.
                return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly LagKey1IsAscending<a, b> Instance = new LagKey1IsAscending<a, b>();
        }

        /// <summary>
        /// Setter for the first lag key's toggle. It builds a direction-change message for
        /// LagChangedKind, slot 1.
        /// </summary>
        [Serializable]
        internal sealed class LagKey1DirectionSelected<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal LagKey1DirectionSelected()
            {
            }

            /// <summary>
            /// The bool decides the direction: true gives Ascending and false gives Descending.
            /// </summary>
            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                var kind = SyntheticEventKind.LagChangedKind;
                int slot = 1;
                RevisionKeyDirection direction;
                if (isAsc)
                {
                    direction = RevisionKeyDirection.Ascending;
                }
                else
                {
                    direction = RevisionKeyDirection.Descending;
                }

                return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
            }

            internal static readonly LagKey1DirectionSelected<a, b> Instance = new LagKey1DirectionSelected<a, b>();
        }

        /// <summary>
        /// Predicate for FindIndex that matches a candidate against the key half of LagRevised2.
        /// </summary>
        [Serializable]
        internal sealed class LagKey2Matches : FSharpFunc<RevisionKey, bool>
        {
            /// <summary>
            /// The sort keys captured for one lookup, read by every Invoke.
            /// </summary>
            public TimelineModule.RevisionSortKeys r;

            [DebuggerNonUserCode]
            internal LagKey2Matches(TimelineModule.RevisionSortKeys r)
            {
                this.r = r;
            }

            /// <summary>
            /// Compares with structural equality, so equal RevisionKey contents count as a match
            /// whatever their identity.
            /// </summary>
            public override bool Invoke(RevisionKey key)
            {
                RevisionKey sortKey;
                var entry = r.LagRevised2;
                sortKey = entry.Item1;
                return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Getter for the second lag sort key selector. It locates LagRevised2 in lagChangedKeys.
        /// </summary>
        [Serializable]
        internal sealed class LagKey2Index<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal LagKey2Index()
            {
            }

            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                // All three lag slots search the same lagChangedKeys array, so one key list serves
                // slots 1 to 3. Each slot differs only in which LagRevised field its Matches
                // closure reads.
                return ArrayModule.FindIndex(new LagKey2Matches(sortKeys), lagChangedKeys);
            }

            internal static readonly LagKey2Index<a, b> Instance = new LagKey2Index<a, b>();
        }

        /// <summary>
        /// Setter paired with LagKey2Index. It reads the chosen key from lagChangedKeys at the
        /// received index.
        /// </summary>
        [Serializable]
        internal sealed class LagKey2Selected<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal LagKey2Selected()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                // Slot 2 pairs with LagRevised2. Sending a different slot number here would change
                // a different lag key from the one this selector displays.
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 2, lagChangedKeys[idx]);
            }

            internal static readonly LagKey2Selected<a, b> Instance = new LagKey2Selected<a, b>();
        }

        /// <summary>
        /// Getter for the second lag key's ascending toggle. It reads the direction half of
        /// LagRevised2.
        /// </summary>
        [Serializable]
        internal sealed class LagKey2IsAscending<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal LagKey2IsAscending()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                RevisionKeyDirection direction;
                var entry = sortKeys.LagRevised2;
                direction = entry.Item2;
                var ascending = RevisionKeyDirection.Ascending;
                // The comparison uses F# generic equality against Ascending, so the result is true
                // only for that case.
                return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly LagKey2IsAscending<a, b> Instance = new LagKey2IsAscending<a, b>();
        }

        /// <summary>
        /// Setter for the second lag key's toggle. It targets LagChangedKind, slot 2.
        /// </summary>
        [Serializable]
        internal sealed class LagKey2DirectionSelected<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal LagKey2DirectionSelected()
            {
            }

            /// <summary>
            /// true gives Ascending and false gives Descending. The row argument only satisfies the
            /// two-argument binding signature.
            /// </summary>
            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                var kind = SyntheticEventKind.LagChangedKind;
                int slot = 2;
                RevisionKeyDirection direction;
                if (isAsc)
                {
                    direction = RevisionKeyDirection.Ascending;
                }
                else
                {
                    direction = RevisionKeyDirection.Descending;
                }

                return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
            }

            internal static readonly LagKey2DirectionSelected<a, b> Instance = new LagKey2DirectionSelected<a, b>();
        }

        /// <summary>
        /// Predicate for FindIndex that matches a candidate against the key half of LagRevised3.
        /// </summary>
        [Serializable]
        internal sealed class LagKey3Matches : FSharpFunc<RevisionKey, bool>
        {
            /// <summary>
            /// The sort keys captured for this lookup. They are set in the constructor and read in
            /// Invoke.
            /// </summary>
            public TimelineModule.RevisionSortKeys r;

            [DebuggerNonUserCode]
            internal LagKey3Matches(TimelineModule.RevisionSortKeys r)
            {
                this.r = r;
            }

            /// <summary>
            /// Returns true when the candidate equals LagRevised3's key under structural equality.
            /// </summary>
            public override bool Invoke(RevisionKey key)
            {
                RevisionKey sortKey;
                var entry = r.LagRevised3;
                sortKey = entry.Item1;
                return key.Equals(sortKey, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Getter for the third lag sort key selector. It returns LagRevised3's position in
        /// lagChangedKeys.
        /// </summary>
        [Serializable]
        internal sealed class LagKey3Index<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int>
        {
            [DebuggerNonUserCode]
            internal LagKey3Index()
            {
            }

            public override int Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                // As with slots 1 and 2, a key missing from lagChangedKeys makes Array.findIndex
                // raise KeyNotFoundException.
                return ArrayModule.FindIndex(new LagKey3Matches(sortKeys), lagChangedKeys);
            }

            internal static readonly LagKey3Index<a, b> Instance = new LagKey3Index<a, b>();
        }

        /// <summary>
        /// Setter paired with LagKey3Index. It reads lagChangedKeys at the index the selector
        /// reports.
        /// </summary>
        [Serializable]
        internal sealed class LagKey3Selected<a, b> : OptimizedClosures.FSharpFunc<int, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal LagKey3Selected()
            {
            }

            public override Msg Invoke(int idx, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                // Slot 3 pairs with LagRevised3. For example, index 2 sends lagChangedKeys[2] as
                // the third lag key.
                return Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 3, lagChangedKeys[idx]);
            }

            internal static readonly LagKey3Selected<a, b> Instance = new LagKey3Selected<a, b>();
        }

        /// <summary>
        /// Getter for the third lag key's ascending toggle. It reads the direction half of
        /// LagRevised3.
        /// </summary>
        [Serializable]
        internal sealed class LagKey3IsAscending<a, b> : FSharpFunc<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool>
        {
            [DebuggerNonUserCode]
            internal LagKey3IsAscending()
            {
            }

            public override bool Invoke(Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> tupledArg)
            {
                Tuple<a, b> parent = tupledArg.Item1;
                TimelineModule.RevisionSortKeys sortKeys = tupledArg.Item2;
                RevisionKeyDirection direction;
                var entry = sortKeys.LagRevised3;
                direction = entry.Item2;
                var ascending = RevisionKeyDirection.Ascending;
                // Only Ascending gives true.
                return direction.Equals(ascending, LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly LagKey3IsAscending<a, b> Instance = new LagKey3IsAscending<a, b>();
        }

        /// <summary>
        /// Setter for the third lag key's toggle. It targets LagChangedKind, slot 3.
        /// </summary>
        [Serializable]
        internal sealed class LagKey3DirectionSelected<a, b> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>
        {
            [DebuggerNonUserCode]
            internal LagKey3DirectionSelected()
            {
            }

            /// <summary>
            /// true gives Ascending and false gives Descending, matching the other
            /// DirectionSelected closures.
            /// </summary>
            public override Msg Invoke(bool isAsc, Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys> row)
            {
                var kind = SyntheticEventKind.LagChangedKind;
                int slot = 3;
                RevisionKeyDirection direction;
                if (isAsc)
                {
                    direction = RevisionKeyDirection.Ascending;
                }
                else
                {
                    direction = RevisionKeyDirection.Descending;
                }

                return Msg.NewChangeRevisionSortKeyDirection(kind, slot, direction);
            }

            internal static readonly LagKey3DirectionSelected<a, b> Instance = new LagKey3DirectionSelected<a, b>();
        }


        /// <summary>
        /// Getter for the timeline's lower date bound. It delegates to timelineStartDate for the
        /// dataset in the pair.
        /// </summary>
        [Serializable]
        internal sealed class TimelineMinDate : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, DateTime>
        {
            [DebuggerNonUserCode]
            internal TimelineMinDate()
            {
            }

            public override DateTime Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // The result depends only on the dataset. The model half of the pair is not
                // consulted.
                return timelineStartDate(dataset);
            }

            internal static readonly TimelineMinDate Instance = new TimelineMinDate();
        }

        /// <summary>
        /// Getter for the timeline's upper date bound. It delegates to timelineFinishDate for the
        /// dataset.
        /// </summary>
        [Serializable]
        internal sealed class TimelineMaxDate : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, DateTime>
        {
            [DebuggerNonUserCode]
            internal TimelineMaxDate()
            {
            }

            public override DateTime Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // Together with TimelineMinDate this gives the date range of the current dataset.
                return timelineFinishDate(dataset);
            }

            internal static readonly TimelineMaxDate Instance = new TimelineMaxDate();
        }

        /// <summary>
        /// Getter for a scale factor that is the reciprocal of the dataset's largest push/pull
        /// size. Multiplying a size by it maps the largest size to 1.0.
        /// </summary>
        [Serializable]
        internal sealed class PushPullScale : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, double>
        {
            [DebuggerNonUserCode]
            internal PushPullScale()
            {
            }

            public override double Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // A zero maximum returns 1.0 instead of dividing, because 1.0 / 0 would give
                // infinity.
                if (dataset.partitioned.timeline.maxPushPullSize == 0)
                {
                    return 1.0;
                }

                // For example, a maximum of 4 gives 0.25, so a size of 2 scales to 0.5 and a size
                // of 4 scales to 1.0.
                return 1.0 / dataset.partitioned.timeline.maxPushPullSize;
            }

            internal static readonly PushPullScale Instance = new PushPullScale();
        }

        /// <summary>
        /// Getter for the items of the partition-scheme selector. It returns the shared
        /// partitionSchemes array for every dataset.
        /// </summary>
        [Serializable]
        internal sealed class AllPartitionSchemes : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, TimelinePartitionScheme[]>
        {
            [DebuggerNonUserCode]
            internal AllPartitionSchemes()
            {
            }

            public override TimelinePartitionScheme[] Invoke(Tuple<Model, Annotations.DatasetModel> row)
            {
                // SelectedPartitionSchemeIndex and PartitionSchemeIndexSelected index into this
                // same array, so the selector's positions line up with it.
                return partitionSchemes;
            }

            internal static readonly AllPartitionSchemes Instance = new AllPartitionSchemes();
        }

        /// <summary>
        /// Predicate that matches a candidate scheme against the one the captured dataset's
        /// timeline currently uses.
        /// </summary>
        [Serializable]
        internal sealed class IsDatasetPartitionScheme : FSharpFunc<TimelinePartitionScheme, bool>
        {
            /// <summary>
            /// The dataset whose current partition scheme is the target. It is set once by the
            /// constructor.
            /// </summary>
            public Annotations.DatasetModel d;

            [DebuggerNonUserCode]
            internal IsDatasetPartitionScheme(Annotations.DatasetModel d)
            {
                this.d = d;
            }

            /// <summary>
            /// Compares with F# structural equality, so equal scheme values match whatever their
            /// identity.
            /// </summary>
            public override bool Invoke(TimelinePartitionScheme mode)
            {
                var other = d.partitioned.timeline.partitionScheme;
                return mode.Equals(other, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Getter for the selected position in the partition-scheme selector. It returns the index
        /// of the dataset's current scheme within partitionSchemes.
        /// </summary>
        [Serializable]
        internal sealed class SelectedPartitionSchemeIndex : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, int>
        {
            [DebuggerNonUserCode]
            internal SelectedPartitionSchemeIndex()
            {
            }

            public override int Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                var source = partitionSchemes;
                var d = dataset;
                // Array.findIndex returns the first match and raises KeyNotFoundException if the
                // dataset's scheme is not one of partitionSchemes. For example, if the scheme
                // equals partitionSchemes[2], the result is 2.
                return ArrayModule.FindIndex(new IsDatasetPartitionScheme(d), source);
            }

            internal static readonly SelectedPartitionSchemeIndex Instance = new SelectedPartitionSchemeIndex();
        }

        /// <summary>
        /// Setter paired with SelectedPartitionSchemeIndex. It turns the index the selector reports
        /// into a SetPartitionScheme message.
        /// </summary>
        [Serializable]
        internal sealed class PartitionSchemeIndexSelected : OptimizedClosures.FSharpFunc<int, Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            [DebuggerNonUserCode]
            internal PartitionSchemeIndexSelected()
            {
            }

            public override Msg Invoke(int idx, Tuple<Model, Annotations.DatasetModel> row)
            {
                // An index of -1, which WPF selectors report when no item is selected, produces
                // NoOp instead of indexing the array.
                if (idx == -1)
                {
                    return Msg.NoOp;
                }

                // Any other index reads the scheme from partitionSchemes, the array the getter
                // searched.
                return Msg.NewSetPartitionScheme(partitionSchemes[idx]);
            }

            internal static readonly PartitionSchemeIndexSelected Instance = new PartitionSchemeIndexSelected();
        }

        /// <summary>
        /// Command handler that moves the timeline selection one node back. It builds a selection
        /// message from the nodes before the current one, and it also scrolls the list box
        /// directly.
        /// </summary>
        [Serializable]
        internal sealed class SelectPreviousTimelineNode : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            [DebuggerNonUserCode]
            internal SelectPreviousTimelineNode()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // getTwoPrevNodes looks at the list box's current state and the dataset. A tag of
                // 1 on its result means a value holding an array of nodes is present.
                var matchValue = getTwoPrevNodes(model.timelineListBox, dataset);
                if (matchValue.Tag == 1)
                {
                    if (matchValue.Item.Length > 0)
                    {
                        // With a single node returned, the list is also scrolled to the top, while
                        // that node is still selected below.
                        if (matchValue.Item.Length == 1)
                        {
                            model.timelineListBox.ScrollToTop();
                        }

                        // The first returned node is selected by its id and centred in the list.
                        // The first field of the selection is left as ValueNone.
                        return Msg.NewSelectTimelineNode(FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(new TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.ValueNone, matchValue.Item[0].id, SuperListBoxSelectionOffsetMode.Center)));
                    }
                }

                // Reached when no value or an empty array came back. The list scrolls to the top
                // and no state change is sent.
                model.timelineListBox.ScrollToTop();
                return Msg.NoOp;
            }

            internal static readonly SelectPreviousTimelineNode Instance = new SelectPreviousTimelineNode();
        }

        /// <summary>
        /// Command handler that moves the timeline selection one node forward. It mirrors
        /// SelectPreviousTimelineNode, using getTwoNextNodes and scrolling towards the bottom.
        /// </summary>
        [Serializable]
        internal sealed class SelectNextTimelineNode : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            [DebuggerNonUserCode]
            internal SelectNextTimelineNode()
            {
            }

            public override Msg Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // A tag of 1 means the lookup produced an array of following nodes.
                var matchValue = getTwoNextNodes(model.timelineListBox, dataset);
                if (matchValue.Tag == 1)
                {
                    if (matchValue.Item.Length > 0)
                    {
                        if (matchValue.Item.Length == 1)
                        {
                            // When only one node is returned, the list box is also scrolled to the
                            // bottom before that node is selected.
                            model.timelineListBox.ScrollToBottom();
                        }

                        return Msg.NewSelectTimelineNode(FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(new TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.ValueNone, matchValue.Item[0].id, SuperListBoxSelectionOffsetMode.Center)));
                    }
                }

                // With no value or an empty array, the list scrolls to the bottom and NoOp is
                // returned.
                model.timelineListBox.ScrollToBottom();
                return Msg.NoOp;
            }

            internal static readonly SelectNextTimelineNode Instance = new SelectNextTimelineNode();
        }

        /// <summary>
        /// Getter that supplies the dataset's current revision sort keys. These become the second
        /// half of the pair that all the sort key closures above receive.
        /// </summary>
        [Serializable]
        internal sealed class DatasetRevisionSortKeys : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, TimelineModule.RevisionSortKeys>
        {
            [DebuggerNonUserCode]
            internal DatasetRevisionSortKeys()
            {
            }

            public override TimelineModule.RevisionSortKeys Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // The keys come from the dataset's timeline state, so they follow whichever
                // dataset is in the pair.
                return dataset.timelineState.revisionSortKeys;
            }

            internal static readonly DatasetRevisionSortKeys Instance = new DatasetRevisionSortKeys();
        }


        /// <summary>
        /// Factory that produces the list of sort key bindings. They are built with Model and
        /// DatasetModel as the parent types, which closes the generic closures above.
        /// </summary>
        [Serializable]
        internal sealed class MakeRevisionSortKeyBindings : FSharpFunc<Unit, FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel>, TimelineModule.RevisionSortKeys>, Msg>>>
        {
            [DebuggerNonUserCode]
            internal MakeRevisionSortKeyBindings()
            {
            }

            public override FSharpList<Binding<Tuple<Tuple<Model, Annotations.DatasetModel>, TimelineModule.RevisionSortKeys>, Msg>> Invoke(Unit unit)
            {
                // Each call builds the binding list afresh, and it is typed over the ((Model,
                // DatasetModel), RevisionSortKeys) pair.
                return revisionSortKeyBindings<Model, Annotations.DatasetModel>();
            }

            internal static readonly MakeRevisionSortKeyBindings Instance = new MakeRevisionSortKeyBindings();
        }

        /// <summary>
        /// Getter for the callout shown beside a timeline node. It falls back to an empty callout
        /// when the node details hold none.
        /// </summary>
        [Serializable]
        internal sealed class TimelineCalloutDataOrEmpty : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, GeometryCalloutData>
        {
            [DebuggerNonUserCode]
            internal TimelineCalloutDataOrEmpty()
            {
            }

            public override GeometryCalloutData Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // CalloutData is read from the dataset's timeline node details.
                var match = dataset.timelineState.nodeDetails.CalloutData;
                // A non-zero tag means a value is present, and that value is returned as it is.
                if (match.Tag != 0)
                {
                    return match.Item;
                }

                // When no callout data is present, GeometryCalloutDataModule.empty is returned, so
                // the bound view always gets a value.
                return GeometryCalloutDataModule.empty;
            }

            internal static readonly TimelineCalloutDataOrEmpty Instance = new TimelineCalloutDataOrEmpty();
        }

        /// <summary>
        /// Getter that exposes the dataset's current timeline node details to the view.
        /// </summary>
        [Serializable]
        internal sealed class CurrentTimelineNodeDetails : FSharpFunc<Tuple<Model, Annotations.DatasetModel>, ITimelineNodeDetails>
        {
            [DebuggerNonUserCode]
            internal CurrentTimelineNodeDetails()
            {
            }

            public override ITimelineNodeDetails Invoke(Tuple<Model, Annotations.DatasetModel> tupledArg)
            {
                Model model = tupledArg.Item1;
                Annotations.DatasetModel dataset = tupledArg.Item2;
                // The details are returned directly from the dataset's timeline state.
                return dataset.timelineState.nodeDetails;
            }

            internal static readonly CurrentTimelineNodeDetails Instance = new CurrentTimelineNodeDetails();
        }

        [Serializable]
        internal sealed partial class ShowActivity : OptimizedClosures.FSharpFunc<object, Tuple<Model, Annotations.DatasetModel>, Msg>
        {
            /// <summary>
            /// Handler that takes an object argument and the (Model, DatasetModel) pair and yields
            /// a Msg. Its constructor captures no state.
            /// </summary>
            [DebuggerNonUserCode]
            internal ShowActivity()
            {
            }
        }

    }
}
