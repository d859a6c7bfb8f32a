/*
 * Keeps an immutable tree of opened dataset nodes (folders, XER files and their snapshots) inside
 * OpenProjectModel up to date as paths are added, nodes are removed, files are reparsed and load
 * errors arrive. Each operation returns a new model in which only nodes on the path to a change
 * are rebuilt, and parents compare children by reference to decide whether they must rebuild. New
 * node ids come from one counter carried in an FSharpRef through the recursion and written back as
 * the model's nextNodeId. Adding paths ends by calling refreshXerFiles, which parses files in
 * parallel, walks the tree to apply the results, and applies queued changes to the inactive set
 * and error maps before recomputing node stats.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using Microsoft.Win32;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using System.Threading.Tasks;

using Da.Shared;

using ProjectInfo = Primavera.ProjectInfo;
using ParseProjectInfosError = Primavera.XerParser.ParseProjectInfosError;

namespace Da {
    public static partial class DatasetManagement {
        /// <summary>
        /// Rebuilds one node after a parse pass, recursing through folders. Each folder pushes
        /// exactly as many rebuilt children onto tempNodeStack as it has, then pops that same
        /// count, so the stack is back at its entry depth when the call returns and nested folders
        /// can share one stack. A folder whose children all come back as the same references is
        /// returned unchanged. Ids and errors to apply are appended to the list arguments rather
        /// than returned.
        /// </summary>
        internal static IOpenedDatasetNode changeToReflectXerFileLoadResults(
            OpenProjectModel projectModel,
            Dictionary<int, FSharpResult<ProjectInfo[], ParseProjectInfosError>> parseResults,
            List<int> snapshotsToRemove,
            List<int> errorsToRemove,
            List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd,
            List<OpenedSnapshot> mergeBuffer,
            Stack<IOpenedDatasetNode> tempNodeStack,
            FSharpRef<int> nextNodeId,
            IOpenedDatasetNode node
        ) {
            if (node is OpenedFolder folder) {
                var anyChildChanged = false;
                foreach (var child in folder.children) {
                    var newChild = changeToReflectXerFileLoadResults(
                        projectModel,
                        parseResults,
                        snapshotsToRemove,
                        errorsToRemove,
                        storageErrorsToAdd,
                        mergeBuffer,
                        tempNodeStack,
                        nextNodeId,
                        child
                    );
                    tempNodeStack.Push(newChild);
                    // Reference comparison, not equality: a rebuilt child with identical content
                    // still counts as changed.
                    anyChildChanged = anyChildChanged || !(object.ReferenceEquals(child, newChild));
                }

                // Nested calls have already popped their own pushes, so exactly this folder's
                // rebuilt children sit on top of the stack.
                if (anyChildChanged) {
                    return new OpenedFolder(
                        nodeId: folder.nodeId,
                        normalizedPath: folder.normalizedPath,
                        displayPath: folder.displayPath,
                        children: tmpPopArray(tempNodeStack, folder.children.Length)
                    );
                } else {
                    // Nothing changed, so the pushed entries are dropped to keep the stack
                    // balanced and the original folder is reused.
                    tmpPopDiscard(tempNodeStack, folder.children.Length);
                    return node;
                }
            } else if (node is OpenedXerFile xerFile) {
                // XER files don't touch the stack; the overload below handles them.
                return changeToReflectXerFileLoadResults(
                    projectModel,
                    parseResults,
                    snapshotsToRemove,
                    errorsToRemove,
                    storageErrorsToAdd,
                    mergeBuffer,
                    node,
                    xerFile,
                    nextNodeId,
                    null
                );
            } else {
                // Any node type other than a folder or XER file throws.
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Applies one file's parse result. A file absent from parseResults was not parsed in this
        /// pass and is returned unchanged. A failed parse records a storage error and empties the
        /// snapshot list; a successful one queues removal of any old errors on the file and merges
        /// the parsed projects into the existing snapshots, drawing ids for new snapshots from
        /// nextNodeId.
        /// </summary>
        internal static IOpenedDatasetNode changeToReflectXerFileLoadResults(
            OpenProjectModel projectModel,
            Dictionary<int, FSharpResult<ProjectInfo[], ParseProjectInfosError>> parseResults,
            List<int> snapshotsToRemove,
            List<int> errorsToRemove,
            List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd,
            List<OpenedSnapshot> mergeBuffer,
            IOpenedDatasetNode node,
            OpenedXerFile xerFile,
            FSharpRef<int> nextNodeId,
            Unit unitVar
        ) {
            var loadXerFileResultOption = UtilFs.General.tryGetValue(parseResults, xerFile.nodeId);
            if (loadXerFileResultOption.IsNone) {
                return node;
            }
            var loadXerFileResult = loadXerFileResultOption.Value;

            if (loadXerFileResult.IsError) {
                string loadErrorType, loadErrorMessage;
                // Unknown maps to "Couldn't read file"; every other error value is cast to
                // FileNotFound, so these two cases are the only ones this code handles.
                switch (loadXerFileResult.ErrorValue) {
                    case ParseProjectInfosError.Unknown unk:
                        loadErrorType = "Couldn't read file";
                        loadErrorMessage = unk.Item.Message;
                        break;
                    default:
                        var fnf = (ParseProjectInfosError.FileNotFound)loadXerFileResult.ErrorValue;
                        loadErrorType = "File not found";
                        loadErrorMessage = fnf.Item.Message;
                        break;
                }
                var loadErrorTuple = new Tuple<string, string>(loadErrorType, loadErrorMessage);
                storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(xerFile.nodeId, loadErrorTuple));
                // Each snapshot of the failed file is queued so refreshXerFiles later drops its id
                // from the inactive set.
                foreach (var snapshot in xerFile.snapshots) {
                    snapshotsToRemove.Add(snapshot.nodeId);
                }
                // A file with no snapshots is returned by reference so its parent folder isn't
                // rebuilt for nothing.
                if (xerFile.snapshots.Length == 0) {
                    return node;
                } else {
                    return new OpenedXerFile(xerFile.nodeId, xerFile.path, xerFile.displayPath, Array.Empty<OpenedSnapshot>());
                }
            } else {
                var projectInfos = loadXerFileResult.ResultValue;

                // Successfully loaded
                if (projectModel.storageErrors.ContainsKey(xerFile.nodeId) || projectModel.dataErrors.ContainsKey(xerFile.nodeId)) {
                    errorsToRemove.Add(xerFile.nodeId);
                }

                // Sorts in place by ProjectId, e.g. ids 7, 3, 5 become 3, 5, 7, before merging
                // with the persisted snapshots.
                Array.Sort(projectInfos, (x, y) => x.ProjectId.CompareTo(y.ProjectId));
                // The merge takes the counter as a ref int, so it is copied out of the FSharpRef
                // and written back afterwards; without the write-back the same ids would be handed
                // out again.
                var nextId = nextNodeId.contents;
                var snapshots = mergeSnapshotsPersistedAndManifest(
                    projectModel, errorsToRemove, storageErrorsToAdd, mergeBuffer, ref nextId, xerFile.snapshots, projectInfos);
                nextNodeId.contents = nextId;
                return new OpenedXerFile(xerFile.nodeId, xerFile.path, xerFile.displayPath, snapshots);
            }
        }

        /// <summary>
        /// Parses the given files and returns a model reflecting the results. Parsing runs on a
        /// thread-pool task with PLINQ and is keyed by node id; ToDictionary throws on a duplicate
        /// key, so each id must appear once. The tree is then rebuilt root by root, after which the
        /// queued changes are applied to the inactive set and error maps. The result is marked as
        /// needing a save.
        /// </summary>
        internal static async Task<OpenProjectModel> refreshXerFiles(IReadOnlyCollection<Tuple<int, string>> xerFiles, OpenProjectModel projectModel) {
            var parseResults = await Task.Run(() => xerFiles
                .AsParallel()
                .Select(fileInfo => {
                    var tupResult = projectInfosForPrimaveraFile(fileInfo.Item2);
                    return new Tuple<int, FSharpResult<ProjectInfo[], ParseProjectInfosError>>(fileInfo.Item1, tupResult);
                })
                .ToDictionary(result => result.Item1, result => result.Item2)
            );

            // One stack shared by every recursive call; it is balanced again after each root
            // returns.
            var dupedNodes = new Stack<IOpenedDatasetNode>();
            var snapshotsToRemove = new List<int>();
            var errorsToRemove = new List<int>();
            var storageErrorsToAdd = new List<Tuple<int, Tuple<string, string>>>();
            var mergeBuffer = new List<OpenedSnapshot>();
            // One counter across all roots so new snapshots get distinct ids; its final value
            // becomes the model's nextNodeId.
            var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);

            var newNodes = new IOpenedDatasetNode[projectModel.nodes.Length];
            for (int i = 0; i < newNodes.Length; i += 1) {
                newNodes[i] = changeToReflectXerFileLoadResults(projectModel, parseResults, snapshotsToRemove, errorsToRemove, storageErrorsToAdd, mergeBuffer, dupedNodes, nextNodeId, projectModel.nodes[i]);
            }

            var inactiveIds = projectModel.inactiveIds;
            foreach (var snapshotId in snapshotsToRemove) inactiveIds = inactiveIds.Remove(snapshotId);

            var storageErrors = projectModel.storageErrors;
            var dataErrors = projectModel.dataErrors;
            // Removals run before additions, so an id queued for both ends up holding the error
            // recorded in this pass.
            foreach (var errorId in errorsToRemove) {
                storageErrors = storageErrors.Remove(errorId);
                dataErrors = dataErrors.Remove(errorId);
            }
            foreach (var storageError in storageErrorsToAdd) {
                // F# Map.Add replaces an existing entry for the key, so a file that fails again
                // keeps only its latest error.
                storageErrors = storageErrors.Add(storageError.Item1, storageError.Item2);
            }

            // Stats come from the final nodes, inactive set and error maps, after all queued
            // changes are applied.
            var nodeStats = getNodeStats(newNodes, inactiveIds, storageErrors, dataErrors);
            return new OpenProjectModel(
                newNodes,
                inactiveIds,
                nextNodeId.contents,
                storageErrors,
                dataErrors,
                true,
                projectModel.name,
                projectModel.isBusy,
                projectModel.loadPending,
                projectModel.statusMsg,
                nodeStats,
                projectModel.storedDatasets,
                projectModel.selectedStoredDatasetIndex
            );
        }

        /// <summary>
        /// These separator properties forward to shared static state in the internal module;
        /// setting activeSeparatorChar changes it for every caller.
        /// </summary>
        internal static string directorySeparatorString => Internal.DatasetManagement.separatorStr;
        internal static char separatorChar => Internal.DatasetManagement.separatorCh;
        internal static char activeSeparatorChar {
            get => Internal.DatasetManagement.cwdChar;
            set => Internal.DatasetManagement.cwdChar = value;
        }
        internal static char[] pathSepChars => Internal.DatasetManagement.separatorChars;

        /// <summary>
        /// Guarantees a trailing separator: "C:\data" gets directorySeparatorString appended, while
        /// "C:\data\" or "C:/data/" comes back unchanged. The check uses the platform's two
        /// separator characters, the append uses the module's separator string.
        /// </summary>
        internal static string normalize(string folderPath) {
            if (folderPath.EndsWith(Path.DirectorySeparatorChar) || folderPath.EndsWith(Path.AltDirectorySeparatorChar))
                return folderPath;
            else
                return folderPath + directorySeparatorString;
        }

        /// <summary>
        /// Shows a multi-select file dialog filtered to .xer files. Returns Some with the chosen
        /// paths, or None (null) when the dialog is cancelled or nothing is chosen; ShowDialog
        /// yields a nullable bool, so only an explicit true counts.
        /// </summary>
        internal static FSharpOption<string[]> pickPrimaveraFiles(Unit unitVar0) {
            var selectionDialog = new OpenFileDialog {
                Multiselect = true,
                DefaultExt = ".xer",
                Filter = "XER files|*.xer",
            };
            var showDialogResult = selectionDialog.ShowDialog();
            if (showDialogResult == true && selectionDialog.FileNames.Length > 0) {
                return FSharpOption<string[]>.Some(selectionDialog.FileNames);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Fills the buffer with startSepIdx followed by the index of each later separator in path.
        /// For "C:\a\b\" from index 2 it holds 2, 4, 6; with ignoreTrailingSep the final 6 is
        /// dropped, leaving 2, 4, so the last entry comes right before the last name. startSepIdx
        /// is recorded even if the character there is not a separator. Clearing first lets one list
        /// be reused across paths.
        /// </summary>
        internal static void sepIndicesForPath(List<int> sepIndicesBuffer, string path, int startSepIdx, bool ignoreTrailingSep) {
            sepIndicesBuffer.Clear();
            var sepIdx = startSepIdx;
            while (sepIdx >= 0) {
                sepIndicesBuffer.Add(sepIdx);
                sepIdx = path.IndexOfAny(pathSepChars, sepIdx + 1);
            }
            if (ignoreTrailingSep && sepIndicesBuffer[sepIndicesBuffer.Count - 1] == path.Length - 1) {
                sepIndicesBuffer.RemoveAt(sepIndicesBuffer.Count - 1);
            }
        }

        /// <summary>
        /// Inserts a file path into a folder subtree, one path segment per recursion level: segment
        /// n lies between sepIndices[n] and sepIndices[n+1], and the text after the last index is
        /// the file name. For "C:\a\b\x.xer" with indices 2, 4, 6 and startSepNum 0, the levels
        /// match "a", then "b", then the file "x.xer". fileNodeId receives the id of the matching
        /// file, whether found or created.
        /// </summary>
        internal static OpenedFolder insertXerFileIntoFolder(FSharpRef<int> nextNodeId, FSharpRef<int> fileNodeId, OpenedFolder folder, string path, IReadOnlyList<int> sepIndices, int startSepNum) {
            if (startSepNum < sepIndices.Count - 1) {
                var startIdx = sepIndices[startSepNum] + 1;
                var folderName = path.AsSpan(startIdx, sepIndices[startSepNum + 1] - startIdx);
                var folderIndexOption = tryFindIndexOfFolderWithDisplayPath(folderName, folder.children);
                // An existing folder with this name is descended into; only the arrays of folders
                // on the way down to the change are copied.
                if (folderIndexOption is object) {
                    // Found a child folder corresponding to this one
                    var folderIndex = folderIndexOption.Value;
                    var child = (OpenedFolder)folder.children[folderIndex];
                    var resultChild = insertXerFileIntoFolder(nextNodeId, fileNodeId, child, path, sepIndices, startSepNum + 1);
                    // Nothing was added below, so this folder is reused as is.
                    if (object.ReferenceEquals(child, resultChild)) return folder;
                    var newChildren = ArrayModule.Copy(folder.children);
                    newChildren[folderIndex] = resultChild;
                    return new OpenedFolder(
                        nodeId: folder.nodeId,
                        normalizedPath: folder.normalizedPath,
                        displayPath: folder.displayPath,
                        children: newChildren
                    );
                }

                // Couldn't find a folder, so create the missing folders around a new XER file
                var xerFileToAdd = createXerFileWithIdAndChildren(nextNodeId, path, path.Substring(sepIndices[sepIndices.Count - 1] + 1));
                fileNodeId.contents = xerFileToAdd.nodeId;
                var nestedNode = nestInNewFolders(nextNodeId, path, sepIndices, startSepNum, xerFileToAdd);
                return new OpenedFolder(
                    nodeId: folder.nodeId,
                    normalizedPath: folder.normalizedPath,
                    displayPath: folder.displayPath,
                    children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, nestedNode, folder.children)
                );
            }

            var outermostStartIdx = sepIndices[startSepNum] + 1;
            var storageNameSpan = path.AsSpan(outermostStartIdx);
            // Only the file name remains; an existing file with the same display path is reused,
            // so adding a path twice returns the first node's id and leaves the tree unchanged.
            var xerFileOption = tryPickXerFileWithDisplayPath(storageNameSpan, folder.children);
            if (xerFileOption is object) {
                // Found an XER file corresponding to this one
                fileNodeId.contents = xerFileOption.Value.nodeId;
                return folder;
            }
            var xerFile = createXerFileWithIdAndChildren(nextNodeId, path, storageNameSpan.ToString());
            fileNodeId.contents = xerFile.nodeId;
            return new OpenedFolder(
                nodeId: folder.nodeId,
                normalizedPath: folder.normalizedPath,
                displayPath: folder.displayPath,
                children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, xerFile, folder.children)
            );
        }

        /// <summary>
        /// The same walk as insertXerFileIntoFolder, for a folder path that ends in a separator and
        /// whose sepIndices leave that trailing separator out. folderNodeId receives the id of the
        /// folder found or created, and unchanged subtrees come back by reference.
        /// </summary>
        internal static OpenedFolder insertFolderIntoFolder(FSharpRef<int> nextNodeId, FSharpRef<int> folderNodeId, OpenedFolder folder, string normalizedPath, IReadOnlyList<int> sepIndices, int startSepNum) {
            if (startSepNum < sepIndices.Count - 1) {
                var startIdx = sepIndices[startSepNum] + 1;
                var folderName = normalizedPath.AsSpan(startIdx, sepIndices[startSepNum + 1] - startIdx);
                var folderIndexOption = tryFindIndexOfFolderWithDisplayPath(folderName, folder.children);
                if (folderIndexOption is object) {
                    // Found a child folder corresponding to this one
                    var folderIndex = folderIndexOption.Value;
                    var child = (OpenedFolder)folder.children[folderIndex];
                    var resultChild = insertFolderIntoFolder(nextNodeId, folderNodeId, child, normalizedPath, sepIndices, startSepNum + 1);
                    if (object.ReferenceEquals(child, resultChild)) return folder;
                    var newChildren = ArrayModule.Copy(folder.children);
                    newChildren[folderIndex] = resultChild;
                    return new OpenedFolder(
                        nodeId: folder.nodeId,
                        normalizedPath: folder.normalizedPath,
                        displayPath: folder.displayPath,
                        children: newChildren
                    );
                }

                // The length normalizedPath.Length - lastSepIndex - 2 skips the separator before
                // the name and the trailing one after it: for "C:\a\b\" with indices 2, 4 this is
                // one character starting at 5, "b".
                var lastSepIndex = sepIndices[sepIndices.Count - 1];
                // Post-increment: the node takes the current counter value and the counter moves
                // on.
                var folderToAdd = new OpenedFolder(
                    nodeId: nextNodeId.contents++,
                    normalizedPath: normalizedPath,
                    displayPath: normalizedPath.Substring(lastSepIndex + 1, normalizedPath.Length - lastSepIndex - 2),
                    children: Array.Empty<IOpenedDatasetNode>()
                );
                folderNodeId.contents = folderToAdd.nodeId;
                var nestedNode = nestInNewFolders(nextNodeId, normalizedPath, sepIndices, startSepNum, folderToAdd);
                return new OpenedFolder(
                    nodeId: folder.nodeId,
                    normalizedPath: folder.normalizedPath,
                    displayPath: folder.displayPath,
                    children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, nestedNode, folder.children)
                );
            }

            var lastFolderStartIdx = sepIndices[startSepNum] + 1;
            // The length leaves out the trailing separator of the normalized path.
            var lastFolderSpan = normalizedPath.AsSpan(lastFolderStartIdx, normalizedPath.Length - lastFolderStartIdx - 1);
            // An existing folder of that name means nothing needs adding; its id is reported and
            // the tree stays as it was.
            if (tryPickFolderWithDisplayPath(lastFolderSpan, folder.children) is { } existingFolder) {
                // Found a folder corresponding to this one, making adding redundant
                folderNodeId.contents = existingFolder.Value.nodeId;
                return folder;
            }
            var fileFolder = new OpenedFolder(
                nodeId: nextNodeId.contents++,
                normalizedPath: normalizedPath,
                displayPath: lastFolderSpan.ToString(),
                children: Array.Empty<IOpenedDatasetNode>()
            );
            folderNodeId.contents = fileFolder.nodeId;
            return new OpenedFolder(
                nodeId: folder.nodeId,
                normalizedPath: folder.normalizedPath,
                displayPath: folder.displayPath,
                children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, fileFolder, folder.children)
            );
        }

        /// <summary>
        /// Adds each path to the tree and then parses every XER file it added. A path counts as a
        /// folder if a directory exists there, or if nothing exists there and its stored kind is
        /// folder; a missing path of unknown kind is skipped. Existing folders are expanded to the
        /// XER files inside them, each added as its own node. The intermediate model keeps
        /// requireSave; refreshXerFiles then builds the final one.
        /// </summary>
        public static async Task<OpenProjectModel> addFilesAndFolders(
            (string, PathType)[] paths,
            OpenProjectModel projectModel) {
            // Each file node added here, paired with its path, for parsing at the end.
            var xerPathsToLoad = new List<Tuple<int, string>>();

            var newNodes = projectModel.nodes;
            var storageErrors = projectModel.storageErrors;

            var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);

            // One separator buffer and one id counter are threaded through every insertion.
            var sepIndexesBuffers = new List<int>();
            var movedNodeIds = new HashSet<int>();
            foreach (var (path, pathType) in paths) {
                // A path that is not there keeps the kind it was stored with; a missing file is reported by the refresh
                var isFolder = Directory.Exists(path) || (!File.Exists(path) && pathType.IsKnownAsFolder);
                if (!isFolder && !File.Exists(path) && pathType.IsUnknown) continue;
                if (isFolder) {
                    var added = new AddFolderToRootNodes(movedNodeIds, sepIndexesBuffers, nextNodeId, path).Invoke(newNodes);
                    newNodes = added.Item2;
                    // Checked after adding, so a missing folder still gets a node that carries its
                    // dirNotFoundError.
                    if (!Directory.Exists(path)) {
                        storageErrors = storageErrors.Add(added.Item1, Internal.DatasetManagement.dirNotFoundError);
                        continue;
                    }
                    foreach (var xerPath in await getXerFilesInFolder(path)) {
                        var addedFile = addFileNode(sepIndexesBuffers, nextNodeId, xerPath, newNodes);
                        newNodes = addedFile.Item2;
                        xerPathsToLoad.Add(new Tuple<int, string>(addedFile.Item1, xerPath));
                    }
                } else {
                    // A file path is queued even if it doesn't exist; the refresh turns that into
                    // a "File not found" error.
                    var added = addFileNode(sepIndexesBuffers, nextNodeId, path, newNodes);
                    newNodes = added.Item2;
                    xerPathsToLoad.Add(new Tuple<int, string>(added.Item1, path));
                }
            }

            var nodeStats = getNodeStats(
                newNodes,
                projectModel.inactiveIds,
                storageErrors,
                projectModel.dataErrors
            );

            var newProjectModel = new OpenProjectModel(
                newNodes,
                projectModel.inactiveIds,
                nextNodeId.contents,
                storageErrors,
                projectModel.dataErrors,
                projectModel.requireSave,
                projectModel.name,
                projectModel.isBusy,
                projectModel.loadPending,
                projectModel.statusMsg,
                nodeStats,
                projectModel.storedDatasets,
                projectModel.selectedStoredDatasetIndex
            );
            return await refreshXerFiles(xerPathsToLoad, newProjectModel);
        }

        /// <summary>
        /// Collects the id of node and every descendant, including snapshot ids under XER files, so
        /// they can be purged from the model's sets and maps.
        /// </summary>
        internal static void aggregateLoadedNodeIds(HashSet<int> removedIds, IOpenedDatasetNode node) {
            if (node is OpenedFolder folder) {
                removedIds.Add(folder.nodeId);
                foreach (var child in folder.children) aggregateLoadedNodeIds(removedIds, child);
            } else if (node is OpenedXerFile xerFile) {
                removedIds.Add(xerFile.nodeId);
                foreach (var project in xerFile.snapshots)
                    removedIds.Add(project.nodeId);
            } else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Removes the node with this id and everything under it. A root node is removed directly
        /// after its subtree's ids are collected; otherwise NodeRemover, given the removedIds set,
        /// searches inside the roots. nextNodeId is kept, so removed ids are not handed out again,
        /// and the model is marked as needing a save.
        /// </summary>
        public static OpenProjectModel removeNode(int id, OpenProjectModel projectModel) {
            var removedIds = new HashSet<int>();
            var rootNodeIdx = ArrayModule.TryFindIndex(FSharpFunc<IOpenedDatasetNode, bool>.FromConverter(node => node.Id == id), projectModel.nodes);
            IOpenedDatasetNode[] nodesWithDupedOneRemoved;

            if (rootNodeIdx is FSharpOption<int> indexOption) {
                var idx = indexOption.Value;
                aggregateLoadedNodeIds(removedIds, projectModel.nodes[idx]);
                nodesWithDupedOneRemoved = removeAt(idx, projectModel.nodes);
            } else {
                // also removes snapshots, and folders left empty
                nodesWithDupedOneRemoved = UtilFs.Collections.Array.choosev(new NodeRemover(id, removedIds), projectModel.nodes);
            }

            // Only ids not removed are kept, so no inactive flag or error outlives its node.
            var inactiveIds = SetModule.Filter(FSharpFunc<int, bool>.FromConverter(key => !removedIds.Contains(key)), projectModel.inactiveIds);
            var storageErrors = MapModule.Filter(FuncConvert.FromFunc<int, Tuple<string, string>, bool>((key, _) => !removedIds.Contains(key)), projectModel.storageErrors);
            var dataErrors = MapModule.Filter(FuncConvert.FromFunc<int, Tuple<string, string>, bool>((key, _) => !removedIds.Contains(key)), projectModel.dataErrors);
            var nodeStats = getNodeStats(nodesWithDupedOneRemoved, inactiveIds, storageErrors, dataErrors);
            return new OpenProjectModel(
                nodesWithDupedOneRemoved,
                inactiveIds,
                projectModel.nextNodeId,
                storageErrors,
                dataErrors,
                true,
                projectModel.name,
                projectModel.isBusy,
                projectModel.loadPending,
                projectModel.statusMsg,
                nodeStats,
                projectModel.storedDatasets,
                projectModel.selectedStoredDatasetIndex
            );
        }

        /// <summary>
        /// Collects every XER file's id and path, without regard to the inactive set.
        /// </summary>
        internal static void aggregateLoadingXersToRefresh(List<Tuple<int, string>> xersToRefresh, IOpenedDatasetNode node) {
            if (node is OpenedFolder folder) {
                foreach (var child in folder.children) aggregateLoadingXersToRefresh(xersToRefresh, child);
            } else if (node is OpenedXerFile xerFile) {
                xersToRefresh.Add(new Tuple<int, string>(xerFile.nodeId, xerFile.path));
            } else {
                throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Reparses every XER file in the model through refreshXerFiles.
        /// </summary>
        public static Task<OpenProjectModel> refreshAllXers(OpenProjectModel projectModel) {
            var xersToRefresh = new List<Tuple<int, string>>();
            foreach (var node in projectModel.nodes)
                aggregateLoadingXersToRefresh(xersToRefresh, node);
            return refreshXerFiles(xersToRefresh, projectModel);
        }

        /// <summary>
        /// Collects snapshots to load, skipping anything inactive: an inactive folder or file hides
        /// everything under it, an inactive snapshot only itself. Each entry carries the file id,
        /// snapshot id and project info.
        /// </summary>
        internal static void aggregateSnapshotsToLoad(OpenProjectModel projectModel, List<DelayCalculation.SnapshotToLoad> output, IOpenedDatasetNode node) {
            if (node is OpenedFolder folder) {
                if (projectModel.inactiveIds.Contains(folder.nodeId)) return;
                foreach (var child in folder.children)
                    aggregateSnapshotsToLoad(projectModel, output, child);
            } else if (node is OpenedXerFile xerFile) {
                if (projectModel.inactiveIds.Contains(xerFile.nodeId)) return;
                foreach (var project in xerFile.snapshots) {
                    if (projectModel.inactiveIds.Contains(project.nodeId)) continue;
                    output.Add(new DelayCalculation.SnapshotToLoad(
                        xerFile.nodeId,
                        project.nodeId,
                        project.projectInfo
                    ));
                }
            } else {
                throw new Exception("impossible");
            }
        }

        public static DelayCalculation.SnapshotToLoad[] getSnapshotsToLoad(OpenProjectModel projectModel) {
            var output = new List<DelayCalculation.SnapshotToLoad>();
            foreach (var node in projectModel.nodes)
                aggregateSnapshotsToLoad(projectModel, output, node);
            return output.ToArray();
        }

        /// <summary>
        /// Folds per-snapshot load failures into the data error map on a thread-pool task, skipping
        /// pairs with a null snapshot or failure. Node stats are recomputed and the model is marked
        /// as needing a save.
        /// </summary>
        public static Task<OpenProjectModel> mergeDataErrors(
            Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>[] snapshotErrors,
            OpenProjectModel projectModel)
        {
            return Task.Run(() => {
                var filterSnapshotErrorsSel = snapshotErrors.Where(a => a.Item1 is object && a.Item2 is object);
                var dataErrors = projectModel.dataErrors;
                foreach (var a in filterSnapshotErrorsSel) {
                    dataErrors = addLoadError(dataErrors, a);
                }

                var nodeStats = getNodeStats(projectModel.nodes, projectModel.inactiveIds, projectModel.storageErrors, dataErrors);
                var result = new OpenProjectModel(
                    projectModel.nodes,
                    projectModel.inactiveIds,
                    projectModel.nextNodeId,
                    projectModel.storageErrors,
                    dataErrors,
                    true,
                    projectModel.name,
                    projectModel.isBusy,
                    projectModel.loadPending,
                    projectModel.statusMsg,
                    nodeStats,
                    projectModel.storedDatasets,
                    projectModel.selectedStoredDatasetIndex
                );
                return result;
            });
        }

        /// <summary>
        /// Shared static debouncers; the two load debouncers wrap OpenProjectModel tasks, and the
        /// two save debouncers are keyed by Guid with delays of two and one and a half seconds.
        /// </summary>
        public static Da.Cs.TaskDebouncer<OpenProjectModel> loadDatasetsDebouncer { get; } = Da.Cs.TaskDebouncer<OpenProjectModel>.FSharpLoadTaskTimer(1000);
        public static Da.Cs.TaskDebouncer<OpenProjectModel> openStoredDatasetDebouncer { get; } = Da.Cs.TaskDebouncer<OpenProjectModel>.FSharpLoadTaskTimer(500);
        public static Da.Cs.TaskDebouncerByKey<Unit, Guid> saveStoredDatasetDebouncer { get; } =
                    Da.Cs.TaskDebouncerByKey<Unit, Guid>.FSharpSaveTaskTimer(TimeSpan.FromSeconds(2), null);
        public static Da.Cs.TaskDebouncerByKey<Unit, Guid> saveDatasetDebouncer { get; } =
            Da.Cs.TaskDebouncerByKey<Unit, Guid>.FSharpSaveTaskTimer(TimeSpan.FromMilliseconds(1500), null);
    }
}
