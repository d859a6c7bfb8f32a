/*
 * Adds dataset paths (files and folders) to an open project's node tree, then parses XER files on
 * a background task and folds the results into a new immutable OpenProjectModel. ImportPath checks
 * each path on disk. A folder that exists gets a folder node plus one file node per XER file found
 * in it, and a file that exists gets a file node. A missing path of known type still gets a node
 * plus a not-found storage error, while a missing path of Unknown type is only logged. The import
 * closures share mutable state by reference: a ref cell for the next node id, a ref cell for the
 * root node array, a separator-index buffer, the list of XERs to refresh and the list of storage
 * errors, so each step sees what earlier steps changed. ParseXersThenBuildModel runs ParseXerFiles
 * on the thread pool and binds its results to BuildModelFromParseResults, which rebuilds the
 * legend maps and node stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Control.Tasks;
using Serilog;
using Da.Shared;
using ParseResults = System.Collections.Generic.Dictionary<int, Microsoft.FSharp.Core.FSharpResult<Primavera.ProjectInfo[], Primavera.XerParser.ParseProjectInfosError>>;

namespace Da {
    public static partial class DatasetManagement {
        // Add parsing info to the project model
        internal sealed partial class BuildModelFromParseResults : FSharpFunc<ParseResults, TaskBuilder.Step<OpenProjectModel>> {
            /// <summary>
            /// Passes every root node through addParsedInfoToNode, which fills the shared lists
            /// with added and removed node ids, storage errors to add and opened snapshots. It then
            /// derives the retained ids, both legend maps and the node stats from those lists. It
            /// returns an already completed step holding a new OpenProjectModel. Dialog states, the
            /// open request, user preferences and the auto-update flag are copied from projectModel
            /// unchanged.
            /// </summary>
            public override TaskBuilder.Step<OpenProjectModel> Invoke(ParseResults parseResults) {
                // A ref cell lets every addParsedInfoToNode call advance the same counter across
                // all roots; its final value becomes the new model's nextNodeId.
                var nextNodeId = new FSharpRef<int>(projectModel.nextNodeId);
                var addedNodeIds = new List<int>();
                var removedNodeIds = new List<int>();
                var storageErrorsToAdd = new List<Tuple<int, Tuple<string, string>>>();
                var openedSnapshots = new List<OpenedSnapshot>();
                // One stack instance is handed to every root's call rather than a new one per
                // root.
                var stack = new Stack<IOpenedDatasetNode>();

                // ConvertAll keeps the number and order of roots; each entry is whatever
                // addParsedInfoToNode returns for that root.
                var rootNodes = Array.ConvertAll<IOpenedDatasetNode, IOpenedDatasetNode>(projectModel.rootNodes, rootNode =>
                    addParsedInfoToNode(projectModel, parseResults, addedNodeIds, removedNodeIds, storageErrorsToAdd, openedSnapshots, stack, nextNodeId, rootNode));

                // Keeps the entries of openedXers that the IsNotAddedNodeId predicate, built from
                // addedNodeIds, accepts; this set is both stored in the model and passed to
                // getNodeStats.
                var retainedNodeIds = SetModule.Filter<int>(new IsNotAddedNodeId(addedNodeIds), projectModel.openedXers);

                // Old legend errors are filtered first, with a predicate that sees both added and
                // removed ids, and only then are the new errors folded in. Because of that order,
                // the errors collected during this pass never go through the filter.
                var storageErrsInLegend = SeqModule.Fold<Tuple<int, Tuple<string, string>>, FSharpMap<int, Tuple<string, string>>>(
                    AddStorageErrorToMap.Instance,
                    MapModule.Filter<int, Tuple<string, string>>(new IsStorageErrRetained(addedNodeIds, removedNodeIds), projectModel.storageErrsInLegend),
                    storageErrorsToAdd);

                // Unlike storage errors, entries for unexistent files are only filtered here; none
                // are added in this step.
                var unexistentFilesInLegend = MapModule.Filter<int, Tuple<string, string>>(
                    new IsUnexistentFileRetained(addedNodeIds, removedNodeIds), projectModel.unexistentFilesInLegend);

                var nodeStats = getNodeStats<Tuple<string, string>, Tuple<string, string>>(rootNodes, retainedNodeIds, storageErrsInLegend, unexistentFilesInLegend);

                // A locked path survives even when the stats report a newer one; for example, with
                // the lock set, a stored path A is kept although nodeStats points at B.
                var latestLocalSnapshotPath = projectModel.latestLocalSnapshotPathLocked
                    ? projectModel.latestLocalSnapshotPath
                    : nodeStats.latestLocalSnapshotPath;

                return TaskBuilder.Step<OpenProjectModel>.NewReturn(new OpenProjectModel(
                    rootNodes,
                    retainedNodeIds,
                    nextNodeId.contents,
                    storageErrsInLegend,
                    unexistentFilesInLegend,
                    projectModel.latestLocalSnapshotPathLocked,
                    latestLocalSnapshotPath,
                    projectModel.dirDialogState,
                    projectModel.filesDialogState,
                    projectModel.openProjectRequest,
                    nodeStats,
                    projectModel.userPreferences,
                    projectModel.autoUpdateWindowIsOpen));
            }
        }

        /// <summary>
        /// Holds the node id and path pairs to parse, together with the model that the parse
        /// results are merged into.
        /// </summary>
        internal sealed class ParseXersThenBuildModel : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>> {
            public IReadOnlyCollection<Tuple<int, string>> xerFiles;
            public OpenProjectModel projectModel;

            internal ParseXersThenBuildModel(IReadOnlyCollection<Tuple<int, string>> xerFiles, OpenProjectModel projectModel) {
                this.xerFiles = xerFiles;
                this.projectModel = projectModel;
            }

            public override TaskBuilder.Step<OpenProjectModel> Invoke(Unit unitVar) {
                // Task.Run moves the parsing off the calling context onto the thread pool.
                Task<ParseResults> parsing = Task.Run<ParseResults>(new Func<ParseResults>(new ParseXerFiles(xerFiles).Invoke));
                FSharpFunc<ParseResults, TaskBuilder.Step<OpenProjectModel>> buildModel = new BuildModelFromParseResults(projectModel);
                // The bind runs buildModel only after the parsing task completes, and feeds it
                // that task's dictionary.
                return TaskBuilder.BindS.op_GreaterGreaterEquals<ParseResults, OpenProjectModel>(TaskBuilder.BindS.Priority1, parsing).Invoke(buildModel);
            }
        }

        /// <summary>
        /// Exposes compareProjectInfos as a two-argument F# function; it holds no state, so the
        /// single Instance can be shared.
        /// </summary>
        internal sealed class CompareProjectInfosFunc : OptimizedClosures.FSharpFunc<Primavera.ProjectInfo, Primavera.ProjectInfo, int> {
            internal CompareProjectInfosFunc() {
            }

            public override int Invoke(Primavera.ProjectInfo projectInfo1, Primavera.ProjectInfo projectInfo2) {
                return compareProjectInfos(projectInfo1, projectInfo2);
            }

            internal static readonly CompareProjectInfosFunc Instance = new CompareProjectInfosFunc();
        }

        /// <summary>
        /// Calls initStringArrayOption with a null argument and returns its option unchanged.
        /// </summary>
        internal static class InitStringArrayOption {
            internal static FSharpOption<string[]> Invoke() {
                return initStringArrayOption(null);
            }
        }

        /// <summary>
        /// Calls initStringOption with a null argument and returns its option unchanged.
        /// </summary>
        internal static class InitStringOption {
            internal static FSharpOption<string> Invoke() {
                return initStringOption(null);
            }
        }

        /// <summary>Dataset path type.</summary>
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public sealed class PathType : IEquatable<PathType>, IStructuralEquatable, IComparable<PathType>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case tag: 0 is Unknown, 1 is KnownAsFolder, 2 is KnownAsFile. Equality, hashing and
            /// ordering read nothing else.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// The public case properties return these shared instances instead of allocating new
            /// ones.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly PathType _unique__Unknown = new PathType(0);

            /// <summary>No info was found on the path, so it may be a directory or a file.</summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static PathType Unknown
            {
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
                get
                {
                    return _unique__Unknown;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsUnknown
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 0;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly PathType _unique__KnownAsFolder = new PathType(1);

            /// <summary>Path existed at the time of check as a directory.</summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static PathType KnownAsFolder
            {
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return _unique__KnownAsFolder;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsKnownAsFolder
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 1;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly PathType _unique__KnownAsFile = new PathType(2);

            /// <summary>Path existed at the time of check as a file path.</summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static PathType KnownAsFile
            {
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
                get
                {
                    return _unique__KnownAsFile;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsKnownAsFile
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Tag == 2;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PathType(int _tag)
            {
                this._tag = _tag;
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _tag;
                }
            }

            [global::System.Runtime.CompilerServices.SpecialName]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Debugger display text uses F# structured formatting of the value.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PathType, string>>(
                new PrintfFormat<FSharpFunc<PathType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PathType, string>>(
                new PrintfFormat<FSharpFunc<PathType, string>, Unit, string, string, PathType>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by tag, so Unknown &lt; KnownAsFolder &lt; KnownAsFile. For example,
            /// KnownAsFile compared with Unknown gives 2 - 0 = 2, and equal tags give 0. A null
            /// argument makes the result 1.
            /// </summary>
            public int CompareTo(PathType obj)
            {
                if (this is PathType)
                {
                    if (obj is PathType)
                    {
                        int tag = this._tag;
                        int tag2 = obj._tag;
                        if (tag == tag2)
                        {
                            return 0;
                        }
                        return tag - tag2;
                    }
                    return 1;
                }
                if (obj is PathType)
                {
                    return -1;
                }
                return 0;
            }

            public int CompareTo(object obj)
            {
                // A null argument passes the cast and yields 1; an object of any other type makes
                // the cast throw InvalidCastException.
                return this.CompareTo((PathType)obj);
            }

            /// <summary>
            /// The comparer argument is not consulted; the result is the same tag difference as in
            /// the typed overload.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                PathType pathType = (PathType)obj;
                if (this is PathType)
                {
                    if (obj is PathType)
                    {
                        int tag = this._tag;
                        int tag2 = pathType._tag;
                        if (tag == tag2)
                        {
                            return 0;
                        }
                        return tag - tag2;
                    }
                    return 1;
                }
                if (obj is PathType)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The hash is the tag itself (0, 1 or 2), so equal cases always hash alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is PathType)
                {
                    int tag = this._tag;
                    return tag;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The comparer argument is not used; null or an object of another type gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this is PathType)
                {
                    PathType pathType = obj as PathType;
                    if (pathType is PathType)
                    {
                        int tag = this._tag;
                        int tag2 = pathType._tag;
                        return tag == tag2;
                    }
                    return false;
                }
                return obj is PathType == false;
            }

            public bool Equals(PathType obj)
            {
                if (this is PathType)
                {
                    if (obj is PathType)
                    {
                        int tag = this._tag;
                        int tag2 = obj._tag;
                        return tag == tag2;
                    }
                    return false;
                }
                return obj is PathType == false;
            }

            /// <summary>
            /// Anything that is not a PathType, null included, compares unequal before the typed
            /// Equals is reached.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                PathType pathType = obj as PathType;
                if (pathType is PathType)
                {
                    return this.Equals(pathType);
                }
                return false;
            }
        }

        /// <summary>
        /// Adds one file node per XER path found in a folder and queues the new node's id with the
        /// path, so the file is parsed later.
        /// </summary>
        internal sealed class AddXerFileNode : FSharpFunc<string, TaskBuilder.Step<Unit>> {
            public FSharpRef<int> nextNodeId;
            public List<int> sepIndicesBuffer;
            public List<Tuple<int, string>> xersToRefresh;
            public FSharpRef<IOpenedDatasetNode[]> rootNodes;

            internal AddXerFileNode(FSharpRef<int> nextNodeId, List<int> sepIndicesBuffer, List<Tuple<int, string>> xersToRefresh, FSharpRef<IOpenedDatasetNode[]> rootNodes) {
                this.nextNodeId = nextNodeId;
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.xersToRefresh = xersToRefresh;
                this.rootNodes = rootNodes;
            }

            public override TaskBuilder.Step<Unit> Invoke(string xerPath) {
                // addFileNode returns the new node's id together with the updated root array; the
                // id is what gets queued with the path.
                var added = addFileNode(sepIndicesBuffer, nextNodeId, xerPath).Invoke(rootNodes.contents);
                xersToRefresh.Add(new Tuple<int, string>(added.Item1, xerPath));
                // Writing the new array back before returning means the next path in the loop is
                // added to a tree that already holds this one.
                rootNodes.contents = added.Item2;
                return FSharp.Control.Tasks.V2.ContextSensitive.task.Zero();
            }
        }

        /// <summary>
        /// Runs once the folder scan has produced its XER paths: it adds the folder node, then the
        /// node for each file.
        /// </summary>
        internal sealed class AddFolderAndXerFiles : FSharpFunc<string[], TaskBuilder.Step<Unit>> {
            public FSharpRef<int> nextNodeId;
            public HashSet<int> movedNodeIds;
            public List<int> sepIndicesBuffer;
            public List<Tuple<int, string>> xersToRefresh;
            public FSharpRef<IOpenedDatasetNode[]> rootNodes;
            public string path;

            internal AddFolderAndXerFiles(FSharpRef<int> nextNodeId, HashSet<int> movedNodeIds, List<int> sepIndicesBuffer, List<Tuple<int, string>> xersToRefresh, FSharpRef<IOpenedDatasetNode[]> rootNodes, string path) {
                this.nextNodeId = nextNodeId;
                this.movedNodeIds = movedNodeIds;
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.xersToRefresh = xersToRefresh;
                this.rootNodes = rootNodes;
                this.path = path;
            }

            public override TaskBuilder.Step<Unit> Invoke(string[] xerFilePaths) {
                // The folder node's id is discarded, so the folder itself is neither queued for
                // parsing nor given a storage error.
                rootNodes.contents = addFolderNode(movedNodeIds, sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents).Item2;
                // forLoop invokes AddXerFileNode once per path, in array order; an empty array
                // adds only the folder node.
                return TaskBuilder.forLoop<string>(xerFilePaths, new AddXerFileNode(nextNodeId, sepIndicesBuffer, xersToRefresh, rootNodes));
            }
        }

        /// <summary>
        /// Imports one path, using its current state on disk first and falling back to the PathType
        /// supplied by the caller when the path is missing.
        /// </summary>
        internal sealed class ImportPath : FSharpFunc<ValueTuple<string, PathType>, TaskBuilder.Step<Unit>> {
            public FSharpRef<int> nextNodeId;
            public HashSet<int> movedNodeIds;
            public List<int> sepIndicesBuffer;
            public List<Tuple<int, string>> xersToRefresh;
            public List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd;
            public FSharpRef<IOpenedDatasetNode[]> rootNodes;

            internal ImportPath(FSharpRef<int> nextNodeId, HashSet<int> movedNodeIds, List<int> sepIndicesBuffer, List<Tuple<int, string>> xersToRefresh, List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd, FSharpRef<IOpenedDatasetNode[]> rootNodes) {
                this.nextNodeId = nextNodeId;
                this.movedNodeIds = movedNodeIds;
                this.sepIndicesBuffer = sepIndicesBuffer;
                this.xersToRefresh = xersToRefresh;
                this.storageErrorsToAdd = storageErrorsToAdd;
                this.rootNodes = rootNodes;
            }

            public override TaskBuilder.Step<Unit> Invoke(ValueTuple<string, PathType> pathAndType) {
                PathType pathType = pathAndType.Item2;
                string path = pathAndType.Item1;

                // Three states: Some true for a directory, Some false for a file, and None when
                // the path is missing or the check threw.
                FSharpOption<bool> isDirectory;
                try {
                    // Any exception, for example from GetAttributes on a path that cannot be read,
                    // is caught and treated the same as a missing path.
                    if (Directory.Exists(path) || File.Exists(path)) {
                        isDirectory = FSharpOption<bool>.Some((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory);
                    } else {
                        isDirectory = null;
                    }
                } catch (Exception) {
                    isDirectory = null;
                }

                // When the path exists, its real kind decides the branch and the caller's pathType
                // is ignored.
                if (isDirectory != null) {
                    if (isDirectory.Value) {
                        // Scanning the folder is asynchronous; adding the folder node and its
                        // files waits in the bound continuation.
                        Task<string[]> xerFilePaths = getXerFilesInFolder(path);
                        FSharpFunc<string[], TaskBuilder.Step<Unit>> addFolder = new AddFolderAndXerFiles(nextNodeId, movedNodeIds, sepIndicesBuffer, xersToRefresh, rootNodes, path);
                        return TaskBuilder.BindS.op_GreaterGreaterEquals<string[], Unit>(TaskBuilder.BindS.Priority1, xerFilePaths).Invoke(addFolder);
                    }

                    // An existing file gets a node and is queued for parsing, with no storage
                    // error.
                    var addedFile = addFileNode(sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents);
                    xersToRefresh.Add(new Tuple<int, string>(addedFile.Item1, path));
                    rootNodes.contents = addedFile.Item2;
                    return FSharp.Control.Tasks.V2.ContextSensitive.task.Zero();
                }

                // A missing path of Unknown type cannot be shown as a file or a folder, so nothing
                // is added and the only trace is a verbose log entry.
                if (pathType.Tag == 0) {
                    Log.Verbose<string>("Trying to import non-existent path {path} with Unkown path type", path);
                    return FSharp.Control.Tasks.V2.ContextSensitive.task.Zero();
                }

                // A missing path of known type still gets a node, so it stays in the tree, marked
                // by a storage error instead of being queued for parsing.
                Tuple<int, IOpenedDatasetNode[]> added;
                if (pathType.Equals(PathType.KnownAsFile, LanguagePrimitives.GenericEqualityComparer)) {
                    added = addFileNode(sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents);
                } else {
                    added = addFolderNode(movedNodeIds, sepIndicesBuffer, nextNodeId, path).Invoke(rootNodes.contents);
                }

                Tuple<string, string> notFoundMsgs;
                // Any type other than KnownAsFile gets the folder messages; for example, a deleted
                // path known as a folder gets a folder node plus folderNotFoundMsgs.
                if (pathType.Equals(PathType.KnownAsFile, LanguagePrimitives.GenericEqualityComparer)) {
                    notFoundMsgs = fileNotFoundMsgs;
                } else {
                    notFoundMsgs = folderNotFoundMsgs;
                }
                storageErrorsToAdd.Add(new Tuple<int, Tuple<string, string>>(added.Item1, notFoundMsgs));
                rootNodes.contents = added.Item2;
                return FSharp.Control.Tasks.V2.ContextSensitive.task.Zero();
            }
        }

        /// <summary>
        /// Folds a (node id, messages) pair into an F# map; Map.Add replaces the value when the id
        /// is already present. It holds no state, so one Instance is shared.
        /// </summary>
        internal sealed class AddToMap : OptimizedClosures.FSharpFunc<FSharpMap<int, Tuple<string, string>>, Tuple<int, Tuple<string, string>>, FSharpMap<int, Tuple<string, string>>> {
            internal AddToMap() {
            }

            public override FSharpMap<int, Tuple<string, string>> Invoke(FSharpMap<int, Tuple<string, string>> map, Tuple<int, Tuple<string, string>> entry) {
                return map.Add(entry.Item1, entry.Item2);
            }

            internal static readonly AddToMap Instance = new AddToMap();
        }

        internal sealed partial class RefreshOpenedPaths : FSharpFunc<Unit, TaskBuilder.Step<OpenProjectModel>> {
            /// <summary>
            /// These fields have the same types as the state the import closures above take in
            /// their constructors.
            /// </summary>
            public OpenProjectModel projectModel;
            public FSharpRef<int> nextNodeId;
            public List<Tuple<int, string>> xersToRefresh;
            public List<Tuple<int, Tuple<string, string>>> storageErrorsToAdd;
            public FSharpRef<IOpenedDatasetNode[]> rootNodes;
        }
    }
}
