/*
 * Helpers that let C# code produce and consume F# function values and options. Lookups and parsing
 * give a value option instead of an out parameter, and a binary search cuts the window-overlapping
 * run out of sorted intervals.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace UtilFs
{
    public static class General
    {
        /// Curried reference equality.
        public static FSharpFunc<T, FSharpFunc<T, bool>> isSameObject<T>() =>
            FuncConvert.FromFunc<T, T, bool>((a, b) => ReferenceEquals(a, b));

        /// <summary>
        /// A missing key gives ValueNone rather than a default value, so callers can tell "absent"
        /// from "present with the default".
        /// </summary>
        public static FSharpValueOption<V> tryGetValue<K, V>(IDictionary<K, V> dictionary, K key)
        {
            return dictionary.TryGetValue(key, out var value) ? FSharpValueOption<V>.NewValueSome(value) : FSharpValueOption<V>.ValueNone;
        }

        public static T min9<T>(T a1, T a2, T a3, T a4, T a5, T a6, T a7, T a8, T a9) where T : IComparable<T>
        {
            // Only a strictly smaller value replaces the current minimum, so on ties the earliest
            // argument wins.
            T min = a1;
            foreach (var a in new[] { a2, a3, a4, a5, a6, a7, a8, a9 })
            {
                if (a.CompareTo(min) < 0)
                {
                    min = a;
                }
            }
            return min;
        }

        /// The contiguous part of sorted, non-overlapping intervals that overlaps [windowStart, windowFinish).
        public static ReadOnlyMemory<T> getOverlappingSlice<TStart, TFinish, T>(TStart windowStart, TFinish windowFinish,
            FSharpFunc<T, TStart> getStart, FSharpFunc<T, TFinish> getFinish, ReadOnlyMemory<T> sorted)
        {
            var span = sorted.Span;
            // first interval that finishes after the window starts
            int lo = 0, hi = span.Length;
            // Lower-bound search for the first interval whose finish is after windowStart. Because
            // the intervals are sorted and do not overlap, their finishes ascend. For example,
            // with finishes 5, 10, 15 and windowStart 10, first becomes 2: the interval finishing
            // at 10 is excluded because the window is half-open.
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                // The non-generic Comparer.Default compares through IComparable, so each finish
                // value must be comparable with a TStart value.
                if (System.Collections.Comparer.Default.Compare(getFinish.Invoke(span[mid]), windowStart) > 0) hi = mid; else lo = mid + 1;
            }
            int first = lo;
            // first interval that starts at or after the window finishes
            hi = span.Length;
            // The search continues from lo = first, since an interval starting at or after
            // windowFinish can only follow the overlapping ones. If the window falls in a gap
            // between intervals, lo stays at first and the slice is empty.
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (System.Collections.Comparer.Default.Compare(getStart.Invoke(span[mid]), windowFinish) >= 0) hi = mid; else lo = mid + 1;
            }
            // lo never drops below first, so the length is never negative.
            return sorted.Slice(first, lo - first);
        }

        public static FSharpFunc<string, FSharpValueOption<Guid>> tryParseGuid { get; } =
            FuncConvert.FromFunc<string, FSharpValueOption<Guid>>(s =>
                Guid.TryParse(s, out var guid) ? FSharpValueOption<Guid>.NewValueSome(guid) : FSharpValueOption<Guid>.ValueNone);
    }

    public static class Option
    {
        /// <summary>
        /// F# represents None as null, so the static get_IsSome is used; an instance call on None
        /// would dereference null.
        /// </summary>
        public static T getOrElse<T>(T dflt, FSharpOption<T> option) =>
            FSharpOption<T>.get_IsSome(option) ? option.Value : dflt;

        /// <summary>
        /// The argument order puts the option last, matching F# piping; a Some is returned as it
        /// is.
        /// </summary>
        public static FSharpOption<T> orElse<T>(FSharpOption<T> ifNone, FSharpOption<T> option) =>
            FSharpOption<T>.get_IsSome(option) ? option : ifNone;
    }

    public static class ValueOption
    {
        public static T getOrElse<T>(T dflt, FSharpValueOption<T> option) =>
            option.IsSome ? option.Value : dflt;
    }

    /// Operations shared between threads.
    public static class ConcurrentOps
    {
    }
}
