using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da.Shared;

/// <summary>Base of the records below: the public structural members F#-compiled callers call.</summary>
public abstract record FsRecord : IStructuralEquatable
{
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    /// <summary>F# structural equality and hash (arrays compared element by element).</summary>
    protected static bool Same(object a, object b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a, b);
    protected static int Hash(object a) => LanguagePrimitives.HashCompare.GenericHashIntrinsic(a);
}

/// <summary>Base of the F# unions below: Tag, structural equality and comparison by tag, then by case fields.</summary>
public abstract class FsUnion<T> : IEquatable<T>, IStructuralEquatable, IComparable<T>, IComparable, IStructuralComparable
    where T : FsUnion<T>
{
    readonly string name;
    protected FsUnion(int tag, string name) { Tag = tag; this.name = name; }
    public int Tag { get; }
    /// <summary>The case fields (null for nullary cases).</summary>
    protected virtual object Fields => null;

    public bool Equals(T obj) => obj is not null && obj.Tag == Tag && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Fields, obj.Fields);
    public override bool Equals(object obj) => obj is T other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => Fields is null ? Tag : Tag * -1640531527 + LanguagePrimitives.HashCompare.GenericHashIntrinsic(Fields);
    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    public int CompareTo(T obj) => obj is null ? 1
        : Tag != obj.Tag ? Tag.CompareTo(obj.Tag)
        : LanguagePrimitives.HashCompare.GenericComparisonIntrinsic(Fields, obj.Fields);
    public int CompareTo(object obj) => CompareTo((T)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((T)obj);
    public override string ToString() => Fields is null ? name : $"{name} {Fields}";
}
