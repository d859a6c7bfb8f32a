using System;
using Microsoft.FSharp.Core;

namespace Da;

public static class UtilFsCandidates
{
    public static class VTuple4
    {
        public static ValueTuple<C, F, I, L> add<A, B, C, D, E, F, G, H, I, J, K, L>(
            ValueTuple<A, D, G, J> _arg2,
            ValueTuple<B, E, H, K> _arg1)
        {
            return new ValueTuple<C, F, I, L>(
                LanguagePrimitives.AdditionDynamic<A, B, C>(_arg2.Item1, _arg1.Item1),
                LanguagePrimitives.AdditionDynamic<D, E, F>(_arg2.Item2, _arg1.Item2),
                LanguagePrimitives.AdditionDynamic<G, H, I>(_arg2.Item3, _arg1.Item3),
                LanguagePrimitives.AdditionDynamic<J, K, L>(_arg2.Item4, _arg1.Item4)
            );
        }

        public static ValueTuple<C, F, I, L> cvs<A, B, C, D, E, F, G, H, I, J, K, L>(
            FSharpFunc<A, FSharpFunc<B, C>> op_Addition,
            FSharpFunc<D, FSharpFunc<E, F>> op_Addition1,
            FSharpFunc<G, FSharpFunc<H, I>> op_Addition2,
            FSharpFunc<J, FSharpFunc<K, L>> op_Addition3,
            ValueTuple<A, D, G, J> _arg2,
            ValueTuple<B, E, H, K> _arg1)
        {
            return new ValueTuple<C, F, I, L>(
                FSharpFunc<A, B>.InvokeFast<C>(op_Addition, _arg2.Item1, _arg1.Item1),
                FSharpFunc<D, E>.InvokeFast<F>(op_Addition1, _arg2.Item2, _arg1.Item2),
                FSharpFunc<G, H>.InvokeFast<I>(op_Addition2, _arg2.Item3, _arg1.Item3),
                FSharpFunc<J, K>.InvokeFast<L>(op_Addition3, _arg2.Item4, _arg1.Item4)
            );
        }
    }
}
