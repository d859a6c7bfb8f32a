/*
 * Builds the Elmish.WPF binding lists for three kinds of list row: opened dataset nodes, their
 * snapshots and stored datasets. Each row model pairs the row's own value with an outer model: (A,
 * OpenProjectModel) for nodes and snapshots, and a generic TModel for stored sets. This lets the
 * getter and setter closures read dialog-wide state beside the item. Node rows nest through two
 * sub-model sequences, Children and Snapshots. Their items keep the same tuple shape, so the outer
 * model is carried down to every depth of the tree.
 */
using System;
using Da.Shared;
using Elmish.WPF;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Primavera;

namespace Da;

// The bindings of the items of the "Open Project" window's lists (the node tree and the stored sets), over the
// getter and setter closures of DatasetManagement.ItemBindingClosures.cs and DatasetManagement.BindingClosures.cs.
public static partial class DatasetManagement
{
    /// <summary>
    /// Each Binding call yields a curried F# function, and Invoke with a property name gives the
    /// binding the view reads under that name. IsRoot is fed by NodeIsOpenedFile and IsRemovable by
    /// NodeIsPreserved, so renaming either side must keep these pairs together. IsActive is the
    /// only binding here that writes back, through its setter closure. Children and Snapshots are
    /// keyed by int ids, which Elmish.WPF uses to match items across model updates.
    /// </summary>
    public static FSharpList<Binding<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, Msg>> openedDatasetNodeBindings<A>() =>
        ListModule.OfArray(new[]
        {
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, int, Msg>(NodeId<A>.Instance).Invoke("Id"),
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, string, Msg>(NodeName<A>.Instance).Invoke("Name"),
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(NodeIsFolder<A>.Instance).Invoke("IsFolder"),
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(NodeIsOpenedFile<A>.Instance).Invoke("IsRoot"),
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(NodeIsPreserved<A>.Instance).Invoke("IsRemovable"),
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(NodeIsMissing<A>.Instance).Invoke("IsMissing"),
            Binding.oneWayOpt<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, string, Msg>(NodeEntryFirst<A>.Instance).Invoke("ErrorTitle"),
            Binding.oneWayOpt<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, string, Msg>(NodeEntrySecond<A>.Instance).Invoke("ErrorMessage"),
            Binding.twoWay<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, bool, Msg>(NodeIsActiveGetter<A>.Instance, NodeIsActiveSetter<A>.Instance).Invoke("IsActive"),
            Binding.subModelSeq<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, IOpenedDatasetNode[], IOpenedDatasetNode, Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, int, Msg, Msg>(
                NodeChildren<A>.Instance, NodeChildModel<A>.Instance, NodeChildId<A>.Instance, NodeChildMsg.Instance, NodeChildBindings<A>.Instance).Invoke("Children"),
            Binding.subModelSeq<Tuple<Tuple<A, OpenProjectModel>, IOpenedDatasetNode>, OpenedSnapshot[], OpenedSnapshot, Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, int, Msg, Msg>(
                NodeSnapshots<A>.Instance, NodeSnapshotModel<A>.Instance, SnapshotId<A>.Instance, SnapshotMsg.Instance, SnapshotBindings<A>.Instance).Invoke("Snapshots"),
        });

    /// <summary>
    /// Bindings for one snapshot row, in the item shape that the node's Snapshots sequence
    /// produces. Id is an int, matching the int key type that the Snapshots sub-model sequence
    /// declares. IsActive is two-way here as it is for nodes.
    /// </summary>
    public static FSharpList<Binding<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, Msg>> snapshotBindings<A>() =>
        ListModule.OfArray(new[]
        {
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, int, Msg>(SnapshotId<A>.Instance).Invoke("Id"),
            Binding.oneWay<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, ProjectInfo, Msg>(SnapshotProjectInfo<A>.Instance).Invoke("ProjectInfo"),
            Binding.oneWayOpt<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, string, Msg>(SnapshotEntryFirst<A>.Instance).Invoke("ErrorTitle"),
            Binding.oneWayOpt<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, string, Msg>(SnapshotEntrySecond<A>.Instance).Invoke("ErrorMessage"),
            Binding.twoWay<Tuple<Tuple<A, OpenProjectModel>, OpenedSnapshot>, bool, Msg>(SnapshotIsActiveGetter<A>.Instance, SnapshotIsActiveSetter<A>.Instance).Invoke("IsActive"),
        });

    /// <summary>
    /// Generic in both model and message type, so any parent list can host these rows with no
    /// messages of its own. Id is the stored set's Guid. Name reads the record's name field through
    /// an inline lambda. Folder and LastAccessed come from shared closures.
    /// </summary>
    public static FSharpList<Binding<Tuple<TModel, StoredDataset>, TMsg>> storedDatasetBindings<TModel, TMsg>() =>
        ListModule.OfArray(new[]
        {
            Binding.oneWay<Tuple<TModel, StoredDataset>, Guid, TMsg>(DatasetGuid<TModel>.Instance).Invoke("Id"),
            Binding.oneWay<Tuple<TModel, StoredDataset>, string, TMsg>(FuncConvert.FromFunc((Tuple<TModel, StoredDataset> t) => t.Item2.name)).Invoke("Name"),
            Binding.oneWay<Tuple<TModel, StoredDataset>, string, TMsg>(StoredDatasetFolderFn<TModel>.Instance).Invoke("Folder"),
            Binding.oneWay<Tuple<TModel, StoredDataset>, DateTime, TMsg>(StoredDatasetLastAccessedFn<TModel>.Instance).Invoke("LastAccessed"),
        });
}
