/*
 * Serves the dataset dialog in three ways: it builds the node tree of folders, XER files and
 * snapshots from file paths; it updates the immutable OpenProjectModel; and it persists stored
 * analysis sets through static debouncers. Tree edits draw node ids from a shared FSharpRef
 * counter, so nodes made by edits that share the counter never share an id. Restoring or archiving
 * a stored set first awaits that set's entry in the per-key save debouncer, so it never runs while
 * a save of the same set is still pending. Persistence turns the tree into the lists of
 * SerializedDataset and, after a restore, marks inactive again the nodes that were saved inactive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Primavera;

namespace Da;

// The functions of the dataset dialog that its versions call but none defines.
public static partial class DatasetManagement
{
    // ---- the node tree ----

    internal static char directorySeparatorChar => Path.DirectorySeparatorChar;

    /// <summary>
    /// Parse failures come back as the Error case of the F# result rather than as an exception.
    /// </summary>
    internal static FSharpResult<ProjectInfo[], XerParser.ParseProjectInfosError> projectInfosForPrimaveraFile(string path) =>
        XerParser.ParseProjectInfos(path);

    /// The order of the snapshots of an XER file (refreshXerFiles sorts the parsed ones by project id).
    internal static int compareProjectInfos(ProjectInfo projectInfo1, ProjectInfo projectInfo2) =>
        projectInfo1.ProjectId.CompareTo(projectInfo2.ProjectId);

    /// <summary>
    /// An F#-curried comparer, returned as a single shared instance, for ordering nodes by display
    /// name.
    /// </summary>
    internal static FSharpFunc<IOpenedDatasetNode, FSharpFunc<IOpenedDatasetNode, int>> compareByDisplayName => NodeComparer.Instance;

    /// <summary>
    /// Copies the elements before and after idx into an array one shorter: [a, b, c] with idx 1
    /// gives [a, c]. idx must lie in 0..Length-1. An empty array makes a negative length, which
    /// throws.
    /// </summary>
    internal static T[] removeAt<T>(int idx, T[] array)
    {
        var result = new T[array.Length - 1];
        Array.Copy(array, 0, result, 0, idx);
        Array.Copy(array, idx + 1, result, idx, array.Length - idx - 1);
        return result;
    }

    /// <summary>
    /// Takes the counter's current value as the id, then increments the counter. The new file has
    /// no snapshots yet.
    /// </summary>
    internal static OpenedXerFile createXerFileWithIdAndChildren(FSharpRef<int> nextNodeId, string path, string displayPath) =>
        new OpenedXerFile(nextNodeId.contents++, path, displayPath, Array.Empty<OpenedSnapshot>());

    /// Wraps node in new folders, one per path segment between sepIndices[startSepNum] and the last separator.
    internal static IOpenedDatasetNode nestInNewFolders(FSharpRef<int> nextNodeId, string path, IReadOnlyList<int> sepIndices, int startSepNum, IOpenedDatasetNode node)
    {
        // Builds the folders from the innermost outward. For "C:\a\b\f.xer" with separators at 2,
        // 4 and 6 and startSepNum 0: k = 1 makes folder "C:\a\b\" named "b" around node, then k =
        // 0 makes "C:\a\" named "a" around that. The outermost folder is returned, and the inner
        // folder gets the lower id.
        for (int k = sepIndices.Count - 2; k >= startSepNum; k--)
        {
            int start = sepIndices[k], end = sepIndices[k + 1];
            node = new OpenedFolder(nextNodeId.contents++, path.Substring(0, end + 1), path.Substring(start + 1, end - start - 1), new[] { node });
        }
        return node;
    }

    /// <summary>
    /// Curried form for F# callers; the cast needs the collection to be an IReadOnlyList, which a
    /// List&lt;int&gt; is.
    /// </summary>
    internal static FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> updateChildrenObjectPaths(FSharpRef<int> nextNodeId, string path) =>
        FuncConvert.FromFunc((IReadOnlyCollection<int> sepIndices) => FuncConvert.FromFunc((int startSepNum) =>
            FuncConvert.FromFunc((IOpenedDatasetNode node) => nestInNewFolders(nextNodeId, path, (IReadOnlyList<int>)sepIndices, startSepNum, node))));

    /// Adds an XER file to the roots: inside the root folder that holds it, else as a new root.
    /// Returns the file's node id (an existing one if the file is already there) and the new roots.
    internal static Tuple<int, IOpenedDatasetNode[]> addFileNode(List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string path, IOpenedDatasetNode[] rootNodes)
    {
        // Roots are scanned in order and the first match wins. A root file with the same path,
        // ignoring case, returns its id and leaves the roots unchanged.
        for (int i = 0; i < rootNodes.Length; i++)
        {
            if (rootNodes[i] is OpenedXerFile xerFile && string.Equals(xerFile.path, path, StringComparison.OrdinalIgnoreCase))
                return Tuple.Create(xerFile.nodeId, rootNodes);
            if (rootNodes[i] is OpenedFolder folder && path.StartsWith(folder.normalizedPath, StringComparison.OrdinalIgnoreCase))
            {
                // The separator indices start at the folder path's last character, its trailing
                // separator. The shared buffer is overwritten on each call.
                sepIndicesForPath(sepIndicesBuffer, path, folder.normalizedPath.Length - 1, ignoreTrailingSep: false);
                // Starts at -1 and is set by the insertion to the id of the file node.
                var fileNodeId = new FSharpRef<int>(-1);
                var newFolder = insertXerFileIntoFolder(nextNodeId, fileNodeId, folder, path, sepIndicesBuffer, 0);
                // If the folder comes back as the same instance, nothing changed and the roots
                // array is returned as it is; otherwise only slot i is replaced.
                return Tuple.Create(fileNodeId.contents, ReferenceEquals(newFolder, folder) ? rootNodes : replaceArrayElement<IOpenedDatasetNode>(i, newFolder, rootNodes));
            }
        }
        // With no matching root, the file becomes a root whose display path is its full path,
        // placed in display-name order.
        var newXerFile = createXerFileWithIdAndChildren(nextNodeId, path, path);
        return Tuple.Create(newXerFile.nodeId, insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, newXerFile, rootNodes));
    }

    /// <summary>
    /// The folder search runs on the thread pool.
    /// </summary>
    internal static Task<string[]> getXerFilesInFolder(string path) => Task.Run(new XerFileSearch(path).Invoke);

    [Serializable]
    internal sealed class RootPathMatcher : FSharpFunc<IOpenedDatasetNode, bool>
    {
        public string normalizedPath;
        internal RootPathMatcher(string normalizedPath) => this.normalizedPath = normalizedPath;
        /// <summary>
        /// Matches a root folder whose path is a case-insensitive prefix of normalizedPath. Folder
        /// paths made by nestInNewFolders end with a separator, so the prefix covers whole
        /// segments.
        /// </summary>
        public override bool Invoke(IOpenedDatasetNode node) =>
            node is OpenedFolder folder && normalizedPath.StartsWith(folder.normalizedPath, StringComparison.OrdinalIgnoreCase);
    }

    internal sealed partial class MovedNodeChooser
    {
        /// <summary>
        /// Ids of the nodes being moved; the remaining fields are the buffer, the id counter and
        /// the path that the move works with.
        /// </summary>
        public HashSet<int> movedNodeIds;
        public List<int> sepIndicesBuffer;
        public FSharpRef<int> nextNodeId;
        public string normalizedPath;

        internal MovedNodeChooser(HashSet<int> movedNodeIds, List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string normalizedPath)
        {
            this.movedNodeIds = movedNodeIds;
            this.sepIndicesBuffer = sepIndicesBuffer;
            this.nextNodeId = nextNodeId;
            this.normalizedPath = normalizedPath;
        }
    }

    // ---- the model ----

    /// The name the set is stored and shown under: the one typed, else the title common to its snapshots.
    internal static string datasetName(OpenProjectModel model) =>
        string.IsNullOrWhiteSpace(model.name) ? model.nodeStats.CommonTitle : model.name;

    /// Loading needs two active snapshots at least (a delay analysis compares consecutive ones) and no active node
    /// that could not be read.
    public static bool canSubmit(OpenProjectModel model) =>
        model.statusMsg == null && model.nodeStats.NumPersistedSnapshots >= 2 && model.nodeStats.NumActiveNodesWithStorageErrors == 0;

    internal static OpenProjectModel setNodeIsActive(int id, bool isActive, OpenProjectModel model)
    {
        // F# Set Add and Remove leave the set as it is for an id already present or absent.
        // nodeStats is recomputed from the new set, and requireSave is set even when nothing
        // changed.
        var inactiveIds = isActive ? model.inactiveIds.Remove(id) : model.inactiveIds.Add(id);
        return model with
        {
            inactiveIds = inactiveIds,
            requireSave = true,
            nodeStats = getNodeStats(model.nodes, inactiveIds, model.storageErrors, model.dataErrors)
        };
    }

    /// <summary>
    /// Snapshots draw their ids from the same counter as the other nodes, so they share the same
    /// inactive set.
    /// </summary>
    internal static OpenProjectModel setSnapshotIsActive(int id, bool isActive, OpenProjectModel model) => setNodeIsActive(id, isActive, model);

    /// The model with no nodes and no stored set open (the stored sets and the running operation stay).
    internal static OpenProjectModel clearDataset(OpenProjectModel model) => model with
    {
        nodes = Array.Empty<IOpenedDatasetNode>(),
        inactiveIds = SetModule.Empty<int>(),
        nextNodeId = 0,
        storageErrors = MapModule.Empty<int, Tuple<string, string>>(),
        dataErrors = MapModule.Empty<int, Tuple<string, string>>(),
        requireSave = false,
        nodeStats = emptySnapshotInfo,
        selectedStoredDatasetIndex = null
    };

    /// <summary>
    /// The message becomes the outer exception and the original stays as its inner exception.
    /// </summary>
    internal static Msg operationFailed(string message, Exception ex) =>
        Msg.NewExternal(ExternalMsg.NewErrorOccurred(new Exception(message, ex)));

    internal static Task<OpenProjectModel> handleLoadFailure(OpenProjectModel model, DelayCalculation.LoadFailureInfo failure) =>
        handleSnapshotErrors(failure.problemsByProject, model);

    // ---- stored analysis sets ----

    internal static async Task<FSharpOption<OpenProjectModel>> loadStoredDatasets(Types.ApplicationContext appCtx)
    {
        // The token is ignored, so a superseded load still runs to its end; only its result is
        // dropped, and null is F#'s None.
        var result = await loadDatasetsDebouncer.TryExecute(_ => Persistence.updateToMostRecent(appCtx.dataDir));
        return result.IsFresh ? FSharpOption<OpenProjectModel>.Some(result.Value) : null;
    }

    internal static async Task<FSharpOption<OpenProjectModel>> openStoredDataset(OpenProjectModel model, int idx)
    {
        var result = await openStoredDatasetDebouncer.TryExecute(async _ =>
        {
            // Waits for any pending save of this set, so the restore reads what was saved last.
            await saveDatasetDebouncer.ProcessingForKey(model.storedDatasets[idx].id);
            return await Persistence.restoreStoredDataset(idx, model);
        });
        return result.IsFresh ? FSharpOption<OpenProjectModel>.Some(result.Value) : null;
    }

    /// The id of the stored set open in the dialog, if any.
    internal static Guid? openedStoredDatasetId(OpenProjectModel model) =>
        model.selectedStoredDatasetIndex == null ? null : model.storedDatasets[model.selectedStoredDatasetIndex.Value].id;

    public static Task<OpenProjectModel> removeStoredDataset(Types.ApplicationContext appCtx, OpenProjectModel model, int idx) =>
        Persistence.archiveStoredDataset(appCtx.dataDir, idx, model);

    /// Saves the tree of the open stored set, debounced, when it changed.
    internal static void saveDatasetIfNeeded(OpenProjectModel model)
    {
        // Only an open stored set with unsaved changes is saved, and the tree is the one in this
        // model. A later call for the same set within the delay replaces this one.
        if (!model.requireSave || model.selectedStoredDatasetIndex == null) return;
        var storedDataset = model.storedDatasets[model.selectedStoredDatasetIndex.Value];
        // The returned task is not awaited; a failure reaches only the debouncer's onError
        // handler, if it has one.
        saveDatasetDebouncer.TryExecute(storedDataset.id, new SaveStoredDataset(model, storedDataset).Invoke);
    }

    /// Stores the loaded set (a new one unless a stored set is open) and returns what the main program needs.
    internal static async Task<Tuple<Guid, string, DelayCalculation.LoadedDataset>> storeLoadedDataset(
        Types.ApplicationContext appCtx, OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset)
    {
        // Waits for the pending stored-set saves of every key, then creates the dataset entry and
        // returns its id with the display name.
        await saveStoredDatasetDebouncer.Processing;
        var (datasetId, _) = await Persistence.createNewDataset(appCtx.dataDir, model);
        return Tuple.Create(datasetId, datasetName(model), loadedDataset);
    }

    /// <summary>
    /// The two waits run in order; null is F#'s unit value.
    /// </summary>
    internal static async Task<Unit> awaitSaves(Task saveStoredDatasetProcessing, Task saveDatasetProcessing)
    {
        await saveStoredDatasetProcessing;
        await saveDatasetProcessing;
        return null;
    }

    internal sealed partial class SaveLoadedDatasetProcess
    {
        /// <summary>
        /// storeLoadedDataset starts as soon as Invoke runs; AwaitTask only wraps the task that is
        /// already running.
        /// </summary>
        public override FSharpAsync<Tuple<Guid, string, DelayCalculation.LoadedDataset>> Invoke(Unit x) =>
            FSharpAsync.AwaitTask(storeLoadedDataset(appCtx, model, loadedDataset));
    }

    public static partial class Persistence
    {
        /// Adds node to the lists of SerializedDataset (see there).
        internal static void saveOpenedDatasetNode(OpenProjectModel model, List<string> rootFolders, List<(string, SerializedSnapshot[])> rootXerFiles,
            List<(string, bool?, SerializedSnapshot[])> nestedXerFiles, List<string> inactiveNestedFolders, IOpenedDatasetNode node, bool isRoot)
        {
            var isActive = !model.inactiveIds.Contains(node.Id);
            if (node is OpenedFolder folder)
            {
                // Only root folders go into rootFolders. An inactive folder at any depth, a root
                // folder included, goes into inactiveNestedFolders.
                if (isRoot) rootFolders.Add(folder.normalizedPath);
                if (!isActive) inactiveNestedFolders.Add(folder.normalizedPath);
                foreach (var child in folder.children)
                    saveOpenedDatasetNode(model, rootFolders, rootXerFiles, nestedXerFiles, inactiveNestedFolders, child, false);
            }
            else if (node is OpenedXerFile xerFile)
            {
                // Each snapshot keeps its own active flag, apart from its file's.
                var snapshots = Array.ConvertAll(xerFile.snapshots, snapshot => new SerializedSnapshot(snapshot.projectInfo.ProjectId,
                    snapshot.projectInfo.ProjectName, snapshot.projectInfo.DataDate, !model.inactiveIds.Contains(snapshot.nodeId)));
                // Nested files carry their flag in the tuple. An inactive root file puts its path
                // into inactiveNestedFolders instead, which finishRestore reads back.
                if (!isRoot) nestedXerFiles.Add((xerFile.path, isActive, snapshots));
                else
                {
                    rootXerFiles.Add((xerFile.path, snapshots));
                    if (!isActive) inactiveNestedFolders.Add(xerFile.path);
                }
            }
        }

        /// Marks inactive, after a restore, the nodes that were inactive when the set was saved.
        internal static void disableNodes(HashSet<string> inactiveFolderPaths, Dictionary<string, (bool, SerializedSnapshot[])> xerFilesLookup,
            HashSet<int> inactiveIds, IOpenedDatasetNode node)
        {
            if (node is OpenedFolder folder)
            {
                // Ids are added to the set passed in, and the recursion covers every child.
                if (inactiveFolderPaths.Contains(folder.normalizedPath)) inactiveIds.Add(folder.nodeId);
                foreach (var child in folder.children) disableNodes(inactiveFolderPaths, xerFilesLookup, inactiveIds, child);
            }
            else if (node is OpenedXerFile xerFile && xerFilesLookup.TryGetValue(xerFile.path, out var saved))
            {
                // A file missing from the lookup stays active, along with all its snapshots.
                if (!saved.Item1) inactiveIds.Add(xerFile.nodeId);
                foreach (var snapshot in xerFile.snapshots)
                    if (Array.Exists(saved.Item2, s => !s.IsActive && !s.IsMissingData && compareProjectInfoWithSerializedSnapshot(snapshot.projectInfo, s) == 0))
                        inactiveIds.Add(snapshot.nodeId);
            }
        }

        internal static Task<OpenProjectModel> finishRestore(int storedDatasetIdx, StoredDataset storedDataset, SerializedDataset serializedDataset, OpenProjectModel restoredModel)
        {
            var inactivePaths = new HashSet<string>(serializedDataset.inactiveNestedFolders);
            var xerFilesLookup = new Dictionary<string, (bool, SerializedSnapshot[])>();
            // A root file is active unless its path was saved among the inactive paths. A nested
            // file uses its saved flag, with null meaning active; it is filled second, so it wins
            // for a path that appears in both lists.
            foreach (var (path, snapshots) in serializedDataset.rootXerFiles) xerFilesLookup[path] = (!inactivePaths.Contains(path), snapshots);
            foreach (var (path, isActive, snapshots) in serializedDataset.nestedXerFiles) xerFilesLookup[path] = (isActive ?? true, snapshots);
            // The work is synchronous, and the task is already complete.
            return Task.FromResult(applyInactiveNodes(storedDatasetIdx, storedDataset, inactivePaths, xerFilesLookup, new HashSet<int>(), restoredModel));
        }

        /// Archives the stored set idx (its folder gets the suffix _archived) once its pending saves are done.
        /// If it was the open one, the next set in the list, if any, becomes the selected one.
        public static async Task<OpenProjectModel> archiveStoredDataset(string persistenceRoot, int idx, OpenProjectModel model)
        {
            var storedDataset = model.storedDatasets[idx];
            // Both savers for this id must finish before archiving, so no save writes into the set
            // after it is archived.
            await saveDatasetDebouncer.ProcessingForKey(storedDataset.id);
            await saveStoredDatasetDebouncer.ProcessingForKey(storedDataset.id);
            await archiveDataset(storedDataset);
            var storedDatasets = removeAt(idx, model.storedDatasets);
            // With [A, B, C]: removing A while C (2) is selected gives 1, still C. Removing the
            // selected B (1) gives min(1, 1) = 1, which is C. Removing the selected C (2) gives B.
            // An emptied list gives no selection.
            var selected = model.selectedStoredDatasetIndex;
            return model with
            {
                storedDatasets = storedDatasets,
                selectedStoredDatasetIndex =
                    selected != null && selected.Value != idx ? FSharpOption<int>.Some(selected.Value > idx ? selected.Value - 1 : selected.Value)
                    : selected == null || storedDatasets.Length == 0 ? null
                    : FSharpOption<int>.Some(Math.Min(idx, storedDatasets.Length - 1))
            };
        }
    }
}
