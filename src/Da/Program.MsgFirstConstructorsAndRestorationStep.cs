/*
 * Defines two tagged unions used by the program's message handling: Msg and RestorationStep. Each
 * instance stores an integer tag, and every Is... test, comparison, equality and hash below
 * branches on that tag first. Msg cases without data are shared static instances, while cases with
 * data are built through the New... factories. RestorationStep cases carry either a title string
 * or a backward-pass target paired with an element handle. Steps are ordered first by tag and then
 * by payload.
 */
using System;
using System.Collections;
using Da.Shared;
using static Da.DelayCalculation;
using Microsoft.FSharp.Core;
using static Primavera.Scheduling.Engine;

namespace Da
{
    public static partial class Program
    {
        [Serializable]
        public partial class Msg : IEquatable<Msg>, IStructuralEquatable
        {
            /// <summary>
            /// Case number of this instance; the Is... properties tell cases apart only by this
            /// value, so distinct cases need distinct numbers.
            /// </summary>
            internal readonly int _tag;

            /// <summary>
            /// Payload-free cases are created once here, so every read of a property such as
            /// CheckLicense returns this same object with tag 0. Numbers absent from this list
            /// belong to other cases, for example 4, which IsDatasetManagement tests.
            /// </summary>
            internal static readonly Msg _unique_CheckLicense = new Msg(0);
            internal static readonly Msg _unique_ManageLicense = new Msg(1);
            internal static readonly Msg _unique_ChangeReportingSetting = new Msg(2);
            internal static readonly Msg _unique_OpenDataset = new Msg(3);
            internal static readonly Msg _unique_StartNearCriticalEdit = new Msg(21);
            internal static readonly Msg _unique_CancelNearCriticalEdit = new Msg(23);
            internal static readonly Msg _unique_SubmitNearCriticalEdit = new Msg(24);
            internal static readonly Msg _unique_ClearNearCritical = new Msg(25);
            internal static readonly Msg _unique_PrevAnnotationPage = new Msg(30);
            internal static readonly Msg _unique_NextAnnotationPage = new Msg(31);
            internal static readonly Msg _unique_FlushLogs = new Msg(36);
            internal static readonly Msg _unique_FlushLogsCompleted = new Msg(37);
            internal static readonly Msg _unique_Exit = new Msg(38);
            internal static readonly Msg _unique_ShutDown = new Msg(39);
            internal static readonly Msg _unique_NoOp = new Msg(41);

            /// <summary>
            /// Internal, so outside this assembly instances come only from the shared fields and
            /// factories.
            /// </summary>
            internal Msg(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Hands out the shared instance rather than allocating, so repeated reads return the
            /// same reference.
            /// </summary>
            public static Msg CheckLicense => _unique_CheckLicense;

            public static Msg ManageLicense => _unique_ManageLicense;

            public static Msg ChangeReportingSetting => _unique_ChangeReportingSetting;

            public static Msg OpenDataset => _unique_OpenDataset;

            // These functions construct new casted instances.

            public static Msg NewDatasetManagement(Da.DatasetManagement.Msg item) => new Msg.DatasetManagement(item);

            /// <summary>
            /// Packs the five values into one DatasetInitialized case; they are kept by position,
            /// so argument order matters.
            /// </summary>
            public static Msg NewDatasetInitialized(TimeSpan item1, Guid item2, string item3, ScheduleInputsOutputsCache item4, DelayCalculation.PartitionedDataset item5)
            {
                return new Msg.DatasetInitialized(item1, item2, item3, item4, item5);
            }

            /// <summary>
            /// The wrapped RestorationStep brings its own equality, hashing and ordering, defined
            /// further down.
            /// </summary>
            public static Msg NewCancelDatasetProcessing(RestorationStep item) => new Msg.CancelDatasetProcessing(item);

            /// <summary>
            /// The selection is a value option, so a ValueNone payload is accepted and still
            /// produces a SelectTimelineNode case.
            /// </summary>
            public static Msg NewSelectTimelineNode(FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, Controls.SuperListBoxSelectionOffsetMode>> item) => new Msg.SelectTimelineNode(item);

            public static Msg NewSelectScreen(Screen item) => new Msg.SelectScreen(item);

            public static Msg NewGoToReportSection(int _sectionId) => new Msg.GoToReportSection(_sectionId);

            public static Msg NewSetLabelsMode(LabelsMode item) => new Msg.SetLabelsMode(item);

            public static Msg NewSetColorsMode(ColorsMode item) => new Msg.SetColorsMode(item);

            public static Msg NewSetIsLegendPaneExpanded(bool item) => new Msg.SetIsLegendPaneExpanded(item);

            public static Msg NewSetPartitionScheme(TimelinePartitionScheme item) => new Msg.SetPartitionScheme(item);

            public static Msg NewSetShowDelayAnnotations(bool item) => new Msg.SetShowDelayAnnotations(item);

            // These functions check instance casts.

            public bool IsCheckLicense => Tag == 0;

            /// <summary>
            /// Each Is... property compares Tag to a fixed number, and that number must match the
            /// tag the case was built with; ManageLicense, for example, was constructed with 1 and
            /// is tested against 1.
            /// </summary>
            public bool IsManageLicense => Tag == 1;

            public bool IsChangeReportingSetting => Tag == 2;

            public bool IsOpenDataset => Tag == 3;

            public bool IsDatasetManagement => Tag == 4;

            public bool IsDatasetInitialized => Tag == 5;

            public bool IsCancelDatasetProcessing => Tag == 6;

            public bool IsSelectTimelineNode => Tag == 7;

            public bool IsSelectScreen => Tag == 8;

            public bool IsGoToReportSection => Tag == 9;

            public bool IsSetLabelsMode => Tag == 10;

            public bool IsSetColorsMode => Tag == 11;

            public bool IsSetIsLegendPaneExpanded => Tag == 12;

            public bool IsSetPartitionScheme => Tag == 13;
        }

        public partial class RestorationStep: IEquatable<RestorationStep>, IComparable<RestorationStep>, IStructuralEquatable, IComparable, IStructuralComparable
        {
            [Serializable]
            public class RestorePrevTitle : Da.Program.RestorationStep
            {
                internal readonly string item;
                /// <summary>
                /// Tag 1 selects the ordinal string branch in CompareTo, Equals and GetHashCode.
                /// </summary>
                internal RestorePrevTitle(string item) : base(1) { this.item = item; }
                public string Item => item;
            }

            [Serializable]
            public class RestoreBackwardPassTarget : Da.Program.RestorationStep
            {
                internal readonly BackwardPassTarget item1;
                internal readonly ElementHandle item2;
                /// <summary>
                /// Tag 2 selects the two-field branches, which compare item1 before item2.
                /// </summary>
                internal RestoreBackwardPassTarget(BackwardPassTarget item1, ElementHandle item2) : base(2) { this.item1 = item1; this.item2 = item2; }
                public BackwardPassTarget Item1 => item1;
                public ElementHandle Item2 => item2;
            }

            /// <summary>
            /// Orders steps by tag and then by payload. A null receiver sorts before any non-null
            /// step, and two nulls compare as 0.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // A hard cast: a non-RestorationStep argument throws InvalidCastException here,
                // whereas Equals simply returns false.
                var other = (Da.Program.RestorationStep)obj;
                if (this != null)
                {
                    if ((Da.Program.RestorationStep)obj != null)
                    {
                        var thisTag = _tag;
                        var otherTag = other._tag;
                        if (thisTag == otherTag)
                        {
                            switch (Tag)
                            {
                                case 1:
                                    // Ordinal comparison ignores culture, and
                                    // string.CompareOrdinal places a null title before any
                                    // non-null one.
                                    return string.CompareOrdinal(((RestorePrevTitle)this).item, ((RestorePrevTitle)other).item);
                                case 2:
                                    var self = (RestoreBackwardPassTarget)this;
                                    var that = (RestoreBackwardPassTarget)other;
                                    // item2 is consulted only when item1 ties. This gives a
                                    // lexicographic order over the pair.
                                    var result = self.item1.CompareTo(that.item1, comp);
                                    if (result != 0)
                                    {
                                        return result;
                                    }
                                    return self.item2.CompareTo(that.item2, comp);
                            }
                            // Any tag with no payload branch here compares equal whenever the tags
                            // match.
                            return 0;
                        }
                        else
                        {
                            // Different kinds order by tag difference; RestorePrevTitle (1)
                            // against RestoreBackwardPassTarget (2) gives 1 - 2 = -1.
                            return thisTag - otherTag;
                        }
                    }
                    else
                    {
                        // Any non-null step sorts after a null argument.
                        return 1;
                    }
                }
                else
                {
                    return ((Da.Program.RestorationStep)obj) != null ? -1 : 0;
                }
            }

            /// <summary>
            /// Folds the payload into an int seeded by the case number. Tags without a payload
            /// branch simply return the tag.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    var num = 0;
                    switch (Tag)
                    {
                        case 1:
                            var title = ((RestorePrevTitle)this).item;
                            num = 1;
                            // With num = 1 the mix term is (1 << 6) + (1 >> 2) = 64. A title
                            // hashing to 10 yields -1640531527 + 74, and a null title counts as 0.
                            // The title's own GetHashCode is used here, not comp.
                            return -1640531527 + ((title != null ? title.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                        case 2:
                            var target = (RestoreBackwardPassTarget)this;
                            num = 2;
                            // Combines item2 first: num = 2 gives (2 << 6) + (2 >> 2) = 128, so
                            // num becomes -1640531527 + (hash(item2) + 128). That result is mixed
                            // again with item1 on the next line, so swapping the two fields
                            // changes the hash.
                            num = -1640531527 + (target.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                            return -1640531527 + (target.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    }
                    // Cases without data hash to their tag alone.
                    return _tag;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Hashes with F#'s generic equality comparer, so the payloads are hashed structurally
            /// through their own GetHashCode(IEqualityComparer).
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Structural equality: tags must match, then the payloads are compared. For tag 2 the
            /// payloads are compared through comp.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    // The soft cast makes a foreign type or a null argument yield false instead of
                    // throwing.
                    var y = obj as Da.Program.RestorationStep;
                    if (y != null)
                    {
                        var thisTag = _tag;
                        var yTag = y._tag;
                        if (thisTag == yTag)
                        {
                            switch (Tag)
                            {
                                case 1:
                                    return string.Equals(((RestorePrevTitle)this).item, ((RestorePrevTitle)y).item);
                                case 2:
                                    var self = (RestoreBackwardPassTarget)this;
                                    var that = (RestoreBackwardPassTarget)y;
                                    // item2 is compared only when item1 matches; one differing
                                    // field is enough for false.
                                    return self.item1.Equals(that.item1, comp) ? self.item2.Equals(that.item2, comp) : false;
                            }
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            /// <summary>
            /// Typed equality with the same tag-then-payload rules. It calls the payloads' own
            /// Equals with no comparer, unlike the IEqualityComparer overload.
            /// </summary>
            public bool Equals(RestorationStep obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        var thisTag = _tag;
                        var objTag = obj._tag;
                        if (thisTag == objTag)
                        {
                            switch (Tag)
                            {
                                case 1:
                                    return string.Equals(((RestorePrevTitle)this).item, ((RestorePrevTitle)obj).item);
                                case 2:
                                    var self = (RestoreBackwardPassTarget)this;
                                    var that = (RestoreBackwardPassTarget)obj;
                                    return self.item1.Equals(that.item1) ? self.item2.Equals(that.item2) : false;
                            }
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj == null;
                }
            }

            public override sealed bool Equals(object obj)
            {
                // Accepts only RestorationStep arguments, then delegates to the typed Equals, so
                // null and foreign types give false.
                var y = obj as Da.Program.RestorationStep; return (y != null) && Equals(y);
            }
        }
    }
}
