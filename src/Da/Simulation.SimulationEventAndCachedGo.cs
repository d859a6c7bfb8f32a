/*
 * Defines immutable records for simulation output: a single event, an interval tied to a set of
 * activity ids, a cached bundle of events with finish values, and one more SimulationEventDetail
 * subclass that carries a forward pass mode. Each record gets structural equality, ordering and
 * hashing through F# core helpers. Comparisons walk the fields in declaration order and stop at
 * the first difference. SimulationEvent hands the final step of each comparison, equality check
 * and hash to its detail value. CachedGo compares its event array itself and passes the remaining
 * fields to the static compareRemainingCachedGo helpers.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;


namespace Da;
public static partial class Simulation
{
  public abstract partial class SimulationEventDetail : IEquatable<SimulationEventDetail>, IStructuralEquatable, IComparable<SimulationEventDetail>, IComparable, IStructuralComparable
  {
    public partial class ForwardPassModeChangedTo : SimulationEventDetail
    {

      /// <summary>
      /// The constructor is internal, so this detail can only be created inside the assembly. It
      /// hands 5 to the SimulationEventDetail base constructor and keeps the forward pass mode as
      /// its only payload.
      /// </summary>
      [DebuggerNonUserCode]
      internal ForwardPassModeChangedTo(Primavera.Scheduling.ForwardPassMode item) : base(5)
      {
        this.item = item;
      }

      /// <summary>
      /// Read-only access to the stored mode; there is no setter, so the value is fixed once the
      /// detail is built.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public Primavera.Scheduling.ForwardPassMode Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
  }

  /// <summary>
  /// Immutable event record. Equality, ordering and hashing cover all five fields, and detail is
  /// always handled last.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class SimulationEvent : IEquatable<SimulationEvent>, IStructuralEquatable, IComparable<SimulationEvent>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _idx;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _start;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _finish;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _targetFinishDelta;

    /// <summary>
    /// Must be non-null. GetHashCode calls a method on it in every case, and CompareTo and Equals
    /// call one once the four integers match, so a null detail throws a NullReferenceException at
    /// those points.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Simulation.SimulationEventDetail _detail;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int idx => _idx;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int start => _start;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int finish => _finish;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int targetFinishDelta => _targetFinishDelta;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public Simulation.SimulationEventDetail detail => _detail;

    public SimulationEvent(int idx, int start, int finish, int targetFinishDelta, Simulation.SimulationEventDetail detail)
    {
      this._idx = idx;
      this._start = start;
      this._finish = finish;
      this._targetFinishDelta = targetFinishDelta;
      this._detail = detail;
    }

    /// <summary>
    /// "%+A" prints the record with its field names through the F# formatter, so the nested detail
    /// appears in the text as well.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SimulationEvent, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.Simulation.SimulationEvent,System.String>,Microsoft.FSharp.Core.Unit,System.String,System.String,Da.Simulation.SimulationEvent>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders lexicographically: idx, then start, finish and targetFinishDelta, and the detail
    /// values only on a full tie. Example: events with idx 3 and 7 order by idx alone (returns -1)
    /// whatever their times; with equal idx, start 10 against 12 decides.
    /// </summary>
    public int CompareTo(SimulationEvent obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num;
          // The F# generic comparer is used only for the final detail comparison.
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int num2 = idx;
          num = ((num2 < obj._idx) ? (-1) : ((num2 > obj._idx) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          num2 = start;
          num = ((num2 < obj._start) ? (-1) : ((num2 > obj._start) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          num2 = finish;
          num = ((num2 < obj._finish) ? (-1) : ((num2 > obj._finish) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          num2 = targetFinishDelta;
          num = ((num2 < obj._targetFinishDelta) ? (-1) : ((num2 > obj._targetFinishDelta) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          // Reached only when all four integers tie; the detail's structural CompareTo decides the
          // order.
          Simulation.SimulationEventDetail simulationEventDetail = detail;
          Simulation.SimulationEventDetail obj2 = obj._detail;
          return simulationEventDetail.CompareTo(obj2, genericComparer);
        }

        // A non-null event sorts after a null one, and two nulls compare equal.
        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException for objects of another type; a null argument becomes a
    /// null event and sorts before this one.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((SimulationEvent)obj);
    }

    /// <summary>
    /// Uses the same field order as the typed overload, but the caller's comparer is passed down to
    /// the detail comparison instead of the generic one.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      SimulationEvent simulationEvent = (SimulationEvent)obj;
      if (this != null)
      {
        if ((SimulationEvent)obj != null)
        {
          int num;
          int num2 = idx;
          num = ((num2 < simulationEvent._idx) ? (-1) : ((num2 > simulationEvent._idx) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          num2 = start;
          num = ((num2 < simulationEvent._start) ? (-1) : ((num2 > simulationEvent._start) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          num2 = finish;
          num = ((num2 < simulationEvent._finish) ? (-1) : ((num2 > simulationEvent._finish) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          num2 = targetFinishDelta;
          num = ((num2 < simulationEvent._targetFinishDelta) ? (-1) : ((num2 > simulationEvent._targetFinishDelta) ? 1 : 0));
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          Simulation.SimulationEventDetail simulationEventDetail = detail;
          Simulation.SimulationEventDetail obj2 = simulationEvent._detail;
          return simulationEventDetail.CompareTo(obj2, comp);
        }

        return 1;
      }

      if ((SimulationEvent)obj != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// Folds the fields in reverse order, detail first and idx last. Each step shifts the running
    /// value left 6 and right 2, adds the field and a fixed constant, and feeds the result into the
    /// next step. Equal events therefore always hash alike, and a change in any field usually
    /// changes the hash. Example: starting from 0, the first step yields the constant plus the
    /// detail's hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        num = -1640531527 + (detail.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (targetFinishDelta + ((num << 6) + (num >> 2)));
        num = -1640531527 + (finish + ((num << 6) + (num >> 2)));
        num = -1640531527 + (start + ((num << 6) + (num >> 2)));
        num = -1640531527 + (idx + ((num << 6) + (num >> 2)));
        return num;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Uses the F# generic equality comparer, so the result agrees with Equals(object,
      // IEqualityComparer) when that is given the same comparer.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Fields are checked in order, and the first mismatch returns false. The detail is compared
    /// with the given comparer only when all four integers match. Objects of any other type are
    /// never equal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj is SimulationEvent simulationEvent)
        {
          if (idx == simulationEvent._idx)
          {
            if (start == simulationEvent._start)
            {
              if (finish == simulationEvent._finish)
              {
                if (targetFinishDelta == simulationEvent._targetFinishDelta)
                {
                  Simulation.SimulationEventDetail simulationEventDetail = detail;
                  Simulation.SimulationEventDetail obj2 = simulationEvent._detail;
                  return simulationEventDetail.Equals(obj2, comp);
                }

                return false;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    /// <summary>
    /// Detail tags 4 and 5 count as not progress related, and every other tag counts as progress
    /// related. Reading this with a null detail throws.
    /// </summary>
    public bool IsProgressRelated
    {
      get
      {
        switch (detail.Tag)
        {
          case 4:
          case 5:
            return false;
          default:
            return true;
        }
      }
    }

    /// <summary>
    /// Typed equality. A null argument is unequal to this instance, and the detail uses its own
    /// Equals rather than a passed comparer.
    /// </summary>
    public bool Equals(SimulationEvent obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (idx == obj.idx)
          {
            if (start == obj.start)
            {
              if (finish == obj.finish)
              {
                if (targetFinishDelta == obj.targetFinishDelta)
                {
                  return detail.Equals(obj.detail);
                }

                return false;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    /// <summary>
    /// Routes to the typed Equals; any argument that is not a SimulationEvent, including null,
    /// yields false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      if (obj is SimulationEvent simulationEvent)
      {
        return Equals(simulationEvent);
      }

      return false;
    }
  }

  /// <summary>
  /// A value type whose constructor stores the activityIds array reference without copying it.
  /// Every copy shares that array, so changing its contents changes the equality, ordering and hash
  /// of all copies.
  /// </summary>
  [Serializable]
  [Struct]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public struct DurationConsumptionInterval : IEquatable<DurationConsumptionInterval>, IStructuralEquatable, IComparable<DurationConsumptionInterval>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _start;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _finish;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int[] _activityIds;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int start => _start;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int finish => _finish;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int[] activityIds => _activityIds;

    public DurationConsumptionInterval(int start, int finish, int[] activityIds)
    {
      this._start = start;
      this._finish = finish;
      this._activityIds = activityIds;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DurationConsumptionInterval, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.Simulation.DurationConsumptionInterval,System.String>,Microsoft.FSharp.Core.Unit,System.String,System.String,Da.Simulation.DurationConsumptionInterval>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by start, then finish, then the activity id arrays, which are compared structurally
    /// by content rather than by reference.
    /// </summary>
    public int CompareTo(DurationConsumptionInterval obj)
    {
      int num;
      int num2 = start;
      // Gives the same three-way result as elsewhere: -1 when smaller, 1 when larger, 0 on a tie.
      num = ((num2 >= obj._start) ? ((num2 > obj._start) ? 1 : 0) : (-1));
      if (num < 0)
      {
        return num;
      }

      if (num > 0)
      {
        return num;
      }

      num2 = finish;
      num = ((num2 >= obj._finish) ? ((num2 > obj._finish) ? 1 : 0) : (-1));
      if (num < 0)
      {
        return num;
      }

      if (num > 0)
      {
        return num;
      }

      // Uses F# generic comparison, so two distinct arrays holding the same ids in the same order
      // tie.
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, activityIds, obj._activityIds);
    }

    /// <summary>
    /// Unboxing to this struct throws NullReferenceException for null and InvalidCastException for
    /// objects of other types.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((DurationConsumptionInterval)obj);
    }

    /// <summary>
    /// Uses the same order as CompareTo(DurationConsumptionInterval), but the caller's comparer is
    /// applied to the activity id arrays.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      DurationConsumptionInterval durationConsumptionInterval = (DurationConsumptionInterval)obj;
      int num;
      int num2 = start;
      num = ((num2 >= durationConsumptionInterval._start) ? ((num2 > durationConsumptionInterval._start) ? 1 : 0) : (-1));
      if (num < 0)
      {
        return num;
      }

      if (num > 0)
      {
        return num;
      }

      num2 = finish;
      num = ((num2 >= durationConsumptionInterval._finish) ? ((num2 > durationConsumptionInterval._finish) ? 1 : 0) : (-1));
      if (num < 0)
      {
        return num;
      }

      if (num > 0)
      {
        return num;
      }

      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, activityIds, durationConsumptionInterval._activityIds);
    }

    /// <summary>
    /// Folds activityIds first, then finish, then start, with the same shift-and-add mix as
    /// SimulationEvent. Example: from 0, an array hashing to h gives the constant plus h, and that
    /// value is shifted and mixed with finish next.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, activityIds) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (finish + ((num << 6) + (num >> 2)));
      num = -1640531527 + (start + ((num << 6) + (num >> 2)));
      return num;
    }

    public override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Boxed objects of other types yield false; the arrays are compared element by element with
    /// the given comparer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (obj is DurationConsumptionInterval durationConsumptionInterval)
      {
        if (start == durationConsumptionInterval._start)
        {
          if (finish == durationConsumptionInterval._finish)
          {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, activityIds, durationConsumptionInterval._activityIds);
          }

          return false;
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Arrays are compared by content through F# structural equality. Two intervals built from
    /// distinct arrays that hold the same ids are therefore equal.
    /// </summary>
    public bool Equals(DurationConsumptionInterval obj)
    {
      if (start == obj._start)
      {
        if (finish == obj._finish)
        {
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(activityIds, obj._activityIds);
        }

        return false;
      }

      return false;
    }

    /// <summary>
    /// Objects that are not intervals, including null, are unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj is DurationConsumptionInterval obj2)
      {
        return Equals(obj2);
      }

      return false;
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class CachedGo : IEquatable<CachedGo>, IStructuralEquatable, IComparable<CachedGo>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The array is stored by reference and compared and hashed by content. Changing its elements
    /// after construction changes this record's ordering and hash.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal SimulationEvent[] _goEvents;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _goEventsFirstIdx;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _currTargetFinish;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int _maxProjectFinish;

    /// <summary>
    /// Compared last when ordering but hashed first, and handled structurally by content in both
    /// cases.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DurationConsumptionInterval[] _consumptionIntervals;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public SimulationEvent[] goEvents => _goEvents;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int goEventsFirstIdx => _goEventsFirstIdx;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int currTargetFinish => _currTargetFinish;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int maxProjectFinish => _maxProjectFinish;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public DurationConsumptionInterval[] consumptionIntervals => _consumptionIntervals;

    /// <summary>
    /// Stores both arrays by reference without copying them.
    /// </summary>
    public CachedGo(SimulationEvent[] goEvents, int goEventsFirstIdx, int currTargetFinish, int maxProjectFinish, DurationConsumptionInterval[] consumptionIntervals)
    {
      this._goEvents = goEvents;
      this._goEventsFirstIdx = goEventsFirstIdx;
      this._currTargetFinish = currTargetFinish;
      this._maxProjectFinish = maxProjectFinish;
      this._consumptionIntervals = consumptionIntervals;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CachedGo, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Da.Simulation.CachedGo,System.String>,Microsoft.FSharp.Core.Unit,System.String,System.String,Da.Simulation.CachedGo>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares the goEvents arrays structurally first. Only on a tie do the scalar fields and
    /// consumptionIntervals decide, through compareRemainingCachedGo.
    /// </summary>
    public int CompareTo(CachedGo obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, _goEvents, obj._goEvents);
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          // The null Unit only fills the unit parameter; the helper never reads it.
          return compareRemainingCachedGo(this, obj, null);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// A null argument becomes a null CachedGo and sorts first; objects of other types throw
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((CachedGo)obj);
    }

    /// <summary>
    /// Passes the caller's comparer both to the goEvents comparison and on to
    /// compareRemainingCachedGoWith, so one comparer governs the whole ordering.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      CachedGo cachedGo = (CachedGo)obj;
      if (this != null)
      {
        if ((CachedGo)obj != null)
        {
          int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _goEvents, cachedGo._goEvents);
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          return compareRemainingCachedGoWith(comp, this, cachedGo, null);
        }

        return 1;
      }

      if ((CachedGo)obj != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// Folds the fields in reverse order, consumptionIntervals first and goEvents last, using the
    /// same shift-and-add mix as the other records. Both arrays are hashed by content.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _consumptionIntervals) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (_maxProjectFinish + ((num << 6) + (num >> 2)));
        num = -1640531527 + (_currTargetFinish + ((num << 6) + (num >> 2)));
        num = -1640531527 + (_goEventsFirstIdx + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _goEvents) + ((num << 6) + (num >> 2)));
        return num;
      }

      return 0;
    }
  }

  /// <summary>
  /// Entry point that uses the default F# comparer for every field after goEvents.
  /// </summary>
  internal static int compareRemainingCachedGo(CachedGo @this, CachedGo obj, Unit unitVar)
  {
    return compareRemainingCachedGoWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
  }

  /// <summary>
  /// Compares in this order after goEvents: goEventsFirstIdx, currTargetFinish, maxProjectFinish,
  /// then consumptionIntervals structurally with comp. Example: with an equal first index,
  /// currTargetFinish 40 against 55 returns a negative value without looking further.
  /// </summary>
  internal static int compareRemainingCachedGoWith(IComparer comp, CachedGo @this, CachedGo obj, Unit unitVar)
  {
    // Int32.CompareTo guarantees only the sign of its result, so callers should test for less
    // than, equal to or greater than zero rather than for -1 or 1.
    int num = @this._goEventsFirstIdx.CompareTo(obj._goEventsFirstIdx);
    if (num != 0)
    {
      return num;
    }

    num = @this._currTargetFinish.CompareTo(obj._currTargetFinish);
    if (num != 0)
    {
      return num;
    }

    num = @this._maxProjectFinish.CompareTo(obj._maxProjectFinish);
    if (num != 0)
    {
      return num;
    }

    // Reached only when all three integers tie; the intervals decide, with each
    // DurationConsumptionInterval compared through the given comparer.
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this._consumptionIntervals, obj._consumptionIntervals);
  }
}
