/*
 * Supplies the small function objects that map an opened project's dataset tree onto Elmish.WPF
 * bindings. Each row model is a pair: a shared outer pair of some A and an OpenProjectModel, plus
 * the item itself (an IOpenedDatasetNode, an OpenedSnapshot or a StoredDataset). Getters read a
 * value from the item or look up its id in the model's inactiveIds, storageErrors, dataErrors,
 * nodeStats or nodes. Setters only build a Msg and leave the model unchanged. Child and snapshot
 * rows reuse the parent's outer pair, so every level of the tree reads the same OpenProjectModel.
 */
using Da;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera;
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;

namespace Da {
  public static partial class DatasetManagement {

    internal sealed partial class SnapshotIsActiveSetter<A> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, Msg> {
      /// <summary>
      /// Two-argument curried form: the new flag from the view comes first, then the row model. The
      /// outer state is unpacked but unused, because the message needs only the snapshot's nodeId
      /// and the flag.
      /// </summary>
      public override Msg Invoke(bool isIncluded, Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        OpenedSnapshot snapshot = tupledArg.Item2;
        return Msg.NewSetSnapshotIsActive(snapshot.nodeId, isIncluded);
      }

      /// <summary>
      /// Each of these classes has no instance fields, so one shared instance per type argument A
      /// can serve every row.
      /// </summary>
      internal static readonly SnapshotIsActiveSetter<A> Instance = new SnapshotIsActiveSetter<A>();
    }

    [Serializable]
    internal sealed class SnapshotIsActiveGetter<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, bool> {
      [DebuggerNonUserCode]
      internal SnapshotIsActiveGetter() {
      }

      /// <summary>
      /// Reports a snapshot as active unless its nodeId is in inactiveIds. For example, if
      /// inactiveIds holds 7, the snapshot with nodeId 7 reads false and every other snapshot reads
      /// true.
      /// </summary>
      public override bool Invoke(Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        OpenedSnapshot snapshot = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        return !projectModel.inactiveIds.Contains(snapshot.nodeId);
      }

      internal static readonly SnapshotIsActiveGetter<A> Instance = new SnapshotIsActiveGetter<A>();
    }

    [Serializable]
    internal sealed class SnapshotProjectInfo<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, ProjectInfo> {
      [DebuggerNonUserCode]
      internal SnapshotProjectInfo() {
      }

      /// <summary>
      /// Returns the projectInfo already stored on the snapshot. The project model is not
      /// consulted, so the value changes only when the snapshot object itself is replaced.
      /// </summary>
      public override ProjectInfo Invoke(Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        OpenedSnapshot snapshot = tupledArg.Item2;
        return snapshot.projectInfo;
      }

      internal static readonly SnapshotProjectInfo<A> Instance = new SnapshotProjectInfo<A>();
    }

    [Serializable]
    internal sealed class SnapshotPairFirst : FSharpFunc<Tuple<string, string>, string> {
      [DebuggerNonUserCode]
      internal SnapshotPairFirst() {
      }

      /// <summary>
      /// Selector that keeps the first string of an error pair. SnapshotEntryFirst maps it over the
      /// looked-up entry.
      /// </summary>
      public override string Invoke(Tuple<string, string> tupledArg) {
        return tupledArg.Item1;
      }

      internal static readonly SnapshotPairFirst Instance = new SnapshotPairFirst();
    }

    [Serializable]
    internal sealed class SnapshotEntryFirst<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, FSharpOption<string>> {
      [DebuggerNonUserCode]
      internal SnapshotEntryFirst() {
      }

      /// <summary>
      /// Looks up the snapshot's nodeId in both dataErrors and storageErrors and merges the two
      /// options with UtilFs.Option.orElse. It then projects the first string of whichever pair
      /// results, giving None when neither map has the id.
      /// </summary>
      public override FSharpOption<string> Invoke(Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        OpenedSnapshot snapshot = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        SnapshotPairFirst selector = SnapshotPairFirst.Instance;
        FSharpOption<Tuple<string, string>> found = projectModel.storageErrors.TryFind(snapshot.nodeId);
        return OptionModule.Map(selector, UtilFs.Option.orElse(projectModel.dataErrors.TryFind(snapshot.nodeId), found));
      }

      internal static readonly SnapshotEntryFirst<A> Instance = new SnapshotEntryFirst<A>();
    }

    [Serializable]
    internal sealed class SnapshotPairSecond : FSharpFunc<Tuple<string, string>, string> {
      [DebuggerNonUserCode]
      internal SnapshotPairSecond() {
      }

      /// <summary>
      /// Selector that keeps the second string of an error pair, used by SnapshotEntrySecond.
      /// </summary>
      public override string Invoke(Tuple<string, string> tupledArg) {
        return tupledArg.Item2;
      }

      internal static readonly SnapshotPairSecond Instance = new SnapshotPairSecond();
    }

    [Serializable]
    internal sealed class SnapshotEntrySecond<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, FSharpOption<string>> {
      [DebuggerNonUserCode]
      internal SnapshotEntrySecond() {
      }

      /// <summary>
      /// Same lookup as SnapshotEntryFirst, but it projects the second string, so the two bindings
      /// always read from the same chosen entry.
      /// </summary>
      public override FSharpOption<string> Invoke(Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        OpenedSnapshot snapshot = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        SnapshotPairSecond selector = SnapshotPairSecond.Instance;
        FSharpOption<Tuple<string, string>> found = projectModel.storageErrors.TryFind(snapshot.nodeId);
        return OptionModule.Map(selector, UtilFs.Option.orElse(projectModel.dataErrors.TryFind(snapshot.nodeId), found));
      }

      internal static readonly SnapshotEntrySecond<A> Instance = new SnapshotEntrySecond<A>();
    }

    [Serializable]
    internal sealed class NodeId<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, int> {
      [DebuggerNonUserCode]
      internal NodeId() {
      }

      /// <summary>
      /// Supplies the node id. The id is then used as the key that identifies a node's row.
      /// </summary>
      public override int Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        return node.Id;
      }

      internal static readonly NodeId<A> Instance = new NodeId<A>();
    }

    [Serializable]
    internal sealed class NodeIsFolder<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool> {
      [DebuggerNonUserCode]
      internal NodeIsFolder() {
      }

      /// <summary>
      /// Type test only: any node that is not an OpenedFolder, including an OpenedXerFile, reads
      /// false.
      /// </summary>
      public override bool Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        return node is OpenedFolder;
      }

      internal static readonly NodeIsFolder<A> Instance = new NodeIsFolder<A>();
    }

    [Serializable]
    internal sealed class NodeIsPreserved<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool> {
      [DebuggerNonUserCode]
      internal NodeIsPreserved() {
      }

      /// <summary>
      /// True when the node's id appears in nodeStats.RemovableNodes, and false otherwise.
      /// </summary>
      public override bool Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        return projectModel.nodeStats.RemovableNodes.Contains(node.Id);
      }

      internal static readonly NodeIsPreserved<A> Instance = new NodeIsPreserved<A>();
    }

    [Serializable]
    internal sealed class SameNodeId : FSharpFunc<IOpenedDatasetNode, bool> {
      public IOpenedDatasetNode node;

      [DebuggerNonUserCode]
      internal SameNodeId(IOpenedDatasetNode node) {
        this.node = node;
      }

      public override bool Invoke(IOpenedDatasetNode n) {
        return n.Id == node.Id;
      }
    }

    [Serializable]
    internal sealed class NodeIsOpenedFile<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool> {
      [DebuggerNonUserCode]
      internal NodeIsOpenedFile() {
      }

      /// <summary>
      /// Scans only the top-level projectModel.nodes array, because ArrayModule.Exists does not
      /// descend into folder children. A node nested inside a folder is found only if it also
      /// appears in that array. Each call is linear in the number of top-level nodes.
      /// </summary>
      public override bool Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        // A new SameNodeId is allocated on every call because it captures the current node.
        return ArrayModule.Exists(new SameNodeId(node), projectModel.nodes);
      }

      internal static readonly NodeIsOpenedFile<A> Instance = new NodeIsOpenedFile<A>();
    }

    [Serializable]
    internal sealed class NodePairFirst : FSharpFunc<Tuple<string, string>, string> {
      [DebuggerNonUserCode]
      internal NodePairFirst() {
      }

      public override string Invoke(Tuple<string, string> tupledArg) {
        return tupledArg.Item1;
      }

      internal static readonly NodePairFirst Instance = new NodePairFirst();
    }

    [Serializable]
    internal sealed class NodeEntryFirst<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, FSharpOption<string>> {
      [DebuggerNonUserCode]
      internal NodeEntryFirst() {
      }

      public override FSharpOption<string> Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        NodePairFirst selector = NodePairFirst.Instance;
        FSharpOption<Tuple<string, string>> found = projectModel.storageErrors.TryFind(node.Id);
        return OptionModule.Map(selector, UtilFs.Option.orElse(projectModel.dataErrors.TryFind(node.Id), found));
      }

      internal static readonly NodeEntryFirst<A> Instance = new NodeEntryFirst<A>();
    }

    [Serializable]
    internal sealed class NodePairSecond : FSharpFunc<Tuple<string, string>, string> {
      [DebuggerNonUserCode]
      internal NodePairSecond() {
      }

      public override string Invoke(Tuple<string, string> tupledArg) {
        return tupledArg.Item2;
      }

      internal static readonly NodePairSecond Instance = new NodePairSecond();
    }

    [Serializable]
    internal sealed class NodeEntrySecond<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, FSharpOption<string>> {
      [DebuggerNonUserCode]
      internal NodeEntrySecond() {
      }

      public override FSharpOption<string> Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        NodePairSecond selector = NodePairSecond.Instance;
        FSharpOption<Tuple<string, string>> found = projectModel.storageErrors.TryFind(node.Id);
        return OptionModule.Map(selector, UtilFs.Option.orElse(projectModel.dataErrors.TryFind(node.Id), found));
      }

      internal static readonly NodeEntrySecond<A> Instance = new NodeEntrySecond<A>();
    }

    [Serializable]
    internal sealed class NodeIsActiveGetter<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool> {
      [DebuggerNonUserCode]
      internal NodeIsActiveGetter() {
      }

      public override bool Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        return !projectModel.inactiveIds.Contains(node.Id);
      }

      internal static readonly NodeIsActiveGetter<A> Instance = new NodeIsActiveGetter<A>();
    }

    [Serializable]
    internal sealed class NodeIsActiveSetter<A> : OptimizedClosures.FSharpFunc<bool, Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, Msg> {
      [DebuggerNonUserCode]
      internal NodeIsActiveSetter() {
      }

      public override Msg Invoke(bool isIncluded, Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        return Msg.NewSetNodeIsActive(node.Id, isIncluded);
      }

      internal static readonly NodeIsActiveSetter<A> Instance = new NodeIsActiveSetter<A>();
    }

    [Serializable]
    internal sealed class NodeName<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, string> {
      [DebuggerNonUserCode]
      internal NodeName() {
      }

      /// <summary>
      /// Folders and XER files both show their displayPath. Any other IOpenedDatasetNode
      /// implementation shows an empty string rather than failing.
      /// </summary>
      public override string Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenedFolder folder;
        if (node is OpenedFolder) {
          folder = (OpenedFolder)node;
          return folder.displayPath;
        }
        OpenedXerFile file;
        if (node is OpenedXerFile) {
          file = (OpenedXerFile)node;
          return file.displayPath;
        }
        return "";
      }

      internal static readonly NodeName<A> Instance = new NodeName<A>();
    }

    [Serializable]
    internal sealed class NodeIsMissing<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool> {
      [DebuggerNonUserCode]
      internal NodeIsMissing() {
      }

      /// <summary>
      /// A node counts as missing only when it is empty and also has a storage error. For example,
      /// a folder with 0 children and an entry in storageErrors reads true, while a folder with 2
      /// children reads false even if it has an error. dataErrors is not checked here.
      /// </summary>
      public override bool Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenProjectModel projectModel = state.Item2;
        OpenedFolder folder;
        OpenedXerFile file;
        if (node is OpenedFolder) {
          folder = (OpenedFolder)node;
          // The storage check is reached only for an empty folder. Any folder with at least one
          // child returns false at once.
          if (folder.children.Length == 0) {
            return projectModel.storageErrors.ContainsKey(folder.Id);
          }
          return false;
        }
        if (node is OpenedXerFile) {
          file = (OpenedXerFile)node;
          // The same rule applies to XER files, using the snapshot count in place of the child
          // count.
          if (file.snapshots.Length == 0)
            return projectModel.storageErrors.ContainsKey(file.Id);
          return false;
        }
        // Node kinds other than folder and XER file are never reported as missing.
        return false;
      }

      internal static readonly NodeIsMissing<A> Instance = new NodeIsMissing<A>();
    }

    [Serializable]
    internal sealed class NodeChildren<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, IOpenedDatasetNode[]> {
      [DebuggerNonUserCode]
      internal NodeChildren() {
      }

      /// <summary>
      /// Only folders have child rows. Every other node gets the shared empty array, so files show
      /// no sub-nodes here; their snapshots come from NodeSnapshots instead.
      /// </summary>
      public override IOpenedDatasetNode[] Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenedFolder folder;
        if (node is OpenedFolder) {
          folder = (OpenedFolder)node;
          return folder.children;
        }
        return Array.Empty<IOpenedDatasetNode>();
      }

      internal static readonly NodeChildren<A> Instance = new NodeChildren<A>();
    }

    [Serializable]
    internal sealed class NodeChildModel<A> : FSharpFunc<Tuple<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, IOpenedDatasetNode>, Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>> {
      [DebuggerNonUserCode]
      internal NodeChildModel() {
      }

      /// <summary>
      /// Builds a child row model by pairing the child with the parent's outer pair. Each nested
      /// level therefore carries the same A and OpenProjectModel rather than a nested parent tuple.
      /// </summary>
      public override Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> Invoke(Tuple<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, IOpenedDatasetNode> tupledArg) {
        Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> parent = tupledArg.Item1;
        IOpenedDatasetNode child = tupledArg.Item2;
        return new Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>(parent.Item1, child);
      }

      internal static readonly NodeChildModel<A> Instance = new NodeChildModel<A>();
    }

    [Serializable]
    internal sealed class NodeChildId<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, int> {
      [DebuggerNonUserCode]
      internal NodeChildId() {
      }

      /// <summary>
      /// Key for child rows: the child node's Id, which the binding can use to match rows across
      /// model updates.
      /// </summary>
      public override int Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        return node.Id;
      }

      internal static readonly NodeChildId<A> Instance = new NodeChildId<A>();
    }

    [Serializable]
    internal sealed class NodeChildMsg : FSharpFunc<Tuple<int, Msg>, Msg> {
      [DebuggerNonUserCode]
      internal NodeChildMsg() {
      }

      /// <summary>
      /// Drops the child's id and passes the child's message through unchanged. This works because
      /// messages such as SetNodeIsActive already carry the node id they target.
      /// </summary>
      public override Msg Invoke(Tuple<int, Msg> tupledArg) {
        return tupledArg.Item2;
      }

      internal static readonly NodeChildMsg Instance = new NodeChildMsg();
    }

    [Serializable]
    internal sealed class NodeChildBindings<A> : FSharpFunc<Unit, FSharpList<Elmish.WPF.Binding<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, Msg>>> {
      [DebuggerNonUserCode]
      internal NodeChildBindings() {
      }

      /// <summary>
      /// Returns openedDatasetNodeBindings&lt;A&gt;(), the same binding list used for the parent
      /// rows. Nested folders therefore reuse it at every depth, and it is produced only when this
      /// function is invoked.
      /// </summary>
      public override FSharpList<Elmish.WPF.Binding<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, Msg>> Invoke(Unit unit) {
        return DatasetManagement.openedDatasetNodeBindings<A>();
      }

      internal static readonly NodeChildBindings<A> Instance = new NodeChildBindings<A>();
    }

    [Serializable]
    internal sealed class NodeSnapshots<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, OpenedSnapshot[]> {
      [DebuggerNonUserCode]
      internal NodeSnapshots() {
      }

      /// <summary>
      /// Only an OpenedXerFile has snapshots. Folders and any other node kind yield the shared
      /// empty array, so no snapshot rows appear under them.
      /// </summary>
      public override OpenedSnapshot[] Invoke(Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        IOpenedDatasetNode node = tupledArg.Item2;
        OpenedXerFile file;
        if (node is OpenedXerFile) {
          file = (OpenedXerFile)node;
          return file.snapshots;
        }
        return Array.Empty<OpenedSnapshot>();
      }

      internal static readonly NodeSnapshots<A> Instance = new NodeSnapshots<A>();
    }

    [Serializable]
    internal sealed class NodeSnapshotModel<A> : FSharpFunc<Tuple<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, OpenedSnapshot>, Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>> {
      [DebuggerNonUserCode]
      internal NodeSnapshotModel() {
      }

      /// <summary>
      /// Pairs each snapshot with the owning node's outer pair, giving the row shape that all the
      /// snapshot getters and setters above expect.
      /// </summary>
      public override Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot> Invoke(Tuple<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, OpenedSnapshot> tupledArg) {
        Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode> parent = tupledArg.Item1;
        OpenedSnapshot snapshot = tupledArg.Item2;
        return new Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>(parent.Item1, snapshot);
      }

      internal static readonly NodeSnapshotModel<A> Instance = new NodeSnapshotModel<A>();
    }

    [Serializable]
    internal sealed class SnapshotId<A> : FSharpFunc<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, int> {
      [DebuggerNonUserCode]
      internal SnapshotId() {
      }

      /// <summary>
      /// Key for snapshot rows: the snapshot's nodeId. It is the same id that the active flag and
      /// error lookups use.
      /// </summary>
      public override int Invoke(Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot> tupledArg) {
        Tuple<A, OpenProjectModel> state = tupledArg.Item1;
        OpenedSnapshot snapshot = tupledArg.Item2;
        return snapshot.nodeId;
      }

      internal static readonly SnapshotId<A> Instance = new SnapshotId<A>();
    }

    [Serializable]
    internal sealed class SnapshotMsg : FSharpFunc<Tuple<int, Msg>, Msg> {
      [DebuggerNonUserCode]
      internal SnapshotMsg() {
      }

      /// <summary>
      /// Forwards the snapshot row's message unchanged and discards the int key, since
      /// SetSnapshotIsActive already names its snapshot.
      /// </summary>
      public override Msg Invoke(Tuple<int, Msg> tupledArg) {
        return tupledArg.Item2;
      }

      internal static readonly SnapshotMsg Instance = new SnapshotMsg();
    }

    [Serializable]
    internal sealed class SnapshotBindings<A> : FSharpFunc<Unit, FSharpList<Elmish.WPF.Binding<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, Msg>>> {
      [DebuggerNonUserCode]
      internal SnapshotBindings() {
      }

      /// <summary>
      /// Supplies snapshotBindings&lt;A&gt;() as the binding list for each snapshot row whenever it
      /// is invoked.
      /// </summary>
      public override FSharpList<Elmish.WPF.Binding<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, Msg>> Invoke(Unit unit) {
        return DatasetManagement.snapshotBindings<A>();
      }

      internal static readonly SnapshotBindings<A> Instance = new SnapshotBindings<A>();
    }

    [Serializable]
    internal sealed class DatasetGuid<A> : FSharpFunc<Tuple<A, StoredDataset>, Guid> {
      [DebuggerNonUserCode]
      internal DatasetGuid() {
      }

      /// <summary>
      /// Works on a different row shape: the plain A value paired with a StoredDataset, with no
      /// OpenProjectModel involved. It returns the dataset's Guid id, and A is ignored.
      /// </summary>
      public override Guid Invoke(Tuple<A, StoredDataset> tupledArg) {
        A state = tupledArg.Item1;
        StoredDataset dataset = tupledArg.Item2;
        return dataset.id;
      }

      internal static readonly DatasetGuid<A> Instance = new DatasetGuid<A>();
    }
  }
}
