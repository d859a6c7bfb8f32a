/*
 * Holds a running tally for a timeline sub-event: three integer counters, a list of coordinate
 * intervals and a list of double positions, each entry tagged with a PushPullType. The counters
 * are settable, and the lists are get-only but mutable, so callers build up an accumulator in
 * place. Equality and hashing check all five fields. The overloads that take an IEqualityComparer
 * serve structural comparison through IStructuralEquatable. ToString prints the record through an
 * F# format string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Da.Shared;

namespace Da
{
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class TimelineSubEventAccumulator : IEquatable<TimelineSubEventAccumulator>, IStructuralEquatable
    {
        /// <summary>
        /// Both lists are stored by reference without copying, so items the caller later adds
        /// through its own references appear here, and the reverse.
        /// </summary>
        public TimelineSubEventAccumulator(int amount, int push, int pull, List<(CoordinateInterval, PushPullType)> intervals, List<(double, PushPullType)> points)
        {
            this.amount = amount;
            this.push = push;
            this.pull = pull;
            this.intervals = intervals;
            this.points = points;
        }

        /// <summary>
        /// amount, push and pull are mutable and feed the hash, so changing them while the object
        /// is a dictionary key or set member leaves it filed under a stale hash.
        /// </summary>
        public int amount { get; set; }
        public int push { get; set; }
        public int pull { get; set; }
        public List<ValueTuple<CoordinateInterval, PushPullType>> intervals { get; }
        public List<ValueTuple<double, PushPullType>> points { get; }

        /// <summary>
        /// The %+A format renders the whole record as structured text, list contents included.
        /// </summary>
        public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TimelineSubEventAccumulator, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<Da.TimelineSubEventAccumulator, string>, global::Microsoft.FSharp.Core.Unit, string, string, Da.TimelineSubEventAccumulator>("%+A")).Invoke(this);

        [System.Runtime.CompilerServices.CompilerGenerated]
        public override int GetHashCode()
        {
            // Delegates to the comparer overload using FSharp.Core's generic equality comparer, so
            // both hash paths share one mixing routine.
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }


        /// <summary>
        /// This instance overrides the generic hashing behavior with regard to
        /// the given hashing comparer.
        /// </summary>
        [System.Runtime.CompilerServices.CompilerGenerated]
        public int GetHashCode(IEqualityComparer comp)
        {
            var str = this;
            if (str != null)
            {
                // Fields are mixed in the order points, intervals, pull, push, amount. Each step
                // adds the field hash, the running value shifted left by 6 and right by 2, and a
                // fixed constant, wrapping on overflow. For example, with num at 4 and a field
                // hash of 1, the step gives -1640531527 + (1 + 256 + 1) = -1640531269.
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<(double, PushPullType)>>(comp, str.points) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<(CoordinateInterval, PushPullType)>>(comp, str.intervals) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (str.pull + ((num << 6) + (num >> 2)));
                num = -1640531527 + (str.push + ((num << 6) + (num >> 2)));
                num = -1640531527 + (str.amount + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }


        [System.Runtime.CompilerServices.CompilerGenerated]
        public override bool Equals(object obj)
        {
            // Any argument that is not an accumulator, including null, yields false rather than
            // throwing.
            TimelineSubEventAccumulator that = obj as TimelineSubEventAccumulator;
            if (that != null)
                return this.Equals(that);
            else
                return false;
        }

        [System.Runtime.CompilerServices.CompilerGenerated]
        public bool Equals(TimelineSubEventAccumulator obj)
        {
            var str = this;
            // The three integer counters are checked first, so the list comparisons run only when
            // amount, push and pull all match.
            if (str != null)
                if (obj != null)
                    if (str.amount == obj.amount)
                        if (str.push == obj.push)
                            if (str.pull == obj.pull)
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List<(CoordinateInterval, PushPullType)>>(str.intervals, obj.intervals))
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List<(double, PushPullType)>>(str.points, obj.points);
                                else
                                    return false;
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
                else
                    return false;
            else
                return obj is null;
        }


        /// <summary>
        /// This instance overrides the generic equality behavior with regard to
        /// the given equality comparer.
        /// </summary>
        [System.Runtime.CompilerServices.CompilerGenerated]
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var str = this;
            if (str != null)
            {
                var that = obj as Da.TimelineSubEventAccumulator;
                if (that != null)
                {
                    // Unlike Equals(object), this overload passes comp down to both list
                    // comparisons, so the caller's comparer decides how the lists are matched.
                    if (str.amount == that.amount)
                        if (str.push == that.push)
                            if (str.pull == that.pull)
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<(CoordinateInterval, PushPullType)>>(comp, str.intervals, that.intervals))
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<(double, PushPullType)>>(comp, str.points, that.points);
                                else
                                    return false;
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return obj is null;
        }
    }
}
