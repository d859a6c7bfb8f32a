/*
 * Drives the project-opening dialog model through its update function and a small message loop,
 * using copies of a sample XER file in a temporary folder that is deleted on dispose. Step applies
 * a message and then runs each returned command, feeding the first message it dispatches back into
 * update until no command is returned. The tests check the node tree, snapshot ids, activity and
 * duplicate bookkeeping, storing and archiving analysis sets, and how load failures are reported.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static Da.DatasetManagement;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da.Tests.Dataset
{
    // The "Open Project" dialog driven through DatasetManagement.update, as the main program does (J11-J22).
    // The messages that need the application context (which holds the WPF main window) are replaced by the
    // persistence functions they call, with the data folder dataDir.
    public sealed class DatasetDialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own root folder, which
        /// Dispose removes recursively.
        /// </summary>
        readonly string root = Directory.CreateTempSubdirectory("da-dataset-").FullName;
        /// <summary>
        /// CreateDirectory succeeds when the folder already exists, so every read returns the same
        /// path and creates the folder on first use.
        /// </summary>
        string dataDir => Directory.CreateDirectory(Path.Combine(root, "data")).FullName;

        public void Dispose() => Directory.Delete(root, true);

        // The sample has two projects, 4711 and 4712, with the same data date.
        static string Sample([CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "..", "Data", "primavera-sample.xer");

        // proj/a.xer and proj/sub/b.xer, copies of the sample
        string MakeFolder()
        {
            var dir = Path.Combine(root, "proj");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // Both copies hold the same two projects, so each file contributes two snapshots.
            File.Copy(Sample(), Path.Combine(dir, "a.xer"));
            File.Copy(Sample(), Path.Combine(dir, "sub", "b.xer"));
            return dir;
        }

        // The first message the command dispatches.
        static Msg Run(MsgCmd cmd)
        {
            // A blocking collection lets a command that posts from another thread still be waited
            // for, with a timeout.
            var messages = new BlockingCollection<Msg>();
            // Each subscription of the command is started with the collection's Add as its
            // dispatch function.
            foreach (var sub in cmd) sub.Invoke(FuncConvert.FromAction<Msg>(messages.Add));
            // Waits up to thirty seconds for the first message; later ones stay in the collection
            // unused, and if no message arrives the test fails.
            Assert.True(messages.TryTake(out var msg, TimeSpan.FromSeconds(30)));
            return msg;
        }

        // update with msg, then with the messages the commands send, until none is sent.
        OpenProjectModel Step(OpenProjectModel model, Msg msg)
        {
            // Passes null as the application context. The loop keeps feeding each command's first
            // message back until update returns an empty command list, so the returned model has
            // settled.
            var (next, cmd) = update(null, msg, model);
            while (!cmd.IsEmpty) (next, cmd) = update(null, Run(cmd), next);
            return next;
        }

        /// <summary>
        /// Acts as the folder picker returning the given folder, starting from the empty model.
        /// </summary>
        OpenProjectModel AddFolder(string dir) => Step(emptyOpenProjectModel, Msg.NewBrowseForFolderCompleted(FSharpOption<string>.Some(dir)));

        [Fact]
        public void AddingAFolderBuildsTheTreeOfItsXerFilesAndReadsTheirProjects()
        {
            var dir = MakeFolder();
            var model = AddFolder(dir);

            // One top-level node, the folder, whose normalized path ends with a directory
            // separator.
            var folder = Assert.IsType<OpenedFolder>(Assert.Single(model.nodes));
            Assert.Equal(dir + Path.DirectorySeparatorChar, folder.normalizedPath);
            Assert.Equal(2, folder.children.Length);
            // Children come as the file a.xer and then the subfolder sub, each shown by its name
            // relative to its parent.
            var a = Assert.IsType<OpenedXerFile>(folder.children[0]);
            var sub = Assert.IsType<OpenedFolder>(folder.children[1]);
            var b = Assert.IsType<OpenedXerFile>(Assert.Single(sub.children));
            Assert.Equal(("a.xer", "sub", "b.xer"), (a.displayPath, sub.displayPath, b.displayPath));
            // Each file lists its projects as snapshots, here 4711 and 4712.
            Assert.Equal(new[] { 4711, 4712 }, b.snapshots.Select(s => s.projectInfo.ProjectId));
            // A snapshot's project info records the full path of the file it was read from.
            Assert.Equal(Path.Combine(dir, "sub", "b.xer"), b.snapshots[0].projectInfo.ContainingFile);

            // Collects the ids of the four tree nodes and all four snapshots; all eight must
            // differ.
            var ids = new[] { folder.Id, a.Id, sub.Id, b.Id }.Concat(a.snapshots.Concat(b.snapshots).Select(s => s.nodeId)).ToArray();
            Assert.Equal(ids.Length, ids.Distinct().Count());
            // Two files with two projects each give four persisted snapshots, and all four are to
            // be loaded.
            Assert.Equal(4, model.nodeStats.NumPersistedSnapshots);
            Assert.Equal(4, getSnapshotsToLoad(model).Length);
            Assert.True(canSubmit(model));
        }

        [Fact]
        public void RemovingANodeDropsItsIdsAndTheFoldersItLeavesEmpty()
        {
            var model = AddFolder(MakeFolder());
            var sub = (OpenedFolder)((OpenedFolder)model.nodes[0]).children[1];
            var b = (OpenedXerFile)sub.children[0];
            // Deactivating a snapshot adds its id to the inactive set, which the removal must then
            // clear.
            model = Step(model, Msg.NewSetSnapshotIsActive(b.snapshots[0].nodeId, false));

            // Removing b.xer leaves sub empty, so sub is dropped too and the folder keeps a.xer
            // alone.
            model = Step(model, Msg.NewRemoveNode(b.Id));

            var a = Assert.IsType<OpenedXerFile>(Assert.Single(((OpenedFolder)Assert.Single(model.nodes)).children));
            Assert.Equal("a.xer", a.displayPath);
            // The removed snapshot's id no longer remains among the inactive ids.
            Assert.Empty(model.inactiveIds);
            // Only a.xer's two snapshots remain.
            Assert.Equal(2, model.nodeStats.NumPersistedSnapshots);
        }

        [Fact]
        public void ADeactivatedSnapshotIsNotLoaded()
        {
            // A dropped file becomes a top-level file node with no folder around it.
            var model = Step(emptyOpenProjectModel, Msg.NewDropFiles(new[] { Sample() }));
            var xerFile = (OpenedXerFile)Assert.Single(model.nodes);

            // Deactivates the second snapshot, project 4712.
            model = Step(model, Msg.NewSetSnapshotIsActive(xerFile.snapshots[1].nodeId, false));

            // Only the active snapshot is left to load, and it carries its file and snapshot node
            // ids.
            var toLoad = Assert.Single(getSnapshotsToLoad(model));
            Assert.Equal((xerFile.Id, xerFile.snapshots[0].nodeId, 4711), (toLoad.xerNodeId, toLoad.snapshotNodeId, toLoad.projectInfo.ProjectId));
            Assert.Equal(1, model.nodeStats.NumPersistedSnapshots);
            // With one snapshot left the model can no longer be submitted.
            Assert.False(canSubmit(model));
        }

        [Fact]
        public void DuplicateSnapshotsAreTheActiveOnesSharingADataDate()
        {
            var dir = MakeFolder();
            var b = Path.Combine(dir, "sub", "b.xer");
            // in b.xer, project 4712 gets another data date
            File.WriteAllText(b, File.ReadAllText(b).Replace("4712\tOTHER\t100\t0\tCT_TotFloat\t2024-01-08 08:00", "4712\tOTHER\t100\t0\tCT_TotFloat\t2024-01-09 08:00"));
            var model = AddFolder(dir);
            var a = (OpenedXerFile)((OpenedFolder)model.nodes[0]).children[0];

            // Three active snapshots share the unchanged data date: both of a.xer's and b.xer's
            // 4711, while b.xer's 4712 stands alone on its moved date.
            Assert.Equal(3, model.nodeStats.DuplicateSnapshotIds.Count);
            Assert.Contains(a.snapshots[1].nodeId, model.nodeStats.DuplicateSnapshotIds);

            // Deactivating a.xer leaves b.xer's two snapshots on different dates, so no duplicates
            // remain.
            model = Step(model, Msg.NewSetNodeIsActive(a.Id, false));
            Assert.Empty(model.nodeStats.DuplicateSnapshotIds);
        }

        [Fact]
        public async Task AnAnalysisSetIsStoredWhenLoadedAndOpensAgainAsItWas()
        {
            var model = AddFolder(MakeFolder());
            var b = (OpenedXerFile)((OpenedFolder)((OpenedFolder)model.nodes[0]).children[1]).children[0];
            // Deactivates b.xer's second snapshot, so three of the four stay active.
            model = Step(model, Msg.NewSetSnapshotIsActive(b.snapshots[1].nodeId, false));
            model = Step(model, Msg.NewUpdateAnalysisSetName("Tower"));

            // LoadDatasetSucceeded stores the set
            var (datasetId, _) = await Persistence.createNewDataset(dataDir, model);
            var folder = Path.Combine(dataDir, "dataset_" + datasetId);
            Assert.True(File.Exists(Path.Combine(folder, "info")) && File.Exists(Path.Combine(folder, "files")));

            // the dialog opens again (LoadDialog): it lists the stored set, and opening it rebuilds the tree
            var reopened = await Persistence.updateToMostRecent(dataDir);
            var stored = Assert.Single(reopened.storedDatasets);
            Assert.Equal((datasetId, "Tower", folder), (stored.id, stored.name, stored.folder));
            // Opening stored set 0 rebuilds the tree from the saved files.
            reopened = Step(reopened, Msg.NewOpenStoredDataset(0));

            Assert.Equal("Tower", reopened.name);
            // The opened set is selected and no status message is shown.
            Assert.Equal(0, reopened.selectedStoredDatasetIndex.Value);
            Assert.Null(reopened.statusMsg);
            // The reopened set loads the same file and project pairs, in the same order, as the
            // set that was stored.
            Assert.Equal(
                getSnapshotsToLoad(model).Select(s => (s.projectInfo.ContainingFile, s.projectInfo.ProjectId)),
                getSnapshotsToLoad(reopened).Select(s => (s.projectInfo.ContainingFile, s.projectInfo.ProjectId)));
            // The inactive state survives storing: three of the four snapshots still count.
            Assert.Equal(3, reopened.nodeStats.NumPersistedSnapshots);
        }

        [Fact]
        public async Task ArchivingTheOpenStoredSetHidesItAndStartsANewSet()
        {
            // Stores a set built from the folder, then reopens it so that the stored set is the
            // open one.
            await Persistence.createNewDataset(dataDir, AddFolder(MakeFolder()));
            var model = Step(await Persistence.updateToMostRecent(dataDir), Msg.NewOpenStoredDataset(0));
            var folder = model.storedDatasets[0].folder;

            // RemoveStoredDataset, once confirmed
            var removed = await Persistence.archiveStoredDataset(dataDir, 0, model);
            model = Step(model, Msg.NewRemoveStoredDatasetCompleted(removed));

            Assert.True(Directory.Exists(folder + "_archived") && !Directory.Exists(folder));
            // The list is empty, nothing is selected and the tree is cleared, so a new set starts.
            Assert.Empty(model.storedDatasets);
            Assert.Null(model.selectedStoredDatasetIndex);
            Assert.Empty(model.nodes);
            // A fresh read from disk no longer lists the archived set.
            Assert.Empty((await Persistence.updateToMostRecent(dataDir)).storedDatasets);
        }

        [Fact]
        public void ALoadFailureForAMissingFileIsReportedOnTheFile()
        {
            var path = Path.Combine(root, "gone.xer");
            // Copies the sample outside the proj folder so that it can be deleted once its
            // snapshots are known.
            File.Copy(Sample(), path);
            var model = Step(emptyOpenProjectModel, Msg.NewDropFiles(new[] { path }));
            var toLoad = getSnapshotsToLoad(model);
            // The snapshots are read while the file exists; after the deletion the node points at
            // a missing file.
            File.Delete(path);

            // Pairs each snapshot with a file-not-found parse error, in the shape a failed load
            // reports.
            var failure = new DelayCalculation.LoadFailureInfo(toLoad.Select(s => Tuple.Create(s,
                DelayCalculation.LoadFailure.NewParseError(Primavera.XerParser.ParseScheduleError.NewFileNotFound(new FileNotFoundException(path))))).ToArray());
            model = Step(model, Msg.NewLoadDatasetFailed(failure));

            var xerFile = (OpenedXerFile)Assert.Single(model.nodes);
            // The error is keyed by the file node's id, and its first item holds the short message
            // text.
            Assert.Equal("File not found", model.storageErrors[xerFile.Id].Item1);
            // The file's snapshots are dropped, so nothing from it is left to load.
            Assert.Empty(xerFile.snapshots);
            // One active node has a storage error, and that blocks submitting.
            Assert.Equal(1, model.nodeStats.NumActiveNodesWithStorageErrors);
            Assert.False(canSubmit(model));
        }
    }
}
