/*
 * Loads stored datasets into project models. One method loads all of them off the calling thread
 * and returns an empty model listing them newest first. Another reads a dataset folder's JSON into
 * a SerializedDataset and rejects incomplete data. A third applies inactive nodes to a model and
 * recomputes its stats.
 */
namespace Da
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Newtonsoft.Json;

    public static partial class DatasetManagement
    {
        public static partial class Persistence
        {
            /// <summary>
            /// Load the serialized datasets, ordering them by time from most to least recent.
            /// </summary>
            /// <param name="persistenceRoot"> The folder path under which to find the stored datasets </param>
            public static async Task<OpenProjectModel> updateToMostRecent(string persistenceRoot)
            {
                // Task.Run moves loadAllStoredDatasets onto the thread pool, so the awaiting
                // caller is not blocked while it runs.
                var storedDatasets = await Task.Run(() => loadAllStoredDatasets(persistenceRoot));
                // OrderByDescending is stable, so datasets with equal lastAccessed values keep the
                // order in which they were loaded.
                var sortedDatasets = storedDatasets.OrderByDescending(storedDataset => storedDataset.lastAccessed).ToArray();

                // Every field except storedDatasets comes from emptyOpenProjectModel, so nodes,
                // errors and the selection are reset while only the dataset list is filled.
                return new OpenProjectModel(
                    emptyOpenProjectModel.nodes,
                    emptyOpenProjectModel.inactiveIds,
                    emptyOpenProjectModel.nextNodeId,
                    emptyOpenProjectModel.storageErrors,
                    emptyOpenProjectModel.dataErrors,
                    emptyOpenProjectModel.requireSave,
                    emptyOpenProjectModel.name,
                    emptyOpenProjectModel.isBusy,
                    emptyOpenProjectModel.loadPending,
                    emptyOpenProjectModel.statusMsg,
                    emptyOpenProjectModel.nodeStats,
                    sortedDatasets,
                    emptyOpenProjectModel.selectedStoredDatasetIndex);
            }

            /// <summary>
            /// Deserializes the serialization file of a stored dataset folder into a SerializedDataset type
            /// </summary>
            /// <param name="storedDataset">
            /// The stored dataset to be deserialized
            /// </param>
            /// <returns>
            /// The deserialized object
            /// </returns>
            public static SerializedDataset deserialize(StoredDataset storedDataset)
            {
                // The JSON is read from a file named "files" directly inside the dataset's folder.
                var serializationFile = Path.Combine(storedDataset.folder, "files");
                var serializedDataset = JsonConvert.DeserializeObject<SerializedDataset>(File.ReadAllText(serializationFile));

                // Properties absent from the JSON deserialize as null, so IsMissingData is what
                // turns an incomplete file into a plain Exception for the caller.
                if (serializedDataset.IsMissingData)
                {
                    throw new Exception("bad serialization");
                }
                else
                {
                    return serializedDataset;
                }
            }

            internal static OpenProjectModel applyInactiveNodes(int storedDatasetIdx, StoredDataset storedDataset, HashSet<string> serializedInactiveFolderPaths, Dictionary<string, (bool, SerializedSnapshot[])> serializedXerFilesLookup, HashSet<int> inactiveIds, OpenProjectModel projectModel)
            {
                // All roots share one mutable inactiveIds set, which becomes an immutable
                // FSharpSet only after the loop, so the stats and the returned model see whatever
                // these calls leave in it.
                foreach (var root in projectModel.nodes)
                {
                    disableNodes(serializedInactiveFolderPaths, serializedXerFilesLookup, inactiveIds, root);
                }

                var inactiveIdSet = new FSharpSet<int>(inactiveIds);
                var stats = getNodeStats(projectModel.nodes, inactiveIdSet, projectModel.storageErrors, projectModel.dataErrors);

                // requireSave becomes true, the name comes from the stored dataset and the
                // selection becomes Some(storedDatasetIdx); nodes, the id counter, errors and the
                // stored list carry over unchanged.
                return new OpenProjectModel(
                    projectModel.nodes,
                    new FSharpSet<int>(inactiveIds),
                    projectModel.nextNodeId,
                    projectModel.storageErrors,
                    projectModel.dataErrors,
                    true,
                    storedDataset.name,
                    projectModel.isBusy,
                    projectModel.loadPending,
                    projectModel.statusMsg,
                    stats,
                    projectModel.storedDatasets,
                    FSharpOption<int>.Some(storedDatasetIdx));
            }
        }
    }
}
