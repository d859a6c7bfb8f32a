/*
 * Loads a set of XER snapshots into a LoadedDataset. It first orders them by data date, then
 * fingerprints each containing file once by SHA-256, write time and size. Each (file identity,
 * project id) pair is turned into a parsed-schedule cache id, and the snapshots are loaded in
 * parallel. Every later array is aligned by index with the ordered snapshots. Any failure returns
 * all failures together, and nothing is cached. Otherwise the parsed schedules are cached, and the
 * dataset gets a base date and an id derived from the cache ids. The three generic record classes
 * carry values between these steps.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using FSharp.Collections.ParallelSeq;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    /// <summary>{| checksum; lastModified; size |}: the identity of an XER file.</summary>
    [Serializable]
    public sealed class FileIdentity<TChecksum, TLastModified, TSize>(TChecksum checksum, TLastModified lastModified, TSize size) : AnonymousRecord
    {
        public TChecksum checksum { get; } = checksum;
        public TLastModified lastModified { get; } = lastModified;
        public TSize size { get; } = size;
        /// <summary>
        /// The values handed to the AnonymousRecord base, in declaration order.
        /// </summary>
        protected override object[] fields => [checksum, lastModified, size];
    }

    /// <summary>{| cacheId; snapshot |}: a snapshot to load with its id in the parsed-schedule cache.</summary>
    [Serializable]
    public sealed class SnapshotWithCacheId<TCacheId, TSnapshot>(TCacheId cacheId, TSnapshot snapshot) : AnonymousRecord
    {
        public TCacheId cacheId { get; } = cacheId;
        public TSnapshot snapshot { get; } = snapshot;
        protected override object[] fields => [cacheId, snapshot];
    }

    /// <summary>{| schedule; snapshotId |}: a parsed schedule and its snapshot id.</summary>
    [Serializable]
    public sealed class ScheduleWithSnapshotId<TSchedule, TSnapshotId>(TSchedule schedule, TSnapshotId snapshotId) : AnonymousRecord
    {
        public TSchedule schedule { get; } = schedule;
        public TSnapshotId snapshotId { get; } = snapshotId;
        protected override object[] fields => [schedule, snapshotId];
    }

    public static partial class DelayCalculation
    {
        internal sealed partial class FileEntryOfPath
        {
            /// The file's SHA-256, last write time (UTC) and size; an empty checksum and size -1 when it does not exist.
            public override Tuple<string, FileIdentity<byte[], DateTime, long>> Invoke(string path)
            {
                // A missing file is reported through Exists, so the identity gets an empty
                // checksum, DateTime.MinValue and size -1.
                var info = new FileInfo(path);
                if (!info.Exists)
                    return Tuple.Create(path, new FileIdentity<byte[], DateTime, long>(System.Array.Empty<byte>(), DateTime.MinValue, -1L));
                // The using declaration disposes the stream when the method returns, after the
                // whole file has been hashed.
                using var stream = info.OpenRead();
                return Tuple.Create(path, new FileIdentity<byte[], DateTime, long>(SHA256.HashData(stream), info.LastWriteTimeUtc, info.Length));
            }
        }

        /// <summary>
        /// One options value shared by every snapshot load of every call.
        /// </summary>
        internal static readonly Primavera.XerParser.Options parseOptions =
            new Primavera.XerParser.Options(true, false, Primavera.XerParser.CalendarMode.FullCalendarData);

        /// <summary>
        /// Only picks the database metadata out of the application context.
        /// </summary>
        public static FSharpResult<LoadedDataset, LoadFailureInfo> loadDataset(Types.ApplicationContext appCtx, CancellationToken token, SnapshotToLoad[] snapshots) =>
            loadDataset(appCtx.database, token, snapshots);

        /// Parses the snapshots (or reads them from the parsed-schedule cache), ordered by data date, and rejects those that
        /// fail to parse, use unsupported features or have a cycle.
        public static FSharpResult<LoadedDataset, LoadFailureInfo> loadDataset(Types.DatabaseMetadata database, CancellationToken token, SnapshotToLoad[] snapshots)
        {
            var sw = Stopwatch.StartNew();
            // OrderBy is stable, so snapshots with equal data dates keep their input order. This
            // order fixes the index i used by cacheIds, results and problems.
            var ordered = snapshots.OrderBy(SnapshotDataDate.Instance.Invoke).ToArray();
            // Distinct means a file holding several projects is hashed once, and also keeps
            // ToDictionary from meeting a duplicate path.
            var files = ordered.Select(SnapshotContainingFile.Instance.Invoke).Distinct().Select(FileEntryOfPath.Instance.Invoke)
                .ToDictionary(entry => entry.Item1, entry => FileEntryIdentity.Instance.Invoke(entry).Item2);
            // One (file identity, project id) pair is passed per ordered snapshot, and the result
            // is read by position, so it must hold one id per input in the same order.
            var cacheIds = Database.getSnapshotIds(database,
                ordered.Select(s => Tuple.Create(files[s.projectInfo.ContainingFile], s.projectInfo.ProjectId)).ToArray());
            var toLoad = ordered.Select((s, i) => new SnapshotWithCacheId<Guid, SnapshotToLoad>(cacheIds[i], s)).ToArray();
            // Counters shared by all parallel LoadSnapshot calls; they are read only after ToArray
            // has finished every load.
            var totalParsedRead = new FSharpRef<long>(0L);
            var totalCycleDetect = new FSharpRef<long>(0L);
            // PSeq ordered keeps results[i] matching ordered[i]. withCancellation ends the
            // parallel run when the token is cancelled. ToArray forces all loads to run here.
            var results = PSeqModule.map(new LoadSnapshot(database, token, parseOptions, totalParsedRead, totalCycleDetect),
                PSeqModule.withCancellation(token, PSeqModule.ordered(toLoad))).Select(LoadResultIdentity.Instance.Invoke).ToArray();
            Serilog.Log.Verbose("read cached schedules in {ms} ms, detected cycles in {cycleMs} ms", totalParsedRead.contents, totalCycleDetect.contents);
            // Each failed result is paired with its snapshot; successes become null and are
            // filtered out.
            var problems = results.Select((r, i) => r.IsError ? Tuple.Create(ordered[i], r.ErrorValue) : null).Where(p => p != null).ToArray();
            // A single failed snapshot fails the whole load, before any schedule is written to the
            // cache.
            if (problems.Length > 0)
                return FSharpResult<LoadedDataset, LoadFailureInfo>.NewError(new LoadFailureInfo(problems));
            var outputs = results.Select(r => r.ResultValue).ToArray();
            // Each parsed output is paired by index with its cache id.
            Database.cacheParsedSchedulesIfNeeded(database, outputs.Select((o, i) => new ScheduleWithSnapshotId<Primavera.XerParser.Output, Guid>(o, cacheIds[i])).ToArray());
            var schedules = outputs.Select(o => o.Schedule).ToArray();
            // The earliest plan start or data date over all schedules, truncated to midnight: a
            // plan start at 08:00 on the earliest day gives 00:00 that day. An empty set gives
            // today.
            var baseDate = schedules.Length == 0 ? DateTime.Today
                : schedules.Min(s => s.PlanStart < s.DataDate ? s.PlanStart : s.DataDate).Date;
            // The MD5 of the comma-joined cache ids, in data-date order, read as a Guid: the same
            // snapshots in the same order always give the same id.
            var datasetId = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(string.Join(",", cacheIds)))).ToString();
            // Project infos, schedules and cache ids all stay in data-date order.
            return FSharpResult<LoadedDataset, LoadFailureInfo>.NewOk(new LoadedDataset(
                new TypedIndexArray<Primavera.ProjectInfo>(ordered.Select(s => s.projectInfo).ToArray()),
                new TypedIndexArray<Primavera.Schedule>(schedules), new TypedIndexArray<Guid>(cacheIds), baseDate, datasetId, sw.Elapsed));
        }
    }
}
