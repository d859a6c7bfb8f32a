/*
 * Gives the dataset-management message union value equality, hashing and text output, and defines
 * its first four payload-carrying case classes. Each instance carries an integer tag that its case
 * class's constructor passes to the base class, and every member here switches on that tag. The
 * three Equals overloads first reject a different tag and only then cast both sides to the case
 * class and compare payloads. Both GetHashCode overloads mix the tag with the payload. Tags with
 * no branch in these switches are compared and hashed by tag alone.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class DatasetManagement {

        /// <summary>
        /// Msg type for the Elmish model
        /// </summary>
        public partial class Msg : IEquatable<Msg>, IStructuralEquatable
        {
            /// <summary>
            /// True only for the tag the External case uses (21), which is also the tag the
            /// equality and hash switches handle as External.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsExternal
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 21;
                }
            }

            /// <summary>
            /// Returns the one shared instance held in _unique_NoOp rather than building a new
            /// object. Callers therefore get the same reference on every read, and equality still
            /// holds by tag.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Msg NoOp
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
                get
                {
                    return Msg._unique_NoOp;
                }
            }

            /// <summary>
            /// Tests the tag (22) rather than the runtime type. The default branches of the
            /// switches below treat two NoOp values as equal by tag alone.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNoOp
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Tag == 22;
                }
            }

            /// <summary>
            /// Exposes the integer written by the base constructor. Each case class passes its own
            /// fixed value to it, for example 4 for BrowseForFilesCompleted and 7 for RemoveNode.
            /// All equality and hash dispatch relies on this mapping.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._tag;
                }
            }

            /// <summary>
            /// The DebuggerDisplay attribute on each case class calls this method by name, with the
            /// nq option, so renaming it breaks the debugger view. It uses the F# %A structured
            /// printer with the "%+0.8A" format.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Formats the whole value, with case name and payload, through the F# %A printer using
            /// the "%+A" format. It is not the format used by the debugger display.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Starts from the tag and folds each payload field in with the step h = -1640531527 +
            /// (field + (h &lt;&lt; 6) + (h &gt;&gt; 2)). The arithmetic is unchecked int, so large
            /// intermediate values wrap around instead of throwing. Nested payloads are hashed with
            /// the supplied comparer wherever they support one. The result must agree with
            /// Equals(object, IEqualityComparer): values that compare equal there must produce the
            /// same number here.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num1;
                switch (this.Tag)
                {
                    case 4:
                    {
                        // The case is selected by tag, so this cast relies on tag 4 being set only
                        // by BrowseForFilesCompleted. A mismatched subclass would throw
                        // InvalidCastException.
                        Msg.BrowseForFilesCompleted browseForFilesCompleted = (Msg.BrowseForFilesCompleted)this;
                        num1 = 4;
                        // Hashes the optional array structurally through the F# generic hash. A
                        // None payload, which is held as null, is hashed without dereferencing it.
                        num1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string[]>>(comp, browseForFilesCompleted.item) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 5:
                    {
                        Msg.BrowseForFolderCompleted browseForFolderCompleted = (Msg.BrowseForFolderCompleted)this;
                        num1 = 5;
                        num1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, browseForFolderCompleted.item) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 6:
                    {
                        Msg.DropFiles dropFile = (Msg.DropFiles)this;
                        num1 = 6;
                        // F# generic hashing looks inside the array, so two separate arrays
                        // holding the same strings get the same hash. That matches the
                        // element-wise comparison in Equals.
                        num1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp, dropFile.item) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 7:
                    {
                        Msg.RemoveNode removeNode = (Msg.RemoveNode)this;
                        num1 = 7;
                        // The int payload is added directly. For RemoveNode(3): h starts at 7, 448
                        // + 1 + 3 = 452, and -1640531527 + 452 gives -1640531075.
                        num1 = -1640531527 + (removeNode.item + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 8:
                    {
                        Msg.SetNodeIsActive setNodeIsActive = (Msg.SetNodeIsActive)this;
                        num1 = 8;
                        // The flag is folded in before item1, so swapping these two steps would
                        // change every hash for this case. With item2 true the first step gives
                        // 512 + 2 + 1 = 515 before the constant is added.
                        num1 = -1640531527 + ((setNodeIsActive.item2 ? 1 : 0) + ((num1 << 6) + (num1 >> 2)));
                        num1 = -1640531527 + (setNodeIsActive.item1 + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 9:
                    {
                        Msg.SetSnapshotIsActive setSnapshotIsActive = (Msg.SetSnapshotIsActive)this;
                        num1 = 9;
                        // Uses the same two-step order as SetNodeIsActive, with true counted as 1
                        // and false as 0. The two cases still hash apart because their starting
                        // tags differ (8 versus 9).
                        num1 = -1640531527 + ((setSnapshotIsActive.item2 ? 1 : 0) + ((num1 << 6) + (num1 >> 2)));
                        num1 = -1640531527 + (setSnapshotIsActive.item1 + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 11:
                    {
                        Msg.OpenStoredDataset openStoredDataset = (Msg.OpenStoredDataset)this;
                        num1 = 11;
                        num1 = -1640531527 + (openStoredDataset.item + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 13:
                    {
                        Msg.RemoveStoredDataset removeStoredDataset = (Msg.RemoveStoredDataset)this;
                        num1 = 13;
                        num1 = -1640531527 + (removeStoredDataset.item + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 14:
                    {
                        Msg.RemoveStoredDatasetCompleted removeStoredDatasetCompleted = (Msg.RemoveStoredDatasetCompleted)this;
                        num1 = 14;
                        // Calls the payload's own comparer-aware hash, so this line needs a
                        // non-null payload.
                        num1 = -1640531527 + (removeStoredDatasetCompleted.item.GetHashCode(comp) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 15:
                    {
                        Msg.UpdateAnalysisSetName updateAnalysisSetName = (Msg.UpdateAnalysisSetName)this;
                        num1 = 15;
                        int num2 = -1640531527;
                        string item = updateAnalysisSetName.item;
                        int num3;
                        // Uses string.GetHashCode rather than the supplied comparer, and maps a
                        // null name to 0. That keeps it consistent with the ordinal string.Equals
                        // used for this case in both Equals overloads.
                        num3 = item == null ? 0 : item.GetHashCode();
                        num1 = num2 + (num3 + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 17:
                    {
                        Msg.LoadDatasetSucceeded loadDatasetSucceeded = (Msg.LoadDatasetSucceeded)this;
                        num1 = 17;
                        num1 = -1640531527 + (loadDatasetSucceeded.item.GetHashCode(comp) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 18:
                    {
                        Msg.LoadDatasetFailed loadDatasetFailed = (Msg.LoadDatasetFailed)this;
                        num1 = 18;
                        num1 = -1640531527 + (loadDatasetFailed.item.GetHashCode(comp) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 19:
                    {
                        Msg.OperationCompleted operationCompleted = (Msg.OperationCompleted)this;
                        num1 = 19;
                        num1 = -1640531527 + (operationCompleted.item.GetHashCode(comp) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 20:
                    {
                        Msg.OperationCompletedOrCanceled operationCompletedOrCanceled = (Msg.OperationCompletedOrCanceled)this;
                        num1 = 20;
                        // An optional payload goes through the generic hash, so None and Some hash
                        // differently without a null check here.
                        num1 = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<OpenProjectModel>>(comp, operationCompletedOrCanceled.item) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    case 21:
                    {
                        Msg.External external = (Msg.External)this;
                        num1 = 21;
                        num1 = -1640531527 + (external.item.GetHashCode(comp) + ((num1 << 6) + (num1 >> 2)));
                        return num1;
                    }
                    default:
                        // Any tag not listed carries no payload that these switches read, so the
                        // tag itself is the hash. All such values of one case therefore share a
                        // single hash.
                        return this._tag;
                }
            }

            public sealed override int GetHashCode()
            {
                // Delegates to the comparer overload with the F# generic equality comparer, so
                // both hash paths follow one algorithm.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Used for structural equality with an external comparer. Non-Msg objects and null
            /// fail the pattern test and return false. Equal tags are required before any cast, so
            /// the casts below never see a mismatched case.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (!(obj is Msg msg))
                {
                    return false;
                }
                // The tag check has to come before the switch: the switch casts msg to the class
                // of this, and a different case would throw.
                int num = this._tag;
                int num1 = msg._tag;
                if (num != num1)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 4:
                    {
                        Msg.BrowseForFilesCompleted browseForFilesCompleted = (Msg.BrowseForFilesCompleted)this;
                        // The supplied comparer is passed down so nested values compare the same
                        // way the comparer-aware hash treats them.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string[]>>(comp, browseForFilesCompleted.item, ((Msg.BrowseForFilesCompleted)msg).item);
                    }
                    case 5:
                    {
                        Msg.BrowseForFolderCompleted browseForFolderCompleted = (Msg.BrowseForFolderCompleted)this;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, browseForFolderCompleted.item, ((Msg.BrowseForFolderCompleted)msg).item);
                    }
                    case 6:
                    {
                        Msg.DropFiles dropFile = (Msg.DropFiles)this;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, dropFile.item, ((Msg.DropFiles)msg).item);
                    }
                    case 7:
                    {
                        Msg.RemoveNode removeNode = (Msg.RemoveNode)this;
                        // An int payload is compared with ==, matching the plain addition in the
                        // hash.
                        return removeNode.item == ((Msg.RemoveNode)msg).item;
                    }
                    case 8:
                    {
                        Msg.SetNodeIsActive setNodeIsActive = (Msg.SetNodeIsActive)this;
                        // Both fields must match. The flag is read only after item1 agrees, which
                        // mirrors the two fields mixed into the hash.
                        if (setNodeIsActive.item1 == ((Msg.SetNodeIsActive)msg).item1)
                        {
                            return setNodeIsActive.item2 == ((Msg.SetNodeIsActive)msg).item2;
                        }
                        return false;
                    }
                    case 9:
                    {
                        Msg.SetSnapshotIsActive setSnapshotIsActive = (Msg.SetSnapshotIsActive)this;
                        if (setSnapshotIsActive.item1 == ((Msg.SetSnapshotIsActive)msg).item1)
                        {
                            return setSnapshotIsActive.item2 == ((Msg.SetSnapshotIsActive)msg).item2;
                        }
                        return false;
                    }
                    case 11:
                    {
                        Msg.OpenStoredDataset openStoredDataset = (Msg.OpenStoredDataset)this;
                        return openStoredDataset.item == ((Msg.OpenStoredDataset)msg).item;
                    }
                    case 13:
                    {
                        Msg.RemoveStoredDataset removeStoredDataset = (Msg.RemoveStoredDataset)this;
                        return removeStoredDataset.item == ((Msg.RemoveStoredDataset)msg).item;
                    }
                    case 14:
                    {
                        Msg.RemoveStoredDatasetCompleted removeStoredDatasetCompleted = (Msg.RemoveStoredDatasetCompleted)this;
                        OpenProjectModel openProjectModel = removeStoredDatasetCompleted.item;
                        OpenProjectModel openProjectModel1 = ((Msg.RemoveStoredDatasetCompleted)msg).item;
                        // Passes the comparer into the payload's own structural Equals, so a null
                        // payload on this side would throw before any comparison.
                        return openProjectModel.Equals(openProjectModel1, comp);
                    }
                    case 15:
                    {
                        Msg.UpdateAnalysisSetName updateAnalysisSetName = (Msg.UpdateAnalysisSetName)this;
                        // Ordinal string comparison. Two null names are equal, and null versus a
                        // non-null name is not.
                        return string.Equals(updateAnalysisSetName.item, ((Msg.UpdateAnalysisSetName)msg).item);
                    }
                    case 17:
                    {
                        Msg.LoadDatasetSucceeded loadDatasetSucceeded = (Msg.LoadDatasetSucceeded)this;
                        DelayCalculation.LoadedDataset loadedDataset = loadDatasetSucceeded.item;
                        DelayCalculation.LoadedDataset loadedDataset1 = ((Msg.LoadDatasetSucceeded)msg).item;
                        return loadedDataset.Equals(loadedDataset1, comp);
                    }
                    case 18:
                    {
                        Msg.LoadDatasetFailed loadDatasetFailed = (Msg.LoadDatasetFailed)this;
                        DelayCalculation.LoadFailureInfo loadFailureInfo = loadDatasetFailed.item;
                        DelayCalculation.LoadFailureInfo loadFailureInfo1 = ((Msg.LoadDatasetFailed)msg).item;
                        return loadFailureInfo.Equals(loadFailureInfo1, comp);
                    }
                    case 19:
                    {
                        Msg.OperationCompleted operationCompleted = (Msg.OperationCompleted)this;
                        OpenProjectModel openProjectModel2 = operationCompleted.item;
                        OpenProjectModel openProjectModel3 = ((Msg.OperationCompleted)msg).item;
                        return openProjectModel2.Equals(openProjectModel3, comp);
                    }
                    case 20:
                    {
                        Msg.OperationCompletedOrCanceled operationCompletedOrCanceled = (Msg.OperationCompletedOrCanceled)this;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<OpenProjectModel>>(comp, operationCompletedOrCanceled.item, ((Msg.OperationCompletedOrCanceled)msg).item);
                    }
                    case 21:
                    {
                        Msg.External external = (Msg.External)this;
                        ExternalMsg externalMsg = external.item;
                        ExternalMsg externalMsg1 = ((Msg.External)msg).item;
                        return externalMsg.Equals(externalMsg1, comp);
                    }
                    default:
                        // The tags already matched and nothing else is stored for these cases, so
                        // the values are equal.
                        return true;
                }
            }

            /// <summary>
            /// Typed equality used by the object overload. It follows the same tag-then-payload
            /// order but calls payload Equals without a comparer.
            /// </summary>
            public bool Equals(Msg obj)
            {
                // A null argument returns false; no case is considered equal to null.
                if (obj == null)
                {
                    return false;
                }
                int num = this._tag;
                int num1 = obj._tag;
                if (num != num1)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 4:
                    {
                        Msg.BrowseForFilesCompleted browseForFilesCompleted = (Msg.BrowseForFilesCompleted)this;
                        Msg.BrowseForFilesCompleted browseForFilesCompleted1 = (Msg.BrowseForFilesCompleted)obj;
                        // Uses the F# ER generic equality with no external comparer, so arrays
                        // inside the option compare element by element. Two None values are equal.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string[]>>(browseForFilesCompleted.item, browseForFilesCompleted1.item);
                    }
                    case 5:
                    {
                        Msg.BrowseForFolderCompleted browseForFolderCompleted = (Msg.BrowseForFolderCompleted)this;
                        Msg.BrowseForFolderCompleted browseForFolderCompleted1 = (Msg.BrowseForFolderCompleted)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(browseForFolderCompleted.item, browseForFolderCompleted1.item);
                    }
                    case 6:
                    {
                        Msg.DropFiles dropFile = (Msg.DropFiles)this;
                        Msg.DropFiles dropFile1 = (Msg.DropFiles)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>(dropFile.item, dropFile1.item);
                    }
                    case 7:
                    {
                        Msg.RemoveNode removeNode = (Msg.RemoveNode)this;
                        Msg.RemoveNode removeNode1 = (Msg.RemoveNode)obj;
                        return removeNode.item == removeNode1.item;
                    }
                    case 8:
                    {
                        Msg.SetNodeIsActive setNodeIsActive = (Msg.SetNodeIsActive)this;
                        Msg.SetNodeIsActive setNodeIsActive1 = (Msg.SetNodeIsActive)obj;
                        if (setNodeIsActive.item1 == setNodeIsActive1.item1)
                        {
                            return setNodeIsActive.item2 == setNodeIsActive1.item2;
                        }
                        return false;
                    }
                    case 9:
                    {
                        Msg.SetSnapshotIsActive setSnapshotIsActive = (Msg.SetSnapshotIsActive)this;
                        Msg.SetSnapshotIsActive setSnapshotIsActive1 = (Msg.SetSnapshotIsActive)obj;
                        if (setSnapshotIsActive.item1 == setSnapshotIsActive1.item1)
                        {
                            return setSnapshotIsActive.item2 == setSnapshotIsActive1.item2;
                        }
                        return false;
                    }
                    case 11:
                    {
                        Msg.OpenStoredDataset openStoredDataset = (Msg.OpenStoredDataset)this;
                        Msg.OpenStoredDataset openStoredDataset1 = (Msg.OpenStoredDataset)obj;
                        return openStoredDataset.item == openStoredDataset1.item;
                    }
                    case 13:
                    {
                        Msg.RemoveStoredDataset removeStoredDataset = (Msg.RemoveStoredDataset)this;
                        Msg.RemoveStoredDataset removeStoredDataset1 = (Msg.RemoveStoredDataset)obj;
                        return removeStoredDataset.item == removeStoredDataset1.item;
                    }
                    case 14:
                    {
                        Msg.RemoveStoredDatasetCompleted removeStoredDatasetCompleted = (Msg.RemoveStoredDatasetCompleted)this;
                        Msg.RemoveStoredDatasetCompleted removeStoredDatasetCompleted1 = (Msg.RemoveStoredDatasetCompleted)obj;
                        // Delegates to the payload's comparer-free Equals, which needs a non-null
                        // payload on this side.
                        return removeStoredDatasetCompleted.item.Equals(removeStoredDatasetCompleted1.item);
                    }
                    case 15:
                    {
                        Msg.UpdateAnalysisSetName updateAnalysisSetName = (Msg.UpdateAnalysisSetName)this;
                        Msg.UpdateAnalysisSetName updateAnalysisSetName1 = (Msg.UpdateAnalysisSetName)obj;
                        return string.Equals(updateAnalysisSetName.item, updateAnalysisSetName1.item);
                    }
                    case 17:
                    {
                        Msg.LoadDatasetSucceeded loadDatasetSucceeded = (Msg.LoadDatasetSucceeded)this;
                        Msg.LoadDatasetSucceeded loadDatasetSucceeded1 = (Msg.LoadDatasetSucceeded)obj;
                        return loadDatasetSucceeded.item.Equals(loadDatasetSucceeded1.item);
                    }
                    case 18:
                    {
                        Msg.LoadDatasetFailed loadDatasetFailed = (Msg.LoadDatasetFailed)this;
                        Msg.LoadDatasetFailed loadDatasetFailed1 = (Msg.LoadDatasetFailed)obj;
                        return loadDatasetFailed.item.Equals(loadDatasetFailed1.item);
                    }
                    case 19:
                    {
                        Msg.OperationCompleted operationCompleted = (Msg.OperationCompleted)this;
                        Msg.OperationCompleted operationCompleted1 = (Msg.OperationCompleted)obj;
                        return operationCompleted.item.Equals(operationCompleted1.item);
                    }
                    case 20:
                    {
                        Msg.OperationCompletedOrCanceled operationCompletedOrCanceled = (Msg.OperationCompletedOrCanceled)this;
                        Msg.OperationCompletedOrCanceled operationCompletedOrCanceled1 = (Msg.OperationCompletedOrCanceled)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<OpenProjectModel>>(operationCompletedOrCanceled.item, operationCompletedOrCanceled1.item);
                    }
                    case 21:
                    {
                        Msg.External external = (Msg.External)this;
                        Msg.External external1 = (Msg.External)obj;
                        return external.item.Equals(external1.item);
                    }
                    default:
                        // Tags matched and these cases store no payload that this switch reads, so
                        // the values are equal.
                        return true;
                }
            }

            /// <summary>
            /// Routes any Msg, whatever its case class, to the typed overload. Any other type or
            /// null returns false, consistent with Equals(object, IEqualityComparer).
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                if (obj is Msg msg)
                {
                    return this.Equals(msg);
                }
                return false;
            }

            /// <summary>
            /// Case 4 holds an optional array of strings. Its internal constructor is the only
            /// place that sets tag 4.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class BrowseForFilesCompleted : Msg
            {
                /// <summary>
                /// Read directly by the base class's equality and hash switches through the
                /// internal field rather than the Item property.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string[]> item;

                [DebuggerNonUserCode]
                internal BrowseForFilesCompleted(FSharpOption<string[]> item) : base(4)
                {
                    this.item = item;
                }

                /// <summary>
                /// Marks Item as field 0 of union case 4, which ties the property to that case
                /// position for F# reflection.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<string[]> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 5 holds an optional single string and is tagged 5 by its constructor.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class BrowseForFolderCompleted : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string> item;

                [DebuggerNonUserCode]
                internal BrowseForFolderCompleted(FSharpOption<string> item) : base(5)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<string> Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 6 holds a string array that hash and equality compare element by element.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class DropFiles : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string[] item;

                [DebuggerNonUserCode]
                internal DropFiles(string[] item) : base(6)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public string[] Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 7 holds a single int that equality compares with == and the hash adds directly.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class RemoveNode : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;

                [DebuggerNonUserCode]
                internal RemoveNode(int item) : base(7)
                {
                    this.item = item;
                }

                /// <summary>
                /// Marks Item as field 0 of union case 7.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }
        }
    }
}
