/*
 * Holds push and pull tallies for a target finish and merges them. The + operator folds two
 * records into one: it keeps the smaller initial value, sums every count and the net, and keeps
 * the larger of each largest sub-event value. TotalPush, TotalPull and Final are then read off the
 * merged result. Instances order field by field in declaration order.
 */
using System;
using System.Collections;

namespace Da;

public sealed record TargetFinishStats(
    int initial,
    int progressPush, int syntheticPush,
    int progressPull, int syntheticPull,
    int net,
    int largestSubEventPush, int largestSubEventPull) : IComparable<TargetFinishStats>, IComparable, IStructuralEquatable, IStructuralComparable
{
    public int TotalPush => progressPush + syntheticPush;
    public int TotalPull => progressPull + syntheticPull;
    public int Final => initial + net;
    /// <summary>
    /// For example, initial 10 and 7 with net 3 and -2 merge to initial 7 and net 1. The merged
    /// Final is therefore 8, not the sum of the two separate Final values (13 and 5).
    /// </summary>
    public static TargetFinishStats operator +(TargetFinishStats stats1, TargetFinishStats stats2)
    {
        return new TargetFinishStats(
            Math.Min(stats1.initial, stats2.initial),
            stats1.progressPush + stats2.progressPush,
            stats1.syntheticPush + stats2.syntheticPush,
            stats1.progressPull + stats2.progressPull,
            stats1.syntheticPull + stats2.syntheticPull,
            stats1.net + stats2.net,
            Math.Max(stats1.largestSubEventPush, stats2.largestSubEventPush),
            Math.Max(stats1.largestSubEventPull, stats2.largestSubEventPull)
        );
    }

    public int CompareTo(TargetFinishStats other)
    {
        // A null other sorts before any instance. The non-generic overloads also reach here with
        // null, since casting null to a class gives null.
        if (other is null) return 1;
        int result = initial.CompareTo(other.initial);
        if (result != 0) return result;
        result = progressPush.CompareTo(other.progressPush);
        if (result != 0) return result;
        result = syntheticPush.CompareTo(other.syntheticPush);
        if (result != 0) return result;
        result = progressPull.CompareTo(other.progressPull);
        if (result != 0) return result;
        result = syntheticPull.CompareTo(other.syntheticPull);
        if (result != 0) return result;
        result = net.CompareTo(other.net);
        if (result != 0) return result;
        result = largestSubEventPush.CompareTo(other.largestSubEventPush);
        if (result != 0) return result;
        return largestSubEventPull.CompareTo(other.largestSubEventPull);
    }

    /// <summary>
    /// The cast throws InvalidCastException for any object that is not a TargetFinishStats.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((TargetFinishStats)obj);

    public int CompareTo(object obj, IComparer comp) => CompareTo((TargetFinishStats)obj);

    /// <summary>
    /// The comparer argument is ignored and the record's value equality decides. An object of
    /// another type becomes null and compares unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as TargetFinishStats);

    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}
