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
            public sealed partial class SerializedDataset : IEquatable<SerializedDataset>, IStructuralEquatable
            {
                public SerializedDataset(Guid? id, string[] rootFolders, (string, SerializedSnapshot[])[] rootXerFiles, (string, bool?, SerializedSnapshot[])[] nestedXerFiles, string[] inactiveNestedFolders)
                {
                    bls = id;
                    blt = rootFolders;
                    blu = rootXerFiles;
                    blv = nestedXerFiles;
                    blw = inactiveNestedFolders;
                }

                public override string ToString() =>
                    ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SerializedDataset, string>>(new PrintfFormat<FSharpFunc<SerializedDataset, string>, Unit, string, string, SerializedDataset>("%+A")).Invoke(this);

                public int GetHashCode(IEqualityComparer comp)
                {
                    int obj = 0;
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.blw) + ((obj << 6) + (obj >> 2)));
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.blv) + ((obj << 6) + (obj >> 2)));
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.blu) + ((obj << 6) + (obj >> 2)));
                    obj = -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.blt) + ((obj << 6) + (obj >> 2)));
                    return -1640531527 + (GenericHashWithComparerIntrinsic(comp, this.bls) + ((obj << 6) + (obj >> 2)));
                }

                public override int GetHashCode()
                {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    SerializedDataset serializedDataset = obj as SerializedDataset;

                    if (serializedDataset != null)
                    {
                        return GenericEqualityWithComparerIntrinsic(comp, this.bls, serializedDataset.bls)
                            && GenericEqualityWithComparerIntrinsic(comp, this.blt, serializedDataset.blt)
                            && GenericEqualityWithComparerIntrinsic(comp, this.blu, serializedDataset.blu)
                            && GenericEqualityWithComparerIntrinsic(comp, this.blv, serializedDataset.blv)
                            && GenericEqualityWithComparerIntrinsic(comp, this.blw, serializedDataset.blw);
                    }
                    else
                    {
                        return false;
                    }
                }

                [JsonIgnore]
                public bool IsMissingData
                {
                    get
                    {
                        if (!this.id.HasValue)
                        {
                            return true;
                        }

                        if (this.rootFolders == null || Array.Exists(this.rootFolders, folder => folder == null))
                        {
                            return true;
                        }

                        if (this.rootXerFiles == null || Array.Exists(this.rootXerFiles, xerFile => xerFile.Item1 == null || Array.Exists(xerFile.Item2, snap => snap.IsMissingData)))
                        {
                            return true;
                        }

                        if (this.nestedXerFiles == null || Array.Exists(this.nestedXerFiles, xerFolder => xerFolder.Item1 == null || !xerFolder.Item2.HasValue || Array.Exists(xerFolder.Item3, snap => snap.IsMissingData)))
                        {
                            return true;
                        }

                        if (this.inactiveNestedFolders == null)
                        {
                            return true;
                        }

                        return Array.Exists(this.inactiveNestedFolders, folder => folder == null);
                    }
                }

                public bool Equals(SerializedDataset obj)
                {
                    if (obj != null)
                    {
                        return GenericEqualityERIntrinsic(this.bls, obj.bls)
                            && GenericEqualityERIntrinsic(this.blt, obj.blt)
                            && GenericEqualityERIntrinsic(this.blu, obj.blu)
                            && GenericEqualityERIntrinsic(this.blv, obj.blv)
                            && GenericEqualityERIntrinsic(this.blw, obj.blw);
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
                        return this.Equals(serializedDataset);
                    }

                    return false;
                }
            }
        }
    }
}
