/*
 * Checks the F# collection helpers from C#: chunking an array by a rule on neighbouring pairs,
 * wrapping an array without copying, a stable in-place sort and finding intervals that overlap a
 * window. Lambdas become F# functions through FuncConvert.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using Xunit;

namespace Da.Tests.UtilFsLibrary
{
    public class CollectionsTests
    {
        [Fact]
        public void ChunkKeepsNeighboursTogetherWhileTheRuleHolds()
        {
            // Neighbours stay together while their tens digit matches: 2 and 11 give 0 and 1, so a
            // new chunk starts at 11.
            var sameTens = FuncConvert.FromFunc<int, int, bool>((a, b) => a / 10 == b / 10);
            var chunks = global::UtilFs.Collections.Array.chunk(sameTens, new[] { 1, 2, 11, 12, 13, 21 });
            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 11, 12, 13 }, new[] { 21 } }, chunks);
            // An empty input gives no chunks.
            Assert.Empty(global::UtilFs.Collections.Array.chunk(sameTens, new int[0]));
        }

        [Fact]
        public void TypedIndexArrayWrapsWithoutCopyingAndComparesStructurally()
        {
            var raw = new[] { 1, 2, 3 };
            var a = new TypedIndexArray<int>(raw);
            // Writing to the source array after wrapping shows through the wrapper, so both share
            // one array.
            raw[0] = 7;
            Assert.Equal(7, a.rawArrayUnsafe[0]);
            Assert.True(LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(a, new TypedIndexArray<int>(new[] { 7, 2, 3 })));
            Assert.False(LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(a, new TypedIndexArray<int>(new[] { 7, 2 })));
        }

        [Fact]
        public void SortByIsInPlaceAndStable()
        {
            var list = new List<(int, string)> { (2, "a"), (1, "b"), (2, "c"), (1, "d") };
            ResizeArray.sortBy(FuncConvert.FromFunc<(int, string), int>(x => x.Item1), list);
            // The two key-1 items keep their order (b, d) ahead of the key-2 items (a, c), which
            // shows the sort is stable.
            Assert.Equal(new[] { "b", "d", "a", "c" }, list.ConvertAll(x => x.Item2));
        }

        [Fact]
        public void OverlappingSliceFindsTheIntervalsCrossingTheWindow()
        {
            var intervals = new ReadOnlyMemory<(int, int)>(new[] { (0, 10), (20, 30), (40, 50), (60, 70) });
            var start = FuncConvert.FromFunc<(int, int), int>(x => x.Item1);
            var finish = FuncConvert.FromFunc<(int, int), int>(x => x.Item2);
            // The window 25..45 crosses (20,30) and (40,50), which sit next to each other in the
            // input.
            Assert.Equal(new[] { (20, 30), (40, 50) }, global::UtilFs.General.getOverlappingSlice(25, 45, start, finish, intervals).ToArray());
            // (0,10) and (20,30) only touch the window 10..20 at its ends, and the slice comes
            // back empty.
            Assert.Equal(0, global::UtilFs.General.getOverlappingSlice(10, 20, start, finish, intervals).Length);
        }
    }
}
