/*
 * Holds an immutable record of five values (a timeline event index, a node description, a
 * simulation partition, target finish stats and a push-pull summary) and gives it full structural
 * equality, ordering and hashing. The constructor is the only place that sets the fields, and the
 * public properties just read them back. Comparison is lexicographic in declaration order: the
 * first field that differs decides the result and later fields are never read. Equality checks the
 * fields in that same order, while hashing folds them in reverse order. ToString defers to F#
 * structured printing.
 */
namespace Da
{
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

[Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class EngineEventProps : IEquatable<EngineEventProps>, IStructuralEquatable, IComparable<EngineEventProps>, IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// The backing fields are written only by the constructor, so an instance never changes once it
    /// is built.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _timelineEventIdx;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TimelineNodeDescription _description;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal SimulationEventPartition _simulationPartition;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TargetFinishStats _targetFinishStats;
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Shared.PushPullSummary _pushPullSummary;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int timelineEventIdx
{
  get
  { return this._timelineEventIdx; }
}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public TimelineNodeDescription description
{
  get
  { return this._description; }
}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public SimulationEventPartition simulationPartition
{
  get
  { return this._simulationPartition; }
}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public TargetFinishStats targetFinishStats
{
  get
  { return this._targetFinishStats; }
}

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public Shared.PushPullSummary pushPullSummary
{
  get
  { return this._pushPullSummary; }
}

    /// <summary>
    /// Arguments are stored as given, with no checks. A null nested value would make comparison,
    /// equality and hashing throw NullReferenceException once they call a method on that field.
    /// </summary>
    public EngineEventProps(int timelineEventIdx, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, Shared.PushPullSummary pushPullSummary)
{
  this._timelineEventIdx = timelineEventIdx;
  this._description = description;
  this._simulationPartition = simulationPartition;
  this._targetFinishStats = targetFinishStats;
  this._pushPullSummary = pushPullSummary;
}

        public override string ToString()
{
  // The "%+A" format prints the record with its field names and nested values, so the output
  // changes whenever a nested type's structure changes.
  return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EngineEventProps, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<EngineEventProps, string>, Microsoft.FSharp.Core.Unit, string, string, EngineEventProps>("%+A")).Invoke(this);
}

        /// <summary>
        /// Orders by timelineEventIdx, then description, simulationPartition, targetFinishStats and
        /// pushPullSummary, using F# GenericComparer for the nested fields.
        /// </summary>
        public int CompareTo(EngineEventProps obj)
        {
            if (this == null)
                return obj != null ? -1 : 0;
            else
            {
                EngineEventProps engineEventProps = obj;
                // A null argument sorts before any instance, so this returns 1.
                if (object.ReferenceEquals(engineEventProps, null))
                    return 1;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                int num1 = this.timelineEventIdx;
                int timelineEventIdx = engineEventProps.timelineEventIdx;
                int num2;
                // An explicit three-way test avoids the overflow a subtraction could hit, for
                // example int.MinValue minus 1. With indices 3 and 5 the result is -1 and no other
                // field is read.
                if (num1 < timelineEventIdx)
                    num2 = -1;
                else
                    num2 = num1 > timelineEventIdx ? 1 : 0;
                int num3;
                if (num2 != 0)
                    num3 = num2;
                else
                {
                    IComparer comp1 = genericComparer;
                    TimelineNodeDescription description1 = this.description;
                    TimelineNodeDescription description2 = engineEventProps.description;
                    // A tie on the index falls through to the description's structural comparison.
                    int num4 = ((IStructuralComparable) description1).CompareTo(description2, comp1);
                    if (num4 != 0)
                        num3 = num4;
                    else
                    {
                        IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
                        SimulationEventPartition simulationPartition1 = this.simulationPartition;
                        SimulationEventPartition simulationPartition2 = engineEventProps.simulationPartition;
                        int num5 = ((IStructuralComparable) simulationPartition1).CompareTo(simulationPartition2, genericComparer1);
                        if (num5 != 0)
                            num3 = num5;
                        else
                        {
                            IComparer comp2 = genericComparer1;
                            TargetFinishStats targetFinishStats1 = this.targetFinishStats;
                            TargetFinishStats targetFinishStats2 = engineEventProps.targetFinishStats;
                            int num6 = targetFinishStats1.CompareTo(targetFinishStats2, comp2);
                            if (num6 != 0)
                                num3 = num6;
                            else
                            {
                                IComparer comp3 = genericComparer1;
                                Shared.PushPullSummary pushPullSummary1 = this.pushPullSummary;
                                Shared.PushPullSummary pushPullSummary2 = engineEventProps.pushPullSummary;
                                // This is reached only when the first four fields compare equal,
                                // so a 0 here means all five fields are equal.
                                num3 = pushPullSummary1.CompareTo(pushPullSummary2, comp3);
                            }
                        }
                    }
                }
                return num3;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other type, while a null argument casts
        /// fine and yields 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((EngineEventProps)obj);

        /// <summary>
        /// Uses the same field order as the typed overload but passes the caller's comparer to the
        /// nested fields. The integer index is still compared directly.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            EngineEventProps engineEventProps = (EngineEventProps) obj;
            if (this == null)
                return engineEventProps != null ? -1 : 0;
            if (object.ReferenceEquals(engineEventProps, null))
                return 1;
            int num1 = this.timelineEventIdx;
            int timelineEventIdx = engineEventProps.timelineEventIdx;
            int num2;
            if (num1 < timelineEventIdx)
                num2 = -1;
            else
                num2 = num1 > timelineEventIdx ? 1 : 0;
            if (num2 != 0)
                return num2;
            int num3 = this.description.CompareTo(engineEventProps.description, comp);
            if (num3 != 0)
                return num3;
            int num4 = this.simulationPartition.CompareTo(engineEventProps.simulationPartition, comp);
            if (num4 != 0)
                return num4;
            int num5 = this.targetFinishStats.CompareTo(engineEventProps.targetFinishStats, comp);
            if (num5 != 0)
                return num5;
            return this.pushPullSummary.CompareTo(engineEventProps.pushPullSummary, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
                return 0;
            int num = 0;
            // Each step computes constant + fieldHash + (num << 6) + (num >> 2), wrapping on
            // overflow in an unchecked context. Starting from num = 0, the first step gives
            // -1640531527 + the summary's hash.
            num = -1640531527 + (this.pushPullSummary.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.targetFinishStats.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.simulationPartition.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.description.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            // The integer index is added as its own value rather than through a hash call.
            num = -1640531527 + (this.timelineEventIdx + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Equal records yield equal hashes because both this method and Equals use F# generic
        /// equality semantics for the nested fields.
        /// </summary>
        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null)
                return obj == null;
            // The "as" cast yields null for any other type, so a foreign object is reported
            // unequal instead of throwing.
            EngineEventProps x = obj as EngineEventProps;
            if (x is null)
                return false;
            if (this.timelineEventIdx != x.timelineEventIdx)
                return false;
            if (!this.description.Equals(x.description, comp))
                return false;
            if (!this.simulationPartition.Equals(x.simulationPartition, comp))
                return false;
            if (!this.targetFinishStats.Equals(x.targetFinishStats, comp))
                return false;
            return this.pushPullSummary.Equals(x.pushPullSummary, comp);
        }

        /// <summary>
        /// Checks fields in declaration order and stops at the first mismatch. Nested fields use
        /// their own default Equals rather than a supplied comparer.
        /// </summary>
        public bool Equals(EngineEventProps obj)
        {
            if (this == null)
                return obj == null;
            if (obj is null)
                return false;
            if (this.timelineEventIdx != obj.timelineEventIdx || !this.description.Equals(obj.description) || (!this.simulationPartition.Equals(obj.simulationPartition) || !this.targetFinishStats.Equals(obj.targetFinishStats)))
                return false;
            return this.pushPullSummary.Equals(obj.pushPullSummary);
        }

        /// <summary>
        /// Routes every object argument through the typed overload, so null or a different type
        /// gives false.
        /// </summary>
        public sealed override bool Equals(object obj) => this.Equals(obj as EngineEventProps);
    }
}
