/*
 * Holds one timeline point as an F# record of five values: an event index, an instant, an optional
 * last simulation event index, target finish statistics and a node description. The constructor
 * sets every backing field, and the get-only properties read them. Ordering compares the five
 * values in declaration order and returns at the first difference. Equality checks the same values
 * in the same order. The hash folds them from last to first. The overloads that take an IComparer
 * or IEqualityComparer pass it on to the nested values; the others use F#'s generic comparer or
 * the nested types' own Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

using Microsoft.FSharp.Core;

using Microsoft.FSharp.Reflection;

namespace Da
{
  /// <summary>
  /// The RecordType mapping lets F# reflection treat this class as a record whose fields are the
  /// five properties, ordered by their position numbers.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class TimelineInstantProps : System.IEquatable<TimelineInstantProps>, IStructuralEquatable, IComparable<TimelineInstantProps>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backing fields are internal and hidden from the debugger; nothing in this class writes them
    /// after the constructor.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _timelineEventIdx;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _instant;

    /// <summary>
    /// A struct option: either ValueNone or ValueSome holding an int, and both cases take part in
    /// ordering, equality and hashing.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpValueOption<int> _lastSimEvtIdx;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TargetFinishStats _targetFinishStats;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TimelineNodeDescription _description;

    /// <summary>
    /// The position number matches the constructor parameter order and the order that CompareTo and
    /// Equals walk the fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int timelineEventIdx { get { return this._timelineEventIdx; } }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int instant { get { return this._instant; } }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpValueOption<int> lastSimEvtIdx { get { return this._lastSimEvtIdx; } }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public TargetFinishStats targetFinishStats { get { return this._targetFinishStats; } }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public TimelineNodeDescription description { get { return this._description; } }

    /// <summary>
    /// Stores each argument unchanged with no validation.
    /// </summary>
    public TimelineInstantProps(int timelineEventIdx, int instant, FSharpValueOption<int> lastSimEvtIdx, TargetFinishStats targetFinishStats, TimelineNodeDescription description)
    {
      this._timelineEventIdx = timelineEventIdx;
      this._instant = instant;
      this._lastSimEvtIdx = lastSimEvtIdx;
      this._targetFinishStats = targetFinishStats;
      this._description = description;
    }

    /// <summary>
    /// Formats the record through F#'s structured %+A printer, which writes it out field by field.
    /// </summary>
    public override string ToString() { return PrintFormatToString(new PrintfFormat<FSharpFunc<TimelineInstantProps, string>, Unit, string, string, TimelineInstantProps>("%+A")).Invoke(this); }

    /// <summary>
    /// Compares timelineEventIdx first, then instant, lastSimEvtIdx, targetFinishStats and
    /// description, and returns at the first field that differs. A null argument gives 1, so a
    /// non-null instance sorts after null.
    /// </summary>
    public int CompareTo(TimelineInstantProps obj)
    {
      const int Equal = 0;

      if (this != null)
      {
        if (obj != null)
        {
          TimelineInstantProps left = this;
          TimelineInstantProps right = obj;

          int indexResult;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int leftValue = left._timelineEventIdx;
          int rightValue = right._timelineEventIdx;
          // The nested conditional yields exactly -1, 0 or 1 instead of subtracting, so
          // int.MinValue against 1 cannot overflow into the wrong sign. Example: an index of 3
          // against 7 gives -1 and returns before instant is looked at.
          int indexOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
          indexResult = indexOrder;
          if (indexResult < 0)
          {
            return indexResult;
          }

          if (indexResult > 0)
          {
            return indexResult;
          }

          else
          {
            IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
            leftValue = left._instant;
            rightValue = right._instant;
            int instantOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
            int instantResult = instantOrder;
            if (instantResult < 0)
            {
              return instantResult;
            }

            if (instantResult > 0)
            {
              return instantResult;
            }

            else
            {
              IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
              // For value options, ValueNone sorts before any ValueSome, and two ValueSome values
              // are ordered by their ints.
              int lastEventResult = left._lastSimEvtIdx.CompareTo(right._lastSimEvtIdx, genericComparer3);
              if (lastEventResult < 0)
              {
                return lastEventResult;
              }

              if (lastEventResult > 0)
              {
                return lastEventResult;
              }

              else
              {
                IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                // Nested values order themselves through their structural CompareTo, so their own
                // field order decides ties at this step.
                int statsResult = left._targetFinishStats.CompareTo(right._targetFinishStats, genericComparer4);
                if (statsResult < 0)
                {
                  return statsResult;
                }

                if (statsResult > 0)
                {
                  return statsResult;
                }

                else
                {
                  IComparer genericComparer5 = LanguagePrimitives.GenericComparer;
                  // Description is the final tie-breaker, and its result is returned as it is; 0
                  // here means all five values compare equal.
                  int descriptionResult = left._description.CompareTo(right._description, genericComparer5);

                  return descriptionResult;
                }
              }
            }
          }
        }

        return 1;
      }
      else
      {
        if (obj != null)
        {
          return -1;
        }

        else
        {
          return Equal;
        }
      }
    }

    /// <summary>
    /// The cast throws InvalidCastException for an object of another type; a null object passes
    /// through and yields 1.
    /// </summary>
    public int CompareTo(object obj) { return CompareTo((TimelineInstantProps)obj); }

    /// <summary>
    /// Uses the same order as the typed CompareTo, but hands comp to the option and nested values
    /// so an IStructuralComparable caller controls how those parts compare; the two ints are always
    /// compared numerically.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      TimelineInstantProps other = (TimelineInstantProps)obj;
      const int Equal = 0;

      if (this != null)
      {
        if ((TimelineInstantProps)obj != null)
        {
          TimelineInstantProps left = this;
          TimelineInstantProps right = other;

          int indexResult;
          int leftValue = left._timelineEventIdx;
          int rightValue = right._timelineEventIdx;
          int indexOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
          indexResult = indexOrder;
          if (indexResult < 0)
          {
            return indexResult;
          }

          if (indexResult > 0)
          {
            return indexResult;
          }

          else
          {
            leftValue = left._instant;
            rightValue = right._instant;
            int instantOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
            int instantResult = instantOrder;
            if (instantResult < 0)
            {
              return instantResult;
            }

            if (instantResult > 0)
            {
              return instantResult;
            }

            else
            {
              int lastEventResult = left._lastSimEvtIdx.CompareTo(right._lastSimEvtIdx, comp);
              if (lastEventResult < 0)
              {
                return lastEventResult;
              }

              if (lastEventResult > 0)
              {
                return lastEventResult;
              }

              else
              {
                int statsResult = left._targetFinishStats.CompareTo(right._targetFinishStats, comp);
                if (statsResult < 0)
                {
                  return statsResult;
                }

                if (statsResult > 0)
                {
                  return statsResult;
                }

                else
                {
                  int descriptionResult = left._description.CompareTo(right._description, comp);

                  return descriptionResult;
                }
              }
            }
          }
        }

        return 1;
      }
      else
      {
        if ((TimelineInstantProps)obj != null)
        {
          return -1;
        }

        else
        {
          return Equal;
        }
      }
    }

    /// <summary>
    /// Starts at 0 and folds description, targetFinishStats, lastSimEvtIdx, instant and
    /// timelineEventIdx in that order, each step computing seed + (fieldHash + (hash &lt;&lt; 6) +
    /// (hash &gt;&gt; 2)). Only fields that Equals compares go in, so equal instances hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;

      if (this != null)
      {
        TimelineInstantProps self = this;
        {
          hash = 0;

          int seed = -1640531527;
          TimelineNodeDescription description = self._description;

          // Hash is still 0 here, so the shifts add nothing and the result is just the seed plus
          // the description's hash.
          hash = seed + (description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));

          hash = -1640531527 + (self._targetFinishStats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));

          int seed2 = -1640531527;
          FSharpValueOption<int> lastSimEvtIdx = self._lastSimEvtIdx;

          hash = seed2 + (lastSimEvtIdx.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));

          // Int fields add their raw value with no hashing call. Example: if hash were 4, the
          // shifts would add 256 + 1 = 257 before instant and the seed.
          hash = -1640531527 + (self._instant + ((hash << 6) + (hash >> 2)));

          hash = -1640531527 + (self._timelineEventIdx + ((hash << 6) + (hash >> 2)));

          return hash;
        }
      }
      else
      {
        return hash;
      }
    }

    /// <summary>
    /// Delegates to the structural hash with F#'s generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

    /// <summary>
    /// Obj must be a TimelineInstantProps, and the is test also rejects null. The fields are then
    /// checked in comparison order, with comp passed to the option and nested values, and the first
    /// mismatch returns false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        TimelineInstantProps self = this;
        if (obj is TimelineInstantProps)
        {
          TimelineInstantProps other = (TimelineInstantProps)obj;
          if (self._timelineEventIdx == other._timelineEventIdx)
          {
            if (self._instant == other._instant)
            {
              if (self._lastSimEvtIdx.Equals((object)other._lastSimEvtIdx, comp))
              {
                if (self._targetFinishStats.Equals(other._targetFinishStats, comp))
                {
                  return self._description.Equals(other._description, comp);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return obj == null;
      }
    }

    /// <summary>
    /// Checks the same five values without any comparer. It uses the nested types' own Equals and
    /// F#'s generic equality for the option, and a null argument gives false.
    /// </summary>
    public bool Equals(TimelineInstantProps obj)
    {
      if (this != null)
      {
        TimelineInstantProps self = this;

        if (obj != null)
        {
          TimelineInstantProps other = obj;
          if (self._timelineEventIdx == other._timelineEventIdx)
          {
            if (self._instant == other._instant)
            {
              // Two ValueNone are equal, and two ValueSome are equal only when their ints match.
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(self._lastSimEvtIdx, other._lastSimEvtIdx))
              {
                if (self._targetFinishStats.Equals(other._targetFinishStats))
                {
                  return self._description.Equals(other._description);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return obj == null;
      }
    }

    /// <summary>
    /// The as cast turns null or another type into false without throwing; otherwise the typed
    /// Equals decides.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      TimelineInstantProps other = obj as TimelineInstantProps;
      if (other != null)
      {
        return Equals(other);
      }
      else
      {
        return false;
      }
    }
  }
}
