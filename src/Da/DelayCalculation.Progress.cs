/*
 * Gives CalculationProgress equality, hashing and ordering over its four fields. It also wraps an
 * IProgress sink in small per-stage callbacks that turn a bare percentage into a full progress
 * report. A full run reports Unify, Analyze Network and Simulate as stages 1, 2 and 3 of 3, while
 * a simulate-only run reports a single stage 1 of 1.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Da
{
  public static partial class DelayCalculation
  {
    public partial struct CalculationProgress : IEquatable<CalculationProgress>, IStructuralEquatable, IComparable<CalculationProgress>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Orders by stageNum, then numStages, then stageName by ordinal character codes, then
      /// percentComplete, and ignores comp. The unboxing cast throws for null or for any other
      /// type. Example: (2,3,"Analyze Network",10) sorts after (1,3,"Unify",100) because 2 &gt; 1.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        CalculationProgress other = (CalculationProgress)obj;
        int result = stageNum.CompareTo(other.stageNum);
        if (result != 0)
        {
          return result;
        }
        result = numStages.CompareTo(other.numStages);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(stageName, other.stageName);
        if (result != 0)
        {
          return result;
        }
        return percentComplete.CompareTo(other.percentComplete);
      }

      public int GetHashCode(IEqualityComparer comp)
      {
        // Folds in percentComplete, stageName, numStages and stageNum, in that order. Each step
        // adds the field and a shifted mix of the previous hash to the fixed seed, and overflow
        // wraps silently. comp is ignored, and because .NET string hashes differ between
        // processes, these values must not be persisted.
        const int seed = -1640531527;
        int hash = 0;
        hash = seed + (percentComplete + ((hash << 6) + (hash >> 2)));
        hash = seed + ((stageName == null ? 0 : stageName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        hash = seed + (numStages + ((hash << 6) + (hash >> 2)));
        hash = seed + (stageNum + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      public override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
        // Null or any other type is unequal; comp is ignored.
        return obj is CalculationProgress other && Equals(other);
      }

      public bool Equals(CalculationProgress obj)
      {
        // The ordinal string equality here agrees with CompareOrdinal in CompareTo, so equal
        // values also compare as 0 and hash alike.
        return stageNum == obj.stageNum
          && numStages == obj.numStages
          && string.Equals(stageName, obj.stageName)
          && percentComplete == obj.percentComplete;
      }

      public override bool Equals(object obj)
      {
        return obj is CalculationProgress other && Equals(other);
      }
    }

    [Serializable]
    internal sealed class UnifyProgress : FSharpFunc<int, Unit>
    {
      public IProgress<CalculationProgress> progress;

      [DebuggerNonUserCode]
      internal UnifyProgress(IProgress<CalculationProgress> progress)
      {
        this.progress = progress;
      }

      /// <summary>
      /// percent is forwarded without any range check.
      /// </summary>
      public override Unit Invoke(int percent)
      {
        progress.Report(new CalculationProgress(1, 3, "Unify", percent));
        return null;
      }
    }

    [Serializable]
    internal sealed class SimulateProgress : FSharpFunc<int, Unit>
    {
      public IProgress<CalculationProgress> progress;

      [DebuggerNonUserCode]
      internal SimulateProgress(IProgress<CalculationProgress> progress)
      {
        this.progress = progress;
      }

      public override Unit Invoke(int percent)
      {
        progress.Report(new CalculationProgress(3, 3, "Simulate", percent));
        return null;
      }
    }

    [Serializable]
    internal sealed class AnalyzeNetworkProgress : FSharpFunc<int, Unit>
    {
      public IProgress<CalculationProgress> progress;

      [DebuggerNonUserCode]
      internal AnalyzeNetworkProgress(IProgress<CalculationProgress> progress)
      {
        this.progress = progress;
      }

      public override Unit Invoke(int percent)
      {
        progress.Report(new CalculationProgress(2, 3, "Analyze Network", percent));
        return null;
      }
    }

    [Serializable]
    internal sealed class SimulateOnlyProgress : FSharpFunc<int, Unit>
    {
      public IProgress<CalculationProgress> progress;

      [DebuggerNonUserCode]
      internal SimulateOnlyProgress(IProgress<CalculationProgress> progress)
      {
        this.progress = progress;
      }

      /// <summary>
      /// The stage is reported as 1 of 1 because the simulation is the whole calculation here.
      /// </summary>
      public override Unit Invoke(int percent)
      {
        progress.Report(new CalculationProgress(1, 1, "Simulate", percent));
        return null;
      }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public partial class CachedScheduleInputs : global::System.IDisposable
    {
      internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onDispose;

      internal global::Primavera.Scheduling.ScheduleInputs<global::Da.Types.UnifiedCalendarVersion> inputs;
    }
  }
}

namespace Da.Startup
{
  internal static class DelayCalculation
  {
    /// <summary>
    /// Array.Empty returns a cached instance, so every use shares one zero-length collection
    /// without allocating.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Collections.Generic.IReadOnlyCollection<int> emptyIds = global::System.Array.Empty<int>();
  }
}
