/*
 * Describes a timeline node by its normal and detail text fragment arrays and a tooltip, and
 * defines equality, hashing and ordering over the arrays' contents. Equals and GetHashCode are
 * overridden because the record's generated members would compare the arrays by reference.
 * FragmentsEqual and FragmentsHash keep the two in step, so equal contents give equal hashes.
 * Ordering compares the normal fragments first, then the tooltip ordinally, then the detail
 * fragments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Da.Shared;
namespace Da;

public record struct TimelineNodeDescription(
    TextFragment[] normalFragments,
    string normalToolTip, TextFragment[] detailFragments)
    : IComparable<TimelineNodeDescription>, IComparable, IStructuralEquatable, IStructuralComparable
{
    public bool Equals(TimelineNodeDescription other) =>
        FragmentsEqual(normalFragments, other.normalFragments)
        && string.Equals(normalToolTip, other.normalToolTip)
        && FragmentsEqual(detailFragments, other.detailFragments);

    public override int GetHashCode() =>
        HashCode.Combine(FragmentsHash(normalFragments), normalToolTip, FragmentsHash(detailFragments));

    public int CompareTo(TimelineNodeDescription other)
    {
        int result = CompareFragments(normalFragments, other.normalFragments);
        if (result != 0) return result;
        result = string.CompareOrdinal(normalToolTip, other.normalToolTip);
        if (result != 0) return result;
        return CompareFragments(detailFragments, other.detailFragments);
    }

    /// <summary>
    /// Unboxing a null obj throws NullReferenceException, and an object of another type throws
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((TimelineNodeDescription)obj);

    public int CompareTo(object obj, IComparer comp) => CompareTo((TimelineNodeDescription)obj);

    public bool Equals(object obj, IEqualityComparer comp) => obj is TimelineNodeDescription other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) => GetHashCode();

    /// <summary>
    /// Two null arrays are equal, while a null array and a non-null one never are.
    /// </summary>
    private static bool FragmentsEqual(TextFragment[] x, TextFragment[] y) =>
        x == null ? y == null : y != null && x.SequenceEqual(y);

    private static int FragmentsHash(TextFragment[] fragments)
    {
        if (fragments == null) return 0;
        // Elements are added in order, which matches the order-sensitive SequenceEqual. The same
        // fragments in another order usually hash differently.
        var hash = new HashCode();
        foreach (var fragment in fragments)
            hash.Add(fragment);
        return hash.ToHashCode();
    }

    private static int CompareFragments(TextFragment[] x, TextFragment[] y)
    {
        // A null array sorts before any non-null one, even an empty one.
        if (x == null) return y == null ? 0 : -1;
        if (y == null) return 1;
        // Length decides before contents: an array of one fragment sorts before any array of two,
        // whatever they hold.
        if (x.Length != y.Length) return x.Length < y.Length ? -1 : 1;
        var comparer = Comparer<TextFragment>.Default;
        for (int i = 0; i < x.Length; i++)
        {
            int result = comparer.Compare(x[i], y[i]);
            if (result != 0) return result;
        }
        return 0;
    }
}
