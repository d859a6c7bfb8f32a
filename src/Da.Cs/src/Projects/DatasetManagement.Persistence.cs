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
                var storedDatasets = await Task.Run(() => loadAllStoredDatasets(persistenceRoot));
                var sortedDatasets = storedDatasets.OrderByDescending(storedDataset => storedDataset.executionTime).ToArray();

                return new OpenProjectModel(
                    emptyOpenProjectModel.roots,
                    emptyOpenProjectModel.inactiveIds,
                    emptyOpenProjectModel.projectLoadDone,
                    emptyOpenProjectModel.purposeMap,
                    emptyOpenProjectModel.emph,
                    emptyOpenProjectModel.changedAfterLoad,
                    emptyOpenProjectModel.serializationName,
                    emptyOpenProjectModel.snapshotNotFoundMsgs,
                    emptyOpenProjectModel.runInaccessible,
                    emptyOpenProjectModel.xerInactive,
                    emptyOpenProjectModel.nodeStats,
                    sortedDatasets,
                    emptyOpenProjectModel.currentStoredDataset);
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
                var serializationFile = Path.Combine(storedDataset.xmlFolderPath, "files");
                var serializedDataset = JsonConvert.DeserializeObject<SerializedDataset>(File.ReadAllText(serializationFile));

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
                foreach (var root in projectModel.roots)
                {
                    disableNodes(serializedInactiveFolderPaths, serializedXerFilesLookup, inactiveIds, root);
                }

                var inactiveIdSet = new FSharpSet<int>(inactiveIds);
                var stats = getNodeStats(projectModel.roots, inactiveIdSet, projectModel.purposeMap, projectModel.emph);

                return new OpenProjectModel(
                    projectModel.roots,
                    new FSharpSet<int>(inactiveIds),
                    projectModel.projectLoadDone,
                    projectModel.purposeMap,
                    projectModel.emph,
                    true,
                    storedDataset.name,
                    projectModel.snapshotNotFoundMsgs,
                    projectModel.runInaccessible,
                    projectModel.xerInactive,
                    stats,
                    projectModel.storedDatasets,
                    FSharpOption<int>.Some(storedDatasetIdx));
            }
        }
    }
}
