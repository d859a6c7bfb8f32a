/*
 * Holds the equality members of SimulatedDataset, the PartitionedDataset record that bundles
 * several processed datasets with a timeline, activity intervals, calendar working intervals and a
 * TimeSpan, the UnificationActivity graph node, and small F# function objects used with snapshots
 * and load results. Record equality compares fields in declaration order and stops at the first
 * mismatch. Hashing folds the field hashes in reverse declaration order, and the structural and
 * typed Equals overloads test the same fields. LoadSnapshot is the one stateful function object.
 * Each call tries a cached parse and falls back to parsing, then checks supported features and
 * cycles, adding elapsed milliseconds to ref cells passed to its constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using Microsoft.FSharp.Core;

using UtilFs.Collections;

namespace Da;

public static partial class DelayCalculation
{
    public sealed partial class SimulatedDataset
        : IEquatable<SimulatedDataset>, IStructuralEquatable
    {
        /// <summary>
        /// Structural equality using the caller's comparer. It compares customized, analyzed,
        /// diffed, unified, simulationParameters, simulations and time in that order and stops at
        /// the first mismatch. An object of any other type yields false. The nested datasets
        /// receive the same comparer, so a custom comparer applies through the whole tree.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this is not null) {
                if (obj is SimulatedDataset other) {
                    return LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, customized, other.customized) &&
                        analyzed.Equals(other.analyzed, comp) &&
                        diffed.Equals(other.diffed, comp) &&
                        unified.Equals(other.unified, comp) &&
                        simulationParameters.Equals(other.simulationParameters, comp) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, simulations, other.simulations) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, time, other.time);
                }
                else return false;
            }
            else return (obj is null);
        }
        /// <summary>
        /// Typed equality over the same fields in the same order, but using F# equivalence-relation
        /// semantics, under which a float NaN compares equal to itself. A null argument yields
        /// false.
        /// </summary>
        public bool Equals(SimulatedDataset obj)
        {
            if (this is not null) {
                if (obj is not null) {
                    return LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(customized, obj.customized) &&
                        analyzed.Equals(obj.analyzed) &&
                        diffed.Equals(obj.diffed) &&
                        unified.Equals(obj.unified) &&
                        simulationParameters.Equals(obj.simulationParameters) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(simulations, obj.simulations) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(time, obj.time);
                }
                else return false;
            }
            else return (obj is null);
        }
        /// <summary>
        /// The `as` cast turns an object of another type into null, which the typed overload
        /// rejects, so a foreign type never compares equal.
        /// </summary>
        public override sealed bool Equals(object obj) =>
            this.Equals(obj as SimulatedDataset);
    }

    /// <summary>
    /// Record with nine fields, each exposed through a read-only property. Equality and hashing
    /// cover all nine, so two records built from equal parts compare equal and hash alike under the
    /// same comparer.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class PartitionedDataset
        : IEquatable<PartitionedDataset>, IStructuralEquatable
    {
        /// <summary>
        /// Backing fields are internal and hidden from the debugger; outside this assembly the
        /// record can only be read through the properties below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal SimulatedDataset _simulated;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal CustomizedDataset _customized;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal StructureAnalyzedDataset _analyzed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DiffedDataset _diffed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal UnifiedDataset _unified;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Timeline _timeline;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TimelineAggregation.ActivityTimelineIntervalsAndInstants _activityTimelineIntervalsAndInstants;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypedIndexArray<ReadOnlyMemory<Da.Shared.CalendarWorkingInterval>> _calendarWorkingIntervals;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TimeSpan _time;
        public SimulatedDataset simulated => this._simulated;
        public CustomizedDataset customized => this._customized;
        public StructureAnalyzedDataset analyzed => this._analyzed;
        public DiffedDataset diffed => this._diffed;
        public UnifiedDataset unified => this._unified;
        public Timeline timeline => this._timeline;
        public TimelineAggregation.ActivityTimelineIntervalsAndInstants activityTimelineIntervalsAndInstants => this._activityTimelineIntervalsAndInstants;
        public TypedIndexArray<ReadOnlyMemory<Da.Shared.CalendarWorkingInterval>> calendarWorkingIntervals => this._calendarWorkingIntervals;
        public TimeSpan time => this._time;
        /// <summary>
        /// Stores each argument as given, without validation or null checks.
        /// </summary>
        public PartitionedDataset(
            SimulatedDataset simulated,
            CustomizedDataset customized,
            StructureAnalyzedDataset analyzed,
            DiffedDataset diffed,
            UnifiedDataset unified,
            Timeline timeline,
            TimelineAggregation.ActivityTimelineIntervalsAndInstants activityTimelineIntervalsAndInstants,
            TypedIndexArray<ReadOnlyMemory<Da.Shared.CalendarWorkingInterval>> calendarWorkingIntervals,
            TimeSpan time)
        {
            this._simulated = simulated;
            this._customized = customized;
            this._analyzed = analyzed;
            this._diffed = diffed;
            this._unified = unified;
            this._timeline = timeline;
            this._activityTimelineIntervalsAndInstants = activityTimelineIntervalsAndInstants;
            this._calendarWorkingIntervals = calendarWorkingIntervals;
            this._time = time;
            return;
        }
        /// <summary>
        /// The "%+A" format prints the record structurally with field names and recurses into
        /// nested values, so the text can be very large for big datasets.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PartitionedDataset, string>>(new PrintfFormat<FSharpFunc<PartitionedDataset, string>, Unit, string, string, PartitionedDataset>("%+A")).Invoke(this);
        /// <summary>
        /// Starts from 0 and folds the field hashes from the last declared field (time) to the
        /// first (simulated). Each step is the constant plus the field hash plus (prev &lt;&lt; 6)
        /// + (prev &gt;&gt; 2). With tmp0 = 0 the first step is just the constant plus hash(time).
        /// If that hash is h, tmp2 adds ((constant + h) &lt;&lt; 6) + ((constant + h) &gt;&gt; 2)
        /// to the calendar hash, and so on. Swapping the fold order changes every hash value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is not null) {
                int hash;
                int tmp0 = hash = 0,
                    tmp1 = -1640531527 + (LanguagePrimitives.HashCompare
                        .GenericHashWithComparerIntrinsic(comp, time) + ((tmp0 << 6) + (tmp0 >> 2))),
                    tmp2 = -1640531527 + (LanguagePrimitives.HashCompare
                        .GenericHashWithComparerIntrinsic(comp, calendarWorkingIntervals) + ((tmp1 << 6) + (tmp1 >> 2))),
                    tmp3 = -1640531527 + (activityTimelineIntervalsAndInstants.GetHashCode(comp) + ((tmp2 << 6) + (tmp2 >> 2))),
                    tmp4 = -1640531527 + (LanguagePrimitives.HashCompare
                        .GenericHashWithComparerIntrinsic(comp, timeline) + ((tmp3 << 6) + (tmp3 >> 2))),
                    tmp5 = -1640531527 + (unified.GetHashCode(comp) + ((tmp4 << 6) + (tmp4 >> 2))),
                    tmp6 = -1640531527 + (diffed.GetHashCode(comp) + ((tmp5 << 6) + (tmp5 >> 2))),
                    tmp7 = -1640531527 + (analyzed.GetHashCode(comp) + ((tmp6 << 6) + (tmp6 >> 2))),
                    tmp8 = -1640531527 + (LanguagePrimitives.HashCompare
                        .GenericHashWithComparerIntrinsic(comp, customized) + ((tmp7 << 6) + (tmp7 >> 2)));
                hash = -1640531527 + (simulated.GetHashCode(comp) + ((tmp8 << 6) + (tmp8 >> 2)));
                return hash;
            }
            else return 0;
        }
        /// <summary>
        /// Delegates to the comparer overload with the F# generic equality comparer, so both hash
        /// methods agree when that comparer is passed.
        /// </summary>
        public override sealed int GetHashCode() =>
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Compares fields in declaration order, simulated first, and short-circuits on the first
        /// false. Each `is var tmpN &amp;&amp; tmpN` only binds a result before testing it. Nested
        /// datasets receive the caller's comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this is not null) {
                if (obj is PartitionedDataset tmp0) {
                    return simulated.Equals(tmp0.simulated, comp) is var tmp1 && tmp1 &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, customized, tmp0.customized) is var tmp2 && tmp2 &&
                        analyzed.Equals(tmp0.analyzed, comp) is var tmp3 && tmp3 &&
                        diffed.Equals(tmp0.diffed, comp) is var tmp4 && tmp4 &&
                        unified.Equals(tmp0.unified, comp) is var tmp5 && tmp5 &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, timeline, tmp0.timeline) is var tmp6 && tmp6 &&
                        activityTimelineIntervalsAndInstants.Equals(tmp0.activityTimelineIntervalsAndInstants, comp) is var tmp7 && tmp7 &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, calendarWorkingIntervals, tmp0.calendarWorkingIntervals) is var tmp8 && tmp8 &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, time, tmp0.time);
                }
                else return false;
            }
            else return (obj is null);
        }
        /// <summary>
        /// Typed equality over the same nine fields in the same order, using equivalence-relation
        /// semantics for the generic comparisons. A null argument yields false.
        /// </summary>
        public bool Equals(PartitionedDataset obj)
        {
            if (this is not null) {
                if (obj is not null) {
                    return simulated.Equals(obj.simulated) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(customized, obj.customized) &&
                        analyzed.Equals(obj.analyzed) &&
                        diffed.Equals(obj.diffed) &&
                        unified.Equals(obj.unified) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(timeline, obj.timeline) &&
                        activityTimelineIntervalsAndInstants.Equals(obj.activityTimelineIntervalsAndInstants) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(calendarWorkingIntervals, obj.calendarWorkingIntervals) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(time, obj.time);
                }
                else return false;
            }
            else return (obj is null);
        }
        /// <summary>
        /// A non-PartitionedDataset argument becomes null through `as` and so compares unequal.
        /// </summary>
        public override sealed bool Equals(object obj) =>
            this.Equals(obj as PartitionedDataset);
    }


    /// <summary>
    /// Activity node keyed by code, with a set of names and a list of predecessor activities paired
    /// with a relationship type. The name set and predecessor list are mutable collections held by
    /// reference. earliestActualFinish and visitState have setters, so graph-walking code can
    /// update a node in place.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class UnificationActivity
        : IEquatable<UnificationActivity>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _code;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal HashSet<string> _names;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DateTime _earliestActualFinish;
        /// <summary>
        /// Public, like _visitState, so this can be written directly as well as through its
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<(UnificationActivity, Primavera.RelationshipType)> _predecessors;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public VisitState _visitState;
        public string code => this._code;
        public HashSet<string> names => this._names;
        public DateTime earliestActualFinish { get => this._earliestActualFinish; set => this._earliestActualFinish = value; }
        public List<(UnificationActivity, Primavera.RelationshipType)> predecessors => this._predecessors;
        public VisitState visitState { get => this._visitState; set => this._visitState = value; }
        /// <summary>
        /// Keeps the given HashSet and List instances themselves, so later additions to names or
        /// predecessors through any reference change this activity.
        /// </summary>
        public UnificationActivity(
            string code,
            HashSet<string> names,
            DateTime earliestActualFinish,
            List<(UnificationActivity, Primavera.RelationshipType)> predecessors,
            VisitState visitState)
        {
            this._code = code;
            this._names = names;
            this._earliestActualFinish = earliestActualFinish;
            this._predecessors = predecessors;
            this._visitState = visitState;
            return;
        }
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UnificationActivity, string>>(new PrintfFormat<FSharpFunc<UnificationActivity, string>, Unit, string, string, UnificationActivity>("%+A")).Invoke(this);
        /// <summary>
        /// Hashes visitState, predecessors, earliestActualFinish and names, then code last, using
        /// the same fold as PartitionedDataset. Settable and mutable members are part of the hash.
        /// Setting visitState or earliestActualFinish, or changing names or predecessors, changes
        /// the hash, so an activity held in a hashed collection must not be changed while stored.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is not null) {
                int hash;
                int tmp0 = 0,
                    tmp1 = -1640531527 + (visitState.GetHashCode(comp) + ((tmp0 << 6) + (tmp0 >> 2))),
                    tmp2 = -1640531527 + (LanguagePrimitives.HashCompare
                        .GenericHashWithComparerIntrinsic(comp, predecessors) + ((tmp1 << 6) + (tmp1 >> 2))),
                    tmp3 = -1640531527 + (LanguagePrimitives.HashCompare
                        .GenericHashWithComparerIntrinsic(comp, earliestActualFinish) + ((tmp2 << 6) + (tmp2 >> 2))),
                    tmp4 = -1640531527 + (LanguagePrimitives.HashCompare
                        .GenericHashWithComparerIntrinsic(comp, names) + ((tmp3 << 6) + (tmp3 >> 2)));
                // A null code contributes 0; otherwise the string's own hash is used.
                hash = -1640531527 + ((code is null ? 0 : (code?.GetHashCode()) ?? 0) + ((tmp4 << 6) + (tmp4 >> 2)));
                return hash;
            }
            else return 0;
        }
        public override sealed int GetHashCode() =>
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Compares code, names, earliestActualFinish, predecessors and visitState in that order.
        /// code uses ordinal string.Equals, and earliestActualFinish uses DateTime.Equals, which
        /// compares ticks and ignores Kind. names and predecessors go through the caller's
        /// comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this is not null) {
                if (obj is UnificationActivity tmp0) {
                    return string.Equals(code, tmp0.code) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, names, tmp0.names) is var tmp1 && tmp1 &&
                        DateTime.Equals(earliestActualFinish, tmp0.earliestActualFinish) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityWithComparerIntrinsic(comp, predecessors, tmp0.predecessors) is var tmp2 && tmp2 &&
                        visitState.Equals(tmp0.visitState, comp);
                }
                else return false;
            }
            else return (obj is null);
        }
        /// <summary>
        /// Typed equality over the same five members in the same order, using equivalence-relation
        /// semantics for names and predecessors. A null argument yields false.
        /// </summary>
        public bool Equals(UnificationActivity obj)
        {
            if (this is not null) {
                if (obj is not null) {
                    return string.Equals(code, obj.code) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(names, obj.names) &&
                        DateTime.Equals(earliestActualFinish, obj.earliestActualFinish) &&
                        LanguagePrimitives.HashCompare
                            .GenericEqualityERIntrinsic(predecessors, obj.predecessors) &&
                        visitState.Equals(obj.visitState);
                }
                else return false;
            }
            else return (obj is null);
        }
        /// <summary>
        /// A non-UnificationActivity argument becomes null through `as` and so compares unequal.
        /// </summary>
        public override sealed bool Equals(object obj) =>
            this.Equals(obj as UnificationActivity);
    }

    /// <summary>
    /// Function object projecting a snapshot to its project's data date. It has no fields, so one
    /// shared Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotDataDate : FSharpFunc<SnapshotToLoad, DateTime>
    {
        public override DateTime Invoke(SnapshotToLoad s) => s.projectInfo.DataDate;
        internal static readonly SnapshotDataDate Instance = new SnapshotDataDate();
    }

    [Serializable]
    internal sealed partial class FileEntryOfPath : FSharpFunc<string, Tuple<string, FileIdentity<byte[], DateTime, long>>>
    {
        /// <summary>
        /// Shared instance, reused rather than allocating a new function object at each use.
        /// </summary>
        internal static readonly FileEntryOfPath Instance = new FileEntryOfPath();
    }

    /// <summary>
    /// Function object projecting a snapshot to the path of the file that contains its project.
    /// </summary>
    [Serializable]
    internal sealed class SnapshotContainingFile : FSharpFunc<SnapshotToLoad, string>
    {
        public override string Invoke(SnapshotToLoad s) => s.projectInfo.ContainingFile;
        internal static readonly SnapshotContainingFile Instance = new SnapshotContainingFile();
    }

    /// <summary>
    /// Identity function over (path, file identity) pairs, for calls that need a projection but
    /// should keep the entry unchanged.
    /// </summary>
    [Serializable]
    internal sealed class FileEntryIdentity : FSharpFunc<Tuple<string, FileIdentity<byte[], DateTime, long>>, Tuple<string, FileIdentity<byte[], DateTime, long>>>
    {
        public override Tuple<string, FileIdentity<byte[], DateTime, long>> Invoke(Tuple<string, FileIdentity<byte[], DateTime, long>> x) => x;
        internal static readonly FileEntryIdentity Instance = new FileEntryIdentity();
    }

    /// <summary>
    /// Same projection as SnapshotDataDate, but it first unwraps the snapshot from its cache-id
    /// wrapper.
    /// </summary>
    [Serializable]
    internal sealed class CachedSnapshotDataDate : FSharpFunc<SnapshotWithCacheId<Guid, SnapshotToLoad>, DateTime>
    {
        public override DateTime Invoke(SnapshotWithCacheId<Guid, SnapshotToLoad> s) => s.snapshot.projectInfo.DataDate;
        internal static readonly CachedSnapshotDataDate Instance = new CachedSnapshotDataDate();
    }

    /// <summary>
    /// Loads one snapshot into a parser output or a LoadFailure, with its settings and shared
    /// timing counters held in public fields.
    /// </summary>
    [Serializable]
    internal sealed class LoadSnapshot
        : FSharpFunc<SnapshotWithCacheId<Guid, SnapshotToLoad>, FSharpResult<Primavera.XerParser.Output, LoadFailure>>
    {
        /// <summary>
        /// database is used only for the cache lookup. token is passed only to the parser. The two
        /// ref cells accumulate milliseconds across calls, so whoever holds the same refs can read
        /// the totals afterwards.
        /// </summary>
        public Types.DatabaseMetadata database;
        public CancellationToken token;
        public Primavera.XerParser.Options parseOptions;
        public FSharpRef<long> totalParsedRead;
        public FSharpRef<long> totalCycleDetect;

        internal LoadSnapshot(Types.DatabaseMetadata database, CancellationToken token,
            Primavera.XerParser.Options parseOptions,
            FSharpRef<long> totalParsedRead,
            FSharpRef<long> totalCycleDetect)
        {
            this.database = database;
            this.token = token;
            this.parseOptions = parseOptions;
            this.totalParsedRead = totalParsedRead;
            this.totalCycleDetect = totalCycleDetect;
        }

        /// <summary>
        /// Steps run in order: cache lookup, then a parse only on a cache miss, then the feature
        /// check, then cycle detection. A failure at any step returns at once without running the
        /// later steps.
        /// </summary>
        public override FSharpResult<Primavera.XerParser.Output, LoadFailure> Invoke(SnapshotWithCacheId<Guid, SnapshotToLoad> s)
        {
            // This stopwatch times only the cache lookup, not the parse fallback.
            Stopwatch sw = Stopwatch.StartNew();
            var cachedParsedSchedule = Database.tryReadCachedParsedSchedule(this.database, s.snapshot.projectInfo, s.cacheId);
            sw.Stop();
            // The lock makes the read-add-write of contents atomic among concurrent callers that
            // share this ref cell.
            lock (this.totalParsedRead) {
                this.totalParsedRead.contents += sw.ElapsedMilliseconds;
            }

            // A cache hit is wrapped as Ok so both paths produce the same result type. A miss
            // parses the project with the token and options.
            var scheduleRes =
                cachedParsedSchedule.IsSome
                ? FSharpResult<Primavera.XerParser.Output, Primavera.XerParser.ParseScheduleError>.NewOk(cachedParsedSchedule.Item)
                : Primavera.XerParser.ParseSchedule(this.token, this.parseOptions, s.snapshot.projectInfo);
            // A parse error is wrapped as LoadFailure.ParseError, and the feature and cycle checks
            // are skipped.
            if (scheduleRes.IsError) {
                var parseError = scheduleRes.ErrorValue;
                return FSharpResult<Primavera.XerParser.Output, LoadFailure>.NewError(LoadFailure.NewParseError(parseError));
            }

            var output = scheduleRes.ResultValue;

            // Cycle detection runs only when the advanced feature stats are acceptable. Otherwise
            // the result is UsesUnsupportedFeatures carrying those stats.
            if (advancedFeaturesAreAcceptable(output.AdvancedFeatureStats)) {
                sw = Stopwatch.StartNew();
                var res = Primavera.Scheduling.EngineHelpers.DetectCycle(output.Schedule);
                sw.Stop();
                lock (this.totalCycleDetect) {
                    this.totalCycleDetect.contents += sw.ElapsedMilliseconds;
                }
                // Some from the detector becomes HasCycle with its payload. None means no cycle
                // was found, so the output is returned as Ok.
                if (res.IsSome)
                    return FSharpResult<Primavera.XerParser.Output, LoadFailure>.NewError(LoadFailure.NewHasCycle(res.Item));
                return FSharpResult<Primavera.XerParser.Output, LoadFailure>.NewOk(output);
            }
            else return FSharpResult<Primavera.XerParser.Output, LoadFailure>.NewError(LoadFailure.NewUsesUnsupportedFeatures(output.AdvancedFeatureStats));
        }

    }

    /// <summary>
    /// Identity function over load results, with one shared Instance since it has no fields.
    /// </summary>
    [Serializable]
    internal sealed class LoadResultIdentity : FSharpFunc<
        FSharpResult<Primavera.XerParser.Output, LoadFailure>,
        FSharpResult<Primavera.XerParser.Output, LoadFailure>>
    {
        public override FSharpResult<Primavera.XerParser.Output, LoadFailure> Invoke(FSharpResult<Primavera.XerParser.Output, LoadFailure> x) => x;
        internal static readonly LoadResultIdentity Instance = new LoadResultIdentity();
    }
}
