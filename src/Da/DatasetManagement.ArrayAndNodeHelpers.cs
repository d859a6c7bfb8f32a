/*
 * Provides helpers for a tree of opened dataset nodes (folders, .xer files and their snapshots).
 * It defines field-by-field orderings for NodeStats and StoredDataset, array edits that return new
 * arrays, and lookups by display path or snapshot id. getNodeStats passes each root to
 * determineErrorAndUnusedNodes, which fills lists and counters shared by reference. It then works
 * out duplicate snapshot ids, and a common title built from getCommonPrefix over the collected
 * names. mergeSnapshotsPersistedAndManifest merges two ordered snapshot sequences, keeping node
 * ids for matches, giving new ids to fresh entries and recording errors to add or remove.
 */
using Da.Shared;
using Microsoft.Collections.Extensions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Da;

public static partial class DatasetManagement
{
    /// <summary>
    /// Compares field by field: persisted snapshot count, then storage-error count, then the
    /// duplicate-id and removable-node sets using F# generic comparison, then the common title
    /// ordinally. The first nonzero result is returned; the data-error count is not consulted.
    /// </summary>
    internal static int compareNodeStats(NodeStats @this, NodeStats obj)
    {
        int result = @this.NumPersistedSnapshots.CompareTo(obj.NumPersistedSnapshots);
        if (result != 0) return result;

        result = @this.NumActiveNodesWithStorageErrors.CompareTo(obj.NumActiveNodesWithStorageErrors);
        if (result != 0) return result;

        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, @this.DuplicateSnapshotIds, obj.DuplicateSnapshotIds);
        if (result != 0) return result;

        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(LanguagePrimitives.GenericComparer, @this.RemovableNodes, obj.RemovableNodes);
        if (result != 0) return result;

        return String.CompareOrdinal(@this.CommonTitle, obj.CommonTitle);
    }

    /// <summary>
    /// Same field order as compareNodeStats, but the supplied comparer is used for the two set
    /// fields only; the counts and the title keep their fixed comparisons.
    /// </summary>
    internal static int compareNodeStatsWith(IComparer comp, NodeStats @this, NodeStats objTemp)
    {
        int result = @this.NumPersistedSnapshots.CompareTo(objTemp.NumPersistedSnapshots);
        if (result != 0) return result;

        result = @this.NumActiveNodesWithStorageErrors.CompareTo(objTemp.NumActiveNodesWithStorageErrors);
        if (result != 0) return result;

        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, @this.DuplicateSnapshotIds, objTemp.DuplicateSnapshotIds);
        if (result != 0) return result;

        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, @this.RemovableNodes, objTemp.RemovableNodes);
        if (result != 0) return result;

        return String.CompareOrdinal(@this.CommonTitle, objTemp.CommonTitle);
    }

    /// <summary>
    /// Orders by id, then folder, then name (both ordinal, so case-sensitive by char code), then
    /// created and lastAccessed dates.
    /// </summary>
    internal static int compareStoredDatasets(StoredDataset @this, StoredDataset obj)
    {
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, @this.id, obj.id);
        if (result != 0) return result;

        result = String.CompareOrdinal(@this.folder, obj.folder);
        if (result != 0) return result;

        result = String.CompareOrdinal(@this.name, obj.name);
        if (result != 0) return result;

        result = DateTime.Compare(@this.created, obj.created);
        if (result != 0) return result;

        return DateTime.Compare(@this.lastAccessed, obj.lastAccessed);
    }

    /// <summary>
    /// Same order as compareStoredDatasets, with the supplied comparer used only for the Guid id.
    /// </summary>
    internal static int compareStoredDatasetsWith(IComparer comp, StoredDataset @this, StoredDataset objTemp)
    {
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, @this.id, objTemp.id);
        if (result != 0) return result;

        result = String.CompareOrdinal(@this.folder, objTemp.folder);
        if (result != 0) return result;

        result = String.CompareOrdinal(@this.name, objTemp.name);
        if (result != 0) return result;

        result = DateTime.Compare(@this.created, objTemp.created);
        if (result != 0) return result;

        return DateTime.Compare(@this.lastAccessed, objTemp.lastAccessed);
    }

    /// <summary>
    /// Default stats with zero counts, empty sets and the same placeholder title that getNodeStats
    /// falls back to when no snapshot name is usable.
    /// </summary>
    public static NodeStats emptySnapshotInfo { get; } =
        new NodeStats(0, 0, 0, SetModule.Empty<int>(), SetModule.Empty<int>(), "[New Analysis Set]");

    public static OpenProjectModel emptyOpenProjectModel => Internal.DatasetManagement.emptyOpenProjectModel;

    /// Performance of Array.Concat seems to be horrible
    internal static T[] appendToArray<T>(T element, T[] array)
    {
        // Allocates one extra slot and copies into it, leaving the input untouched; appending 9 to
        // [1, 2] gives [1, 2, 9].
        T[] result = ArrayModule.ZeroCreate<T>(ArrayModule.Length(array) + 1);
        Array.Copy(array, result, array.Length);
        result[result.Length - 1] = element;
        return result;
    }

    internal static T[] insertAt<T>(int idx, T element, T[] array)
    {
        // idx must lie in 0..array.Length, otherwise Array.Copy throws; insertAt(1, 9, [1, 2, 3])
        // gives [1, 9, 2, 3].
        T[] result = ArrayModule.ZeroCreate<T>(ArrayModule.Length(array) + 1);

        Array.Copy(array, 0, result, 0, idx);
        result[idx] = element;
        // Everything from idx onward moves one slot right to make room for the new element.
        Array.Copy(array, idx, result, idx + 1, array.Length - idx);

        return result;
    }

    /// <summary>
    /// Expects array already sorted by comparer and keeps it sorted. The element goes before the
    /// first item that is not less than it, so it lands ahead of equal items: inserting 3 into [1,
    /// 3, 5] stops at i = 1 and gives [1, 3(new), 3, 5].
    /// </summary>
    internal static T[] insertIntoOrderedArray<T>(FSharpFunc<T, FSharpFunc<T, int>> comparer, T element, T[] array)
    {
        T[] result = ArrayModule.ZeroCreate<T>(ArrayModule.Length(array) + 1);

        int i = 0;
        while (i < array.Length && FSharpFunc<T, T>.InvokeFast(comparer, array[i], element) < 0)
        {
            result[i] = array[i];
            i = i + 1;
        }

        result[i] = element;

        // Copies the remaining items one position to the right, behind the inserted element.
        for (int j = i; j < array.Length; ++j)
        {
            result[j + 1] = array[j];
        }

        return result;
    }

    internal static T[] replaceArrayElement<T>(int idx, T element, T[] array)
    {
        // Copy first so callers holding the old array do not see the change.
        T[] new_array = ArrayModule.Copy(array);
        new_array[idx] = element;
        return new_array;
    }

    /// <summary>
    /// Scans only the given level, without descending into folder children. It returns the index of
    /// the first OpenedFolder whose displayPath matches ignoring case, or None when nothing
    /// matches; xer files are skipped.
    /// </summary>
    internal static FSharpOption<int> tryFindIndexOfFolderWithDisplayPath(ReadOnlySpan<char> displayPath, IOpenedDatasetNode[] nodes)
    {
        int idx = 0;
        int? result = null;

        // Testing result in the condition ends the scan at the first match.
        while (idx < nodes.Length && result == null)
        {
            IOpenedDatasetNode node = nodes[idx];

            switch (node)
            {
                case OpenedFolder folder when folder.displayPath.AsSpan().Equals(displayPath, StringComparison.OrdinalIgnoreCase):
                    result = idx;
                    break;
                default:
                    break;
            }

            ++idx;
        }

        return result.HasValue ? FSharpOption<int>.Some(result.Value) : null;
    }

    /// <summary>
    /// Same top-level, case-insensitive scan as tryFindIndexOfFolderWithDisplayPath, but returns
    /// the matching folder itself.
    /// </summary>
    internal static FSharpOption<OpenedFolder> tryPickFolderWithDisplayPath(ReadOnlySpan<char> displayPath, IOpenedDatasetNode[] nodes)
    {
        int idx = 0;
        FSharpOption<OpenedFolder> result = null;

        while (idx < nodes.Length && result == null)
        {
            IOpenedDatasetNode node = nodes[idx];

            switch (node)
            {
                case OpenedFolder folder when folder.displayPath.AsSpan().Equals(displayPath, StringComparison.OrdinalIgnoreCase):
                    result = FSharpOption<OpenedFolder>.Some(folder);
                    break;
                default:
                    break;
            }

            ++idx;
        }

        return result;
    }

    /// <summary>
    /// Same scan as tryPickFolderWithDisplayPath, but it matches OpenedXerFile nodes and ignores
    /// folders.
    /// </summary>
    internal static FSharpOption<OpenedXerFile> tryPickXerFileWithDisplayPath(ReadOnlySpan<char> displayPath, IOpenedDatasetNode[] nodes)
    {
        int idx = 0;
        FSharpOption<OpenedXerFile> result = null;

        while (idx < nodes.Length && result == null)
        {
            IOpenedDatasetNode node = nodes[idx];

            switch (node)
            {
                case OpenedXerFile xerFile when xerFile.displayPath.AsSpan().Equals(displayPath, StringComparison.OrdinalIgnoreCase):
                    result = FSharpOption<OpenedXerFile>.Some(xerFile);
                    break;
                default:
                    break;
            }

            ++idx;
        }

        return result;
    }

    /// <summary>
    /// Puts xer files before folders, and orders nodes of the same kind by displayPath with
    /// string.CompareTo, which is culture-sensitive, unlike the ordinal case-insensitive lookups
    /// above. Any other node combination compares as 0.
    /// </summary>
    internal static int compareOpenedDatasetNodes(IOpenedDatasetNode node1, IOpenedDatasetNode node2)
    {
        switch (node1)
        {
            case OpenedFolder folder1:
                switch (node2)
                {
                    case OpenedFolder folder2:
                        return folder1.displayPath.CompareTo(folder2.displayPath);
                    case OpenedXerFile _:
                        return 1;
                    default:
                        break;
                }
                break;
            case OpenedXerFile xerFile1:
                switch (node2)
                {
                    case OpenedXerFile xerFile2:
                        return xerFile1.displayPath.CompareTo(xerFile2.displayPath);
                    case OpenedFolder _:
                        return -1;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

        return 0;
    }

    /// <summary>
    /// Depth-first search: a folder recurses into its children in order and returns the first hit,
    /// while an xer file checks its own snapshots by nodeId. Any other node kind yields ValueNone.
    /// </summary>
    private static FSharpValueOption<OpenedSnapshot> findSnapshotInNode(int id, IOpenedDatasetNode node)
    {
        switch (node)
        {
            case OpenedFolder folder:
                for (int i = 0; i < folder.children.Length; ++i)
                {
                    FSharpValueOption<OpenedSnapshot> result = findSnapshotInNode(id, folder.children[i]);
                    if (result.IsSome) return result;
                }

                break;

            case OpenedXerFile xerFile:
                for (int i = 0; i < xerFile.snapshots.Length; ++i)
                {
                    if (xerFile.snapshots[i].nodeId == id)
                        return FSharpValueOption<OpenedSnapshot>.NewValueSome(xerFile.snapshots[i]);
                }

                break;
        }

        return FSharpValueOption<OpenedSnapshot>.ValueNone;
    }

    /// <summary>
    /// Lazily maps each root through findSnapshotInNode and hands that sequence to Seq.tryPickv
    /// with an identity chooser, so roots are searched in array order.
    /// </summary>
    internal static FSharpValueOption<OpenedSnapshot> tryGetSnapshot(int id, IOpenedDatasetNode[] rootNodes)
    {
        FSharpFunc<IOpenedDatasetNode, FSharpValueOption<OpenedSnapshot>> getSnapshot =
            FuncConvert.FromFunc<IOpenedDatasetNode, FSharpValueOption<OpenedSnapshot>>(node => findSnapshotInNode(id, node));

        return UtilFs.Collections.Seq.tryPickv<FSharpValueOption<OpenedSnapshot>, OpenedSnapshot>(
            FuncConvert.FromFunc<FSharpValueOption<OpenedSnapshot>, FSharpValueOption<OpenedSnapshot>>(v => v),
            SeqModule.Map(getSnapshot, rootNodes));
    }

    /// <summary>
    /// Returns the longest case-sensitive prefix shared by every string; an empty list gives "".
    /// </summary>
    internal static string getCommonPrefix(IReadOnlyList<string> strs)
    {
        if (strs.Count == 0)
        {
            return "";
        }

        // determine max acceptable length of result
        int result;
        {
            // Bounding the scan by the shortest length keeps strs[i][j] within range for every
            // string.
            int minLength = strs[0].Length;
            int n = strs.Count;
            for (int i = 1; i < n; ++i)
            {
                int length = strs[i].Length;
                minLength = minLength < length ? minLength : length;
            }

            result = minLength;
        }

        string s = strs[0];
        // Trace for ["abc", "abd"]: the bound is 3, j = 0 and 1 match, and at j = 2 'c' differs,
        // so keepOn is false and the result is "ab". For ["ab", "abc"] the loop ends at j = 1 with
        // keepOn true, giving "ab". A shortest length of 0 leaves j = -1 and returns "".
        int j = -1; // last index of matching common string
        bool keepOn = true;
        while (keepOn && j < result - 1)
        {
            j = j + 1;
            char c = s[j];
            int n = strs.Count;
            for (int i = 1; i < n && keepOn; ++i)
                keepOn = strs[i][j] == c;
        }

        if (keepOn)
        {
            return s.Substring(0, j + 1);
        }
        else
        {
            // On a mismatch, j points at the failing index, so the prefix is everything before it;
            // Math.Max covers a mismatch at index 0.
            return s.Substring(0, Math.Max(0, j));
        }
    }

    /// <summary>
    /// Classifies one node recursively and returns whether that node itself is removable, adding
    /// removable ids to removableNodes and updating the shared counters. Inactive or
    /// storage-errored folders and xer files are not descended into. Because each branch yields
    /// true when isRoot is set, every root ends up in removableNodes. Unknown node kinds throw.
    /// </summary>
    private static bool determineErrorAndUnusedNodes<TStorageError, TDataError>(
        FSharpSet<int> inactiveIds,
        FSharpMap<int, TStorageError> storageErrors,
        FSharpMap<int, TDataError> dataErrors,
        MultiValueDictionary<DateTime, int> activeIdsByDataDate,
        List<string> snapshotNames,
        List<int> removableNodes,
        ref int numActiveSnapshots,
        ref int numActiveNodesWithStorageErrors,
        ref int numActiveSnapshotsWithDataErrors,
        bool isRoot,
        IOpenedDatasetNode node)
    {
        bool isThisNodeRemovable;
        switch (node)
        {
            // An inactive node is removable only at root level; below the root it is skipped
            // quietly and contributes no counts.
            case OpenedFolder folder when inactiveIds.Contains(folder.Id):
                isThisNodeRemovable = isRoot;
                break;

            // A storage error counts once for the whole node and makes it removable at any depth.
            case OpenedFolder folder when storageErrors.ContainsKey(folder.Id):
                ++numActiveNodesWithStorageErrors;
                isThisNodeRemovable = true;
                break;

            case OpenedFolder folder:
                {
                    int removableSubNodes = 0;
                    foreach (IOpenedDatasetNode subNode in folder.children)
                    {
                        if (determineErrorAndUnusedNodes(
                                inactiveIds,
                                storageErrors,
                                dataErrors,
                                activeIdsByDataDate,
                                snapshotNames,
                                removableNodes,
                                ref numActiveSnapshots,
                                ref numActiveNodesWithStorageErrors,
                                ref numActiveSnapshotsWithDataErrors,
                                false,
                                subNode))
                        {
                            ++removableSubNodes;
                        }
                    }

                    // A folder is removable if it is a root, is empty, or has more than one child
                    // and all of them are removable; a folder whose single child is removable is
                    // kept.
                    isThisNodeRemovable =
                        isRoot || folder.children.Length == 0 ||
                        (
                            folder.children.Length > 1 && removableSubNodes == folder.children.Length
                        );
                }

                break;

            case OpenedXerFile xerFile when inactiveIds.Contains(xerFile.Id):
                isThisNodeRemovable = isRoot;
                break;

            case OpenedXerFile xerFile when storageErrors.ContainsKey(xerFile.Id):
                ++numActiveNodesWithStorageErrors;
                isThisNodeRemovable = true;
                break;

            case OpenedXerFile xerFile:
                foreach (OpenedSnapshot snapshot in xerFile.snapshots)
                {
                    // Inactive snapshots add nothing to the names, the date index or any count.
                    if (inactiveIds.Contains(snapshot.nodeId))
                        continue;

                    // Names feed the common title, and the data-date index feeds duplicate
                    // detection in getNodeStats.
                    snapshotNames.Add(snapshot.projectInfo.ProjectName);
                    activeIdsByDataDate.Add(snapshot.projectInfo.DataDate, snapshot.nodeId);

                    ++numActiveSnapshots;

                    // A storage error takes precedence: a snapshot with both kinds of error is
                    // counted only under storage errors and is marked removable.
                    if (storageErrors.ContainsKey(snapshot.nodeId))
                    {
                        removableNodes.Add(snapshot.nodeId);
                        ++numActiveNodesWithStorageErrors;
                    }
                    else if (dataErrors.ContainsKey(snapshot.nodeId))
                    {
                        ++numActiveSnapshotsWithDataErrors;
                    }
                }

                isThisNodeRemovable = isRoot;
                break;

            default:
                throw new Exception("impossible");
        }

        if (isThisNodeRemovable)
        {
            removableNodes.Add(node.Id);
        }

        return isThisNodeRemovable;
    }

    /// <summary>
    /// Walks every root as a root node, then builds NodeStats from the collected data. The
    /// persisted-snapshot count is the number of active snapshots found.
    /// </summary>
    internal static NodeStats getNodeStats<TStorageError, TDataError>(
        IOpenedDatasetNode[] roots,
        FSharpSet<int> inactiveIds,
        FSharpMap<int, TStorageError> storageErrors,
        FSharpMap<int, TDataError> dataErrors
    )
    {
        int numPersistedSnapshots = 0;
        int numActiveNodesWithStorageErrors = 0;
        int numActiveSnapshotsWithDataErrors = 0;
        MultiValueDictionary<DateTime, int> activeSnapshotIdsByDataDate = new();
        List<string> snapshotNames = new();
        List<int> removableNodes = new();

        // The local function captures the counters and collections declared above; its dataErrors
        // parameter shadows the outer one but receives the same map.
        FSharpSet<int> determineErrorAndUnusedNodes_(FSharpMap<int, TDataError> dataErrors)
        {
            foreach (IOpenedDatasetNode node in roots)
            {
                determineErrorAndUnusedNodes(
                    inactiveIds,
                    storageErrors,
                    dataErrors,
                    activeSnapshotIdsByDataDate,
                    snapshotNames,
                    removableNodes,
                    ref numPersistedSnapshots,
                    ref numActiveNodesWithStorageErrors,
                    ref numActiveSnapshotsWithDataErrors,
                    true,
                    node
                );
            }

            // Every snapshot that shares its data date with at least one other active snapshot is
            // included; two snapshots both dated on the same day contribute both of their ids.
            return
                new FSharpSet<int>(
                    activeSnapshotIdsByDataDate.Where(kv => kv.Value.Count > 1).SelectMany(kv => kv.Value));
        }

        FSharpSet<int> duplicateSnapshotIds = determineErrorAndUnusedNodes_(dataErrors);

        string commonPrefix = getCommonPrefix(snapshotNames);

        string commonTitle;
        {
            // The title is the common prefix of the active snapshot names. When the prefix ends in
            // whitespace, '_', '-' or '/', the backward search finds that last character itself,
            // so the title is the whole prefix.
            if (commonPrefix.Length > 0)
            {
                char lastChar = commonPrefix[commonPrefix.Length - 1];
                bool isSeparatorChar =
                    Char.IsWhiteSpace(lastChar)
                    || lastChar == '_'
                    || lastChar == '-'
                    || lastChar == '/';

                if (isSeparatorChar)
                {
                    FSharpOption<int> lastPos = SeqModule.TryFindIndexBack(
                        FuncConvert.FromFunc<char, bool>(c =>
                            Char.IsWhiteSpace(c)
                            || c == '^'
                            || c == '_'
                            || c == '-'
                            || c == '/'
                            || Char.IsPunctuation(c)),
                        commonPrefix
                    );

                    // A found position keeps everything up to and including that character; no
                    // position yields "".
                    commonTitle = lastPos switch
                    {
                        FSharpOption<int> o => commonPrefix.Substring(0, o.Value + 1),
                        _ => "",
                    };
                }
                else
                {
                    commonTitle = commonPrefix;
                }
            }
            else
            {
                commonTitle = "";
            }

            // An empty title falls back to the first name that is not null or whitespace, and then
            // to the placeholder; with no active snapshots the names list is empty, so the
            // placeholder is used.
            if (String.Equals(commonTitle, ""))
            {
                commonTitle = UtilFs.Option.getOrElse(
                    "[New Analysis Set]",
                    SeqModule.TryFind(FuncConvert.FromFunc<string, bool>(name => !String.IsNullOrWhiteSpace(name)), snapshotNames));
            }
        }

        // The removable ids are collected into a set, so any id added more than once appears only
        // once.
        return new NodeStats(
            numPersistedSnapshots,
            numActiveNodesWithStorageErrors,
            numActiveSnapshotsWithDataErrors,
            duplicateSnapshotIds,
            new FSharpSet<int>(removableNodes),
            commonTitle
        );
    }

    /// <summary>
    /// Each tuple pairs the same message in Chinese and English, with a brace-enclosed named
    /// placeholder in both.
    /// </summary>
    public static Tuple<string, string> snapshotNotFoundMsgs { get; } = new Tuple<string, string>(
                "'{ProjectId}' `.xer` 文件改动或损坏以至无法生成相应的快照。",
                "'{ProjectId}' `.xer` file changed or has invalid content which lead to the snapshot not being generated.");

    public static Tuple<string, string> fileNotFoundMsgs { get; } = new Tuple<string, string>(
                "文件 '{Path}' 不存在、发生改动或已经损坏。",
                "File '{Path}' not exists or changed or corrupted.");

    public static Tuple<string, string> folderNotFoundMsgs { get; } = new Tuple<string, string>(
                "文件夹 '{Path}' 不存在或已被删除。",
                "Folder '{Path}' not exists or deleted.");

    /// <summary>
    /// Merges like the merge step of a merge sort, so existing and fresh must both be ordered the
    /// way compareProjectInfos orders them. Example with nextNodeId 10, existing [A#5, C#6] and
    /// fresh [A, B]: A matches and keeps id 5 with the fresh info; C sorts after B, so B becomes
    /// #10 and nextNodeId becomes 11; fresh is then used up, so C#6 is kept and flagged. The result
    /// is [A#5, B#10, C#6].
    /// </summary>
    internal static OpenedSnapshot[] mergeSnapshotsPersistedAndManifest(
        OpenProjectModel projectModel,
        List<int> errorsToRemove,
        List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd,
        List<OpenedSnapshot> mergeBuffer,
        ref int nextNodeId,
        OpenedSnapshot[] existing,
        ProjectInfo[] fresh)
    {
        // The buffer is reused across calls, so it must be emptied first or earlier entries would
        // leak into this result.
        mergeBuffer.Clear();

        int i = 0;
        int j = 0;
        int numExisting = existing.Length;
        int numFresh = fresh.Length;

        while (i < numExisting || j < numFresh)
        {
            // Once existing is used up, every remaining fresh entry gets a new id, and nextNodeId
            // is advanced by the caller's reference.
            if (i == numExisting)
            {
                for (; j < numFresh; ++j)
                {
                    mergeBuffer.Add(new OpenedSnapshot(nextNodeId++, fresh[j]));
                }

                j = numFresh;
                continue;
            }

            // Once fresh is used up, the remaining existing snapshots are kept but flagged with a
            // snapshot-not-found storage error.
            if (j == numFresh)
            {
                for (; i < numExisting; ++i)
                {
                    mergeBuffer.Add(existing[i]);
                    storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(existing[i].nodeId, Internal.DatasetManagement.snapshotNotFoundError));
                }

                i = numExisting;
                continue;
            }

            OpenedSnapshot existingSnapshot = existing[i];
            ProjectInfo projectInfo = fresh[j];

            int compareResult = DatasetManagement.compareProjectInfos(existingSnapshot.projectInfo, projectInfo);

            // The existing snapshot sorts before the current fresh one, so it has no counterpart
            // in fresh and is kept but flagged.
            if (compareResult < 0)
            {
                mergeBuffer.Add(existingSnapshot);
                storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(existingSnapshot.nodeId, Internal.DatasetManagement.snapshotNotFoundError));
                ++i;
            }
            else if (compareResult == 0)
            {
                // A match keeps the old node id while taking the fresh project info.
                mergeBuffer.Add(new OpenedSnapshot(existingSnapshot.nodeId, projectInfo));

                // Any data or storage error on the matched id is scheduled for removal, but only
                // if one is actually recorded.
                if (projectModel.dataErrors.ContainsKey(existingSnapshot.nodeId) || projectModel.storageErrors.ContainsKey(existingSnapshot.nodeId))
                {
                    errorsToRemove.Add(existingSnapshot.nodeId);
                }

                ++i;
                ++j;
            }
            else
            {
                // The fresh entry has no existing counterpart, so it gets a new id.
                mergeBuffer.Add(new OpenedSnapshot(nextNodeId++, projectInfo));
                ++j;
            }
        }

        // The array is copied out so the caller is not tied to the shared buffer.
        return mergeBuffer.ToArray();
    }

    /// <summary>
    /// Fills the array from the back so the result keeps push order: after pushing a, b, c, popping
    /// 2 gives [b, c]. Stack.Pop throws if fewer than n nodes are present.
    /// </summary>
    internal static IOpenedDatasetNode[] tmpPopArray(Stack<IOpenedDatasetNode> tempNodeStack, int n)
    {
        IOpenedDatasetNode[] result = ArrayModule.ZeroCreate<IOpenedDatasetNode>(n);
        for (int i = n - 1; i >= 0; --i)
        {
            result[i] = tempNodeStack.Pop();
        }
        return result;
    }

    /// <summary>
    /// Drops the top n nodes without keeping them, and throws like tmpPopArray if the stack runs
    /// short.
    /// </summary>
    internal static void tmpPopDiscard(Stack<IOpenedDatasetNode> tempNodeStack, int n)
    {
        for (int i = 0; i < n; ++i)
        {
            tempNodeStack.Pop();
        }
    }
}
