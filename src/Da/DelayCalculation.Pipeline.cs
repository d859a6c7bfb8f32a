/*
 * Runs the delay-calculation pipelines, which take a loaded or customized dataset through
 * unifying, diffing, structure analysis, customization, simulation and partitioning, and return
 * either a completed `PartitionedDataset` or `Canceled`. `initialPipeline` runs all stages and
 * reports progress as three numbered steps, while `resimulationPipeline` reruns only simulation
 * and partitioning on an already customized dataset. Both pass the same cancellation token to
 * every stage and turn an `OperationCanceledException` raised anywhere into `Canceled`.
 * `simulateDataset` does the simulation stage, producing one simulation per diff in parallel. The
 * file also holds value types with F# record and union semantics: a three-state visit marker, a
 * start-and-length range, a snapshot descriptor and a load-failure union.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Da.Shared;
using FSharp.Collections.ParallelSeq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera;
using static Primavera.Scheduling.Engine;
using Serilog;
using UtilFs.Collections;

namespace Da
{
  public static partial class DelayCalculation
  {
    /// <summary>
    /// Builds a `SimulatedDataset` holding one `DiffSimulation` per diff, at the same index as its
    /// diff in `dataset.diffs`. It reports progress through `reportPercent`: 0 at the start, a
    /// per-diff value while simulating, 99 before the bulk cache write and 100 at the end. The
    /// elapsed time stored in the result is measured from the first line of this method.
    /// </summary>
    public static SimulatedDataset simulateDataset(
      Types.DatabaseMetadata database,
      CancellationToken token,
      ScheduleInputsOutputsCache inputsCache,
      BackwardPassTarget target,
      int nearCriticalMax,
      FSharpFunc<int, Unit> reportPercent,
      CustomizedDataset dataset
    )
    {
      var sw_lt = Stopwatch.StartNew();

      reportPercent.Invoke(0);

      // Fills a key for every diff index, each with the value 0.0; nothing else in this method
      // reads the dictionary.
      var diffToEvent = new Dictionary<int, double>();

      ArrayModule.IterateIndexed(
        FuncConvert.FromAction<int, Customization.CustomizedDiff>(
          (i, custom) => { diffToEvent.Add(i, 0.0); }
        ),
        dataset.diffs.rawArrayUnsafe
      );

      const double simPercent = 1;
      // Share of the whole run that one diff stands for; with 4 diffs it is 1 / 4 = 0.25.
      var resultIncreasePerDiff = simPercent / dataset.diffs.rawArrayUnsafe.Length;

      var simulationParameters = new Simulation.SimulationParameters(target, nearCriticalMax);

      // A single reference cell passed to every parallel `cacheSimulationIfNeeded` call; after the
      // run its contents are logged as the milliseconds spent reading cached simulations.
      var ms = new FSharpRef<long>(0);

      // Determine delay per diff.
      var orderedDiffs = PSeqModule.ordered<Customization.CustomizedDiff>(
         dataset.diffs);
      // Cancelling `token` stops the parallel query with an `OperationCanceledException`, which
      // the pipeline methods catch and turn into `Canceled`.
      var cancellableDiffs = PSeqModule.withCancellation(token, orderedDiffs);
      // The mapping is lazy, so no simulation runs until `SeqModule.ToArray` enumerates it below.
      // Because the source was made ordered, results come back in diff order even though the diffs
      // are processed in parallel.
      var diffsToSimulations = PSeqModule.map(
        FSharpFunc<Customization.CustomizedDiff, Simulation.DiffSimulation>.FromConverter(custom =>
        {
          var traceString = (simulationParameters.target
            .IsProjectFinish
            ? "first critical path... "
            : "fetching simulation from cache");
          Trace.WriteLine(traceString);
          // Fetches this diff's simulation from the cache or computes it, using the shared
          // parameters, dataset and timing cell.
          var result = Database.cacheSimulationIfNeeded(
            database, inputsCache, token, reportPercent, simulationParameters, dataset, custom,
            ms
          );
          // Serializes the completion trace lines so output from parallel workers does not
          // interleave.
          lock (Lock.obj)
            Trace.WriteLine($"Done: {result.diff.id}");
          // Update progress
          var isProjectFinishIncrease = (simulationParameters.target.IsProjectFinish ? 1 : 0);
          // Reports the same fixed value after each diff rather than a running total. Example with
          // 4 diffs: a ProjectFinish target gives 0.25 * 100 * 2 = 50, and an activity target
          // gives 0.25 * 100 * 1 = 25.
          reportPercent.Invoke((int)(resultIncreasePerDiff * 100 * (isProjectFinishIncrease + 1)));
          return result;
        }),
        cancellableDiffs);

      // Enumerating here runs the whole parallel map. Because of the ordering above, index i of
      // this array is the simulation of diff i.
      var diffToSimulation = new TypedIndexArray<Simulation.DiffSimulation>(
        SeqModule.ToArray(diffsToSimulations));

      Log.Verbose("read cached simulations in {ms} ms", ms.contents);

      reportPercent.Invoke(99);

      // Writes the full set of simulations to the database in a single call once every per-diff
      // result exists.
      Database.cacheSimulationsIfNeeded<Primavera.Scheduling.Calendars.ProcessedCalendar>(
        database,
        dataset.unified.schedule,
        simulationParameters,
        diffToSimulation.rawArrayUnsafe
      );

      reportPercent.Invoke(100);

      return new SimulatedDataset(
        dataset,
        dataset.analyzed,
        dataset.diffed,
        dataset.unified,
        simulationParameters,
        diffToSimulation,
        sw_lt.Elapsed
      );
    }

    /// <summary>
    /// Runs the full pipeline for a freshly loaded dataset: unify, then diff and analyze structure,
    /// then customize, simulate and partition. Each stage consumes the previous stage's output, so
    /// the order cannot change. Progress is reported as step 1, 2 or 3 of 3, each starting at 0
    /// percent. Only cancellation is turned into a result; any other exception propagates to the
    /// caller.
    /// </summary>
    public static Types.Cancellable<PartitionedDataset> initialPipeline(
      CancellationToken token,
      IProgress<CalculationProgress> progress,
      Types.DatabaseMetadata database,
      ScheduleInputsOutputsCache inputsOutputsCache,
      FSharpValueOption<string> backwardPassTargetActivityCode,
      int nearCriticalMax,
      Controls.SuperListBoxController controller,
      TimelinePartitionScheme partitionScheme,
      LoadedDataset dataset
    )
    {
      try
      {
        progress.Report(new CalculationProgress(1, 3, "Unify", 0));

        var unified = unifyDataset(
          token,
          FuncConvert.FromAction<int>(percent =>
            progress.Report(new CalculationProgress(1, 3, "Unify", percent))),
          dataset);

        // Looks up the activity id for the requested activity code, and is ValueNone when no code
        // was given or the code is not in the unified network.
        var targetIdx = backwardPassTargetActivityCode.IsSome
          ? UtilFs.General.tryGetValue<string, int>(
            unified.schedule.network.activityCodeToId, backwardPassTargetActivityCode.Item)
          : FSharpValueOption<int>.ValueNone;

        // An unknown or missing activity code falls back to the project finish as the
        // backward-pass target, with no error raised.
        var target = targetIdx.IsSome
          ? BackwardPassTarget.NewActivity(targetIdx.Item)
          : BackwardPassTarget.ProjectFinish;

        progress.Report(new CalculationProgress(2, 3, "Analyze Network", 0));
        // Diffing happens inline as this call's input, so progress for the diff step shows under
        // the "Analyze Network" label.
        var structAnalyzed = analyzeStructureOfDataset(
          token,
          FuncConvert.FromAction<int>(percent => progress.Report(new CalculationProgress(2, 3,
            "Analyze Network", percent))),
          diffDataset(token, unified));

        progress.Report(new CalculationProgress(3, 3, "Simulate", 0));
        // Customization runs inside the "Simulate" step, before `simulateDataset` starts reporting
        // its own percentages.
        return Types.Cancellable<PartitionedDataset>.NewComplete(partitionDataset(
          token,
          controller,
          partitionScheme,
          simulateDataset(
            database,
            token,
            inputsOutputsCache,
            target,
            nearCriticalMax,
            FuncConvert.FromAction<int>(percent =>
              progress.Report(new CalculationProgress(3, 3, "Simulate", percent))),
            customizeDataset(token, structAnalyzed)
          )));
      }
      catch (OperationCanceledException)
      {
        // Cancellation anywhere in the stages above lands here, so callers receive `Canceled`
        // instead of an exception.
        return Types.Cancellable<PartitionedDataset>.Canceled;
      }
    }

    // This function assumes the targeted activity did not change . Target does not affect the forward pass.
    public static Types.Cancellable<PartitionedDataset> resimulationPipeline(
      CancellationToken token,
      IProgress<CalculationProgress> progress,
      Types.DatabaseMetadata database,
      ScheduleInputsOutputsCache inputsOutputsCache,
      BackwardPassTarget backwardPassTarget,
      int nearCriticalMax,
      Controls.SuperListBoxController controller,
      TimelinePartitionScheme partitionScheme,
      CustomizedDataset dataset
    )
    {
      try
      {
        // Simulation is the only reported step here, numbered 1 of 1; partitioning follows within
        // the same step.
        progress.Report(new CalculationProgress(1, 1, "Simulate", 0));
        return Types.Cancellable<PartitionedDataset>.NewComplete(partitionDataset(
          token,
          controller,
          partitionScheme,
          simulateDataset(
            database,
            token,
            inputsOutputsCache,
            backwardPassTarget,
            nearCriticalMax,
            FuncConvert.FromAction<int>(percent =>
              progress.Report(new CalculationProgress(1, 1, "Simulate", percent))),
            dataset)));
      }
      catch (OperationCanceledException)
      {
        // Cancellation during simulation or partitioning is reported as `Canceled` rather than
        // thrown.
        return Types.Cancellable<PartitionedDataset>.Canceled;
      }
    }

    /// <summary>
    /// Overload that takes the database from `appCtx` and forwards every other argument unchanged.
    /// </summary>
    public static Types.Cancellable<PartitionedDataset> initialPipeline(CancellationToken token, IProgress<CalculationProgress> progress,
      Types.ApplicationContext appCtx, ScheduleInputsOutputsCache inputsOutputsCache, FSharpValueOption<string> backwardPassTargetActivityCode,
      int nearCriticalMax, Controls.SuperListBoxController controller, TimelinePartitionScheme partitionScheme, LoadedDataset dataset) =>
      initialPipeline(token, progress, appCtx.database, inputsOutputsCache, backwardPassTargetActivityCode, nearCriticalMax, controller, partitionScheme, dataset);

    /// <summary>
    /// Overload that takes the database from `appCtx` and forwards every other argument unchanged
    /// to the resimulation pipeline.
    /// </summary>
    public static Types.Cancellable<PartitionedDataset> resimulationPipeline(CancellationToken token, IProgress<CalculationProgress> progress,
      Types.ApplicationContext appCtx, ScheduleInputsOutputsCache inputsOutputsCache, BackwardPassTarget backwardPassTarget,
      int nearCriticalMax, Controls.SuperListBoxController controller, TimelinePartitionScheme partitionScheme, CustomizedDataset dataset) =>
      resimulationPipeline(token, progress, appCtx.database, inputsOutputsCache, backwardPassTarget, nearCriticalMax, controller, partitionScheme, dataset);

    /// The object simulateDataset locks around its trace output; nested here so that `Lock` binds to it, not to System.Threading.Lock.
    internal static class Lock
    {
      /// <summary>
      /// Shared by every parallel simulation worker; it is never reassigned, so all of them lock on
      /// the same instance.
      /// </summary>
      internal static readonly object obj = new object();
    }

    // Nested Types
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public readonly struct VisitState : IEquatable<VisitState>, IStructuralEquatable, IComparable<VisitState>,
      IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case tag: 0 is NotVisited, 1 is Visiting and 2 is Visited. Equality, ordering and hashing
      /// all use only this value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Each access creates a new struct with tag 0; all NotVisited values compare equal because
      /// only the tag is compared.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static VisitState NotVisited => new VisitState(
        0,
        false
      );

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsNotVisited => _tag == 0;

      /// <summary>
      /// Creates the case with tag 1; the byte argument only selects a constructor overload.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static VisitState Visiting => new VisitState(
        1,
        (byte) 0
      );

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsVisiting => _tag == 1;

      /// <summary>
      /// Creates the case with tag 2; the literal 0 resolves to the int-tag, int-to-sbyte-less
      /// overload set, and only the tag is kept.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static VisitState Visited => new VisitState(
        2,
         0
      );

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsVisited => _tag == 2;

      /// <summary>
      /// Stores only the tag; the second argument exists only to tell the constructor overloads
      /// apart and is discarded.
      /// </summary>
      [DebuggerNonUserCode]
      internal VisitState(int _tag, bool a)
      {
        this._tag = _tag;
      }

      [DebuggerNonUserCode]
      internal VisitState(int _tag, byte a)
      {
        this._tag = _tag;
      }

      [DebuggerNonUserCode]
      internal VisitState(int _tag, sbyte a)
      {
        this._tag = _tag;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public int Tag => _tag;

      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        // Formats the value with the F# `%+0.8A` pattern so the debugger shows the case name.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VisitState, string>>(
          new PrintfFormat<FSharpFunc<VisitState, string>, Unit, string, string>("%+0.8A")).Invoke(this);
      }

      [DebuggerNonUserCode]
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VisitState, string>>(
          new PrintfFormat<FSharpFunc<VisitState, string>, Unit, string, string, VisitState>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Orders the cases by tag, NotVisited &lt; Visiting &lt; Visited. The difference of tags is
      /// returned, so NotVisited compared with Visited gives -2; callers should test only the sign.
      /// Tags stay between 0 and 2, so the subtraction cannot overflow.
      /// </summary>
      public int CompareTo(
        DelayCalculation.VisitState obj
      )
      {
        var tag1 = _tag;
        var tag2 = obj._tag;
        if (tag1 == tag2)
        {
          return 0;
        }

        return tag1 - tag2;
      }

      public int CompareTo(
        object obj
      )
      {
        // Casts directly, so passing null or an object of another type throws instead of returning
        // a comparison.
        return CompareTo(
          (DelayCalculation.VisitState) obj
        );
      }

      public int CompareTo(
        object obj,
        IComparer comp
      )
      {
        // The comparer argument is not used; the result matches the typed `CompareTo`.
        var visitState = (DelayCalculation.VisitState) obj;
        var int32_1 = _tag;
        var int32_2 = visitState._tag;
        if (int32_1 == int32_2)
        {
          return 0;
        }

        return int32_1 - int32_2;
      }

      public int GetHashCode(
        IEqualityComparer comp
      )
      {
        // The tag itself is the hash, so the three cases hash to 0, 1 and 2 whatever comparer is
        // passed.
        return _tag;
      }

      [DebuggerNonUserCode]
      public override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(
        object obj,
        IEqualityComparer comp
      )
      {
        // Any object that is not a VisitState, including null, is unequal.
        if (obj is DelayCalculation.VisitState visitState)
        {
          var tag1 = _tag;
          var tag2 = visitState._tag;
          return tag1 == tag2;
        }

        return false;
      }

      public bool Equals(
        DelayCalculation.VisitState obj
      )
      {
        var tag1 = _tag;
        var tag2 = obj._tag;
        return tag1 == tag2;
      }

      public override bool Equals(
        object obj
      )
      {
        // Type-tests before unboxing, so unlike `CompareTo(object)` this never throws on a foreign
        // type.
        return obj is DelayCalculation.VisitState && Equals(
          (DelayCalculation.VisitState) obj
        );
      }
    }

    /// <summary>
    /// A range of `length` elements starting at `startIdx`. Equality and ordering use both fields,
    /// and the constructor applies no range checks.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct SubArrayRef : IEquatable<DelayCalculation.SubArrayRef>, IStructuralEquatable,
      IComparable<DelayCalculation.SubArrayRef>, IComparable,
      IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _startIdx;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _length;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int startIdx => _startIdx;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int length => _length;

      public SubArrayRef(
        int startIdx,
        int length
      )
      {
        _startIdx = startIdx;
        _length = length;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SubArrayRef, string>>(
          new PrintfFormat<FSharpFunc<SubArrayRef, string>, Unit, string, string, SubArrayRef>("%+A")).Invoke(this);
      }

      public int CompareTo(
        DelayCalculation.SubArrayRef obj
      )
      {
        // Sorts by start index first, and only on a tie by length; for example, (2,5) comes before
        // (3,1), and (2,1) comes before (2,5).
        int num = _startIdx < obj._startIdx ? -1 : (_startIdx > obj._startIdx ? 1 : 0);
        if (num < 0)
        {
          return num;
        }

        if (num > 0)
        {
          return num;
        }

        var int32_1 = _length;
        var int32_2 = obj._length;
        if (int32_1 < int32_2)
        {
          return -1;
        }

        return int32_1 > int32_2 ? 1 : 0;
      }

      public int CompareTo(
        object obj
      )
      {
        return CompareTo(
          (DelayCalculation.SubArrayRef) obj
        );
      }

      public int CompareTo(
        object obj,
        IComparer comp
      )
      {
        // Same ordering as the typed overload; the comparer is ignored and a non-SubArrayRef
        // argument throws at the cast.
        var subArrayRef = (DelayCalculation.SubArrayRef) obj;
        int num = _startIdx < subArrayRef._startIdx ? -1 : (_startIdx > subArrayRef._startIdx ? 1 : 0);
        if (num < 0)
        {
          return num;
        }

        if (num > 0)
        {
          return num;
        }

        if (_length < subArrayRef._length)
        {
          return -1;
        }

        return _length > subArrayRef._length ? 1 : 0;
      }

      public int GetHashCode(
        IEqualityComparer comp
      )
      {
        int num = 0;
        // Folds the fields into the hash from 0, length first and then start index, shifting and
        // adding the running value each time. Swapped values such as (1,2) and (2,1) therefore
        // usually hash differently.
        num = -1640531527 + (_length + ((num << 6) + (num >> 2)));
        num = -1640531527 + (_startIdx + ((num << 6) + (num >> 2)));
        return num;
      }

      [DebuggerNonUserCode]
      public override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(
        object obj,
        IEqualityComparer comp
      )
      {
        // Equal only when both start index and length match; null or another type gives false.
        if (obj is DelayCalculation.SubArrayRef subArrayRef &&
            !(_startIdx != subArrayRef._startIdx))
        {
          return _length == subArrayRef._length;
        }

        return false;
      }

      public bool Equals(
        DelayCalculation.SubArrayRef obj
      )
      {
        if (_startIdx == obj._startIdx)
        {
          return _length == obj._length;
        }

        return false;
      }

      public override bool Equals(
        object obj
      )
      {
        return obj is DelayCalculation.SubArrayRef && Equals(
          (DelayCalculation.SubArrayRef) obj
        );
      }
    }

    /// <summary>
    /// Immutable description of one snapshot to load: two integer node ids and the project's info.
    /// Two instances are equal when both ids and the project info are structurally equal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class SnapshotToLoad : IEquatable<DelayCalculation.SnapshotToLoad>,
      IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _xerNodeId;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _snapshotNodeId;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ProjectInfo _projectInfo;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int xerNodeId => _xerNodeId;

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int snapshotNodeId => _snapshotNodeId;

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public ProjectInfo projectInfo => _projectInfo;

      public SnapshotToLoad(
        int xerNodeId,
        int snapshotNodeId,
        ProjectInfo projectInfo
      )
      {
        _xerNodeId = xerNodeId;
        _snapshotNodeId = snapshotNodeId;
        _projectInfo = projectInfo;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SnapshotToLoad, string>>(
          new PrintfFormat<FSharpFunc<SnapshotToLoad, string>, Unit, string, string, SnapshotToLoad>("%+A")).Invoke(this);
      }

      public int GetHashCode(
        IEqualityComparer comp
      )
      {
        int num = 0;
        // Folds the project info's structural hash into the hash first, then the snapshot node id,
        // then the xer node id, using the same shift-and-add mix as SubArrayRef.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _projectInfo) +
                             ((num << 6) + (num >> 2)));
        num = -1640531527 + (_snapshotNodeId + ((num << 6) + (num >> 2)));
        num = -1640531527 + (_xerNodeId + ((num << 6) + (num >> 2)));
        return num;
      }

      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(
        object obj,
        IEqualityComparer comp
      )
      {
        // Checks the two integer ids first, so the structural comparison of project info runs only
        // when both ids already match.
        if (obj is DelayCalculation.SnapshotToLoad snapshotToLoad && _xerNodeId ==
            snapshotToLoad._xerNodeId && _snapshotNodeId == snapshotToLoad._snapshotNodeId)
        {
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _projectInfo,
            snapshotToLoad._projectInfo);
        }

        return false;
      }

      public bool Equals(
        DelayCalculation.SnapshotToLoad obj
      )
      {
        // A null argument gives false instead of throwing.
        if (obj != null && _xerNodeId == obj._xerNodeId && _snapshotNodeId == obj._snapshotNodeId)
        {
          // Compares project info with F# structural equality, which treats NaN as equal to itself
          // (ER semantics), unlike the comparer-based overload above.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_projectInfo,
            obj._projectInfo);
        }

        return false;
      }

      public sealed override bool Equals(
        object obj
      )
      {
        return obj is DelayCalculation.SnapshotToLoad && Equals(
          (DelayCalculation.SnapshotToLoad) obj
        );
      }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class LoadFailure :
      IEquatable<DelayCalculation.LoadFailure>
      , IStructuralEquatable

    {
      /// <summary>
      /// The internal constructor stops code outside the assembly from adding cases, so a value is
      /// always one of the three listed.
      /// </summary>
      [DebuggerNonUserCode]
      internal LoadFailure()
      {
      }

      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static DelayCalculation.LoadFailure NewParseError(
        XerParser.ParseScheduleError item
      )
      {
        // Wraps the parser's error in the ParseError case.
        return new DelayCalculation.LoadFailure.ParseError(
          item
        );
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsParseError => this is DelayCalculation.LoadFailure.ParseError;

      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static DelayCalculation.LoadFailure NewUsesUnsupportedFeatures(
        XerParser.AdvancedScheduleFeatureStats item
      )
      {
        // Wraps the statistics describing the unsupported features in the UsesUnsupportedFeatures
        // case.
        return new DelayCalculation.LoadFailure.UsesUnsupportedFeatures(
          item
        );
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsUsesUnsupportedFeatures =>
        this is DelayCalculation.LoadFailure.UsesUnsupportedFeatures;

      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static DelayCalculation.LoadFailure NewHasCycle(
        Primavera.Activity[] item
      )
      {
        // Stores the given activity array in the HasCycle case as passed, without checking or
        // copying it.
        return new DelayCalculation.LoadFailure.HasCycle(
          item
        );
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsHasCycle => this is DelayCalculation.LoadFailure.HasCycle;
    }
  }
}
