/*
 * Holds one timeline period as an F# record of eight values: an id, a number, start and finish
 * dates, a node description, a simulation event partition, target finish statistics and a
 * pushPullSummary. The constructor is the only code here that sets the backing fields, which the
 * get-only properties expose. Ordering is lexicographic in declaration order. Both Equals methods
 * check the same eight values in that order, and the hash folds them from last to first, so all
 * three depend on the same fields. Overloads that take an IComparer or IEqualityComparer hand it
 * to the nested values. The others use F#'s generic comparer, or the nested types' own Equals.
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
  /// The RecordType mapping lets F# reflection see this class as a record whose fields are the
  /// eight properties, ordered by their position numbers.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class TimelinePeriodProps : IEquatable<TimelinePeriodProps>, IStructuralEquatable, IComparable<TimelinePeriodProps>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backing fields are internal and hidden from the debugger; within this class only the
    /// constructor assigns them.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _periodId;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _periodNumber;

    /// <summary>
    /// Ordering uses DateTime.Compare and equality uses the == operator, and both look only at the
    /// tick count. Two dates that differ only in Kind therefore count as the same.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal DateTime _periodStartDate;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal DateTime _periodFinishDate;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TimelineNodeDescription _description;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal SimulationEventPartition _simulationPartition;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TargetFinishStats _targetFinishStats;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Da.Shared.PushPullSummary _pushPullSummary;

    /// <summary>
    /// Each position number matches the constructor parameter order and the order in which
    /// comparison and equality test the fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int periodId { get { return this._periodId; } }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int periodNumber { get { return this._periodNumber; } }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public DateTime periodStartDate { get { return this._periodStartDate; } }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public DateTime periodFinishDate { get { return this._periodFinishDate; } }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public TimelineNodeDescription description { get { return this._description; } }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public SimulationEventPartition simulationPartition { get { return this._simulationPartition; } }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public TargetFinishStats targetFinishStats { get { return this._targetFinishStats; } }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public Da.Shared.PushPullSummary pushPullSummary { get { return this._pushPullSummary; } }

    /// <summary>
    /// Stores every argument unchanged. Nothing here requires periodFinishDate to follow
    /// periodStartDate, or periodId and periodNumber to be positive.
    /// </summary>
    public TimelinePeriodProps(int periodId, int periodNumber, DateTime periodStartDate, DateTime periodFinishDate, TimelineNodeDescription description, SimulationEventPartition simulationPartition, TargetFinishStats targetFinishStats, Da.Shared.PushPullSummary pushPullSummary)
    {
      this._periodId = periodId;
      this._periodNumber = periodNumber;
      this._periodStartDate = periodStartDate;
      this._periodFinishDate = periodFinishDate;
      this._description = description;
      this._simulationPartition = simulationPartition;
      this._targetFinishStats = targetFinishStats;
      this._pushPullSummary = pushPullSummary;
    }

    /// <summary>
    /// Formats the record with F#'s structured %+A printer, which writes it out field by field.
    /// </summary>
    public override string ToString() { return PrintFormatToString(new PrintfFormat<FSharpFunc<TimelinePeriodProps, string>, Unit, string, string, TimelinePeriodProps>("%+A")).Invoke(this); }

    /// <summary>
    /// Orders by periodId, then periodNumber, periodStartDate, periodFinishDate, description,
    /// simulationPartition, targetFinishStats and pushPullSummary. It returns at the first field
    /// that differs. A null argument gives 1, so any instance sorts after null.
    /// </summary>
    public int CompareTo(TimelinePeriodProps obj)
    {
      const int Equal = 0;

      if (this != null)
      {
        if (obj != null)
        {
          TimelinePeriodProps left = this;
          TimelinePeriodProps right = obj;

          int idResult;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int leftValue = left._periodId;
          int rightValue = right._periodId;
          // The conditional returns exactly -1, 0 or 1 rather than a difference, so no int
          // subtraction can overflow. Example: periodId 2 against 5 gives -1 at once, so periods
          // sort by id before number or dates are read.
          int idOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
          idResult = idOrder;
          if (idResult < 0)
          {
            return idResult;
          }

          if (idResult > 0)
          {
            return idResult;
          }

          else
          {
            IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
            leftValue = left._periodNumber;
            rightValue = right._periodNumber;
            // PeriodNumber is reached only when the ids match. Example: two periods with id 4 and
            // numbers 1 and 3 order as -1, whatever their dates.
            int numberOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
            int numberResult = numberOrder;
            if (numberResult < 0)
            {
              return numberResult;
            }

            if (numberResult > 0)
            {
              return numberResult;
            }

            else
            {
              IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
              // DateTime.Compare orders by ticks. Example: with equal ids and numbers, a period
              // that starts one day earlier sorts first even if it finishes later.
              int startResult = DateTime.Compare(left._periodStartDate, right._periodStartDate);
              if (startResult < 0)
              {
                return startResult;
              }

              if (startResult > 0)
              {
                return startResult;
              }

              else
              {
                IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
                // The finish date only separates periods that share id, number and start date.
                int finishResult = DateTime.Compare(left._periodFinishDate, right._periodFinishDate);
                if (finishResult < 0)
                {
                  return finishResult;
                }

                if (finishResult > 0)
                {
                  return finishResult;
                }

                else
                {
                  IComparer genericComparer5 = LanguagePrimitives.GenericComparer;
                  // Nested values compare through their structural CompareTo with F#'s generic
                  // comparer. A 0 here falls through to the partition, then to the stats.
                  int descriptionResult = left._description.CompareTo(right._description, genericComparer5);
                  if (descriptionResult < 0)
                  {
                    return descriptionResult;
                  }

                  if (descriptionResult > 0)
                  {
                    return descriptionResult;
                  }

                  else
                  {
                    IComparer genericComparer6 = LanguagePrimitives.GenericComparer;
                    int partitionResult = left._simulationPartition.CompareTo(right._simulationPartition, genericComparer6);
                    if (partitionResult < 0)
                    {
                      return partitionResult;
                    }

                    if (partitionResult > 0)
                    {
                      return partitionResult;
                    }

                    else
                    {
                      IComparer genericComparer7 = LanguagePrimitives.GenericComparer;
                      int statsResult = left._targetFinishStats.CompareTo(right._targetFinishStats, genericComparer7);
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
                        IComparer genericComparer8 = LanguagePrimitives.GenericComparer;
                        Da.Shared.PushPullSummary pushPullSummary = left._pushPullSummary;
                        Da.Shared.PushPullSummary otherSummary = right._pushPullSummary;

                        // PushPullSummary is the final tie-breaker, and its result is returned as
                        // it is; 0 means all eight values compare equal.
                        return pushPullSummary.CompareTo(otherSummary, genericComparer8);
                      }
                    }
                  }
                }
              }
            }
          }
        }

        // Reached only when obj is null.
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
    public int CompareTo(object obj) { return CompareTo((TimelinePeriodProps)obj); }

    /// <summary>
    /// Follows the same field order as the typed CompareTo but hands comp to the four nested
    /// values. The ints and dates are compared the same way whatever comp is.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      TimelinePeriodProps other = (TimelinePeriodProps)obj;
      const int Equal = 0;

      if (this != null)
      {
        if ((TimelinePeriodProps)obj != null)
        {
          TimelinePeriodProps left = this;
          TimelinePeriodProps right = other;

          int idResult;
          int leftValue = left._periodId;
          int rightValue = right._periodId;
          int idOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
          idResult = idOrder;
          if (idResult < 0)
          {
            return idResult;
          }

          if (idResult > 0)
          {
            return idResult;
          }

          else
          {
            leftValue = left._periodNumber;
            rightValue = right._periodNumber;
            int numberOrder = (leftValue < rightValue) ? -1 : ((leftValue > rightValue) ? 1 : 0);
            int numberResult = numberOrder;
            if (numberResult < 0)
            {
              return numberResult;
            }

            if (numberResult > 0)
            {
              return numberResult;
            }

            else
            {
              // Dates use DateTime.Compare here too, so comp has no effect on them.
              int startResult = DateTime.Compare(left._periodStartDate, right._periodStartDate);
              if (startResult < 0)
              {
                return startResult;
              }

              if (startResult > 0)
              {
                return startResult;
              }

              else
              {
                int finishResult = DateTime.Compare(left._periodFinishDate, right._periodFinishDate);
                if (finishResult < 0)
                {
                  return finishResult;
                }

                if (finishResult > 0)
                {
                  return finishResult;
                }

                else
                {
                  int descriptionResult = left._description.CompareTo(right._description, comp);
                  if (descriptionResult < 0)
                  {
                    return descriptionResult;
                  }

                  if (descriptionResult > 0)
                  {
                    return descriptionResult;
                  }

                  else
                  {
                    int partitionResult = left._simulationPartition.CompareTo(right._simulationPartition, comp);
                    if (partitionResult < 0)
                    {
                      return partitionResult;
                    }

                    if (partitionResult > 0)
                    {
                      return partitionResult;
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
                        Da.Shared.PushPullSummary pushPullSummary = left._pushPullSummary;
                        Da.Shared.PushPullSummary otherSummary = right._pushPullSummary;

                        return pushPullSummary.CompareTo(otherSummary, comp);
                      }
                    }
                  }
                }
              }
            }
          }
        }

        return 1;
      }
      else
      {
        if ((TimelinePeriodProps)obj != null)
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
    /// Starts at 0 and folds pushPullSummary, targetFinishStats, simulationPartition, description,
    /// periodFinishDate, periodStartDate, periodNumber and periodId in that order. Each step
    /// computes seed + (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)). Every field that Equals
    /// compares is included, and only those, so equal periods hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;

      if (this != null)
      {
        TimelinePeriodProps self = this;
        {
          hash = 0;

          int seed = -1640531527;
          Da.Shared.PushPullSummary pushPullSummary = self._pushPullSummary;

          // Hash is still 0, so the shifts add nothing: this step yields the seed plus the
          // pushPullSummary hash.
          hash = seed + (pushPullSummary.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));

          // From here the running hash is spread before each field is added. Example: if hash were
          // 8, the shifts would add 512 + 2 = 514 to the stats hash before the seed.
          hash = -1640531527 + (self._targetFinishStats.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));

          int seed2 = -1640531527;
          SimulationEventPartition simulationPartition = self._simulationPartition;

          hash = seed2 + (simulationPartition.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));

          int seed3 = -1640531527;
          TimelineNodeDescription description = self._description;

          hash = seed3 + (description.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));

          // Dates are hashed through F#'s generic hashing with comp, since DateTime has no
          // GetHashCode overload that takes a comparer.
          hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, self._periodFinishDate) + ((hash << 6) + (hash >> 2)));

          hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, self._periodStartDate) + ((hash << 6) + (hash >> 2)));

          // Int fields are added as raw values with no hashing call.
          hash = -1640531527 + (self._periodNumber + ((hash << 6) + (hash >> 2)));

          // PeriodId is folded in last and nothing mixes it afterwards. Two periods that differ
          // only in periodId therefore get hashes that differ by exactly the difference of their
          // ids.
          hash = -1640531527 + (self._periodId + ((hash << 6) + (hash >> 2)));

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
    /// Obj must be a TimelinePeriodProps, and the is test also rejects null. The fields are checked
    /// in comparison order, and the first mismatch returns false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        TimelinePeriodProps self = this;
        if (obj is TimelinePeriodProps)
        {
          TimelinePeriodProps other = (TimelinePeriodProps)obj;
          if (self._periodId == other._periodId)
          {
            if (self._periodNumber == other._periodNumber)
            {
              // Both dates are compared with == rather than through comp, so only their ticks
              // matter.
              if (self._periodStartDate == other._periodStartDate)
              {
                if (self._periodFinishDate == other._periodFinishDate)
                {
                  // Comp is passed only to the four nested values: description,
                  // simulationPartition, targetFinishStats and pushPullSummary.
                  if (self._description.Equals(other._description, comp))
                  {
                    if (self._simulationPartition.Equals(other._simulationPartition, comp))
                    {
                      if (self._targetFinishStats.Equals(other._targetFinishStats, comp))
                      {
                        Da.Shared.PushPullSummary pushPullSummary = self._pushPullSummary;
                        Da.Shared.PushPullSummary otherSummary = other._pushPullSummary;

                        return pushPullSummary.Equals(otherSummary, comp);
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
    /// Checks the same eight values as the comparer overload but calls the nested types' own
    /// Equals. A null argument gives false.
    /// </summary>
    public bool Equals(TimelinePeriodProps obj)
    {
      if (this != null)
      {
        TimelinePeriodProps self = this;

        if (obj != null)
        {
          TimelinePeriodProps other = obj;
          if (self._periodId == other._periodId)
          {
            if (self._periodNumber == other._periodNumber)
            {
              if (self._periodStartDate == other._periodStartDate)
              {
                if (self._periodFinishDate == other._periodFinishDate)
                {
                  if (self._description.Equals(other._description))
                  {
                    if (self._simulationPartition.Equals(other._simulationPartition))
                    {
                      if (self._targetFinishStats.Equals(other._targetFinishStats))
                      {
                        Da.Shared.PushPullSummary pushPullSummary = self._pushPullSummary;
                        Da.Shared.PushPullSummary otherSummary = other._pushPullSummary;

                        return pushPullSummary.Equals(otherSummary);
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
      TimelinePeriodProps other = obj as TimelinePeriodProps;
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
