/*
 * Gives the F# anonymous-record shapes structural equality, ordering and hashing through one
 * abstract base class. Each sealed generic subclass keeps its constructor arguments as read-only
 * properties and hands them, in declaration order, to the base through the fields array. The base
 * walks that array with the F# HashCompare intrinsics under a caller-supplied comparer, so nested
 * F# values compare structurally. Equality also requires the exact same runtime type, so the two
 * classes of the afterFloat/beforeFloat/event shape are never equal to each other.
 */
using System;
using System.Collections;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da;

// The F# anonymous-record types the compiled code names ajd/ajf/aje, CodeNamePair, NameHolder, RelationshipDescriptor
// and StructureChangeCounts: type parameters and constructor
// arguments in field-name order, structural equality and comparison field by field in that order.
[Serializable]
public abstract class AnonymousRecord : IStructuralEquatable, IComparable, IStructuralComparable {
    /// <summary>
    /// The order of this array decides ordering, because the first unequal field settles CompareTo.
    /// In the subclasses each read builds a new array.
    /// </summary>
    protected abstract object[] fields { get; }

    /// <summary>
    /// Lexicographic over the fields: for example CodeNamePair(1, "b") against CodeNamePair(1, "a")
    /// gives 0 on code, then a positive result on name, which is returned. An argument that is not
    /// an AnonymousRecord fails the cast with InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        object[] a = fields, b = ((AnonymousRecord)obj).fields;
        for (int i = 0; i < a.Length; i++) {
            int c = HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }
    /// <summary>
    /// Uses F#'s GenericComparer, so the field values order as F# compare would order them.
    /// </summary>
    public int CompareTo(object obj) => CompareTo(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);

    public bool Equals(object obj, IEqualityComparer comp) {
        // The runtime types must match exactly, type arguments included, so FloatChange<int, int,
        // E> never equals FloatChange<long, long, E>. A null obj fails the pattern and gives
        // false.
        if (obj is not AnonymousRecord other || other.GetType() != GetType()) return false;
        object[] a = fields, b = other.fields;
        for (int i = 0; i < a.Length; i++)
            if (!HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    /// <summary>
    /// Uses F#'s equivalence-relation comparer, under which a NaN field equals itself, as F# Equals
    /// semantics require.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityERComparer);

    public int GetHashCode(IEqualityComparer comp) {
        int h = 0;
        // Folds each field's hash into h in field order, so swapping two field values changes the
        // hash. With no fields the result is 0. Overflow wraps, because C# arithmetic is unchecked
        // by default.
        foreach (object f in fields) h = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, f) + ((h << 6) + (h >> 2)));
        return h;
    }
    /// <summary>
    /// Pairs with Equals: records that are equal under F# generic equality get the same hash.
    /// </summary>
    public override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}

/// <summary>{| afterFloat; beforeFloat; event |}</summary>
[Serializable]
public sealed class FloatChange<TAfterFloat, TBeforeFloat, TEvent>(TAfterFloat afterFloat, TBeforeFloat beforeFloat, TEvent @event) : AnonymousRecord {
    public TAfterFloat afterFloat { get; } = afterFloat;
    public TBeforeFloat beforeFloat { get; } = beforeFloat;
    public TEvent @event { get; } = @event;
    /// <summary>
    /// The fields are listed in constructor order, so ordering compares afterFloat first, then
    /// beforeFloat, then event.
    /// </summary>
    protected override object[] fields => [afterFloat, beforeFloat, @event];
}

/// <summary>{| afterFloat; beforeFloat; event |} (a second compiled type of the same shape)</summary>
[Serializable]
public sealed class DurationOrNameFloatChange<TAfterFloat, TBeforeFloat, TEvent>(TAfterFloat afterFloat, TBeforeFloat beforeFloat, TEvent @event) : AnonymousRecord {
    public TAfterFloat afterFloat { get; } = afterFloat;
    public TBeforeFloat beforeFloat { get; } = beforeFloat;
    public TEvent @event { get; } = @event;
    protected override object[] fields => [afterFloat, beforeFloat, @event];
}

/// <summary>{| event; numActivitiesAfter |}</summary>
[Serializable]
public sealed class EventWithActivityCount<TEvent, TNumActivitiesAfter>(TEvent @event, TNumActivitiesAfter numActivitiesAfter) : AnonymousRecord {
    public TEvent @event { get; } = @event;
    public TNumActivitiesAfter numActivitiesAfter { get; } = numActivitiesAfter;
    /// <summary>
    /// Ordering compares event first and numActivitiesAfter only on a tie.
    /// </summary>
    protected override object[] fields => [@event, numActivitiesAfter];
}

/// <summary>{| code; name |}</summary>
[Serializable]
public sealed class CodeNamePair<TCode, TName>(TCode code, TName name) : AnonymousRecord {
    public TCode code { get; } = code;
    public TName name { get; } = name;
    protected override object[] fields => [code, name];
}

/// <summary>{| name |}</summary>
[Serializable]
public sealed class NameHolder<TName>(TName name) : AnonymousRecord {
    public TName name { get; } = name;
    protected override object[] fields => [name];
}

/// <summary>{| predCode; predName; relType; succCode; succName |}</summary>
[Serializable]
public sealed class RelationshipDescriptor<TPredCode, TPredName, TRelType, TSuccCode, TSuccName>(TPredCode predCode, TPredName predName, TRelType relType, TSuccCode succCode, TSuccName succName) : AnonymousRecord {
    public TPredCode predCode { get; } = predCode;
    public TPredName predName { get; } = predName;
    public TRelType relType { get; } = relType;
    public TSuccCode succCode { get; } = succCode;
    public TSuccName succName { get; } = succName;
    /// <summary>
    /// Ordering runs predecessor code and name, then relType, then the successor's fields.
    /// </summary>
    protected override object[] fields => [predCode, predName, relType, succCode, succName];
}

/// <summary>{| numAddedActs; numAddedRels; numRemovedActs; numRemovedRels |}</summary>
[Serializable]
public sealed class StructureChangeCounts<TNumAddedActs, TNumAddedRels, TNumRemovedActs, TNumRemovedRels>(TNumAddedActs numAddedActs, TNumAddedRels numAddedRels, TNumRemovedActs numRemovedActs, TNumRemovedRels numRemovedRels) : AnonymousRecord {
    public TNumAddedActs numAddedActs { get; } = numAddedActs;
    public TNumAddedRels numAddedRels { get; } = numAddedRels;
    public TNumRemovedActs numRemovedActs { get; } = numRemovedActs;
    public TNumRemovedRels numRemovedRels { get; } = numRemovedRels;
    protected override object[] fields => [numAddedActs, numAddedRels, numRemovedActs, numRemovedRels];
}
