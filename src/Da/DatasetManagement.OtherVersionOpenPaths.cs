/*
 * Opens a batch of XER file paths into the project's tree of opened dataset nodes as an
 * asynchronous task step, then refreshes the affected files. OpenPathsStep creates state that the
 * later steps share by reference: a node id counter, the current root array, a separator index
 * buffer, and lists of files to refresh and storage errors to record. It runs OpenPathStep over
 * every path and only then runs RefreshXersStep, which turns that state into a new
 * OpenProjectModel. The other closures place one path in the tree: InsertXerPath finds the root
 * that covers it, WrapInFolder and BuildFolderChain wrap a node in one folder per path segment,
 * and the chain-builder classes let buildParentFolders take its arguments one at a time.
 */
using System;
using System.Collections.Generic;
using FSharp.Control.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Da.Shared;
using UtilFs;

namespace Da
{
    using PathsT = FSharpMap<int, Tuple<string, string>>;

    public static partial class DatasetManagement
    {
        internal sealed partial class RefreshXersStep : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>>
        {
            /// <summary>
            /// Every argument is a reference to state the preceding loop wrote into, so this step
            /// sees the final counter, root array and both lists rather than values captured when
            /// the step was built.
            /// </summary>
            internal RefreshXersStep(
                OpenProjectModel projectModel,
                FSharpRef<int> nextNodeId,
                List<Tuple<int, string>> xersToRefresh,
                List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd,
                FSharpRef<IOpenedDatasetNode[]> rootNodes
            )
            {
                this.projectModel = projectModel;
                this.nextNodeId = nextNodeId;
                this.xersToRefresh = xersToRefresh;
                this.storageErrorsToAdd = storageErrorsToAdd;
                this.rootNodes = rootNodes;
            }

            /// <summary>
            /// Merges the collected storage errors into the model's map and builds a new model from
            /// the accumulated roots and counter, carrying every other field over unchanged. It
            /// then hands that model to refreshXerFiles, whose task becomes the result of this
            /// step.
            /// </summary>
            public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar)
            {
                // Each (node id, error pair) from the list is folded with AddStorageError into a
                // map that starts as the model's current storageErrors, so errors recorded earlier
                // stay in place.
                var storageErrors = SeqModule.Fold<Tuple<int, Tuple<string, string>>, PathsT>(
                    AddStorageError.Instance,
                    projectModel.storageErrors,
                    storageErrorsToAdd
                );

                // Only rootNodes, nextNodeId and storageErrors differ from projectModel here; all
                // other constructor arguments are passed straight through from the old model.
                return TaskBuilder.Step<OpenProjectModel>.NewReturnFrom(
                    refreshXerFiles(
                        xersToRefresh,
                        new OpenProjectModel(
                            rootNodes.contents,
                            projectModel.projectPath,
                            nextNodeId.contents,
                            storageErrors,
                            projectModel.xmlErrors,
                            projectModel.disconnectedError,
                            projectModel.nextCommandId,
                            projectModel.undoableCommands,
                            projectModel.redoableCommands,
                            projectModel.currentlyExecutingCommands,
                            projectModel.selectedNodeId,
                            projectModel.expandedNodeIds,
                            projectModel.settings
                        )
                    )
                );
            }
        }

        /// <summary>
        /// Entry closure for opening several paths: it holds the paths, each with its PathType, and
        /// the model they are opened into.
        /// </summary>
        [Serializable]
        internal sealed class OpenPathsStep : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>>
        {
            public ValueTuple<string, PathType>[] paths;
            public OpenProjectModel projectModel;

            internal OpenPathsStep(ValueTuple<string, PathType>[] paths, OpenProjectModel projectModel)
            {
                this.paths = paths;
                this.projectModel = projectModel;
            }

            public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar)
            {
                // An empty batch returns the original model object untouched, so no new model is
                // built and no refresh runs.
                if (paths.Length == 0)
                    return TaskBuilder.Step<OpenProjectModel>.NewReturn(projectModel);

                // One counter is shared by every closure below, so ids handed out for folders and
                // files keep rising across all paths and continue from the model's nextNodeId.
                var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);
                // movedNodeIds and sepIndicesBuffer are created once per batch and given to the
                // per-path step, so the buffer is reused for every path instead of being allocated
                // each time.
                var movedNodeIds = new HashSet<int>();
                var sepIndicesBuffer = new List<int>();
                // These lists are filled during the loop and read afterwards by RefreshXersStep:
                // node ids paired with the paths to refresh, and storage errors to record.
                var xersToRefresh = new List<Tuple<int, string>>();
                var storageErrorsToAdd = new List<Tuple<int, Tuple<string, string>>>();
                // Starts as the model's root array; the loop may replace its contents with new
                // arrays, and RefreshXersStep builds the model from whatever it holds at the end.
                var rootNodes = new FSharpRef<IOpenedDatasetNode[]>(projectModel.rootNodes);

                // combine runs the whole loop before RefreshXersStep, so the refresh step reads
                // the state after every path has been handled; running it earlier would build the
                // model from the unchanged roots.
                return TaskBuilder.combine<OpenProjectModel>(
                    TaskBuilder.forLoop<ValueTuple<string, PathType>>(
                        paths,
                        new OpenPathStep(nextNodeId, movedNodeIds, sepIndicesBuffer, xersToRefresh, storageErrorsToAdd, rootNodes)
                    ),
                    new RefreshXersStep(projectModel, nextNodeId, xersToRefresh, storageErrorsToAdd, rootNodes)
                );
            }
        }

        /// <summary>
        /// Wraps a child node in one new folder for the path segment that lies between two
        /// separator indices of path.
        /// </summary>
        [Serializable]
        internal sealed class WrapInFolder : OptimizedClosures.FSharpFunc<Tuple<int, int>, IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpRef<int> nextNodeId;
            public string path;

            internal WrapInFolder(FSharpRef<int> nextNodeId, string path)
            {
                this.nextNodeId = nextNodeId;
                this.path = path;
            }

            /// <summary>
            /// Example: for path "C:/a/b/x.xer" with separators at 2, 4 and 6, the pair (2, 4)
            /// gives a folder whose path is "C:/a/" (everything up to and including index 4) and
            /// whose name is "a" (the characters strictly between the two separators).
            /// </summary>
            public override IOpenedDatasetNode Invoke(Tuple<int, int> tupledArg, IOpenedDatasetNode childNode)
            {
                var startSep = tupledArg.Item1;
                var endSep = tupledArg.Item2;
                // Reads the counter and then advances it, so each new folder takes the next free
                // id.
                var id = nextNodeId.contents;
                nextNodeId.contents = nextNodeId.contents + 1;
                return new OpenedFolder(
                    id,
                    path.Substring(0, endSep + 1),
                    path.Substring(startSep + 1, endSep - startSep - 1),
                    new IOpenedDatasetNode[] { childNode }
                );
            }
        }

        /// <summary>
        /// Builds the chain of folders lying between a given separator and the last separator of
        /// path, with node placed innermost.
        /// </summary>
        [Serializable]
        internal sealed class BuildFolderChain : OptimizedClosures.FSharpFunc<IReadOnlyCollection<int>, int, IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpRef<int> nextNodeId;
            public string path;

            internal BuildFolderChain(FSharpRef<int> nextNodeId, string path)
            {
                this.nextNodeId = nextNodeId;
                this.path = path;
            }

            /// <summary>
            /// sepIndices are character positions of separators in path in ascending order;
            /// startSepNum says how many of them to skip before the chain begins.
            /// </summary>
            public override IOpenedDatasetNode Invoke(IReadOnlyCollection<int> sepIndices, int startSepNum, IOpenedDatasetNode node)
            {
                // When the start is already the last separator, the node belongs directly under
                // it, so it is returned as is and no id is used.
                if (startSepNum == sepIndices.Count - 1)
                    return node;

                // Pairs consecutive separators from the start onward and folds from the back, so
                // the deepest folder is made first. For separators [2, 4, 6] and startSepNum 0 the
                // pairs are (2, 4) and (4, 6): folder "b" wraps node and takes id n, then folder
                // "a" wraps "b" and takes n + 1, and "a" is returned.
                return SeqModule.FoldBack<Tuple<int, int>, IOpenedDatasetNode>(
                    new WrapInFolder(nextNodeId, path),
                    SeqModule.Pairwise<int>(SeqModule.Skip<int>(startSepNum, sepIndices)),
                    node
                );
            }
        }

        /// <summary>
        /// Tests whether a root node covers path: a folder does when path begins with the folder's
        /// path, a XER file only when its path equals path exactly, and any other node kind never
        /// matches.
        /// </summary>
        [Serializable]
        internal sealed class NodeContainsPath : FSharpFunc<IOpenedDatasetNode, bool>
        {
            public string path;

            internal NodeContainsPath(string path)
            {
                this.path = path;
            }

            public override bool Invoke(IOpenedDatasetNode node)
            {
                switch (node)
                {
                    case OpenedFolder folder:
                        // When the folder path ends with a separator, as those built by
                        // WrapInFolder do, the prefix test matches entries inside the folder but
                        // not a sibling such as "C:/ab/" for folder "C:/a/".
                        return path.StartsWith(folder.path);
                    case OpenedXerFile xerFile:
                        return string.Equals(path, xerFile.path);
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Pairs an index found in rootNodes with the node at that index, so the caller gets both
        /// the slot to replace and the node to inspect.
        /// </summary>
        [Serializable]
        internal sealed class IndexedRootNode : FSharpFunc<int, Tuple<int, IOpenedDatasetNode>>
        {
            public IOpenedDatasetNode[] rootNodes;

            internal IndexedRootNode(IOpenedDatasetNode[] rootNodes)
            {
                this.rootNodes = rootNodes;
            }

            public override Tuple<int, IOpenedDatasetNode> Invoke(int idx)
            {
                return new(idx, rootNodes[idx]);
            }
        }

        /// <summary>
        /// Stateless adapter that exposes compareOpenedDatasetNodes as an F# function; the single
        /// shared Instance avoids allocating one per insert.
        /// </summary>
        [Serializable]
        internal sealed class CompareNodes : OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int>
        {
            internal CompareNodes()
            {
            }

            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
            {
                return compareOpenedDatasetNodes(node1, node2);
            }

            internal static readonly CompareNodes Instance = new CompareNodes();
        }

        /// <summary>
        /// Places one XER path into a root array and returns the id of the node for that path
        /// together with the resulting array, which is the original array when nothing had to
        /// change.
        /// </summary>
        [Serializable]
        internal sealed class InsertXerPath : FSharpFunc<IOpenedDatasetNode[], Tuple<int, IOpenedDatasetNode[]>>
        {
            /// <summary>
            /// The buffer is overwritten with separator positions for this path on each call.
            /// </summary>
            public List<int> sepIndicesBuffer;
            public FSharpRef<int> nextNodeId;
            public string path;

            internal InsertXerPath(List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string path)
            {
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.nextNodeId = nextNodeId;
                this.path = path;
            }

            public override Tuple<int, IOpenedDatasetNode[]> Invoke(IOpenedDatasetNode[] rootNodes)
            {
                // Only the first root that covers the path is used; the option is None when no
                // root does.
                var containingRoot = OptionModule.Map<int, Tuple<int, IOpenedDatasetNode>>(
                    new IndexedRootNode(rootNodes),
                    ArrayModule.TryFindIndex<IOpenedDatasetNode>(new NodeContainsPath(path), rootNodes)
                );

                if (containingRoot != null)
                {
                    var rootIdx = containingRoot.Value.Item1;
                    var rootNode = containingRoot.Value.Item2;

                    if (rootNode is OpenedFolder folder)
                    {
                        // Fills the shared buffer with separator positions, passing the index of
                        // the folder path's last character as the starting point;
                        // insertXerIntoFolder then reads the buffer starting at separator number
                        // 0.
                        findSeparatorIndices(sepIndicesBuffer, path, folder.path.Length - 1, false);
                        // Holds -1 until insertXerIntoFolder stores the id of the node that stands
                        // for path.
                        var insertedId = new FSharpRef<int>(-1);
                        var updatedFolder = insertXerIntoFolder(nextNodeId, insertedId, folder, path, sepIndicesBuffer, 0);

                        // Getting the same folder object back means the tree did not change, so
                        // the original array is returned without a copy.
                        if (FSharpFunc<OpenedFolder, OpenedFolder>.InvokeFast<bool>(General.isSameObject<OpenedFolder>(), folder, updatedFolder))
                            return new(insertedId.contents, rootNodes);

                        // The root array is not changed in place: it is copied and only the copy's
                        // slot is replaced, so anything still holding the old array keeps seeing
                        // the old tree.
                        var newRootNodes = ArrayModule.Copy<IOpenedDatasetNode>(rootNodes);
                        newRootNodes[rootIdx] = updatedFolder;
                        return new(insertedId.contents, newRootNodes);
                    }

                    // The path is already open as a root file, so its existing id is reported and
                    // nothing is inserted.
                    if (rootNode is OpenedXerFile existingXerFile)
                        return new(existingXerFile.id, rootNodes);
                }

                // No root covers the path, so the file becomes a new root; path is passed as both
                // path arguments, along with the shared counter.
                var xerFile = newOpenedXerFile(nextNodeId, path, path);
                // The new root goes into a fresh array, with CompareNodes giving the order.
                return new(
                    xerFile.id,
                    insertIntoOrderedArray<IOpenedDatasetNode>(CompareNodes.Instance, xerFile, rootNodes)
                );
            }
        }

        /// <summary>
        /// Like NodeContainsPath, but only folders can match; a XER file never counts as containing
        /// the path.
        /// </summary>
        [Serializable]
        internal sealed class FolderContainsPath : FSharpFunc<IOpenedDatasetNode, bool>
        {
            public string normalizedPath;

            internal FolderContainsPath(string normalizedPath)
            {
                this.normalizedPath = normalizedPath;
            }

            public override bool Invoke(IOpenedDatasetNode node)
            {
                if (node is OpenedFolder folder)
                    return normalizedPath.StartsWith(folder.path);
                return false;
            }
        }

        /// <summary>
        /// Last link of the chain started by PathFolderChainBuilder: it forwards the node to the
        /// function already bound to a path, a separator list and a start number, returning the
        /// built folder chain or the node itself.
        /// </summary>
        [Serializable]
        internal sealed class NodeFolderChainBuilder : FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> build;

            internal NodeFolderChainBuilder(FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> build)
            {
                this.build = build;
            }

            public override IOpenedDatasetNode Invoke(IOpenedDatasetNode node)
            {
                return build.Invoke(node);
            }
        }

        /// <summary>
        /// Binds the start separator number and returns the closure that still needs the node.
        /// </summary>
        [Serializable]
        internal sealed class StartSepFolderChainBuilder : FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>
        {
            public FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> build;

            internal StartSepFolderChainBuilder(FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> build)
            {
                this.build = build;
            }

            public override FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> Invoke(int startSepNum)
            {
                var next = build.Invoke(startSepNum);
                return new NodeFolderChainBuilder(next);
            }
        }

        /// <summary>
        /// Takes a List&lt;int&gt; where the wrapped function expects
        /// IReadOnlyCollection&lt;int&gt;, so a List buffer can be passed in directly.
        /// </summary>
        [Serializable]
        internal sealed class SepIndicesFolderChainBuilder : FSharpFunc<List<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>
        {
            public FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> build;

            internal SepIndicesFolderChainBuilder(FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> build)
            {
                this.build = build;
            }

            public override FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> Invoke(List<int> sepIndices)
            {
                var next = build.Invoke(sepIndices);
                return new StartSepFolderChainBuilder(next);
            }
        }

        /// <summary>
        /// Calls buildParentFolders with the shared counter and the path, then wraps the result so
        /// the separator list, start number and node can be supplied one call at a time: path, then
        /// list, then number, then node.
        /// </summary>
        [Serializable]
        internal sealed class PathFolderChainBuilder : FSharpFunc<string, FSharpFunc<List<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>>
        {
            public FSharpRef<int> nextNodeId;

            internal PathFolderChainBuilder(FSharpRef<int> nextNodeId)
            {
                this.nextNodeId = nextNodeId;
            }

            public override FSharpFunc<List<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> Invoke(string path)
            {
                // Every folder built through this chain draws its id from the same counter as the
                // rest of the batch.
                var next = buildParentFolders(nextNodeId, path);
                return new SepIndicesFolderChainBuilder(next);
            }
        }

        /// <summary>
        /// MoveNodeFolderChainBuilder, MoveStartSepFolderChainBuilder,
        /// MoveSepIndicesFolderChainBuilder and MovePathFolderChainBuilder have the same shape as
        /// the chain above: path, separator list, start number, node, ending in buildParentFolders.
        /// </summary>
        [Serializable]
        internal sealed class MoveNodeFolderChainBuilder : FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>
        {
            public FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> build;

            internal MoveNodeFolderChainBuilder(FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> build)
            {
                this.build = build;
            }

            public override IOpenedDatasetNode Invoke(IOpenedDatasetNode node)
            {
                return build.Invoke(node);
            }
        }

        [Serializable]
        internal sealed class MoveStartSepFolderChainBuilder : FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>
        {
            public FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> build;

            internal MoveStartSepFolderChainBuilder(FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> build)
            {
                this.build = build;
            }

            public override FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> Invoke(int startSepNum)
            {
                var next = build.Invoke(startSepNum);
                return new MoveNodeFolderChainBuilder(next);
            }
        }

        [Serializable]
        internal sealed class MoveSepIndicesFolderChainBuilder : FSharpFunc<List<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>
        {
            public FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> build;

            internal MoveSepIndicesFolderChainBuilder(FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> build)
            {
                this.build = build;
            }

            public override FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> Invoke(List<int> sepIndices)
            {
                var next = build.Invoke(sepIndices);
                return new MoveStartSepFolderChainBuilder(next);
            }
        }

        [Serializable]
        internal sealed class MovePathFolderChainBuilder : FSharpFunc<string, FSharpFunc<List<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>>
        {
            public FSharpRef<int> nextNodeId;

            internal MovePathFolderChainBuilder(FSharpRef<int> nextNodeId)
            {
                this.nextNodeId = nextNodeId;
            }

            public override FSharpFunc<List<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> Invoke(string path)
            {
                // Binds the path and the shared counter in buildParentFolders, then returns the
                // next link of the Move chain.
                var next = buildParentFolders(nextNodeId, path);
                return new MoveSepIndicesFolderChainBuilder(next);
            }
        }

        [Serializable]
        internal sealed partial class MoveNodeUnderPath : FSharpFunc<IOpenedDatasetNode, FSharpOption<IOpenedDatasetNode>>
        {
            /// <summary>
            /// State shared with the rest of the batch: ids of nodes moved so far, the reused
            /// separator buffer and the node id counter; normalizedPath is the path that nodes are
            /// placed under.
            /// </summary>
            public HashSet<int> movedNodeIds;
            public List<int> sepIndicesBuffer;
            public FSharpRef<int> nextNodeId;
            public string normalizedPath;

            internal MoveNodeUnderPath(HashSet<int> movedNodeIds, List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string normalizedPath)
            {
                this.movedNodeIds = movedNodeIds;
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.nextNodeId = nextNodeId;
                this.normalizedPath = normalizedPath;
            }
        }
    }
}
