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
                    anyChildChanged = anyChildChanged || !(object.ReferenceEquals(child, newChild));
                }

                if (anyChildChanged) {
                    return new OpenedFolder(
                        id: folder.id,
                        displayPath: folder.displayPath,
                        displayName: folder.displayName,
                        children: takeFromTempStack(tempNodeStack, folder.children.Length)
                    );
                } else {
                    discardFromTempStack(tempNodeStack, folder.children.Length);
                    return node;
                }
            } else if (node is OpenedXerFile xerFile) {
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
                throw new Exception("impossible");
            }
        }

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
            var loadXerFileResultOption = UtilFs.General.tryGetValue(parseResults, xerFile.id);
            if (loadXerFileResultOption.IsNone) {
                return node;
            }
            var loadXerFileResult = loadXerFileResultOption.Value;

            if (loadXerFileResult.IsError) {
                string loadErrorType, loadErrorMessage;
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
                storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(xerFile.id, loadErrorTuple));
                foreach (var snapshot in xerFile.snapshots) {
                    snapshotsToRemove.Add(snapshot.id);
                }
                if (xerFile.snapshots.Length == 0) {
                    return node;
                } else {
                    return new OpenedXerFile(xerFile.id, xerFile.storagePath, xerFile.displayName, Array.Empty<OpenedSnapshot>());
                }
            } else {
                var projectInfos = loadXerFileResult.ResultValue;

                // Successfully loaded
                if (projectModel.snapshotStorageErrors.ContainsKey(xerFile.id) || projectModel.snapshotBrowserErrors.ContainsKey(xerFile.id)) {
                    errorsToRemove.Add(xerFile.id);
                }

                Array.Sort(projectInfos, (x, y) => x.ProjectId.CompareTo(y.ProjectId));
                return new OpenedXerFile(xerFile.id, xerFile.storagePath, xerFile.displayName, mergeOpenedSnapshots(
                    projectModel, errorsToRemove, storageErrorsToAdd, mergeBuffer, nextNodeId, xerFile.snapshots, projectInfos));
            }
        }

        internal static async Task<OpenProjectModel> refreshXerFiles(IReadOnlyCollection<Tuple<int, string>> xerFiles, OpenProjectModel projectModel) {
            var parseResults = await Task.Run(() => xerFiles
                .AsParallel()
                .Select(fileInfo => {
                    var tupResult = projectInfosForPrimaveraFile(fileInfo.Item2);
                    return new Tuple<int, FSharpResult<ProjectInfo[], ParseProjectInfosError>>(fileInfo.Item1, tupResult);
                })
                .ToDictionary(result => result.Item1, result => result.Item2)
            );

            var dupedNodes = new Stack<IOpenedDatasetNode>();
            var snapshotsToRemove = new List<int>();
            var errorsToRemove = new List<int>();
            var storageErrorsToAdd = new List<Tuple<int, Tuple<string, string>>>();
            var mergeBuffer = new List<OpenedSnapshot>();
            var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);

            var newNodes = new IOpenedDatasetNode[projectModel.nodes.Length];
            for (int i = 0; i < newNodes.Length; i += 1) {
                newNodes[i] = changeToReflectXerFileLoadResults(projectModel, parseResults, snapshotsToRemove, errorsToRemove, storageErrorsToAdd, mergeBuffer, dupedNodes, nextNodeId, projectModel.nodes[i]);
            }

            var loadedSnapshots = projectModel.loadedSnapshots;
            foreach (var snapshotId in snapshotsToRemove) loadedSnapshots = loadedSnapshots.Remove(snapshotId);
            foreach (var errorId in errorsToRemove) loadedSnapshots = loadedSnapshots.Remove(errorId);

            var snapshotStorageErrors = projectModel.snapshotStorageErrors;
            var snapshotBrowserErrors = projectModel.snapshotBrowserErrors;
            foreach (var errorId in errorsToRemove) {
                snapshotStorageErrors = snapshotStorageErrors.Remove(errorId);
                snapshotBrowserErrors = snapshotBrowserErrors.Remove(errorId);
            }
            foreach (var storageError in storageErrorsToAdd) {
                snapshotStorageErrors = snapshotStorageErrors.Add(storageError.Item1, storageError.Item2);
            }

            var nodeStats = getNodeStats(newNodes, loadedSnapshots, snapshotStorageErrors, snapshotBrowserErrors);
            return new OpenProjectModel(
                newNodes,
                loadedSnapshots,
                nextNodeId.contents,
                snapshotStorageErrors,
                snapshotBrowserErrors,
                true,
                "Needs saving",
                projectModel.setDataDateStatus,
                FSharpList<string>.Empty,
                projectModel.selectionNodeStats,
                nodeStats,
                projectModel.renderAsHtml,
                projectModel.renderMinuteDelays
            );
        }

        internal static string directorySeparatorString => DatasetManagementGlobal.directorySeparatorString;
        internal static char separatorChar => DatasetManagementGlobal.separatorChar;
        internal static char activeSeparatorChar {
            get => DatasetManagementGlobal.activeSeparatorChar;
            set => DatasetManagementGlobal.activeSeparatorChar = value;
        }
        internal static char[] pathSepChars => DatasetManagementGlobal.pathSepChars;

        internal static string normalize(string folderPath) {
            if (folderPath.EndsWith(Path.DirectorySeparatorChar) || folderPath.EndsWith(Path.AltDirectorySeparatorChar))
                return folderPath;
            else
                return folderPath + directorySeparatorString;
        }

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

        internal static OpenedFolder insertXerFileIntoFolder(FSharpRef<int> nextNodeId, FSharpRef<int> fileNodeId, OpenedFolder folder, string path, IReadOnlyList<int> sepIndices, int startSepNum) {
            if (startSepNum < sepIndices.Count - 1) {
                var startIdx = sepIndices[startSepNum] + 1;
                var folderName = path.AsSpan(startIdx, sepIndices[startSepNum + 1] - startIdx);
                var folderIndexOption = tryFindIndexOfFolderWithDisplayPath(folderName, folder.children);
                if (folderIndexOption is object) {
                    // Found a child folder corresponding to this one
                    var folderIndex = folderIndexOption.Value;
                    var child = (OpenedFolder)folder.children[folderIndex];
                    var resultChild = insertXerFileIntoFolder(nextNodeId, fileNodeId, child, path, sepIndices, startSepNum + 1);
                    if (object.ReferenceEquals(child, resultChild)) return folder;
                    var newChildren = ArrayModule.Copy(folder.children);
                    newChildren[folderIndex] = resultChild;
                    return new OpenedFolder(
                        id: folder.id,
                        displayPath: folder.displayPath,
                        displayName: folder.displayName,
                        children: newChildren
                    );
                }

                // Couldn't find a folder, so create the missing folders around a new XER file
                var xerFileToAdd = createXerFileWithIdAndChildren(nextNodeId, path, path.Substring(sepIndices[sepIndices.Count - 1] + 1));
                fileNodeId.contents = xerFileToAdd.id;
                var nestedNode = nestInNewFolders(nextNodeId, path, sepIndices, startSepNum, xerFileToAdd);
                return new OpenedFolder(
                    id: folder.id,
                    displayPath: folder.displayPath,
                    displayName: folder.displayName,
                    children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, nestedNode, folder.children)
                );
            }

            var outermostStartIdx = sepIndices[startSepNum] + 1;
            var storageNameSpan = path.AsSpan(outermostStartIdx);
            var xerFileOption = tryPickXerFileWithDisplayPath(storageNameSpan, folder.children);
            if (xerFileOption is object) {
                // Found an XER file corresponding to this one
                fileNodeId.contents = xerFileOption.Value.id;
                return folder;
            }
            var xerFile = createXerFileWithIdAndChildren(nextNodeId, path, storageNameSpan.ToString());
            fileNodeId.contents = xerFile.id;
            return new OpenedFolder(
                id: folder.id,
                displayPath: folder.displayPath,
                displayName: folder.displayName,
                children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, xerFile, folder.children)
            );
        }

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
                        id: folder.id,
                        displayPath: folder.displayPath,
                        displayName: folder.displayName,
                        children: newChildren
                    );
                }

                var lastSepIndex = sepIndices[sepIndices.Count - 1];
                var folderToAdd = new OpenedFolder(
                    id: nextNodeId.contents++,
                    displayPath: normalizedPath,
                    displayName: normalizedPath.Substring(lastSepIndex + 1, normalizedPath.Length - lastSepIndex - 1),
                    children: Array.Empty<IOpenedDatasetNode>()
                );
                folderNodeId.contents = folderToAdd.id;
                var nestedNode = nestInNewFolders(nextNodeId, normalizedPath, sepIndices, startSepNum, folderToAdd);
                return new OpenedFolder(
                    id: folder.id,
                    displayPath: folder.displayPath,
                    displayName: folder.displayName,
                    children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, nestedNode, folder.children)
                );
            }

            var lastFolderStartIdx = sepIndices[startSepNum] + 1;
            var lastFolderSpan = normalizedPath.AsSpan(lastFolderStartIdx, normalizedPath.Length - lastFolderStartIdx - 1);
            if (tryPickFolderWithDisplayPath(lastFolderSpan, folder.children) is object) {
                // Found a folder corresponding to this one, making adding redundant
                folderNodeId.contents = folder.id;
                return folder;
            }
            var fileFolder = new OpenedFolder(
                id: nextNodeId.contents++,
                displayPath: normalizedPath,
                displayName: lastFolderSpan.ToString(),
                children: Array.Empty<IOpenedDatasetNode>()
            );
            folderNodeId.contents = fileFolder.id;
            return new OpenedFolder(
                id: folder.id,
                displayPath: folder.displayPath,
                displayName: folder.displayName,
                children: insertIntoOrderedArray<IOpenedDatasetNode>(compareByDisplayName, fileFolder, folder.children)
            );
        }

        public static async Task<OpenProjectModel> addFilesAndFolders(
            (string, PathType)[] paths,
            OpenProjectModel projectModel) {
            var xerPathsToLoad = new List<Tuple<int, string>>();

            var newNodes = projectModel.nodes.ToArray();

            const int outerFolderId = 0;
            if (newNodes.Length == 0) {
                newNodes = new IOpenedDatasetNode[]{new OpenedFolder(
                    id: outerFolderId,
                    displayPath: "",
                    displayName: "/",
                    children: Array.Empty<IOpenedDatasetNode>()
                )};
            }

            var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);

            var sepIndexesBuffers = new List<int>();
            foreach (var (path, pathType) in paths) {
                if (pathType.IsFile) {
                    var fileNodeId = new FSharpRef<int>(-1);
                    sepIndicesForPath(sepIndexesBuffers, path, path.IndexOfAny(pathSepChars), ignoreTrailingSep: false);
                    newNodes[0] = insertXerFileIntoFolder(nextNodeId, fileNodeId, (OpenedFolder)newNodes[0], path, sepIndexesBuffers, 0);

                    xerPathsToLoad.Add(new Tuple<int, string>(fileNodeId.contents, path));
                } else {
                    var normalizedPath = normalize(path);
                    var folderNodeId = new FSharpRef<int>(-1);
                    sepIndicesForPath(sepIndexesBuffers, normalizedPath, normalizedPath.IndexOfAny(pathSepChars), ignoreTrailingSep: true);
                    newNodes[0] = insertFolderIntoFolder(nextNodeId, folderNodeId, (OpenedFolder)newNodes[0], normalizedPath, sepIndexesBuffers, 0);
                }
            }

            var nodeStats = getNodeStats(
                newNodes,
                projectModel.loadedSnapshots,
                projectModel.snapshotStorageErrors,
                projectModel.snapshotBrowserErrors
            );

            var newProjectModel = new OpenProjectModel(
                newNodes,
                projectModel.loadedSnapshots,
                nextNodeId.contents,
                projectModel.snapshotStorageErrors,
                projectModel.snapshotBrowserErrors,
                projectModel.requireSave,
                projectModel.saveStatus,
                projectModel.setDataDateStatus,
                FSharpList<string>.Empty,
                NodeStats.Zero,
                nodeStats,
                projectModel.renderAsHtml,
                projectModel.renderMinuteDelays
            );
            return await refreshXerFiles(xerPathsToLoad, newProjectModel);
        }

        internal static void aggregateLoadedNodeIds(HashSet<int> removedIds, IOpenedDatasetNode node) {
            if (node is OpenedFolder folder) {
                removedIds.Add(folder.id);
                foreach (var child in folder.children) aggregateLoadedNodeIds(removedIds, child);
            } else if (node is OpenedXerFile xerFile) {
                removedIds.Add(xerFile.id);
                foreach (var project in xerFile.snapshots)
                    removedIds.Add(project.id);
            } else {
                throw new Exception("impossible");
            }
        }

        public static OpenProjectModel removeNode(int id, OpenProjectModel projectModel) {
            var removedIds = new HashSet<int>();
            var rootNodeIdx = ArrayModule.TryFindIndex(FSharpFunc<IOpenedDatasetNode, bool>.FromConverter(node => node.Id == id), projectModel.nodes);
            IOpenedDatasetNode[] nodesWithDupedOneRemoved;

            if (rootNodeIdx is FSharpOption<int> indexOption) {
                var idx = indexOption.Value;
                aggregateLoadedNodeIds(removedIds, projectModel.nodes[idx]);
                nodesWithDupedOneRemoved = removeAt(idx, projectModel.nodes);
            } else {
                FSharpValueOption<IOpenedDatasetNode> removeFromNode(IOpenedDatasetNode node) {
                    if (node.Id == id) {
                        aggregateLoadedNodeIds(removedIds, node);
                        return FSharpValueOption<IOpenedDatasetNode>.ValueNone;
                    } else if (node is OpenedFolder folder) {
                        var newChildren = UtilFs.Collections.Array.choosev<IOpenedDatasetNode, IOpenedDatasetNode>(
                            FSharpFunc<IOpenedDatasetNode, FSharpValueOption<IOpenedDatasetNode>>.FromConverter(removeFromNode),
                            folder.children);
                        return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(new OpenedFolder(
                            id: folder.id,
                            displayPath: folder.displayPath,
                            displayName: folder.displayName,
                            children: newChildren
                        ));
                    } else {
                        // OpenedXerFile
                        return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(node);
                    }
                }
                nodesWithDupedOneRemoved = UtilFs.Collections.Array.choosev<IOpenedDatasetNode, IOpenedDatasetNode>(
                    FSharpFunc<IOpenedDatasetNode, FSharpValueOption<IOpenedDatasetNode>>.FromConverter(removeFromNode),
                    projectModel.nodes);
            }

            var loadedSnapshots = SetModule.Filter(FSharpFunc<int, bool>.FromConverter(key => !removedIds.Contains(key)), projectModel.loadedSnapshots);
            var snapshotStorageErrors = MapModule.Filter(FuncConvert.FromFunc<int, Tuple<string, string>, bool>((key, _) => !removedIds.Contains(key)), projectModel.snapshotStorageErrors);
            var snapshotBrowserErrors = MapModule.Filter(FuncConvert.FromFunc<int, Tuple<string, string>, bool>((key, _) => !removedIds.Contains(key)), projectModel.snapshotBrowserErrors);
            var nodeStats = getNodeStats(nodesWithDupedOneRemoved, loadedSnapshots, snapshotStorageErrors, snapshotBrowserErrors);
            return new OpenProjectModel(
                nodesWithDupedOneRemoved,
                loadedSnapshots,
                projectModel.nextNodeId,
                snapshotStorageErrors,
                snapshotBrowserErrors,
                projectModel.requireSave,
                projectModel.requireSave ? projectModel.saveStatus : nodeStats.statusText,
                projectModel.setDataDateStatus,
                projectModel.selectedPaths,
                projectModel.selectionNodeStats,
                nodeStats,
                projectModel.renderAsHtml,
                projectModel.renderMinuteDelays
            );
        }

        internal static void aggregateLoadingXersToRefresh(List<Tuple<int, string>> xersToRefresh, IOpenedDatasetNode node) {
            if (node is OpenedFolder folder) {
                foreach (var child in folder.children) aggregateLoadingXersToRefresh(xersToRefresh, child);
            } else if (node is OpenedXerFile xerFile) {
                xersToRefresh.Add(new Tuple<int, string>(xerFile.id, xerFile.storagePath));
            } else {
                throw new Exception("impossible");
            }
        }

        public static Task<OpenProjectModel> refreshAllXers(OpenProjectModel projectModel) {
            var xersToRefresh = new List<Tuple<int, string>>();
            foreach (var node in projectModel.nodes)
                aggregateLoadingXersToRefresh(xersToRefresh, node);
            return refreshXerFiles(xersToRefresh, projectModel);
        }

        internal static void aggregateSnapshotsToLoad(OpenProjectModel projectModel, List<DelayCalculation.SnapshotToLoad> output, IOpenedDatasetNode node) {
            if (node is OpenedFolder folder) {
                if (projectModel.loadedSnapshots.Contains(folder.id)) return;
                foreach (var child in folder.children)
                    aggregateSnapshotsToLoad(projectModel, output, child);
            } else if (node is OpenedXerFile xerFile) {
                if (projectModel.loadedSnapshots.Contains(xerFile.id)) return;
                foreach (var project in xerFile.snapshots) {
                    if (projectModel.loadedSnapshots.Contains(project.id)) continue;
                    output.Add(new DelayCalculation.SnapshotToLoad(
                        xerFile.id,
                        project.id,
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

        public static Task<OpenProjectModel> mergeDataErrors(
            Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>[] snapshotErrors,
            OpenProjectModel projectModel)
        {
            return Task.Run(() => {
                var filterSnapshotErrorsSel = snapshotErrors.Where(a => a.Item1 is object && a.Item2 is object);
                var snapshotBrowserErrors = projectModel.snapshotBrowserErrors;
                foreach (var a in filterSnapshotErrorsSel) {
                    var fail = a.Item2;
                    string errName = null;
                    string errMessage = null;
                    if (fail is DelayCalculation.LoadFailure.BrowserError err1) {
                        errName = "Couldn't read data";
                        errMessage = err1.Item.Message;
                    } else if (fail is DelayCalculation.LoadFailure.WebServerError err2) {
                        var webError = err2.Item;
                        if (webError.IsNoResponse) {
                            errName = "No response";
                            errMessage = "While reading data";
                        } else if (webError is DelayCalculation.WebServerError.ServerError serverError) {
                            errName = serverError.Item1.ToString();
                            errMessage = "Webserver error: " + serverError.Item2;
                        } else if (webError is DelayCalculation.WebServerError.ClientError clientError) {
                            errName = clientError.Item1.ToString();
                            errMessage = "Client Error: " + clientError.Item2;
                        }
                    } else {
                        throw new Exception("impossible");
                    }
                    snapshotBrowserErrors = snapshotBrowserErrors.Add(a.Item1.projectId, new Tuple<string, string>(errName, errMessage));
                }

                var nodeStats = getNodeStats(projectModel.nodes, projectModel.loadedSnapshots, projectModel.snapshotStorageErrors, snapshotBrowserErrors);
                var result = new OpenProjectModel(
                    projectModel.nodes,
                    projectModel.loadedSnapshots,
                    projectModel.nextNodeId,
                    projectModel.snapshotStorageErrors,
                    snapshotBrowserErrors,
                    true,
                    "Needs saving",
                    projectModel.setDataDateStatus,
                    projectModel.selectedPaths,
                    projectModel.selectionNodeStats,
                    nodeStats,
                    projectModel.renderAsHtml,
                    projectModel.renderMinuteDelays
                );
                return result;
            });
        }

        public static Da.Cs.TaskDebouncer<OpenProjectModel> loadDatasetsDebouncer { get; } = Da.Cs.TaskDebouncer<OpenProjectModel>.FSharpLoadTaskTimer(1000);
        public static Da.Cs.TaskDebouncer<OpenProjectModel> openStoredDatasetDebouncer { get; } = Da.Cs.TaskDebouncer<OpenProjectModel>.FSharpLoadTaskTimer(500);
        public static Da.Cs.TaskDebouncerByKey<Unit, Guid> saveStoredDatasetDebouncer { get; } =
                    Da.Cs.TaskDebouncerByKey<Unit, Guid>.FSharpSaveTaskTimer(TimeSpan.FromSeconds(2), null);
        public static Da.Cs.TaskDebouncerByKey<Unit, Guid> saveDatasetDebouncer { get; } =
            Da.Cs.TaskDebouncerByKey<Unit, Guid>.FSharpSaveTaskTimer(TimeSpan.FromMilliseconds(1500), null);
    }
}
