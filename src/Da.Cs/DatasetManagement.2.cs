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
            public static async Task<OpenProjectModel> restoreStoredDataset(int storedDatasetIdx, OpenProjectModel openProjectModel)
            {
                var storedDataset = openProjectModel.bgq[storedDatasetIdx];
                var indexPath = Path.Combine(storedDataset.bgb, "files");
                var serializedDataset = await Task.Run(() => JsonConvert.DeserializeObject<SerializedDataset>(File.ReadAllText(indexPath)));
                var folders = serializedDataset.rootFolders.Select(folder => (folder, PathType.Folder));
                var xerFiles = serializedDataset.rootXerFiles.Select(xer => xer.Item1).Select(xer => (xer, PathType.Xer));
                var restoredModel = await addFilesAndFolders(folders.Concat(xerFiles).ToArray(), clearDataset(openProjectModel));
                return await finishRestore(storedDatasetIdx, storedDataset, serializedDataset, restoredModel);
            }

            public static async Task saveStoredDataset(StoredDataset dataset)
            {
                var info = new SerializedDatasetInfo(dataset.bga, dataset.bgc, dataset.bgd, dataset.bge);
                await Task.Run(() =>
                {
                    if (!Directory.Exists(dataset.bgb)) Directory.CreateDirectory(dataset.bgb);
                    File.WriteAllText(Path.Combine(dataset.bgb, "info"), JsonConvert.SerializeObject(info));
                });
            }

            public static async Task saveDataset(StoredDataset storedDataset, OpenProjectModel openProjectModel)
            {
                var rootFolders = new List<string>();
                var rootXerFiles = new List<(string, SerializedSnapshot[])>();
                var nestedXerFiles = new List<(string, bool?, SerializedSnapshot[])>();
                var inactiveNestedFolders = new List<string>();

                foreach (var root in openProjectModel.bgf)
                    saveOpenedDatasetNode(openProjectModel, rootFolders, rootXerFiles, nestedXerFiles, inactiveNestedFolders, root, true);

                var serializedDataset = new SerializedDataset(storedDataset.bga, rootFolders.ToArray(), rootXerFiles.ToArray(), nestedXerFiles.ToArray(), inactiveNestedFolders.ToArray());

                await Task.Run(() =>
                {
                    if (!Directory.Exists(storedDataset.bgb)) Directory.CreateDirectory(storedDataset.bgb);
                    File.WriteAllText(Path.Combine(storedDataset.bgb, "files"), JsonConvert.SerializeObject(serializedDataset));
                });
            }

            public static async Task<(Guid, OpenProjectModel)> createNewDataset(string persistenceRoot, OpenProjectModel openProjectModel)
            {
                var timeNow = DateTime.Now;
                StoredDataset newDatasetCore;
                if (openProjectModel.bgr != null)
                {
                    var currentDataset = openProjectModel.bgq[openProjectModel.bgr.Value];
                    newDatasetCore = new StoredDataset(currentDataset.bga, currentDataset.bgb, currentDataset.bgc, currentDataset.bgd, timeNow);
                }
                else
                {
                    var newGuid = Guid.NewGuid();
                    newDatasetCore = new StoredDataset(newGuid, Path.Combine(persistenceRoot, "dataset_" + newGuid), openProjectModel.bgl, timeNow, timeNow);
                }

                if (openProjectModel.bgr == null)
                    await saveDataset(newDatasetCore, openProjectModel);

                await saveStoredDataset(newDatasetCore);

                var storedDatasets = openProjectModel.bgr == null
                    ? insertAt(0, newDatasetCore, openProjectModel.bgq)
                    : insertAt(0, newDatasetCore, removeAt(openProjectModel.bgr.Value, openProjectModel.bgq));

                return (newDatasetCore.bga, new OpenProjectModel(openProjectModel.bgf, openProjectModel.bgg, openProjectModel.bgh, openProjectModel.bgi, openProjectModel.bgj, openProjectModel.bgk, openProjectModel.bgl, openProjectModel.bgm, openProjectModel.bgn, openProjectModel.bgo, openProjectModel.bgp, storedDatasets, FSharpOption<int>.Some(0)));
            }

            public static async Task archiveDataset(StoredDataset storedDataset)
            {
                var archivedPath = storedDataset.bgb + "_archived";
                await Task.Run(() => Directory.Move(storedDataset.bgb, archivedPath));
            }
        }
    }
}
