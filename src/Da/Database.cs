/*
 * Brings two SQLite databases, a main settings store and a cache, up to their current schemas with
 * DbUp, and holds helpers for cache bookkeeping. createOrUpdateDatabases runs the main scripts,
 * switches the cache file to WAL journaling, then runs the cache scripts, and folds both outcomes
 * into one F# result. The Touch classes run as callbacks on a caller-supplied transaction. Each
 * one bumps last_read on cache rows that already exist and appends the entries with no matching
 * row to a list the caller owns. The Serialize classes are functions from those entry types to
 * optional row tuples, and the Identity classes pass such options through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dapper;
using DbUp.Engine;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Core;
using System.Reflection;

namespace Da
{
  using ScheduleEntry = ScheduleWithSnapshotId<Primavera.XerParser.Output, System.Guid>;
  using ScheduleRow = System.ValueTuple<string, long, string>;
  using SimulationEntry = System.ValueTuple<Simulation.DiffSimulation, string, string, byte[]>;
  using SimulationRow = System.ValueTuple<string, string, byte[], long, string>;

  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class Database
  {
    /// <summary>
    /// The cache steps run even when the main upgrade reports failure. When both fail, only the
    /// main database's error is returned; for example, main ok and cache failed gives Error(cache
    /// error).
    /// </summary>
    public static FSharpResult<Unit, Exception> createOrUpdateDatabases(Types.DatabaseMetadata metadata)
    {
      global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
      global::DbUp.Builder.SupportedDatabases supportedDatabases = global::DbUp.DeployChanges.To;
      SqlScript[] migrations = Database.Main.migrations;
      global::DbUp.Builder.UpgradeEngineBuilder builder = global::SqliteExtensions.SqliteDatabase(supportedDatabases, metadata.connStrings.main);
      global::DbUp.Builder.UpgradeEngineBuilder pipe = global::StandardExtensions.WithScripts(builder, migrations);
      // Each script gets its own transaction, so a failing script rolls back alone while the
      // scripts before it stay applied and journaled; the next run starts again at the failed one.
      global::DbUp.Builder.UpgradeEngineBuilder pipe2 = global::StandardExtensions.WithTransactionPerScript(pipe);
      global::DbUp.Engine.UpgradeEngine upgradeEngine = global::StandardExtensions.LogToConsole(pipe2).Build();
      // PerformUpgrade reports failure through Successful and Error on its result, which is what
      // the final branch reads.
      global::DbUp.Engine.DatabaseUpgradeResult databaseUpgradeResult = upgradeEngine.PerformUpgrade();
      Operators.Using(new SqliteConnection(metadata.connStrings.cache), EnableWalJournal.Instance);
      global::DbUp.Builder.SupportedDatabases supportedDatabases3 = global::DbUp.DeployChanges.To;
      SqlScript[] migrations2 = Database.Cache.migrations;
      global::DbUp.Builder.UpgradeEngineBuilder builder2 = global::SqliteExtensions.SqliteDatabase(supportedDatabases3, metadata.connStrings.cache);
      global::DbUp.Builder.UpgradeEngineBuilder pipe3 = global::StandardExtensions.WithScripts(builder2, migrations2);
      global::DbUp.Builder.UpgradeEngineBuilder pipe4 = global::StandardExtensions.WithTransactionPerScript(pipe3);
      global::DbUp.Engine.UpgradeEngine upgradeEngine2 = global::StandardExtensions.LogToConsole(pipe4).Build();
      global::DbUp.Engine.DatabaseUpgradeResult databaseUpgradeResult2 = upgradeEngine2.PerformUpgrade();
      stopwatch.Stop();
      global::Framework.Log.Verbose<long>("dbs migrated in {ms} ms", stopwatch.ElapsedMilliseconds);
      FSharpResult<Unit, Exception> result;
      if (databaseUpgradeResult.Successful & databaseUpgradeResult2.Successful)
      {
        result = FSharpResult<Unit, Exception>.NewOk(null);
      }
      else if (databaseUpgradeResult.Successful)
      {
        result = FSharpResult<Unit, Exception>.NewError(databaseUpgradeResult2.Error);
      }
      else
      {
        result = FSharpResult<Unit, Exception>.NewError(databaseUpgradeResult.Error);
      }
      return result;
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    internal static class Main
    {
      /// <summary>
      /// Returns the shared static array itself, not a copy, so changing its contents would change
      /// the scripts for every later call.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
      internal static SqlScript[] migrations
      {
        get
        {
          return global::Da.Startup.Database.mainMigrations;
        }
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    internal static class Cache
    {
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
      internal static SqlScript[] migrations
      {
        get
        {
          return global::Da.Startup.Database.cacheMigrations;
        }
      }
    }

    /// <summary>
    /// Holds no state, so the single Instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class EnableWalJournal : FSharpFunc<SqliteConnection, Unit>
    {
      internal static readonly EnableWalJournal Instance = new EnableWalJournal();

      [DebuggerNonUserCode]
      internal EnableWalJournal()
      {
      }

      public override Unit Invoke(SqliteConnection conn)
      {
        SqlMapper.ExecuteScalar<string>(conn, "PRAGMA journal_mode=WAL;");
        return null;
      }
    }

    /// <summary>
    /// The callback reads schedules and appends to schedulesToSerialize, a list the caller created
    /// and inspects after the callback returns.
    /// </summary>
    [Serializable]
    internal sealed class TouchParsedSchedules : FSharpFunc<SqliteTransaction, Unit>
    {
      public ScheduleEntry[] schedules;

      public SqliteConnection conn;

      public string nowUtc;

      public List<ScheduleEntry> schedulesToSerialize;

      [DebuggerNonUserCode]
      internal TouchParsedSchedules(ScheduleEntry[] schedules, SqliteConnection conn, string nowUtc, List<ScheduleEntry> schedulesToSerialize)
      {
        this.schedules = schedules;
        this.conn = conn;
        this.nowUtc = nowUtc;
        this.schedulesToSerialize = schedulesToSerialize;
      }

      /// <summary>
      /// conn must be the connection that owns transaction, because Dapper is given both.
      /// </summary>
      public override Unit Invoke(SqliteTransaction transaction)
      {
        foreach (ScheduleEntry schedule in schedules)
        {
          // Only data_version 0 rows count as cached. A row stored under any other version is not
          // touched, so that schedule is queued instead. The Guid is matched in its default string
          // form.
          var parameters = new { data_version = 0, last_read = nowUtc, snapshot_id = schedule.snapshotId.ToString() };
          int updated = SqlMapper.Execute(conn, "UPDATE parsed_schedules SET last_read = @last_read WHERE snapshot_id = @snapshot_id AND data_version = @data_version", parameters, transaction);
          // (snapshot_id, data_version) is the primary key, so updated is 0 or 1. Example: of
          // three schedules with one cached, one row is touched and two are queued.
          if (updated <= 0)
          {
            schedulesToSerialize.Add(schedule);
          }
        }
        // The callback commits the transaction itself, so the caller must not commit it again. If
        // an exception is thrown earlier, the transaction stays uncommitted and rolls back when it
        // is disposed.
        transaction.Commit();
        return null;
      }
    }

    [Serializable]
    internal sealed partial class SerializeSchedule : FSharpFunc<ScheduleEntry, FSharpValueOption<ScheduleRow>>
    {
      public Types.DatabaseMetadata metadata;

      [DebuggerNonUserCode]
      internal SerializeSchedule(Types.DatabaseMetadata metadata)
      {
        this.metadata = metadata;
      }
    }

    /// <summary>
    /// Returns its argument unchanged; it holds no state, so one Instance is shared.
    /// </summary>
    [Serializable]
    internal sealed class IdentityScheduleRow : FSharpFunc<FSharpValueOption<ScheduleRow>, FSharpValueOption<ScheduleRow>>
    {
      internal static readonly IdentityScheduleRow Instance = new IdentityScheduleRow();

      [DebuggerNonUserCode]
      internal IdentityScheduleRow()
      {
      }

      public override FSharpValueOption<ScheduleRow> Invoke(FSharpValueOption<ScheduleRow> x)
      {
        return x;
      }
    }

    [Serializable]
    internal sealed class TouchSimulations<T> : FSharpFunc<SqliteTransaction, Unit>
    {
      public Types.UnifiedSchedule<T> unified;

      public Simulation.SimulationParameters simParams;

      public Simulation.DiffSimulation[] simulations;

      public SqliteConnection conn;

      public string nowUtc;

      public List<SimulationEntry> simulationsToSerialize;

      [DebuggerNonUserCode]
      internal TouchSimulations(Types.UnifiedSchedule<T> unified, Simulation.SimulationParameters simParams, Simulation.DiffSimulation[] simulations, SqliteConnection conn, string nowUtc, List<SimulationEntry> simulationsToSerialize)
      {
        this.unified = unified;
        this.simParams = simParams;
        this.simulations = simulations;
        this.conn = conn;
        this.nowUtc = nowUtc;
        this.simulationsToSerialize = simulationsToSerialize;
      }

      public override Unit Invoke(SqliteTransaction transaction)
      {
        foreach (Simulation.DiffSimulation simulation in simulations)
        {
          // The pair is ordered, so the same two snapshots with before and after swapped form a
          // different cache key.
          string beforeId = simulation.diff.before.snapshotId.ToString();
          string afterId = simulation.diff.after.snapshotId.ToString();
          // The parameters are serialized against unified, and the bytes are matched exactly as
          // the BLOB key, so any byte difference misses the row. The queued entry carries these
          // same bytes.
          byte[] serializedParams = Serialization.Simulation.serializeSimParams<T>(unified, simParams);
          var parameters = new { data_version = 0, last_read = nowUtc, sim_params = serializedParams, snapshot_after_id = afterId, snapshot_before_id = beforeId };
          // All four primary-key columns are matched, so at most one row is touched.
          int updated = SqlMapper.Execute(conn, "UPDATE simulations SET last_read = @last_read WHERE snapshot_before_id = @snapshot_before_id AND snapshot_after_id = @snapshot_after_id AND data_version = @data_version AND sim_params = @sim_params;", parameters, transaction);
          if (updated <= 0)
          {
            simulationsToSerialize.Add(new SimulationEntry(simulation, beforeId, afterId, serializedParams));
          }
        }
        transaction.Commit();
        return null;
      }
    }

    [Serializable]
    internal sealed partial class SerializeSimulation<T> : FSharpFunc<SimulationEntry, FSharpValueOption<SimulationRow>>
    {
      public Types.DatabaseMetadata metadata;

      public Types.UnifiedSchedule<T> unified;

      [DebuggerNonUserCode]
      internal SerializeSimulation(Types.DatabaseMetadata metadata, Types.UnifiedSchedule<T> unified)
      {
        this.metadata = metadata;
        this.unified = unified;
      }
    }

    [Serializable]
    internal sealed class IdentitySimulationRow : FSharpFunc<FSharpValueOption<SimulationRow>, FSharpValueOption<SimulationRow>>
    {
      internal static readonly IdentitySimulationRow Instance = new IdentitySimulationRow();

      [DebuggerNonUserCode]
      internal IdentitySimulationRow()
      {
      }

      public override FSharpValueOption<SimulationRow> Invoke(FSharpValueOption<SimulationRow> x)
      {
        return x;
      }
    }
  }
}

namespace Da.Startup
{
  internal static class Database
  {
    /// <summary>
    /// DbUp journals applied scripts by name for each database, so the shared name "migration1.sql"
    /// does not clash between the two arrays. New changes belong in new, uniquely named scripts,
    /// because the text of a script that has already been applied is not run again.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly SqlScript[] mainMigrations = new SqlScript[]
    {
      new SqlScript("migration1.sql", "\r\nCREATE TABLE settings(\r\n    name TEXT PRIMARY KEY,\r\n    value TEXT\r\n);\r\n\r\nCREATE TABLE dataset_settings(\r\n    dataset_id TEXT NOT NULL,\r\n    name TEXT NOT NULL,\r\n    value TEXT,\r\n    PRIMARY KEY(dataset_id, name)\r\n);\r\n")
    };

    /// <summary>
    /// parsed_schedules and simulations use the keys that the Touch updates match, and last_read is
    /// indexed in both tables. schedule_snapshots maps a file's size, modified time, checksum and
    /// project id to a nullable snapshot id.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly SqlScript[] cacheMigrations = new SqlScript[]
    {
      new SqlScript("migration1.sql", "\r\nCREATE TABLE schedule_snapshots(\r\n    file_size INTEGER NOT NULL,\r\n    file_last_modified TEXT NOT NULL,\r\n    file_checksum BLOB NOT NULL,\r\n    project_xer_id INTEGER NOT NULL,\r\n    snapshot_id TEXT,\r\n    PRIMARY KEY(file_size, file_last_modified, file_checksum, project_xer_id)\r\n);\r\n\r\nCREATE TABLE parsed_schedules(\r\n    snapshot_id TEXT NOT NULL,\r\n    data_version INTEGER NOT NULL,\r\n    data_size INTEGER NOT NULL,\r\n    data_path TEXT NOT NULL,\r\n    last_read TEXT,\r\n    PRIMARY KEY(snapshot_id, data_version)\r\n);\r\n\r\nCREATE INDEX parsed_schedules_data_version_idx ON parsed_schedules(data_version);\r\nCREATE INDEX parsed_schedules_last_read_idx ON parsed_schedules(last_read);\r\n\r\nCREATE TABLE simulations(\r\n    snapshot_before_id TEXT NOT NULL,\r\n    snapshot_after_id TEXT NOT NULL,\r\n    data_version INTEGER NOT NULL,\r\n    sim_params BLOB NOT NULL,\r\n    data_size INTEGER NOT NULL,\r\n    data_path TEXT NOT NULL,\r\n    last_read TEXT,\r\n    PRIMARY KEY(snapshot_before_id, snapshot_after_id, data_version, sim_params)\r\n);\r\n\r\nCREATE INDEX simulations_data_version_idx ON simulations(data_version);\r\nCREATE INDEX simulations_last_read_idx ON simulations(last_read);\r\n")
    };
  }
}
