/*
 * Generic helpers for code built on FSharp.Core types. TypedIndexArray wraps an array and compares
 * by its contents. The static classes give Array, Seq, ResizeArray and Map operations that take
 * FSharpFunc arguments, and the lookups among them return FSharpValueOption.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace UtilFs.Collections
{
    /// An array indexed by one kind of id (activity ids, rel ids, ...). It wraps the array it is given,
    /// without copying: writes through rawArrayUnsafe are seen by every holder.
    [Serializable]
    public sealed class TypedIndexArray<T> : IEnumerable<T>, IEquatable<TypedIndexArray<T>>, IStructuralEquatable
    {
        public readonly T[] rawArrayUnsafe;

        public TypedIndexArray(T[] rawArray)
        {
            rawArrayUnsafe = rawArray;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)rawArrayUnsafe).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => rawArrayUnsafe.GetEnumerator();

        /// <summary>
        /// Compares element by element with comp, so two wrappers over different arrays that hold
        /// equal items are equal.
        /// </summary>
        public bool Equals(object other, IEqualityComparer comp) =>
            other is TypedIndexArray<T> that && ((IStructuralEquatable)rawArrayUnsafe).Equals(that.rawArrayUnsafe, comp);

        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)rawArrayUnsafe).GetHashCode(comp);

        /// <summary>
        /// All three overloads use F# generic equality, and GetHashCode below uses the same
        /// comparer, so equal wrappers hash alike.
        /// </summary>
        public bool Equals(TypedIndexArray<T> other) => Equals(other, LanguagePrimitives.GenericEqualityComparer);

        public override bool Equals(object other) => Equals(other, LanguagePrimitives.GenericEqualityComparer);

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public static class Array
    {
        /// A new array with the item appended.
        public static T[] add<T>(T item, T[] array)
        {
            // The input array is left unchanged and each call copies it whole; add(3, [1;2]) gives
            // [1;2;3].
            var result = new T[array.Length + 1];
            System.Array.Copy(array, result, array.Length);
            result[array.Length] = item;
            return result;
        }

        public static U[] choosev<T, U>(FSharpFunc<T, FSharpValueOption<U>> chooser, T[] array)
        {
            // Sized for the case where every item is kept; order is preserved.
            var result = new List<U>(array.Length);
            foreach (var item in array)
            {
                var chosen = chooser.Invoke(item);
                if (chosen.IsSome)
                {
                    result.Add(chosen.Value);
                }
            }
            return result.ToArray();
        }

        /// Splits the array into runs of consecutive items: next stays in the run of prev while rule prev next holds.
        public static T[][] chunk<T>(FSharpFunc<T, FSharpFunc<T, bool>> rule, T[] array)
        {
            // Example: [1;2;4;5] with the rule next = prev + 1 gives [[1;2];[4;5]].
            var chunks = new List<T[]>();
            int runStart = 0;
            // Running i up to Length closes the last run. An empty array gives no chunks, and a
            // single item gives one chunk.
            for (int i = 1; i <= array.Length; i++)
            {
                // The rule only compares neighbours, so a run can drift; with next <= prev + 1,
                // the array [1;2;3] stays one chunk.
                if (i == array.Length || !FSharpFunc<T, T>.InvokeFast(rule, array[i - 1], array[i]))
                {
                    chunks.Add(array[runStart..i]);
                    runStart = i;
                }
            }
            return chunks.ToArray();
        }

        /// <summary>
        /// Returns the first item that matches, in array order.
        /// </summary>
        public static FSharpValueOption<T> tryFindv<T>(FSharpFunc<T, bool> predicate, T[] array)
        {
            foreach (var item in array)
            {
                if (predicate.Invoke(item))
                {
                    return FSharpValueOption<T>.NewValueSome(item);
                }
            }
            return FSharpValueOption<T>.ValueNone;
        }
    }

    public static class Seq
    {
        /// <summary>
        /// Lazy: chooser runs only as the result is enumerated, and again on each new enumeration.
        /// </summary>
        public static IEnumerable<U> choosev<T, U>(FSharpFunc<T, FSharpValueOption<U>> chooser, IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                var chosen = chooser.Invoke(item);
                if (chosen.IsSome)
                {
                    yield return chosen.Value;
                }
            }
        }

        /// <summary>
        /// Stops at the first Some, so chooser is not called on the items after it.
        /// </summary>
        public static FSharpValueOption<U> tryPickv<T, U>(FSharpFunc<T, FSharpValueOption<U>> chooser, IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                var chosen = chooser.Invoke(item);
                if (chosen.IsSome)
                {
                    return chosen;
                }
            }
            return FSharpValueOption<U>.ValueNone;
        }
    }

    public static class ResizeArray
    {
        /// Sorts the list in place, stably, by the projected key under F# generic comparison.
        public static void sortBy<T, TKey>(FSharpFunc<T, TKey> projection, List<T> list)
        {
            // Each key is computed once per item. OrderBy is stable, so items with equal keys keep
            // their relative order.
            var sorted = list
                .Select(item => (key: projection.Invoke(item), item))
                .OrderBy(pair => pair.key, Comparer<TKey>.Create(LanguagePrimitives.HashCompare.GenericComparisonIntrinsic))
                .Select(pair => pair.item)
                .ToArray();
            // The same list object is refilled, so anyone holding it sees the new order.
            list.Clear();
            list.AddRange(sorted);
        }
    }

    public static class Map
    {
        public static FSharpValueOption<V> tryGetv<K, V>(K key, FSharpMap<K, V> map)
        {
            return map.TryGetValue(key, out var value) ? FSharpValueOption<V>.NewValueSome(value) : FSharpValueOption<V>.ValueNone;
        }
    }
}
