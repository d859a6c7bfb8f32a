/*
 * Caches parsed XER schedules and diff simulations as files, indexed by rows in a SQLite cache
 * database through Dapper. getSnapshotIds maps a file identity plus a project id to a Guid. That
 * Guid keys the parsed_schedules rows, and a before/after pair of them, together with the
 * serialized simulation parameters, keys the simulations rows. Reads take the data_path of a row
 * with data_version 0 and deserialize that file; a missing file or an I/O or format error counts
 * as a cache miss. Writes first run a touch transaction that collects the entries not cached yet,
 * then serialize those files in parallel, then record the files that were written in a second
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Dapper;
using FSharp.Collections.ParallelSeq;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
  using ScheduleEntry = ScheduleWithSnapshotId<Primavera.XerParser.Output, System.Guid>;
  using ScheduleRow = System.ValueTuple<string, long, string>;
  using SimulationEntry = System.ValueTuple<Simulation.DiffSimulation, string, string, byte[]>;
  using SimulationRow = System.ValueTuple<string, string, byte[], long, string>;

  public static partial class Database
  {
    /// <summary>
    /// The main database string comes first and the cache string second; each path goes in through
    /// its ToString.
    /// </summary>
    public static Types.ConnectionStrings getConnectionStrings<a, b>(a mainDatabasePath, b cacheDatabasePath) =>
      new Types.ConnectionStrings($"Data Source={mainDatabasePath}", $"Data Source={cacheDatabasePath}");

    /// <summary>
    /// Round-trip "o" format in UTC with invariant culture, so the stored last_read texts sort in
    /// time order.
    /// </summary>
    static string nowUtc() => DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);

    /// The snapshot id of each (XER file identity, project id): the stored one, or a new one (stored when the file exists).
    public static Guid[] getSnapshotIds(Types.DatabaseMetadata metadata, Tuple<FileIdentity<byte[], DateTime, long>, int>[] snapshots)
    {
      // One transaction covers every lookup and insert. A duplicate identity later in the same
      // batch reads the row inserted earlier on this connection and gets the same Guid.
      using var conn = new SqliteConnection(metadata.connStrings.cache);
      conn.Open();
      using var transaction = conn.BeginTransaction();
      var ids = snapshots.Select(s =>
      {
        // lastModified is formatted with "o" so the same DateTime always gives the same key text.
        // The anonymous object doubles as the query's parameter set.
        var key = new { file_size = s.Item1.size, file_last_modified = s.Item1.lastModified.ToString("o", CultureInfo.InvariantCulture), file_checksum = s.Item1.checksum, project_xer_id = s.Item2 };
        var stored = conn.QueryFirstOrDefault<string>("SELECT snapshot_id FROM schedule_snapshots WHERE file_size = @file_size AND file_last_modified = @file_last_modified AND file_checksum = @file_checksum AND project_xer_id = @project_xer_id", key, transaction);
        // A stored value that does not parse as a Guid falls through. It gets a fresh id, which
        // INSERT OR REPLACE writes over the bad row.
        if (stored != null && Guid.TryParse(stored, out var id)) return id;
        id = Guid.NewGuid();
        // A negative size (by the method's comment, a file that does not exist) gets a fresh Guid
        // that is not stored. Each call then gives that identity a different id.
        if (s.Item1.size >= 0)
          conn.Execute("INSERT OR REPLACE INTO schedule_snapshots(file_size, file_last_modified, file_checksum, project_xer_id, snapshot_id) VALUES(@file_size, @file_last_modified, @file_checksum, @project_xer_id, @snapshot_id)",
            new { key.file_size, key.file_last_modified, key.file_checksum, key.project_xer_id, snapshot_id = id.ToString() }, transaction);
        return id;
      }).ToArray();
      // Select is lazy, so ToArray must run every query before the commit.
      transaction.Commit();
      return ids;
    }

    /// The cached parse of a snapshot, if its file is still there and reads back as the same project.
    public static FSharpValueOption<Primavera.XerParser.Output> tryReadCachedParsedSchedule(Types.DatabaseMetadata metadata, Primavera.ProjectInfo projectInfo, Guid snapshotId)
    {
      using var conn = new SqliteConnection(metadata.connStrings.cache);
      // The connection is left closed, and Dapper opens and closes it around the query. Rows of
      // any data_version other than 0 are ignored.
      var path = conn.QueryFirstOrDefault<string>("SELECT data_path FROM parsed_schedules WHERE snapshot_id = @snapshot_id AND data_version = 0", new { snapshot_id = snapshotId.ToString() });
      if (path == null || !File.Exists(path)) return FSharpValueOption<Primavera.XerParser.Output>.ValueNone;
      // Only I/O, end-of-stream and format errors turn into a miss; any other exception
      // propagates. A file that reads back with a different project id also counts as a miss.
      try
      {
        using var reader = new BinaryReader(File.OpenRead(path));
        var output = Serialization.ParsedSchedule.read(reader);
        return output.Schedule.ProjectId == projectInfo.ProjectId
          ? FSharpValueOption<Primavera.XerParser.Output>.NewValueSome(output) : FSharpValueOption<Primavera.XerParser.Output>.ValueNone;
      }
      catch (Exception e) when (e is IOException || e is EndOfStreamException || e is FormatException)
      {
        return FSharpValueOption<Primavera.XerParser.Output>.ValueNone;
      }
    }

    /// Marks the cached parsed schedules as read and writes those not cached yet.
    public static void cacheParsedSchedulesIfNeeded(Types.DatabaseMetadata metadata, ScheduleEntry[] schedules)
    {
      using var conn = new SqliteConnection(metadata.connStrings.cache);
      conn.Open();
      // One timestamp is shared by every row touched or written in this call.
      var now = nowUtc();
      var toSerialize = new List<ScheduleEntry>();
      // The touch runs in its own transaction and fills toSerialize, which the parallel step below
      // needs before it starts.
      using (var touch = conn.BeginTransaction())
        new TouchParsedSchedules(schedules, conn, now, toSerialize).Invoke(touch);
      // PSeq.ordered keeps the rows in input order. choosev drops the ValueNone results of failed
      // writes, so those snapshots get no row.
      var rows = UtilFs.Collections.Array.choosev(IdentityScheduleRow.Instance,
        PSeqModule.map(new SerializeSchedule(metadata), PSeqModule.ordered(toSerialize)).ToArray());
      // Rows are inserted only after every file is written, so no row ever names a file still
      // being written.
      using var transaction = conn.BeginTransaction();
      foreach (var (snapshotId, size, path) in rows)
        conn.Execute("INSERT OR REPLACE INTO parsed_schedules(snapshot_id, data_version, data_size, data_path, last_read) VALUES(@snapshot_id, 0, @data_size, @data_path, @last_read)",
          new { snapshot_id = snapshotId, data_size = size, data_path = path, last_read = now }, transaction);
      transaction.Commit();
    }

    internal sealed partial class SerializeSchedule
    {
      public override FSharpValueOption<ScheduleRow> Invoke(ScheduleEntry entry)
      {
        // The file is named by snapshot id plus ".ps" in the cache folder; File.Create overwrites
        // an existing file of that name.
        var path = Path.Combine(metadata.parsedSchedulesCacheFolder, entry.snapshotId + ".ps");
        try
        {
          using (var writer = new BinaryWriter(File.Create(path)))
            Serialization.ParsedSchedule.write(writer, entry.schedule);
          // The length is read after the writer is disposed, so it is the size of the flushed
          // file.
          return FSharpValueOption<ScheduleRow>.NewValueSome((entry.snapshotId.ToString(), new FileInfo(path).Length, path));
        }
        catch (IOException)
        {
          // Only IOException becomes ValueNone; other exceptions escape the parallel map.
          return FSharpValueOption<ScheduleRow>.ValueNone;
        }
      }
    }

    /// The simulation of a diff: read from the simulation cache or simulated on the diff's checked-out schedule inputs.
    public static Simulation.DiffSimulation cacheSimulationIfNeeded(Types.DatabaseMetadata metadata, DelayCalculation.ScheduleInputsOutputsCache inputsCache,
      CancellationToken token, FSharpFunc<int, Unit> reportPercent, Simulation.SimulationParameters simParams,
      DelayCalculation.CustomizedDataset dataset, Customization.CustomizedDiff custom, FSharpRef<long> ms)
    {
      // Times only the cache lookup. ms is shared by the callers simulating diffs and summed under
      // its lock.
      var sw = Stopwatch.StartNew();
      var cached = tryReadCachedSimulation(metadata, dataset.unified.schedule, simParams, custom);
      sw.Stop();
      lock (ms)
        ms.contents += sw.ElapsedMilliseconds;
      // On a hit, the inputs are never checked out.
      if (cached.IsSome) return cached.Item;
      // The checked-out inputs are disposed once simulateDiff returns or throws.
      using var checkedOut = DelayCalculation.checkOutByDiffId(inputsCache, custom.id, dataset, custom, null);
      // progress is reported per diff by simulateDataset
      return Simulation.simulateDiff(token, FuncConvert.FromAction<double>(_ => { }), dataset.unified.schedule, dataset.snapshots,
        dataset.analyzed.structures, simParams, checkedOut.inputs, custom);
    }

    static FSharpValueOption<Simulation.DiffSimulation> tryReadCachedSimulation<T>(Types.DatabaseMetadata metadata, Types.UnifiedSchedule<T> unified,
      Simulation.SimulationParameters simParams, Customization.CustomizedDiff diff)
    {
      using var conn = new SqliteConnection(metadata.connStrings.cache);
      // The key is the before and after snapshot ids, data_version 0 and the serialized simulation
      // parameters, matched as bytes.
      var path = conn.QueryFirstOrDefault<string>("SELECT data_path FROM simulations WHERE snapshot_before_id = @before AND snapshot_after_id = @after AND data_version = 0 AND sim_params = @sim_params",
        new { before = diff.before.snapshotId.ToString(), after = diff.after.snapshotId.ToString(), sim_params = Serialization.Simulation.serializeSimParams(unified, simParams) });
      if (path == null || !File.Exists(path)) return FSharpValueOption<Simulation.DiffSimulation>.ValueNone;
      try
      {
        using var reader = new BinaryReader(File.OpenRead(path));
        // The deserializer returns a value option itself, so it can report a miss without
        // throwing.
        return Serialization.Simulation.read(reader, unified, diff);
      }
      catch (Exception e) when (e is IOException || e is EndOfStreamException || e is FormatException)
      {
        return FSharpValueOption<Simulation.DiffSimulation>.ValueNone;
      }
    }

    /// Marks the cached simulations as read and writes those not cached yet.
    public static void cacheSimulationsIfNeeded<T>(Types.DatabaseMetadata metadata, Types.UnifiedSchedule<T> unified, Simulation.SimulationParameters simParams,
      Simulation.DiffSimulation[] simulations)
    {
      using var conn = new SqliteConnection(metadata.connStrings.cache);
      conn.Open();
      var now = nowUtc();
      var toSerialize = new List<SimulationEntry>();
      using (var touch = conn.BeginTransaction())
        new TouchSimulations<T>(unified, simParams, simulations, conn, now, toSerialize).Invoke(touch);
      // Same flow as for parsed schedules: writes run in parallel and in order, failed writes are
      // dropped, and the rows go in afterwards in one transaction.
      var rows = UtilFs.Collections.Array.choosev(IdentitySimulationRow.Instance,
        PSeqModule.map(new SerializeSimulation<T>(metadata, unified), PSeqModule.ordered(toSerialize)).ToArray());
      using var transaction = conn.BeginTransaction();
      foreach (var (beforeId, afterId, simParamsBytes, size, path) in rows)
        conn.Execute("INSERT OR REPLACE INTO simulations(snapshot_before_id, snapshot_after_id, data_version, sim_params, data_size, data_path, last_read) VALUES(@before, @after, 0, @sim_params, @data_size, @data_path, @last_read)",
          new { before = beforeId, after = afterId, sim_params = simParamsBytes, data_size = size, data_path = path, last_read = now }, transaction);
      transaction.Commit();
    }

    internal sealed partial class SerializeSimulation<T>
    {
      public override FSharpValueOption<SimulationRow> Invoke(SimulationEntry entry)
      {
        var (simulation, beforeId, afterId, simParams) = entry;
        // The name is the two ids plus the first 8 bytes of the parameters' SHA-256 as 16 hex
        // characters: before "a" and after "b" give "a_b_" followed by 16 hex digits and ".sim".
        // Different parameters for the same pair get separate files unless those 8 bytes coincide.
        var path = Path.Combine(metadata.simulationsCacheFolder, $"{beforeId}_{afterId}_{Convert.ToHexString(SHA256.HashData(simParams), 0, 8)}.sim");
        try
        {
          using (var writer = new BinaryWriter(File.Create(path)))
            Serialization.Simulation.write(writer, unified, simulation);
          return FSharpValueOption<SimulationRow>.NewValueSome((beforeId, afterId, simParams, new FileInfo(path).Length, path));
        }
        catch (IOException)
        {
          // Only IOException is treated as a failed write; the entry gets no row.
          return FSharpValueOption<SimulationRow>.ValueNone;
        }
      }
    }
  }
}
