/*
 * Runs the delay calculation end to end on small XER files. Each test creates its databases in a
 * new temporary folder, loads snapshots through loadDataset, and passes the loaded data to the
 * initial pipeline, whose result holds unified, diffed, customized and simulated stages. Helpers
 * read project infos from files, write altered copies of a file, and unwrap the pipeline's
 * completed result. Other tests reuse these stages, the cache and the database to check simulation
 * caching, resimulation, parsed-schedule caching, WBS roll-ups, cycle reporting, improper actual
 * starts and the migrated tables.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Da;
using Dapper;
using Microsoft.Data.Sqlite;
using Microsoft.FSharp.Core;
using Primavera;
using Primavera.Scheduling;
using Xunit;
using static Da.DelayCalculation;

namespace Da.Tests.Pipeline;

public class PipelineTests
{
    /// <summary>
    /// Resolves data files relative to this source file's folder through the caller's source path.
    /// </summary>
    static string DataFile(string name, [CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "..", "Data", name);

    /// Two weekly updates of one project: Procure finishes a day late, Build progresses a day then stalls (progress);
    /// Extra work is added between Build and Test, the Build-Test lag becomes a day and Finish is renamed (revisions).
    static readonly string U1 = DataFile("pipeline-u1.xer"), U2 = DataFile("pipeline-u2.xer");

    internal static Types.DatabaseMetadata NewDatabase()
    {
        // Each call gets its own temporary folder with the main and cache databases and two
        // working folders, so tests share no state.
        var dir = Directory.CreateTempSubdirectory("da-pipeline-").FullName;
        var db = new Types.DatabaseMetadata(Database.getConnectionStrings(Path.Combine(dir, "sda"), Path.Combine(dir, "cache")),
            Directory.CreateDirectory(Path.Combine(dir, "ps")).FullName, Directory.CreateDirectory(Path.Combine(dir, "sim")).FullName);
        // Creating or migrating the databases must succeed before the metadata is used.
        Assert.True(Database.createOrUpdateDatabases(db).IsOk);
        return db;
    }

    /// <summary>
    /// Every project in every file becomes a snapshot, numbered consecutively across files, and
    /// that index serves as both of its ids.
    /// </summary>
    static SnapshotToLoad[] Snapshots(params string[] files) =>
        files.SelectMany(f => XerParser.ParseProjectInfos(f).ResultValue).Select((p, i) => new SnapshotToLoad(i, i, p)).ToArray();

    static string WithChange(string file, string from, string to)
    {
        // Writes the altered copy into a new temporary folder under the same file name, leaving
        // the original data untouched.
        var path = Path.Combine(Directory.CreateTempSubdirectory("da-xer-").FullName, Path.GetFileName(file));
        var text = File.ReadAllText(file);
        // Fails the test if the text to replace is absent, since a non-match would leave the copy
        // unchanged.
        Assert.Contains(from, text);
        File.WriteAllText(path, text.Replace(from, to));
        return path;
    }

    /// <summary>
    /// Casts to the Complete case because nothing cancels the run; any other case would throw an
    /// invalid cast.
    /// </summary>
    static PartitionedDataset Run(Types.DatabaseMetadata db, LoadedDataset loaded, ScheduleInputsOutputsCache cache = null, Controls.SuperListBoxController listBox = null) =>
        ((Types.Cancellable<PartitionedDataset>.Complete)initialPipeline(CancellationToken.None, new Progress<CalculationProgress>(), db,
            cache ?? new ScheduleInputsOutputsCache(), FSharpValueOption<string>.ValueNone, 0, listBox ?? new Controls.SuperListBoxController(),
            Da.Shared.TimelinePartitionScheme.Compressed, loaded)).Item;

    /// The two weekly updates loaded and run through the pipeline, for the tests of what the program shows of them.
    internal static (LoadedDataset, PartitionedDataset) TwoUpdates(ScheduleInputsOutputsCache cache = null, Controls.SuperListBoxController listBox = null)
    {
        var db = NewDatabase();
        var loaded = loadDataset(db, CancellationToken.None, Snapshots(U1, U2)).ResultValue;
        return (loaded, Run(db, loaded, cache, listBox));
    }

    [Fact]
    public void InitialPipelineSeparatesTheDelayOfProgressFromTheDelayOfRevisions()
    {
        var db = NewDatabase();
        // The snapshots are given newest first, yet the diff still runs from U1 to U2, so loading
        // puts them in order itself.
        var loaded = loadDataset(db, CancellationToken.None, Snapshots(U2, U1)).ResultValue;
        var partitioned = Run(db, loaded);

        var network = partitioned.unified.schedule.network;
        int Id(string code) => network.activityCodeToId[code];
        // B150, the work added between Build (B120) and Test (B130), sits before B130 because it
        // precedes it.
        Assert.Equal(new[] { "B100", "B110", "B120", "B150", "B130", "B140" }, network.activityCodes.rawArrayUnsafe); // predecessors first
        // Two snapshots give exactly one diff.
        var diff = partitioned.diffed.diffs.rawArrayUnsafe.Single();
        Assert.Equal("PIPE-U1", diff.before.xerProject.ProjectName);
        // Procure (B110) finishing and Build (B120) starting count as progress.
        Assert.Equal(new[] { Id("B110") }, diff.actualFinishes.Select(e => e.actId));
        Assert.Equal(new[] { Id("B120") }, diff.actualStarts.Select(e => e.actId));
        var lag = Assert.Single(diff.lagChangedEvents);
        // The Build-Test lag goes from 0 to 480 minutes, one eight-hour day.
        Assert.Equal((Id("B120"), Id("B130"), 0, 480), (lag.predId, lag.succId, lag.beforeLag, lag.afterLag));
        var batch = Assert.Single(diff.structureChangeBatches);
        Assert.Equal(new[] { Id("B150") }, Assert.Single(batch.addedFragnets).activities);
        // Finish (B140) is the renamed activity.
        Assert.Equal(Id("B140"), Assert.Single(diff.actNameChangedEvents).actId);

        DateTime baseDate = partitioned.unified.schedule.baseDate;
        // Converts a timestamp to minutes from the schedule's base date, the unit of the
        // simulation results.
        int Minutes(string date) => (int)(DateTime.Parse(date) - baseDate).TotalMinutes;
        var sim = partitioned.simulated.simulations.rawArrayUnsafe.Single();
        // The target finish moves two days later after progress, and one more day after the
        // revisions.
        Assert.Equal(Minutes("2024-01-15 17:00"), sim.initialTargetFinish);
        Assert.Equal(Minutes("2024-01-17 17:00"), sim.targetFinishAfterGo);
        Assert.Equal(Minutes("2024-01-18 17:00"), sim.finalTargetFinish);
        // The event deltas add up exactly to the total slip from the initial to the final target
        // finish.
        Assert.Equal(sim.finalTargetFinish - sim.initialTargetFinish, sim.events.Sum(e => e.targetFinishDelta));
        var (_, revision) = Assert.Single(sim.scheduleRevisionEvents);
        // The single revision pushes the target finish by 1440 minutes, the full day between the
        // after-progress finish and the final finish.
        Assert.Equal(1440, revision.targetFinishPush);
        // the simulation ends where P6 puts the second update
        var p6 = CalculationScheduleModule.Create(loaded.schedules.rawArrayUnsafe[1]).ResultValue.Calculate();
        // The latest finish date the scheduling engine computes for the second update must match
        // the simulated final finish.
        Assert.Equal(baseDate.AddMinutes(sim.finalTargetFinish), p6.FinishDates.rawArrayUnsafe.Max());
    }

    [Fact]
    public void SimulationsAreReadBackFromTheCacheWithoutSimulating()
    {
        var db = NewDatabase();
        var partitioned = Run(db, loadDataset(db, CancellationToken.None, Snapshots(U1, U2)).ResultValue);
        var simulated = partitioned.simulated;
        var sim = simulated.simulations.rawArrayUnsafe.Single();

        // an inputs cache without dictionaries fails as soon as a simulation is run instead of read
        var cached = Database.cacheSimulationIfNeeded(db, new ScheduleInputsOutputsCache(null, null, null), CancellationToken.None,
            FuncConvert.FromAction<int>(_ => { }), simulated.simulationParameters, partitioned.customized, sim.diff, new FSharpRef<long>(0L));

        // A cache hit hands back the same diff instance together with events rebuilt from storage.
        Assert.Same(sim.diff, cached.diff);
        // Events match on index, start, finish, delta and detail kind.
        Assert.Equal(sim.events.Select(e => (e.idx, e.start, e.finish, e.targetFinishDelta, e.detail.Tag)), cached.events.Select(e => (e.idx, e.start, e.finish, e.targetFinishDelta, e.detail.Tag)));
        // Details of non-revision events must be equal in full; revision details are compared by
        // kind only.
        Assert.Equal(sim.events.rawArrayUnsafe.Where(e => !e.detail.IsRevision).Select(e => e.detail), cached.events.rawArrayUnsafe.Where(e => !e.detail.IsRevision).Select(e => e.detail));
        // The final target finish and the first item of the first revision event also match.
        Assert.Equal((sim.finalTargetFinish, sim.scheduleRevisionEvents[0].Item1), (cached.finalTargetFinish, cached.scheduleRevisionEvents[0].Item1));
        // Consumption intervals come back unchanged.
        Assert.Equal(sim.consumptionIntervals, cached.consumptionIntervals);
    }

    [Fact]
    public void ResimulationRewindsTheCachedInputsToTheBeforeSnapshot()
    {
        var db = NewDatabase();
        // One cache is shared by both runs, so the second run finds the inputs the first left
        // behind.
        var cache = new ScheduleInputsOutputsCache();
        var first = Run(db, loadDataset(db, CancellationToken.None, Snapshots(U1, U2)).ResultValue, cache);

        // another near-critical maximum is not in the simulation cache: the diff's inputs, left at the after snapshot, are rewound
        var again = ((Types.Cancellable<PartitionedDataset>.Complete)resimulationPipeline(CancellationToken.None, new Progress<CalculationProgress>(), db, cache,
            Engine.BackwardPassTarget.ProjectFinish, 480, new Controls.SuperListBoxController(), Da.Shared.TimelinePartitionScheme.Compressed, first.customized)).Item;

        var (a, b) = (first.simulated.simulations.rawArrayUnsafe.Single(), again.simulated.simulations.rawArrayUnsafe.Single());
        // The resimulation carries the new near-critical maximum of 480 into its parameters.
        Assert.Equal(480, again.simulated.simulationParameters.nearCriticalMax);
        // The rewound inputs give the same target finishes and deltas as the first run.
        Assert.Equal((a.initialTargetFinish, a.targetFinishAfterGo, a.finalTargetFinish), (b.initialTargetFinish, b.targetFinishAfterGo, b.finalTargetFinish));
        Assert.Equal(a.events.Select(e => e.targetFinishDelta), b.events.Select(e => e.targetFinishDelta));
    }

    [Fact]
    public void ParsedSchedulesAreCachedUnderTheirSnapshotIds()
    {
        var db = NewDatabase();
        // the Primavera sample's DEMO project: constraints, milestones, a level of effort, a calendar exception
        var snapshots = Snapshots(DataFile("primavera-sample.xer")).Where(s => s.projectInfo.ProjectId == 4711).ToArray();
        var loaded = loadDataset(db, CancellationToken.None, snapshots).ResultValue;
        // Parses the same project directly with these options and full calendar data, to compare
        // against the cached copy.
        var parsed = XerParser.ParseSchedule(CancellationToken.None, new XerParser.Options(true, false, XerParser.CalendarMode.FullCalendarData), snapshots[0].projectInfo).ResultValue;

        // Reads the parsed schedule back under the snapshot id that loading assigned.
        var cached = Database.tryReadCachedParsedSchedule(db, snapshots[0].projectInfo, loaded.snapshotIds.rawArrayUnsafe[0]);

        // F# records compare by structure here, so the cached value must match field by field.
        Assert.Equal(parsed, cached.Item);
        // the same file gets the same snapshot id again
        Assert.Equal(loaded.snapshotIds, loadDataset(db, CancellationToken.None, snapshots).ResultValue.snapshotIds);
    }

    [Fact]
    public void WbsOutputsRollUpTheActivitiesBelowEachNode()
    {
        var db = NewDatabase();
        var partitioned = Run(db, loadDataset(db, CancellationToken.None, Snapshots(U1, U2)).ResultValue);
        var schedule = partitioned.unified.schedule;
        // Builds inputs from the customized dataset, outputs from those inputs, and WBS outputs
        // from the WBS tree.
        var inputs = createScheduleInputs(partitioned.customized, 0);
        var outputs = createScheduleOutputs(inputs);
        var wbsOutputs = createWbsOutputs(schedule.wbs);

        // The forward pass fills the activity outputs that the WBS roll-up reads, so it has to run
        // first.
        Engine.forwardPass(false, inputs, outputs.buffers, outputs.forwardPass, Engine.Impulse.None, Engine.ImpulseDataModule.empty);
        calculateWbsOutputs(inputs, outputs, schedule.wbs, wbsOutputs);

        int Minutes(string date) => (int)(DateTime.Parse(date) - schedule.baseDate).TotalMinutes;
        // Finds the Works node by its code.
        int root = schedule.wbs.rootNode.id, works = schedule.wbs.nodes.rawArrayUnsafe.Single(n => n.code == "WRK").id;
        // Works holds Design (done), Procure (under way), Build and Test; the root also holds the Finish milestone
        Assert.Equal((Minutes("2024-01-08 08:00"), Minutes("2024-01-15 17:00")), (wbsOutputs.nodeRemStarts.rawArrayUnsafe[works], wbsOutputs.nodeRemFinishes.rawArrayUnsafe[works]));
        // The root's actual dates span the work already done, from the earliest actual start to
        // the latest actual finish below it.
        Assert.Equal((Minutes("2024-01-02 08:00"), Minutes("2024-01-05 17:00")), (wbsOutputs.nodeActualStarts.rawArrayUnsafe[root], wbsOutputs.nodeActualFinishes.rawArrayUnsafe[root]));
        // The root's remaining finish equals the simulation's initial target finish.
        Assert.Equal(partitioned.simulated.simulations.rawArrayUnsafe[0].initialTargetFinish, wbsOutputs.nodeRemFinishes.rawArrayUnsafe[root]);
    }

    [Fact]
    public void LoadingReportsACycleWithItsActivities()
    {
        // Inserts one extra finish-to-start relationship row ahead of an existing one, which
        // closes a loop through B110, B120 and B130.
        var cyclic = WithChange(U1, "%R\t8003\t", "%R\t8009\t7001\t7003\t5000\t5000\tPR_FS\t0\r\n%R\t8003\t");

        // The cyclic copy is the second file, so its snapshots follow U2's.
        var result = loadDataset(NewDatabase(), CancellationToken.None, Snapshots(U2, cyclic));

        // Only the cyclic project is reported, paired with its snapshot.
        var (snapshot, failure) = Assert.Single(result.ErrorValue.problemsByProject);
        Assert.Equal(cyclic, snapshot.projectInfo.ContainingFile);
        // The failure names the activities in the cycle; they are sorted by code before the
        // comparison.
        Assert.Equal(new[] { "B110", "B120", "B130" }, ((LoadFailure.HasCycle)failure).Item.Select(a => a.Code).OrderBy(c => c));
    }

    [Fact]
    public void AnActualStartBeforeThePeriodIsARevisionNotProgress()
    {
        var db = NewDatabase();
        // Moves Build's actual start seven days earlier, into the period the first update already
        // covers.
        var retroactive = WithChange(U2, "2024-01-11 08:00\t\t2024-01-15", "2024-01-04 08:00\t\t2024-01-15");
        var partitioned = Run(db, loadDataset(db, CancellationToken.None, Snapshots(U1, retroactive)).ResultValue);

        var diff = partitioned.customized.diffs.rawArrayUnsafe.Single();
        int build = partitioned.unified.schedule.network.activityCodeToId["B120"];
        // Build no longer counts as an actual start and is listed among the improper starts
        // instead.
        Assert.Empty(diff.actualStarts);
        Assert.Equal(new[] { build }, diff.actsWithImproperStarts);
        // It appears as one improper-start event in the diff's single synthetic batch.
        var improper = Assert.Single(diff.syntheticBatches.Single().events.OfType<SyntheticEvent.ActualStartImproperlyChanged>());
        Assert.Equal(build, improper.Item.actId);
        var sim = partitioned.simulated.simulations.rawArrayUnsafe.Single();
        // The deltas still add up to the total slip.
        Assert.Equal(sim.finalTargetFinish - sim.initialTargetFinish, sim.events.Sum(e => e.targetFinishDelta));
    }

    [Fact]
    public void MigrationsCreateTheCacheTables()
    {
        var db = NewDatabase();
        // Opens each database with the connection strings that NewDatabase set up.
        using var cache = new SqliteConnection(db.connStrings.cache);
        using var main = new SqliteConnection(db.connStrings.main);

        // Lists the cache database's own tables, leaving out the migration tables named Schema...
        // and SQLite's internal ones.
        Assert.Equal(new[] { "parsed_schedules", "schedule_snapshots", "simulations" },
            cache.Query<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'Schema%' AND name NOT LIKE 'sqlite%' ORDER BY name"));
        Assert.Equal(new[] { "dataset_settings", "settings" },
            main.Query<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'Schema%' AND name NOT LIKE 'sqlite%' ORDER BY name"));
        // The cache database runs in write-ahead-log journal mode.
        Assert.Equal("wal", cache.ExecuteScalar<string>("PRAGMA journal_mode;"));
    }
}
