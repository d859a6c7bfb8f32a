/*
 * Saves and restores datasets as JSON in a folder per dataset: a "files" index holds the root
 * folders, root and nested XER files with their snapshots, and the inactive nested folders, while
 * an "info" file holds the id, name and timestamps. A restore reads that index, clears the open
 * model, re-adds the root paths and passes the rest to finishRestore. createNewDataset writes both
 * files for a new dataset, moves the entry to the front of the stored list and selects index 0.
 * File IO runs through Task.Run, and the Unit-returning methods return null, which is how F#
 * represents unit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Da.Shared;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;

namespace Da
{
    public static partial class DatasetManagement
    {
        public static partial class Persistence
        {
            /// <summary>
            /// storedDatasetIdx must be a valid index into storedDatasets, or the lookup throws
            /// before any file is read.
            /// </summary>
            public static async Task<OpenProjectModel> restoreStoredDataset(int storedDatasetIdx, OpenProjectModel openProjectModel)
            {
                var storedDataset = openProjectModel.storedDatasets[storedDatasetIdx];
                var indexPath = Path.Combine(storedDataset.folder, "files");
                // If the "files" index is missing or unreadable, the exception comes out of the
                // awaited task and the model is left unchanged.
                var serializedDataset = await Task.Run(() => JsonConvert.DeserializeObject<SerializedDataset>(File.ReadAllText(indexPath)));
                var folders = serializedDataset.rootFolders.Select(folder => (folder, PathType.KnownAsFolder));
                // Only the path of each XER entry is used to rebuild nodes; its snapshots stay in
                // serializedDataset and reach finishRestore from there.
                var xerFiles = serializedDataset.rootXerFiles.Select(xer => xer.Item1).Select(xer => (xer, PathType.KnownAsFile));
                // The dataset is cleared first so restored nodes do not mix with ones already
                // open; folders come before XER files in the combined array.
                var restoredModel = await addFilesAndFolders(folders.Concat(xerFiles).ToArray(), clearDataset(openProjectModel));
                return await finishRestore(storedDatasetIdx, storedDataset, serializedDataset, restoredModel);
            }

            public static async Task<Unit> saveStoredDataset(StoredDataset dataset)
            {
                var info = new SerializedDatasetInfo(dataset.id, dataset.name, dataset.created, dataset.lastAccessed);
                await Task.Run(() =>
                {
                    if (!Directory.Exists(dataset.folder)) Directory.CreateDirectory(dataset.folder);
                    // The info file is overwritten in full each time, which is how lastAccessed
                    // gets refreshed.
                    File.WriteAllText(Path.Combine(dataset.folder, "info"), JsonConvert.SerializeObject(info));
                });
                return null;
            }

            public static async Task<Unit> saveDataset(StoredDataset storedDataset, OpenProjectModel openProjectModel)
            {
                var rootFolders = new List<string>();
                var rootXerFiles = new List<(string, SerializedSnapshot[])>();
                var nestedXerFiles = new List<(string, bool?, SerializedSnapshot[])>();
                var inactiveNestedFolders = new List<string>();

                // Each top-level node is walked with the root flag set, and the walk fills the
                // four lists declared above.
                foreach (var root in openProjectModel.nodes)
                    saveOpenedDatasetNode(openProjectModel, rootFolders, rootXerFiles, nestedXerFiles, inactiveNestedFolders, root, true);

                var serializedDataset = new SerializedDataset(storedDataset.id, rootFolders.ToArray(), rootXerFiles.ToArray(), nestedXerFiles.ToArray(), inactiveNestedFolders.ToArray());

                await Task.Run(() =>
                {
                    if (!Directory.Exists(storedDataset.folder)) Directory.CreateDirectory(storedDataset.folder);
                    // The whole index is replaced, not merged, so it always mirrors the current
                    // node tree.
                    File.WriteAllText(Path.Combine(storedDataset.folder, "files"), JsonConvert.SerializeObject(serializedDataset));
                });
                return null;
            }

            public static async Task<(Guid, OpenProjectModel)> createNewDataset(string persistenceRoot, OpenProjectModel openProjectModel)
            {
                var timeNow = DateTime.Now;
                StoredDataset newDatasetCore;
                // If a stored dataset is selected, its id, folder, name and creation time are kept
                // and only lastAccessed is set to now.
                if (openProjectModel.selectedStoredDatasetIndex != null)
                {
                    var currentDataset = openProjectModel.storedDatasets[openProjectModel.selectedStoredDatasetIndex.Value];
                    newDatasetCore = new StoredDataset(currentDataset.id, currentDataset.folder, currentDataset.name, currentDataset.created, timeNow);
                }
                else
                {
                    var newGuid = Guid.NewGuid();
                    newDatasetCore = new StoredDataset(newGuid, Path.Combine(persistenceRoot, "dataset_" + newGuid), datasetName(openProjectModel), timeNow, timeNow);
                }

                // The "files" index is written only for a brand-new dataset; for a selected one,
                // only the info file is rewritten.
                if (openProjectModel.selectedStoredDatasetIndex == null)
                    await saveDataset(newDatasetCore, openProjectModel);

                await saveStoredDataset(newDatasetCore);

                // For example, with stored [A,B,C,D] and C selected at index 2, C is removed and
                // the updated C is inserted first, giving [C,A,B,D] with selection 0.
                var storedDatasets = openProjectModel.selectedStoredDatasetIndex == null
                    ? insertAt(0, newDatasetCore, openProjectModel.storedDatasets)
                    : insertAt(0, newDatasetCore, removeAt(openProjectModel.selectedStoredDatasetIndex.Value, openProjectModel.storedDatasets));

                return (newDatasetCore.id, new OpenProjectModel(openProjectModel.nodes, openProjectModel.inactiveIds, openProjectModel.nextNodeId, openProjectModel.storageErrors, openProjectModel.dataErrors, openProjectModel.requireSave, openProjectModel.name, openProjectModel.isBusy, openProjectModel.loadPending, openProjectModel.statusMsg, openProjectModel.nodeStats, storedDatasets, FSharpOption<int>.Some(0)));
            }

            public static async Task archiveDataset(StoredDataset storedDataset)
            {
                // Directory.Move throws if a folder with the "_archived" name already exists.
                var archivedPath = storedDataset.folder + "_archived";
                await Task.Run(() => Directory.Move(storedDataset.folder, archivedPath));
            }
        }
    }
}
