using System;
using System.Collections;

namespace Da;

/// <summary>
/// it is required so that C# code can access the transient/temporary event set's results objects
/// </summary>
/// <param name="start">inclusive</param>
/// <param name="finish">exclusive</param>
/// <param name="firstIdx">inclusive</param>
/// <param name="lastIdx">inclusive</param>
public readonly record struct SimulationEventPartition(int start, int finish, int firstIdx, int lastIdx)
    : IComparable<SimulationEventPartition>, IComparable, IStructuralEquatable, IStructuralComparable
{
    /// <summary>
    /// Start is inclusive and finish exclusive. For example, 60 to 120 gives 60.
    /// </summary>
    public int LengthInMinutes => finish - start;

    /// <summary>
    /// Ordered by start, then finish, then firstIdx, then lastIdx.
    /// </summary>
    public int CompareTo(SimulationEventPartition other)
    {
        int result = start.CompareTo(other.start);
        if (result != 0) return result;
        result = finish.CompareTo(other.finish);
        if (result != 0) return result;
        result = firstIdx.CompareTo(other.firstIdx);
        if (result != 0) return result;
        return lastIdx.CompareTo(other.lastIdx);
    }

    public int CompareTo(object obj) => CompareTo((SimulationEventPartition)obj);

    /// <summary>
    /// The comparer and equality-comparer arguments are ignored, because every field is an int.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((SimulationEventPartition)obj);

    public bool Equals(object obj, IEqualityComparer comp) => obj is SimulationEventPartition other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) => GetHashCode();
}
