using System;
using System.Collections;
using System.Diagnostics;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da;

// The records and unions of the "Open Project" dialog that the module's versions use but none declares.
// The node records OpenedSnapshot, OpenedXerFile and OpenedFolder are declared in DatasetManagement.BindingsAndNodeRecords.cs.
public static partial class DatasetManagement
{
    /// <summary>What is known of a path to add: nothing (look at the disk), a folder, or a file.</summary>
    public sealed class PathType : FsUnion<PathType>
    {
        /// <summary>
        /// The constructor is private, so these three instances are the only values. Comparing Tag
        /// and comparing references agree.
        /// </summary>
        PathType(int tag, string name) : base(tag, name) { }
        public static class Tags { public const int Unknown = 0, KnownAsFolder = 1, KnownAsFile = 2; }
        public static PathType Unknown { get; } = new(Tags.Unknown, nameof(Unknown));
        public static PathType KnownAsFolder { get; } = new(Tags.KnownAsFolder, nameof(KnownAsFolder));
        public static PathType KnownAsFile { get; } = new(Tags.KnownAsFile, nameof(KnownAsFile));
        public bool IsUnknown => Tag == Tags.Unknown;
        public bool IsKnownAsFolder => Tag == Tags.KnownAsFolder;
        public bool IsKnownAsFile => Tag == Tags.KnownAsFile;
    }

    /// <summary>Counts over the active part of the node tree (getNodeStats): active snapshots, active nodes with a
    /// storage error (fatal), active snapshots with a data error (non-fatal), the snapshots sharing a data date with
    /// another one, the nodes that may be removed, and the title common to the snapshot names.</summary>
    public sealed record NodeStats(int NumPersistedSnapshots, int NumActiveNodesWithStorageErrors, int NumActiveSnapshotsWithDataErrors,
        FSharpSet<int> DuplicateSnapshotIds, FSharpSet<int> RemovableNodes, string CommonTitle) : FsRecord;

    /// <summary>An analysis set stored under the data folder (<c>folder</c> = <c>dataset_&lt;id&gt;</c>).</summary>
    public sealed record StoredDataset(Guid id, string folder, string name, DateTime created, DateTime lastAccessed) : FsRecord;

    /// <summary>The dialog's model. nodes: the roots of the tree (folders and XER files the user added);
    /// inactiveIds: the node ids (folders, files, snapshots) left out of the analysis; storageErrors / dataErrors:
    /// (title, message) by node id, for files or snapshots that could not be read / that failed to load;
    /// requireSave: the tree changed since it was stored; statusMsg: the running operation, if any;
    /// selectedStoredDatasetIndex: the stored set open in the dialog (None while a new set is made).</summary>
    public sealed record OpenProjectModel(
        IOpenedDatasetNode[] nodes,
        FSharpSet<int> inactiveIds,
        int nextNodeId,
        FSharpMap<int, Tuple<string, string>> storageErrors,
        FSharpMap<int, Tuple<string, string>> dataErrors,
        bool requireSave,
        string name,
        bool isBusy,
        bool loadPending,
        FSharpOption<string> statusMsg,
        NodeStats nodeStats,
        StoredDataset[] storedDatasets,
        FSharpOption<int> selectedStoredDatasetIndex) : FsRecord;

    public sealed partial class OpenedFolder : IOpenedDatasetNode
    {
        /// <summary>
        /// Node ids are the keys of inactiveIds, storageErrors and dataErrors.
        /// </summary>
        public int Id => _nodeId;

        public override string ToString() => $"OpenedFolder {_nodeId} {_normalizedPath}";

        /// <summary>
        /// Two folders with the same path but different ids are unequal. Children are compared
        /// structurally, down the whole subtree.
        /// </summary>
        public bool Equals(OpenedFolder obj) =>
            obj is not null && _nodeId == obj._nodeId && _normalizedPath == obj._normalizedPath && _displayPath == obj._displayPath
            && HashCompare.GenericEqualityERIntrinsic(_children, obj._children);

        public override bool Equals(object obj) => obj is OpenedFolder folder && Equals(folder);
        /// <summary>
        /// The comparer is ignored; the result is always that of Equals(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        /// <summary>
        /// HashCode.Combine is seeded per process, so this hash differs between runs and must not
        /// be stored.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(_nodeId, _normalizedPath, _displayPath, HashCompare.GenericHashIntrinsic(_children));
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    public partial class Msg
    {
        public static class Tags
        {
            /// <summary>
            /// The switch in update matches on these numbers, so a case must keep its number.
            /// </summary>
            public const int LoadDialog = 0, CancelDialog = 1, BrowseForFiles = 2, BrowseForFolder = 3, BrowseForFilesCompleted = 4,
                BrowseForFolderCompleted = 5, DropFiles = 6, RemoveNode = 7, SetNodeIsActive = 8, SetSnapshotIsActive = 9,
                OpenNewDataset = 10, OpenStoredDataset = 11, RequestQuickLoad = 12, RemoveStoredDataset = 13,
                RemoveStoredDatasetCompleted = 14, UpdateAnalysisSetName = 15, LoadDataset = 16, LoadDatasetSucceeded = 17,
                LoadDatasetFailed = 18, OperationCompleted = 19, OperationCompletedOrCanceled = 20, External = 21, NoOp = 22;
        }

        internal partial class LoadDatasetFailedDebugTypeProxy
        {
            /// <summary>
            /// Hides the raw field in the debugger so only the proxy's own view is shown.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal LoadDatasetFailed _obj;
            public LoadDatasetFailedDebugTypeProxy(LoadDatasetFailed obj) => _obj = obj;
        }
    }

    public abstract partial class ExternalMsg
    {
        public static class Tags { public const int CloseDialog = 0, DatasetLoaded = 1, ErrorOccurred = 2; }
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    public static partial class Persistence
    {
        /// <summary>A snapshot of a stored XER file: enough to recognise it (project id and data date) and
        /// whether it takes part in the analysis.</summary>
        public sealed record SerializedSnapshot(int ProjectId, string Name, DateTime? DataDate, bool IsActive) : FsRecord
        {
            /// <summary>
            /// ProjectId and IsActive are not nullable, so an absent member reads as 0 or false.
            /// Only Name and DataDate can be detected as missing.
            /// </summary>
            [JsonIgnore] public bool IsMissingData => Name == null || !DataDate.HasValue;
        }

        /// <summary>The <c>info</c> file of a stored analysis set.</summary>
        public sealed record SerializedDatasetInfo(Guid? Id, string Name, DateTime? Created, DateTime? LastAccessed) : FsRecord
        {
            /// <summary>
            /// All four members are nullable so that an absent JSON member can be told apart from a
            /// real value.
            /// </summary>
            [JsonIgnore] public bool IsMissingData => !Id.HasValue || Name == null || !Created.HasValue || !LastAccessed.HasValue;
        }

        /// <summary>The <c>files</c> file of a stored analysis set: the root folders and XER files to add again,
        /// the XER files found inside the folders with whether they are active, and the paths of the inactive
        /// folders (at any depth) and inactive root XER files.</summary>
        public sealed partial class SerializedDataset
        {
            /// <summary>
            /// Nullable so that a "files" file lacking an id is caught by IsMissingData.
            /// </summary>
            public Guid? id { get; }
            public string[] rootFolders { get; }
            public (string, SerializedSnapshot[])[] rootXerFiles { get; }
            public (string, bool?, SerializedSnapshot[])[] nestedXerFiles { get; }
            public string[] inactiveNestedFolders { get; }
        }
    }
}
