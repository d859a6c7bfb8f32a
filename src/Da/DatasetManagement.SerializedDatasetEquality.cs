/*
 * Gives SerializedDataset, the JSON shape of a saved dataset, structural equality, hashing and
 * printing in the style of an F# record, plus a completeness check. Equality and hashing walk the
 * same five fields through F# generic comparison, so arrays are compared by content rather than by
 * reference. IsMissingData flags null fields or null entries after deserialization.
 */
#pragma warning disable IDE0060

namespace Da
{
    using Microsoft.FSharp.Core;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

    public static partial class DatasetManagement
    {
        public static partial class Persistence
        {
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
            public sealed partial class SerializedDataset : IEquatable<SerializedDataset>, IStructuralEquatable
            {
                /// <summary>
                /// Arrays are stored by reference, so later changes to a caller's array also change
                /// this instance's equality and hash.
                /// </summary>
                public SerializedDataset(Guid? id, string[] rootFolders, (string, SerializedSnapshot[])[] rootXerFiles, (string, bool?, SerializedSnapshot[])[] nestedXerFiles, string[] inactiveNestedFolders)
                {
                    this.id = id;
                    this.rootFolders = rootFolders;
                    this.rootXerFiles = rootXerFiles;
                    this.nestedXerFiles = nestedXerFiles;
                    this.inactiveNestedFolders = inactiveNestedFolders;
                }

                /// <summary>
                /// %+A prints the record's fields and nested arrays in F# structured form.
                /// </summary>
                public override string ToString() =>
                    ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SerializedDataset, string>>(new PrintfFormat<FSharpFunc<SerializedDataset, string>, Unit, string, string, SerializedDataset>("%+A")).Invoke(this);

                public int GetHashCode(IEqualityComparer comp)
                {
                    int obj = 0;
                    // Starting from obj = 0, each step adds the field's hash plus obj shifted left
                    // by 6 and right by 2 to a fixed constant. The first step therefore yields the
                    // constant plus the hash of inactiveNestedFolders. Fields are folded in
                    // reverse order, with id last.
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.inactiveNestedFolders) + ((obj << 6) + (obj >> 2)));
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.nestedXerFiles) + ((obj << 6) + (obj >> 2)));
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.rootXerFiles) + ((obj << 6) + (obj >> 2)));
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.rootFolders) + ((obj << 6) + (obj >> 2)));
                    return -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.id) + ((obj << 6) + (obj >> 2)));
                }

                public override int GetHashCode()
                {
                    // F#'s generic equality comparer makes hashing descend into arrays and tuples
                    // instead of using reference hashes.
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    // Null or a different type is unequal; otherwise fields are compared with the
                    // given comparer in declaration order, stopping at the first difference.
                    SerializedDataset serializedDataset = obj as SerializedDataset;

                    if (serializedDataset != null)
                    {
                        return GenericEqualityWithComparerIntrinsic(comp, this.id, serializedDataset.id)
                            && GenericEqualityWithComparerIntrinsic(comp, this.rootFolders, serializedDataset.rootFolders)
                            && GenericEqualityWithComparerIntrinsic(comp, this.rootXerFiles, serializedDataset.rootXerFiles)
                            && GenericEqualityWithComparerIntrinsic(comp, this.nestedXerFiles, serializedDataset.nestedXerFiles)
                            && GenericEqualityWithComparerIntrinsic(comp, this.inactiveNestedFolders, serializedDataset.inactiveNestedFolders);
                    }
                    else
                    {
                        return false;
                    }
                }

                /// <summary>
                /// JsonIgnore keeps this computed property out of the stored JSON.
                /// </summary>
                [JsonIgnore]
                public bool IsMissingData
                {
                    get
                    {
                        if (!this.id.HasValue)
                        {
                            return true;
                        }

                        // Empty arrays pass; only a null array or a null element counts as
                        // missing.
                        if (this.rootFolders == null || Array.Exists(this.rootFolders, folder => folder == null))
                        {
                            return true;
                        }

                        // Each root XER entry needs a name, and each of its snapshots must pass
                        // its own IsMissingData check.
                        if (this.rootXerFiles == null || Array.Exists(this.rootXerFiles, xerFile => xerFile.Item1 == null || Array.Exists(xerFile.Item2, snap => snap.IsMissingData)))
                        {
                            return true;
                        }

                        // Nested entries also need their flag to have a value: an entry ("a",
                        // null, []) marks the whole dataset as missing even though it has no
                        // snapshots.
                        if (this.nestedXerFiles == null || Array.Exists(this.nestedXerFiles, xerFolder => xerFolder.Item1 == null || !xerFolder.Item2.HasValue || Array.Exists(xerFolder.Item3, snap => snap.IsMissingData)))
                        {
                            return true;
                        }

                        if (this.inactiveNestedFolders == null)
                        {
                            return true;
                        }

                        // Reached only when every earlier field is present, so this last check
                        // decides the result.
                        return Array.Exists(this.inactiveNestedFolders, folder => folder == null);
                    }
                }

                public bool Equals(SerializedDataset obj)
                {
                    if (obj != null)
                    {
                        // Uses ER (equivalence-relation) comparison without an external comparer,
                        // over the same fields in the same order as the comparer overload.
                        return GenericEqualityERIntrinsic(this.id, obj.id)
                            && GenericEqualityERIntrinsic(this.rootFolders, obj.rootFolders)
                            && GenericEqualityERIntrinsic(this.rootXerFiles, obj.rootXerFiles)
                            && GenericEqualityERIntrinsic(this.nestedXerFiles, obj.nestedXerFiles)
                            && GenericEqualityERIntrinsic(this.inactiveNestedFolders, obj.inactiveNestedFolders);
                    }
                    else
                    {
                        return false;
                    }
                }

                public override bool Equals(object obj)
                {
                    SerializedDataset serializedDataset = obj as SerializedDataset;

                    if (serializedDataset != null)
                    {
                        // Delegates to the typed overload, so object equality and typed equality
                        // share ER semantics.
                        return this.Equals(serializedDataset);
                    }

                    return false;
                }
            }
        }
    }
}
