/*
 * Gives the message union structural equality and defines its first case classes. Each case is a
 * nested subclass whose constructor hands a fixed case number to the base constructor and stores
 * its payload in readonly fields, exposed through getter-only properties. Equals(Msg) first
 * requires both messages to carry the same tag. It then uses that tag to cast both sides to the
 * matching case class and compares payloads field by field in declaration order, stopping at the
 * first mismatch. Equals(object) passes any Msg argument on to that typed method and returns false
 * for anything else. Depending on the case, payloads are compared with FSharp.Core generic
 * equality, with ==, or with their own Equals.
 */
using Controls;
using Da.Shared;
using static Da.DelayCalculation;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Da;

public static partial class Program
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public partial class Msg : IEquatable<Msg>, IStructuralEquatable
    {
        /// <summary>
        /// Equal tags are required before anything else; the shared tag then picks which case class
        /// both sides are cast to and which fields are compared. Within a case the first mismatch
        /// returns false. For example, two SetNodeExpansion messages with the same item1 but
        /// different item2 pass the first test and fail the second, so the result is false.
        /// </summary>
        public bool Equals(Msg obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Reads the raw tag fields of both sides before any cast, so messages of
                    // different cases are rejected before a cast could fail.
                    int tag = this._tag;
                    int otherTag = obj._tag;
                    if (tag == otherTag)
                    {
                        // Once the tags are known to be equal, both operands are instances of the
                        // same case class, so each branch casts obj without a type check. A tag
                        // with no branch here falls through to the return true below, so two such
                        // messages with the same tag are equal without any payload being read.
                        switch (this.Tag)
                        {
                            case 4:
                                {
                                    DatasetManagement left = (DatasetManagement)this;
                                    DatasetManagement right = (DatasetManagement)obj;
                                    // The dataset-management payload decides equality through its
                                    // own Equals.
                                    return left.item.Equals(right.item);
                                }
                            case 5:
                                {
                                    DatasetInitialized left = (DatasetInitialized)this;
                                    DatasetInitialized right = (DatasetInitialized)obj;
                                    // The TimeSpan is compared with FSharp.Core's
                                    // equivalence-relation generic equality, the same routine used
                                    // below for the Guid and the cache field.
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item1, right.item1))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item2, right.item2))
                                        {
                                            // This is the static string.Equals(string, string)
                                            // overload, which compares ordinally and treats two
                                            // nulls as equal, so a null item3 on both sides
                                            // passes.
                                            if (string.Equals(left.item3, right.item3))
                                            {
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item4, right.item4))
                                                {
                                                    // Reached only when the first four fields all match;
                                                    // the partitioned dataset decides the result with
                                                    // its own Equals.
                                                    return left.item5.Equals(right.item5);
                                                }
                                                return false;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                            case 6:
                                {
                                    CancelDatasetProcessing left = (CancelDatasetProcessing)this;
                                    CancelDatasetProcessing right = (CancelDatasetProcessing)obj;
                                    return left.item.Equals(right.item);
                                }
                            case 7:
                                {
                                    SelectTimelineNode left = (SelectTimelineNode)this;
                                    SelectTimelineNode right = (SelectTimelineNode)obj;
                                    // The struct value option goes through generic equality, which
                                    // treats ValueNone on both sides as equal and otherwise
                                    // compares the wrapped selections.
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item, right.item);
                                }
                            case 8:
                                {
                                    SelectScreen left = (SelectScreen)this;
                                    SelectScreen right = (SelectScreen)obj;
                                    return left.item.Equals(right.item);
                                }
                            case 9:
                                {
                                    GoToReportSection left = (GoToReportSection)this;
                                    GoToReportSection right = (GoToReportSection)obj;
                                    // The named field backing the sectionId property is compared
                                    // as a plain int.
                                    return left._sectionId == right._sectionId;
                                }
                            case 10:
                                {
                                    SetLabelsMode left = (SetLabelsMode)this;
                                    SetLabelsMode right = (SetLabelsMode)obj;
                                    return left.item.Equals(right.item);
                                }
                            case 11:
                                {
                                    SetColorsMode left = (SetColorsMode)this;
                                    SetColorsMode right = (SetColorsMode)obj;
                                    return left.item.Equals(right.item);
                                }
                            case 12:
                                {
                                    SetIsLegendPaneExpanded left = (SetIsLegendPaneExpanded)this;
                                    SetIsLegendPaneExpanded right = (SetIsLegendPaneExpanded)obj;
                                    // Bool payloads, here and in several cases below, are compared
                                    // with ==.
                                    return left.item == right.item;
                                }
                            case 13:
                                {
                                    SetPartitionScheme left = (SetPartitionScheme)this;
                                    SetPartitionScheme right = (SetPartitionScheme)obj;
                                    return left.item.Equals(right.item);
                                }
                            case 14:
                                {
                                    SetShowDelayAnnotations left = (SetShowDelayAnnotations)this;
                                    SetShowDelayAnnotations right = (SetShowDelayAnnotations)obj;
                                    return left.item == right.item;
                                }
                            case 15:
                                {
                                    SetShowNearCritical left = (SetShowNearCritical)this;
                                    SetShowNearCritical right = (SetShowNearCritical)obj;
                                    return left.item == right.item;
                                }
                            case 16:
                                {
                                    SetNearCriticalThreshold left = (SetNearCriticalThreshold)this;
                                    SetNearCriticalThreshold right = (SetNearCriticalThreshold)obj;
                                    return left.item == right.item;
                                }
                            case 17:
                                {
                                    SetNodeExpansion left = (SetNodeExpansion)this;
                                    SetNodeExpansion right = (SetNodeExpansion)obj;
                                    // Both parts must match; item1 is tested first, and a mismatch
                                    // there skips item2.
                                    if (left.item1 == right.item1)
                                    {
                                        return left.item2 == right.item2;
                                    }
                                    return false;
                                }
                            case 18:
                                {
                                    SetIsFindActive left = (SetIsFindActive)this;
                                    SetIsFindActive right = (SetIsFindActive)obj;
                                    // Both flags must match, so the same active state with a
                                    // different auto-open flag is a different message.
                                    if (left._isActive == right._isActive)
                                    {
                                        return left._openSearchAutomatically == right._openSearchAutomatically;
                                    }
                                    return false;
                                }
                            case 19:
                                {
                                    SetActivityToFind left = (SetActivityToFind)this;
                                    SetActivityToFind right = (SetActivityToFind)obj;
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item, right.item);
                                }
                            case 20:
                                {
                                    SetTargetActivityView left = (SetTargetActivityView)this;
                                    SetTargetActivityView right = (SetTargetActivityView)obj;
                                    return left.item.Equals(right.item);
                                }
                            case 22:
                                {
                                    EditNearCritical left = (EditNearCritical)this;
                                    EditNearCritical right = (EditNearCritical)obj;
                                    // Exact equality is tried first, and the NaN test below makes
                                    // a NaN payload equal to another NaN. This matches the
                                    // equivalence semantics of the generic comparisons used in
                                    // other cases. Example: 0.5 against 0.5 returns true here; NaN
                                    // against NaN fails == but passes the NaN check; NaN against
                                    // 0.5 returns false.
                                    if (left.item == right.item)
                                    {
                                        return true;
                                    }
                                    return double.IsNaN(left.item) && double.IsNaN(right.item);
                                }
                            case 26:
                                {
                                    ReanalysisCompletedAfterTargetChanged left = (ReanalysisCompletedAfterTargetChanged)this;
                                    ReanalysisCompletedAfterTargetChanged right = (ReanalysisCompletedAfterTargetChanged)obj;
                                    // Both reanalysis-completed cases compare their single payload
                                    // with that payload's own Equals.
                                    return left.item.Equals(right.item);
                                }
                            case 27:
                                {
                                    ReanalysisCompletedAfterNearCriticalEdit left = (ReanalysisCompletedAfterNearCriticalEdit)this;
                                    ReanalysisCompletedAfterNearCriticalEdit right = (ReanalysisCompletedAfterNearCriticalEdit)obj;
                                    return left.item.Equals(right.item);
                                }
                            case 28:
                                {
                                    SelectNetworkNode left = (SelectNetworkNode)this;
                                    SelectNetworkNode right = (SelectNetworkNode)obj;
                                    return left.item == right.item;
                                }
                            case 29:
                                {
                                    SetAnnotationPages left = (SetAnnotationPages)this;
                                    SetAnnotationPages right = (SetAnnotationPages)obj;
                                    // Generic equality returns true when both payloads are null
                                    // and false when only one is null; otherwise it defers to the
                                    // payload's own equality.
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item, right.item);
                                }
                            case 32:
                                {
                                    GoToNetworkActivity left = (GoToNetworkActivity)this;
                                    GoToNetworkActivity right = (GoToNetworkActivity)obj;
                                    // Both go-to-activity cases compare their payload with the
                                    // same generic equality.
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item, right.item);
                                }
                            case 33:
                                {
                                    GoToGanttActivity left = (GoToGanttActivity)this;
                                    GoToGanttActivity right = (GoToGanttActivity)obj;
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item, right.item);
                                }
                            case 34:
                                {
                                    ChangeRevisionSortKey left = (ChangeRevisionSortKey)this;
                                    ChangeRevisionSortKey right = (ChangeRevisionSortKey)obj;
                                    // This is a three-part comparison in declaration order: item1,
                                    // then the key number, then item3. The first mismatch returns
                                    // false.
                                    if (left.item1.Equals(right.item1))
                                    {
                                        if (left._keyNumber == right._keyNumber)
                                        {
                                            return left.item3.Equals(right.item3);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                            case 35:
                                {
                                    ChangeRevisionSortKeyDirection left = (ChangeRevisionSortKeyDirection)this;
                                    ChangeRevisionSortKeyDirection right = (ChangeRevisionSortKeyDirection)obj;
                                    // Same three-part test as case 34, applied to the direction
                                    // variant.
                                    if (left.item1.Equals(right.item1))
                                    {
                                        if (left._keyNumber == right._keyNumber)
                                        {
                                            return left.item3.Equals(right.item3);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                            case 40:
                                {
                                    ErrorOccurred left = (ErrorOccurred)this;
                                    ErrorOccurred right = (ErrorOccurred)obj;
                                    // The error payload is compared with generic equality, so two
                                    // null payloads are equal.
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.item, right.item);
                                }
                        }
                        // Reached for equal tags that have no branch above; these cases are equal
                        // on their tag alone.
                        return true;
                    }
                    // Messages of different cases are never equal.
                    return false;
                }
                // A null argument is not equal to a non-null message.
                return false;
            }
            // Reached only when this is null; the result is then true exactly when obj is null as
            // well.
            return !(obj != null);
        }

        /// <summary>
        /// Handles untyped comparison. The as cast yields null both for a null argument and for an
        /// object that is not a Msg, and either gives false; a Msg goes to the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            Msg msg = obj as Msg;
            if (msg != null)
            {
                return Equals(msg);
            }
            return false;
        }

        /// <summary>
        /// Case 4 wraps a message of the dataset-management component. The 4 passed to the base
        /// constructor and the 4 in the CompilationMapping attribute tie this class to case 4 of
        /// Equals. That branch casts any message with tag 4 to this type, so these numbers must
        /// stay in step.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class DatasetManagement : Msg
        {
            /// <summary>
            /// Hidden from the debugger's field view; the Item property shows the same value.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly Da.DatasetManagement.Msg item;

            /// <summary>
            /// Internal, so only code in this assembly can build this case; the payload is stored
            /// as given, with no check.
            /// </summary>
            [DebuggerNonUserCode]
            internal DatasetManagement(Da.DatasetManagement.Msg item) : base(4)
            {
                this.item = item;
            }

            /// <summary>
            /// Read-only view of the payload; there is no setter, so a case value cannot change
            /// after construction.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            public Da.DatasetManagement.Msg Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 5 carries five payloads: a TimeSpan, a Guid, a string, a schedule cache and a
        /// partitioned dataset. Equals compares them in that order and stops at the first
        /// difference.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Serializable]
        [SpecialName]
        public class DatasetInitialized : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly TimeSpan item1;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly Guid item2;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly string item3;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly ScheduleInputsOutputsCache item4;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly PartitionedDataset item5;

            /// <summary>
            /// Each argument goes straight into its readonly field without validation. The 5 passed
            /// to the base constructor must stay paired with case 5 in Equals.
            /// </summary>
            [DebuggerNonUserCode]
            internal DatasetInitialized(TimeSpan item1, Guid item2, string item3, ScheduleInputsOutputsCache item4, PartitionedDataset item5) : base(5)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
                this.item4 = item4;
                this.item5 = item5;
            }

            /// <summary>
            /// The second CompilationMapping argument is the case number and the third is the
            /// field's position within the case, running from 0 for Item1 to 4 for Item5.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            public TimeSpan Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item1;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
            public Guid Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item2;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 2)]
            public string Item3
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item3;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 3)]
            public ScheduleInputsOutputsCache Item4
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item4;
                }
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 5, 4)]
            public PartitionedDataset Item5
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item5;
                }
            }
        }

        /// <summary>
        /// Case 6 carries a RestorationStep, and Equals compares it with the step's own Equals.
        /// </summary>
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        [Serializable]
        public class CancelDatasetProcessing : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly Program.RestorationStep item;

            [DebuggerNonUserCode]
            internal CancelDatasetProcessing(Program.RestorationStep item) : base(6)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            public RestorationStep Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 7 carries an optional timeline selection as a struct value option, so the absence
        /// of a selection is ValueNone rather than null.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SelectTimelineNode : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>> item;

            [DebuggerNonUserCode]
            internal SelectTimelineNode(FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>> item) : base(7)
            {
                this.item = item;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            public FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 8 carries the Screen to select, and Equals compares it with Screen's own Equals.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SelectScreen : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly Screen item;

            [DebuggerNonUserCode]
            internal SelectScreen(Screen item) : base(8)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            [DebuggerNonUserCode]
            public Screen Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 9 names its single field, so the backing field is _sectionId and the property is
        /// sectionId instead of Item.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class GoToReportSection : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly int _sectionId;

            [DebuggerNonUserCode]
            internal GoToReportSection(int _sectionId) : base(9)
            {
                this._sectionId = _sectionId;
            }

            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            [DebuggerNonUserCode]
            public int sectionId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._sectionId;
                }
            }
        }

        /// <summary>
        /// Case 10 carries a LabelsMode, which case 10 of Equals compares with its own Equals.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SetLabelsMode : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly LabelsMode item;

            [DebuggerNonUserCode]
            internal SetLabelsMode(LabelsMode item) : base(10)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode]
            public LabelsMode Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 11 follows the same pattern as case 10, with a ColorsMode payload.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SetColorsMode : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly ColorsMode item;

            [DebuggerNonUserCode]
            internal SetColorsMode(ColorsMode item) : base(11)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            [DebuggerNonUserCode]
            public ColorsMode Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 12 carries a single flag, and Equals compares it with ==.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SetIsLegendPaneExpanded : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly bool item;

            [DebuggerNonUserCode]
            internal SetIsLegendPaneExpanded(bool item) : base(12)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            [DebuggerNonUserCode]
            public bool Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 13 carries the timeline partition scheme, and that scheme's Equals decides equality
        /// in case 13.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class SetPartitionScheme : Msg
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly TimelinePartitionScheme item;

            [DebuggerNonUserCode]
            internal SetPartitionScheme(TimelinePartitionScheme item) : base(13)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
            [DebuggerNonUserCode]
            public TimelinePartitionScheme Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public partial class SetShowDelayAnnotations : Msg
        {
            /// <summary>
            /// This flag is compared with == in case 14 of Equals.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly bool item;

            /// <summary>
            /// The 14 passed to the base constructor must stay paired with case 14 in Equals, which
            /// casts any message with that tag to this class.
            /// </summary>
            [DebuggerNonUserCode]
            internal SetShowDelayAnnotations(bool item) : base(14)
            {
                this.item = item;
            }
        }
    }
}
