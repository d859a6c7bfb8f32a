/*
 * Holds the function objects that drive edits of the opened-dataset tree: adding a folder path,
 * removing a node or snapshot, and the filters, matchers and comparers those edits pass to F#
 * array functions. AddFolderToRootNodes either inserts the folder into a matching root through
 * insertFolderIntoFolder, or builds a new root and uses MovedNodeChooser to pull in each folder or
 * XER root whose path starts with the new path, recording their ids so NotMovedNodeFilter can drop
 * them from the top level. The descendant paths of moved nodes are rewritten by the curried
 * ChildrenPathUpdater chains, which wrap updateChildrenObjectPaths. Several objects share mutable
 * state: a HashSet of ids, a List of separator indices and an FSharpRef id counter, so each must
 * be refilled or cleared before the next reader uses it. NodeRemover walks the tree recursively
 * and collects each dropped id into a set that the NotRemoved filters then consult.
 */
using Da.Shared;
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.IO;
using System.Diagnostics;
using UtilFs;

namespace Da
{
    public static partial class DatasetManagement
    {
        internal sealed partial class MovedNodeChooser :
            FSharpFunc<IOpenedDatasetNode, FSharpOption<IOpenedDatasetNode>> {
            /// <summary>
            /// Acts as the chooser for ArrayModule.Choose over the root nodes. Returning null is
            /// the F# None, so nodes outside the new folder's path are left out of the result.
            /// Matching folders and XER files come back as Some, with their ids recorded in
            /// movedNodeIds and their subtree paths updated.
            /// </summary>
            public override FSharpOption<IOpenedDatasetNode> Invoke(IOpenedDatasetNode node) {
                // rename opened folders
                if (node is OpenedFolder folder1 && folder1.normalizedPath.StartsWith(normalizedPath))
                {
                    var folder = folder1;
                    // The id is recorded first so that NotMovedNodeFilter, which runs later on the
                    // same set, removes this node from the top level. The result of Add is
                    // discarded because a repeated id changes nothing.
                    var _ = movedNodeIds.Add(folder.Id);
                    // Keeps the id, path and children. Only the display name shrinks to the last
                    // path segment, and the trailing separator is trimmed first because
                    // GetFileName returns an empty string for a path ending in one.
                    var newFolder = new OpenedFolder(nodeId: folder.Id,
                                                     normalizedPath: folder.normalizedPath,
                                                     displayPath: Path.GetFileName(Path.TrimEndingDirectorySeparator(folder.normalizedPath)),
                                                     children: folder.children);
                    // Refills the shared sepIndicesBuffer for this folder's path, starting at the
                    // last character of the new root path. This must happen right before the
                    // updater call below, because the next chooser call overwrites the same
                    // buffer.
                    DatasetManagement.sepIndicesForPath(sepIndicesBuffer, folder.normalizedPath, normalizedPath.Length - 1, true);
                    // InvokeFast applies four curried arguments: path, separator indices, subnode
                    // index 0 and the rebuilt folder. ChildrenPathUpdater is not an optimized
                    // multi-argument closure, so each argument passes through one Invoke of the
                    // wrapper chain down to the function built by updateChildrenObjectPaths.
                    return FSharpOption<IOpenedDatasetNode>.Some(
                            FSharpFunc<string, IReadOnlyList<int>>.InvokeFast<int, IOpenedDatasetNode, IOpenedDatasetNode>(
                                new ChildrenPathUpdater(nextNodeId), folder.normalizedPath, sepIndicesBuffer,
                                0, newFolder));
                }
                else if (node is OpenedXerFile { path: var xerFilePath } folder2 && xerFilePath.StartsWith(normalizedPath))
                {
                    var folder = folder2;
                    // Recorded for the same reason as for folders, so the XER file disappears from
                    // the top level once it sits under the new root.
                    var _ = movedNodeIds.Add(folder.Id);
                    // For XER files the display name comes from the current display path rather
                    // than the file path, and the snapshots are kept as they are.
                    var newFolder = new OpenedXerFile(nodeId: folder.Id,
                                                      path: folder.path,
                                                      displayPath: Path.GetFileName(folder.displayPath),
                                                      snapshots: folder.snapshots);
                    // Same buffer refill as for folders, but it reads the file path and passes
                    // false as the last argument.
                    DatasetManagement.sepIndicesForPath(sepIndicesBuffer, folder.path, normalizedPath.Length - 1, false);
                    // Uses the ChildrenPathUpdater2 chain, whose classes carry the same logic as
                    // the folder chain.
                    return FSharpOption<IOpenedDatasetNode>.Some(
                            FSharpFunc<string, IReadOnlyList<int>>.InvokeFast<int, IOpenedDatasetNode, IOpenedDatasetNode>(
                                new ChildrenPathUpdater2(nextNodeId), folder.path, sepIndicesBuffer,
                                0, newFolder));
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Predicate for ArrayModule.Filter that keeps nodes whose id is absent from movedNodeIds.
        /// It reads the shared set at call time, so its result is only meaningful after
        /// MovedNodeChooser has filled that set for the same operation.
        /// </summary>
        [Serializable]
        internal sealed class NotMovedNodeFilter :
            FSharpFunc<IOpenedDatasetNode, bool> {
            public HashSet<int> movedNodeIds;
            [DebuggerNonUserCode]
            internal NotMovedNodeFilter(HashSet<int> movedNodeIds) {
                this.movedNodeIds = movedNodeIds;
            }
            public override bool Invoke(IOpenedDatasetNode node) {
                return !movedNodeIds.Contains(item: node.Id);
            }
        }

        /// <summary>
        /// Adapts compareOpenedDatasetNodes to an F# two-argument closure for
        /// insertIntoOrderedArray. It holds no state, so the single Instance is reused for every
        /// call.
        /// </summary>
        [Serializable]
        internal sealed class NodeComparer :
            OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int> {
            [DebuggerNonUserCode]
            internal NodeComparer() {
            }
            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2) {
                return DatasetManagement.compareOpenedDatasetNodes(node1, node2);
            }

            internal static readonly NodeComparer Instance = new();
        }

        /// <summary>
        /// Adds a folder path to the root array and returns the id of the node standing for that
        /// folder, together with the resulting root array. That array is the input array itself
        /// when nothing changed. movedNodeIds and sepIndicesBuffer are scratch state overwritten
        /// during a call, and nextNodeId is the counter that new node ids come from.
        /// </summary>
        [Serializable]
        internal sealed class AddFolderToRootNodes :
            FSharpFunc<IOpenedDatasetNode[], Tuple<int, IOpenedDatasetNode[]>> {
            public HashSet<int> movedNodeIds;
            public List<int> sepIndicesBuffer;
            public FSharpRef<int> nextNodeId;
            public string path;
            [DebuggerNonUserCode]
            internal AddFolderToRootNodes(HashSet<int> movedNodeIds, List<int> sepIndicesBuffer, FSharpRef<int> nextNodeId, string path) {
                this.movedNodeIds = movedNodeIds;
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.nextNodeId = nextNodeId;
                this.path = path;
            }
            public override Tuple<int, IOpenedDatasetNode[]> Invoke(IOpenedDatasetNode[] rootNodes) {
                // All matching below uses the normalized form. The original path is kept only for
                // the new root's display name.
                var normalizedPath = normalize(path);

                // Looks for a root that RootPathMatcher accepts for the normalized path. If one is
                // found, the folder goes inside that root instead of becoming a new root.
                var toRenameRootNodeIndexOpt = ArrayModule.TryFindIndex(new RootPathMatcher(normalizedPath), rootNodes);

                if (toRenameRootNodeIndexOpt != null)
                {
                    var toRenameRootNodeIndex = toRenameRootNodeIndexOpt.Value;
                    // The cast requires the matched root to be an OpenedFolder. Any other node
                    // kind here throws InvalidCastException.
                    var toRenameRootNode = (OpenedFolder)rootNodes[toRenameRootNodeIndex];
                    // Adding a folder that is already open as this exact root does nothing. Its id
                    // is returned and the array is left as is.
                    if (string.Equals(toRenameRootNode.normalizedPath, normalizedPath))
                        return new Tuple<int, IOpenedDatasetNode[]>(toRenameRootNode.Id, rootNodes);

                    // Fills the shared buffer with the separator indices of the new path, starting
                    // at the last character of the root's path. insertFolderIntoFolder consumes it
                    // from subnode index 0.
                    DatasetManagement.sepIndicesForPath(sepIndicesBuffer, normalizedPath, toRenameRootNode.normalizedPath.Length - 1, true);
                    // insertFolderIntoFolder writes the resulting folder id here. If it does not,
                    // the caller receives -1.
                    var holder = new FSharpRef<int>(-1);

                    var newNode = insertFolderIntoFolder(nextNodeId, holder, toRenameRootNode, normalizedPath, sepIndicesBuffer, 0);

                    // This test uses reference equality, not structural equality. When
                    // insertFolderIntoFolder returns the very same root object, the tree is
                    // unchanged, so the original array is returned without copying.
                    if (FSharpFunc<OpenedFolder, OpenedFolder>.InvokeFast(General.isSameObject<OpenedFolder>(), toRenameRootNode, newNode))
                        return new Tuple<int, IOpenedDatasetNode[]>(holder.Value, rootNodes);

                    var toRenameRootNodeId = holder.Value;
                    IOpenedDatasetNode newRootNodeO = newNode;
                    // copy array in only one step, without updating it in place and then cloning
                    IOpenedDatasetNode[] newRootNodes = ArrayModule.Copy(rootNodes);
                    // Only the slot of the changed root is replaced. The other roots are shared
                    // with the input array, and the caller's array is not modified.
                    newRootNodes[toRenameRootNodeIndex] = newRootNodeO;

                    return new Tuple<int, IOpenedDatasetNode[]>(toRenameRootNodeId, newRootNodes);
                }

                // The set is reused across calls, so ids from an earlier call must be cleared
                // before MovedNodeChooser records the nodes captured by this new root.
                movedNodeIds.Clear();
                // Choose runs eagerly and fills movedNodeIds as a side effect, and the kept nodes,
                // with rewritten paths, become the children of the new root. Example: for
                // normalized path P and roots with paths P+"x", P+"y" and Q, the first two move
                // under the new root and only Q stays at the top level.
                var newSubnodes =
                    ArrayModule.Choose(new MovedNodeChooser(movedNodeIds, sepIndicesBuffer, nextNodeId, normalizedPath),
                                       rootNodes);
                // The new root's id is taken after Choose, because the path updaters hold the same
                // nextNodeId and may take ids from it. The counter is then advanced by one so the
                // next node gets a fresh id.
                var newRootId = nextNodeId.Value;
                nextNodeId.Value = nextNodeId.Value + 1;
                // Unlike moved folders, the new root displays the whole path as the caller gave
                // it, trimmed only of a trailing separator. normalizedPath is still used for
                // matching.
                var newRoot = new OpenedFolder(nodeId: newRootId, normalizedPath: normalizedPath, displayPath: Path.TrimEndingDirectorySeparator(path), children: newSubnodes);
                var newFolderId = newRoot.Id;
                // This must run after Choose. It removes exactly the nodes just recorded, so each
                // moved node appears once, under the new root.
                IOpenedDatasetNode[] filteredSubnodes = ArrayModule.Filter(new NotMovedNodeFilter(movedNodeIds), rootNodes);
                // The new root is placed among the remaining roots in compareOpenedDatasetNodes
                // order, so a sorted root array stays sorted.
                return new Tuple<int, IOpenedDatasetNode[]>(newFolderId, DatasetManagement.insertIntoOrderedArray<IOpenedDatasetNode>(NodeComparer.Instance, newRoot, filteredSubnodes));
            }
        }

        /// <summary>
        /// Captures a directory path and lists each *.xer file beneath it, including those in
        /// subdirectories. The returned paths start with the given directory. Directory.GetFiles
        /// throws if the directory is missing or cannot be read.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class XerFileSearch {
            public string path;
            internal string[] Invoke() {
                return Directory.GetFiles(path, searchPattern: "*.xer",
                                          searchOption: SearchOption.AllDirectories);
            }
            public XerFileSearch(string path) {
                this.path = path;
            }
        }

        /// <summary>
        /// Innermost layer of the folder path-update chain. It forwards the node to the function
        /// that updateChildrenObjectPaths produced once path, separator indices and subnode index
        /// were applied, and returns the updated node.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdaterWithSubnodeIndex :
            FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> updater;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdaterWithSubnodeIndex(FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> updater) {
                this.updater = updater;
            }
            public override IOpenedDatasetNode Invoke(IOpenedDatasetNode node) {
                return this.updater.Invoke(node);
            }
        }

        /// <summary>
        /// Takes the subnode index and wraps the resulting node function, so the chain keeps one
        /// class per curried argument.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdaterWithSepIndices :
            FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> updater;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdaterWithSepIndices(FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> updater) {
                this.updater = updater;
            }
            public override FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> Invoke(int subnodeIndex) {
                FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeUpdater = this.updater.Invoke(subnodeIndex);
                return new ChildrenPathUpdaterWithSubnodeIndex(updater: nodeUpdater);
            }
        }

        /// <summary>
        /// Accepts the separator indices as IReadOnlyList&lt;int&gt; and passes them to an updater
        /// typed on IReadOnlyCollection&lt;int&gt;, which a list satisfies. This is the only type
        /// adaptation in the chain.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdaterWithPath :
            FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> updater;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdaterWithPath(FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> updater) {
                this.updater = updater;
            }
            public override FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> Invoke(IReadOnlyList<int> sepIndices) {
                FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> indexUpdater = this.updater.Invoke(sepIndices);
                return new ChildrenPathUpdaterWithSepIndices(updater: indexUpdater);
            }
        }

        /// <summary>
        /// Entry point of the chain used for moved folders. Given a path, it calls
        /// updateChildrenObjectPaths with the shared id counter, and the returned wrappers take the
        /// remaining arguments one at a time.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdater :
            FSharpFunc<string, FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>> {
            /// <summary>
            /// Shared by reference with AddFolderToRootNodes, so any ids taken during the update
            /// advance the same counter.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpRef<int> nextNodeId;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdater(FSharpRef<int> nextNodeId) {
                this.nextNodeId = nextNodeId;
            }
            public override FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> Invoke(string path) {
                FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> pathUpdater = updateChildrenObjectPaths(nextNodeId, path);
                return new ChildrenPathUpdaterWithPath(updater: pathUpdater);
            }
        }

        /// <summary>
        /// Same comparison as NodeComparer, with its own stateless singleton.
        /// </summary>
        [Serializable]
        internal sealed class NodeComparer2 :
            OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int> {
            [DebuggerNonUserCode]
            internal NodeComparer2() {
            }
            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2) {
                return DatasetManagement.compareOpenedDatasetNodes(node1: node1, node2: node2);
            }

            internal static readonly NodeComparer2 Instance = new();
        }

        /// <summary>
        /// Same comparison as NodeComparer, with its own stateless singleton.
        /// </summary>
        [Serializable]
        internal sealed class NodeComparer3 :
            OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int> {
            [DebuggerNonUserCode]
            internal NodeComparer3() {
            }
            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2) {
                return DatasetManagement.compareOpenedDatasetNodes(node1: node1, node2: node2);
            }

            internal static readonly NodeComparer3 Instance = new();
        }

        /// <summary>
        /// Innermost layer of the XER-file chain. It forwards the node exactly as
        /// ChildrenPathUpdaterWithSubnodeIndex does.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdaterWithSubnodeIndex2 :
            FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> updater;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdaterWithSubnodeIndex2(FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> updater) {
                this.updater = updater;
            }
            public override IOpenedDatasetNode Invoke(IOpenedDatasetNode node) {
                return this.updater.Invoke(node);
            }
        }

        /// <summary>
        /// Takes the subnode index for the XER-file chain and wraps the resulting node function.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdaterWithSepIndices2 :
            FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> updater;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdaterWithSepIndices2(FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> updater) {
                this.updater = updater;
            }
            public override FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> Invoke(int subnodeIndex) {
                FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode> nodeUpdater = this.updater.Invoke(subnodeIndex);
                return new ChildrenPathUpdaterWithSubnodeIndex2(updater: nodeUpdater);
            }
        }

        /// <summary>
        /// Passes the separator list to the IReadOnlyCollection-typed updater in the XER-file
        /// chain.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdaterWithPath2 :
            FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> updater;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdaterWithPath2(FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> updater) {
                this.updater = updater;
            }
            public override FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> Invoke(IReadOnlyList<int> sepIndices) {
                FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>> indexUpdater = this.updater.Invoke(sepIndices);
                return new ChildrenPathUpdaterWithSepIndices2(updater: indexUpdater);
            }
        }

        /// <summary>
        /// Entry point of the chain used for moved XER files. It builds its updater through
        /// updateChildrenObjectPaths, the same call the folder chain makes.
        /// </summary>
        [Serializable]
        internal sealed class ChildrenPathUpdater2 :
            FSharpFunc<string, FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>>> {
            /// <summary>
            /// Shares the id counter with the caller, just as in ChildrenPathUpdater.
            /// </summary>
            public FSharpRef<int> nextNodeId;
            [DebuggerNonUserCode]
            internal ChildrenPathUpdater2(FSharpRef<int> nextNodeId) {
                this.nextNodeId = nextNodeId;
            }
            public override FSharpFunc<IReadOnlyList<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> Invoke(string path) {
                FSharpFunc<IReadOnlyCollection<int>, FSharpFunc<int, FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode>>> pathUpdater = updateChildrenObjectPaths(nextNodeId, path);
                return new ChildrenPathUpdaterWithPath2(updater: pathUpdater);
            }
        }

        /// <summary>
        /// Same comparison as NodeComparer, with its own stateless singleton.
        /// </summary>
        [Serializable]
        internal sealed class NodeComparer4 :
            OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int> {
            [DebuggerNonUserCode]
            internal NodeComparer4() {
            }
            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2) {
                return DatasetManagement.compareOpenedDatasetNodes(node1: node1, node2: node2);
            }

            internal static readonly NodeComparer4 Instance = new();
        }

        /// <summary>
        /// Same comparison as NodeComparer, with its own stateless singleton.
        /// </summary>
        [Serializable]
        internal sealed class NodeComparer5 :
            OptimizedClosures.FSharpFunc<IOpenedDatasetNode, IOpenedDatasetNode, int> {
            [DebuggerNonUserCode]
            internal NodeComparer5() {
            }
            public override int Invoke(IOpenedDatasetNode node1, IOpenedDatasetNode node2) {
                return DatasetManagement.compareOpenedDatasetNodes(node1: node1, node2: node2);
            }

            internal static readonly NodeComparer5 Instance = new();
        }

        /// <summary>
        /// Matches a node by exact id. It looks only at the node itself, not its children, so a
        /// search using it covers one level of the tree.
        /// </summary>
        [Serializable]
        internal sealed class NodeIdMatcher :
            FSharpFunc<IOpenedDatasetNode, bool> {
            public int id;
            [DebuggerNonUserCode]
            internal NodeIdMatcher(int id) {
                this.id = id;
            }
            public override bool Invoke(IOpenedDatasetNode node) {
                return node.Id == id;
            }
        }

        /// <summary>
        /// Matches a snapshot by its nodeId. NodeRemover compares the same target id against both
        /// node ids and snapshot ids.
        /// </summary>
        [Serializable]
        internal sealed class SnapshotIdMatcher :
            FSharpFunc<OpenedSnapshot, bool> {
            public int id;
            [DebuggerNonUserCode]
            internal SnapshotIdMatcher(int id) {
                this.id = id;
            }
            public override bool Invoke(OpenedSnapshot snap) {
                return snap.nodeId == id;
            }
        }

        /// <summary>
        /// Removes the node or snapshot with the given id anywhere in a tree, and adds each id that
        /// leaves the tree to removedIds. It serves as its own chooser, so one instance recurses
        /// through all folder levels. Example: removing the only child of folder F leaves F with no
        /// subnodes, so F is dropped and its id recorded too, and this can repeat up the tree.
        /// </summary>
        [Serializable]
        internal sealed class NodeRemover :
            FSharpFunc<IOpenedDatasetNode, FSharpValueOption<IOpenedDatasetNode>> {
            public int id;
            public HashSet<int> removedIds;
            [DebuggerNonUserCode]
            internal NodeRemover(int id, HashSet<int> removedIds) {
                this.id = id;
                this.removedIds = removedIds;
            }
            public override FSharpValueOption<IOpenedDatasetNode> Invoke(IOpenedDatasetNode node) {
                // A folder that was already empty survives, because a folder is dropped only when
                // it had children and lost all of them.
                if (node is OpenedFolder { Id: var folderId, normalizedPath: var folderPath, displayPath: var folderName, children: var subnodes }) {
                    if (folderId == id) {
                        // Collects the ids under the removed node through aggregateLoadedNodeIds
                        // before the node is dropped by returning ValueNone.
                        aggregateLoadedNodeIds(removedIds, node);
                        return FSharpValueOption<IOpenedDatasetNode>.ValueNone;
                    }
                    else {
                        // This same remover is the chooser for the children, so the search
                        // continues through each subfolder and XER file.
                        var newSubnodes = UtilFs.Collections.Array.choosev(this, subnodes);
                        // if we're left with no subnodes, don't keep this folder opened
                        if (newSubnodes.Length == 0 && subnodes.Length > 0) {
                            _ = removedIds.Add(folderId);
                            return FSharpValueOption<IOpenedDatasetNode>.ValueNone;
                        }
                        // A new folder object is built even when no child changed, so reference
                        // equality cannot show whether anything was removed at this level.
                        return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(
                            new OpenedFolder(nodeId: folderId, normalizedPath: folderPath, displayPath: folderName, children: newSubnodes));
                    }
                }
                else if (node is OpenedXerFile { Id: var xerId, path: var xerPath, displayPath: var xerName, snapshots: var snapshots }) {
                    if (xerId == id) {
                        // Collects the ids under the removed XER file before dropping it, as for a
                        // folder.
                        aggregateLoadedNodeIds(removedIds, node);
                        return FSharpValueOption<IOpenedDatasetNode>.ValueNone;
                    }

                    // opt out is no modifications were done
                    var snapshotIndex = ArrayModule.TryFindIndex(new SnapshotIdMatcher(id), snapshots);
                    // The id is neither this file nor one of its snapshots, so the same node
                    // object is returned unchanged.
                    if (snapshotIndex == null)
                        return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(node);

                    // Only the snapshot id is recorded. The file stays open even if this was its
                    // last snapshot.
                    _ = removedIds.Add(id);
                    return FSharpValueOption<IOpenedDatasetNode>.NewValueSome(
                        new OpenedXerFile(nodeId: xerId, path: xerPath, displayPath: xerName, snapshots: removeAt(snapshotIndex.Value, snapshots)));
                }
                else
                    throw new Exception("impossible");
            }
        }

        /// <summary>
        /// Keeps ids not in removedIds, for filtering id collections once NodeRemover has filled
        /// the set.
        /// </summary>
        [Serializable]
        internal sealed class NotRemovedIdFilter :
            FSharpFunc<int, bool> {
            public HashSet<int> removedIds;
            [DebuggerNonUserCode]
            internal NotRemovedIdFilter(HashSet<int> removedIds) {
                this.removedIds = removedIds;
            }
            public override bool Invoke(int id) {
                return !removedIds.Contains(id);
            }
        }

        /// <summary>
        /// Two-argument predicate over an id and a pair of strings that decides by the id alone. It
        /// drops entries whose id NodeRemover recorded and ignores the string pair.
        /// </summary>
        [Serializable]
        internal sealed class NotRemovedEntryFilter :
            OptimizedClosures.FSharpFunc<int, Tuple<string, string>, bool> {
            public HashSet<int> removedIds;
            [DebuggerNonUserCode]
            internal NotRemovedEntryFilter(HashSet<int> removedIds) {
                this.removedIds = removedIds;
            }
            public override bool Invoke(int id, Tuple<string, string> entry) {
                return !removedIds.Contains(id);
            }
        }

        /// <summary>
        /// Behaves identically to NotRemovedEntryFilter, reading the same kind of shared removedIds
        /// set.
        /// </summary>
        [Serializable]
        internal sealed class NotRemovedEntryFilter2 :
            OptimizedClosures.FSharpFunc<int, Tuple<string, string>, bool> {
            public HashSet<int> removedIds;
            [DebuggerNonUserCode]
            internal NotRemovedEntryFilter2(HashSet<int> removedIds) {
                this.removedIds = removedIds;
            }
            public override bool Invoke(int id, Tuple<string, string> entry) {
                return !removedIds.Contains(id);
            }
        }
    }
}
