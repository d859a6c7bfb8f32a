// Stand-in for the FSharp.Collections.ParallelSeq package, which the package registry does not serve.
// Only the PSeq functions that Da calls, over PLINQ (a pseq is a System.Linq.ParallelQuery).
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;

namespace FSharp.Collections.ParallelSeq
{
    public static class PSeqModule
    {
        static ParallelQuery<T> toP<T>(IEnumerable<T> source) =>
            source as ParallelQuery<T> ?? source.AsParallel();

        public static ParallelQuery<T> ordered<T>(IEnumerable<T> source) => toP(source).AsOrdered();

        public static ParallelQuery<T> withCancellation<T>(CancellationToken token, IEnumerable<T> source) =>
            toP(source).WithCancellation(token);

        public static ParallelQuery<U> map<T, U>(FSharpFunc<T, U> mapping, IEnumerable<T> source) =>
            toP(source).Select(mapping.Invoke);

        public static ParallelQuery<U> mapi<T, U>(FSharpFunc<int, FSharpFunc<T, U>> mapping, IEnumerable<T> source) =>
            toP(source).Select((item, i) => FSharpFunc<int, T>.InvokeFast(mapping, i, item));
    }
}
