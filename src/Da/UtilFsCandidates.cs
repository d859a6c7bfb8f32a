/*
 * Adds two four-element value tuples position by position, and the result's element types may
 * differ from either input's. add works out each addition at run time through F#'s dynamic
 * addition. addWith instead takes four curried F# addition functions, one for each position, and
 * applies each to its matching pair of elements.
 */
using System;
using Microsoft.FSharp.Core;

namespace Da;

public static class UtilFsCandidates
{
    public static class VTuple4
    {
        /// <summary>
        /// Type parameters go in triples for each position: A plus B gives C, D plus E gives F, G
        /// plus H gives I, and J plus K gives L.
        /// </summary>
        public static ValueTuple<C, F, I, L> add<A, B, C, D, E, F, G, H, I, J, K, L>(
            ValueTuple<A, D, G, J> left,
            ValueTuple<B, E, H, K> right)
        {
            return new ValueTuple<C, F, I, L>(
                LanguagePrimitives.AdditionDynamic<A, B, C>(left.Item1, right.Item1),
                LanguagePrimitives.AdditionDynamic<D, E, F>(left.Item2, right.Item2),
                LanguagePrimitives.AdditionDynamic<G, H, I>(left.Item3, right.Item3),
                LanguagePrimitives.AdditionDynamic<J, K, L>(left.Item4, right.Item4)
            );
        }

        public static ValueTuple<C, F, I, L> addWith<A, B, C, D, E, F, G, H, I, J, K, L>(
            FSharpFunc<A, FSharpFunc<B, C>> op_Addition,
            FSharpFunc<D, FSharpFunc<E, F>> op_Addition1,
            FSharpFunc<G, FSharpFunc<H, I>> op_Addition2,
            FSharpFunc<J, FSharpFunc<K, L>> op_Addition3,
            ValueTuple<A, D, G, J> left,
            ValueTuple<B, E, H, K> right)
        {
            // InvokeFast applies each curried function to both of its arguments in a single call.
            return new ValueTuple<C, F, I, L>(
                FSharpFunc<A, B>.InvokeFast<C>(op_Addition, left.Item1, right.Item1),
                FSharpFunc<D, E>.InvokeFast<F>(op_Addition1, left.Item2, right.Item2),
                FSharpFunc<G, H>.InvokeFast<I>(op_Addition2, left.Item3, right.Item3),
                FSharpFunc<J, K>.InvokeFast<L>(op_Addition3, left.Item4, right.Item4)
            );
        }
    }
}
