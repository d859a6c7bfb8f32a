/*
 * Provides stateless function objects that read from or react to an OpenProjectModel for UI
 * bindings, plus Persistence helpers that compare snapshots, load stored datasets from disk and
 * build a ProjectInfo from a snapshot. Most closures take a tuple of an outer value and the model
 * and read at most Item2. Each closure is exposed through a shared static Instance because it
 * holds no state. Getter closures return one model field or a value derived from statusMsg, nodes,
 * nodeStats, storedDatasets or selectedStoredDatasetIndex. Command closures turn an untyped
 * command parameter into an optional Msg and return None while statusMsg holds a value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Elmish.WPF;
using Newtonsoft.Json;
using Da.Shared;
using UtilFs;
using Primavera;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    public static partial class DatasetManagement
    {
        /// <summary>
        /// Maps an (outer, StoredDataset) pair to the dataset's folder path. The outer value is
        /// never read, so one closure serves whatever TOuter the parent binding carries.
        /// </summary>
        [Serializable] 
        internal sealed class StoredDatasetFolderFn<TOuter> : FSharpFunc<Tuple<TOuter, StoredDataset>, string> 
        {
            [DebuggerNonUserCode]
            internal StoredDatasetFolderFn()
            {
            }
            
            public override string Invoke(Tuple<TOuter, StoredDataset> args)
            {
                StoredDataset sd = args.Item2;
                return sd.folder;
            }
            
            /// <summary>
            /// One instance per closed TOuter; the class has no fields, so sharing the instance
            /// across bindings changes no result.
            /// </summary>
            internal static readonly StoredDatasetFolderFn<TOuter> Instance = new StoredDatasetFolderFn<TOuter>();
        }
        
        /// <summary>
        /// Reads lastAccessed from the pair's StoredDataset and ignores the outer value, like the
        /// folder getter above.
        /// </summary>
        [Serializable]
        internal sealed class StoredDatasetLastAccessedFn<TOuter> : FSharpFunc<Tuple<TOuter, StoredDataset>, DateTime> 
        {
            [DebuggerNonUserCode]
            internal StoredDatasetLastAccessedFn()
            {
            }
            
            public override DateTime Invoke(Tuple<TOuter, StoredDataset> args)
            {
                StoredDataset sd = args.Item2;
                return sd.lastAccessed;
            }
            
            internal static readonly StoredDatasetLastAccessedFn<TOuter> Instance = new StoredDatasetLastAccessedFn<TOuter>();
        }
        
        /// <summary>
        /// True while statusMsg holds a value (F# None is stored as null), which makes it the exact
        /// inverse of IsNotClosingDatasetFn.
        /// </summary>
        [Serializable]
        internal sealed class IsClosingDatasetFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal IsClosingDatasetFn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return null != m.statusMsg;
            }
            
            internal static readonly IsClosingDatasetFn<TOuter> Instance = new IsClosingDatasetFn<TOuter>();
        }
        
        /// <summary>
        /// Returns the model's isBusy flag as is; statusMsg plays no part here.
        /// </summary>
        [Serializable]
        internal sealed class IsOpeningNewViaDialogFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal IsOpeningNewViaDialogFn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.isBusy;
            }
            
            internal static readonly IsOpeningNewViaDialogFn<TOuter> Instance = new IsOpeningNewViaDialogFn<TOuter>();
        }
        
        /// <summary>
        /// True when statusMsg is None. The 2 and 3 variants below compute the same value, so each
        /// of them flips at the same moment the status message is set or cleared.
        /// </summary>
        [Serializable]
        internal sealed class IsNotClosingDatasetFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal IsNotClosingDatasetFn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return null == m.statusMsg;
            }
            
            internal static readonly IsNotClosingDatasetFn<TOuter> Instance = new IsNotClosingDatasetFn<TOuter>();
        }
        
        /// <summary>
        /// Same test as IsNotClosingDatasetFn: statusMsg must be None for a true result.
        /// </summary>
        [Serializable]
        internal sealed class IsNotClosingDataset2Fn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal IsNotClosingDataset2Fn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return null == m.statusMsg;
            }
            
            internal static readonly IsNotClosingDataset2Fn<TOuter> Instance = new IsNotClosingDataset2Fn<TOuter>();
        }
        
        /// <summary>
        /// Same test again; true only while no status message is held.
        /// </summary>
        [Serializable]
        internal sealed class IsNotClosingDataset3Fn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal IsNotClosingDataset3Fn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return null == m.statusMsg;
            }
            
            internal static readonly IsNotClosingDataset3Fn<TOuter> Instance = new IsNotClosingDataset3Fn<TOuter>();
        }
        
        /// <summary>
        /// Command handler that turns a file drop into a DropFiles message. The parameter arrives
        /// untyped from the view, so its runtime type decides the outcome.
        /// </summary>
        [Serializable]
        internal sealed class DropFilesCommandFn<TOuter> : OptimizedClosures.FSharpFunc<object, Tuple<TOuter, OpenProjectModel>, FSharpOption<Msg>> 
        {
            [DebuggerNonUserCode]
            internal DropFilesCommandFn()
            {
            }
            
            public override FSharpOption<Msg> Invoke(object param, Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                { 
                    var matchValue = param;
                    // Only a string array matches; a List<string>, a single string or null all
                    // fall through to None.
                    if (matchValue is string[])
                    {
                        var paths = (string[])matchValue;
                        // While statusMsg holds a value the drop is discarded (None), so no
                        // DropFiles message is sent in that state.
                        return null == m.statusMsg ? FSharpOption<Msg>.Some(Msg.NewDropFiles(paths)) : null; 
                    }
                    else
                    {
                        return null; 
                    }
                }
            }
            
            internal static readonly DropFilesCommandFn<TOuter> Instance = new DropFilesCommandFn<TOuter>();
        }
        
        /// <summary>
        /// Hands back the model's nodes array itself, not a copy.
        /// </summary>
        [Serializable]
        internal sealed class OpenedDatasetNodesFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, IOpenedDatasetNode[]> 
        {
            [DebuggerNonUserCode]
            internal OpenedDatasetNodesFn()
            {
            }
            
            public override IOpenedDatasetNode[] Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.nodes;
            }
            
            internal static readonly OpenedDatasetNodesFn<TOuter> Instance = new OpenedDatasetNodesFn<TOuter>();
        }
        
        /// <summary>
        /// Maps a node to its integer Id. It is not generic because it sees only the node, not the
        /// (outer, model) tuple.
        /// </summary>
        [Serializable]
        internal sealed class OpenedDatasetNodeIdFn : FSharpFunc<IOpenedDatasetNode, int> 
        {
            [DebuggerNonUserCode]
            internal OpenedDatasetNodeIdFn()
            {
            }
            
            public override int Invoke(IOpenedDatasetNode node)
            {
                return node.Id;
            }
            
            internal static readonly OpenedDatasetNodeIdFn Instance = new OpenedDatasetNodeIdFn();
        }
        
        /// <summary>
        /// Deferred builder for the per-node child bindings; the Unit argument lets the list be
        /// created only when the closure is invoked.
        /// </summary>
        [Serializable]
        internal sealed class OpenedDatasetNodeBindingListFn<TOuter> : FSharpFunc<Unit, FSharpList<Binding<Tuple<Tuple<TOuter, OpenProjectModel>, IOpenedDatasetNode>, Msg>>> 
        {
            [DebuggerNonUserCode]
            internal OpenedDatasetNodeBindingListFn()
            {
            }
            
            public override FSharpList<Binding<Tuple<Tuple<TOuter, OpenProjectModel>, IOpenedDatasetNode>, Msg>> Invoke(Unit unit)
            {
                // Builds a fresh list on every call. Each child binding's model is the node paired
                // with the parent's (outer, model) tuple, so children can read both.
                return openedDatasetNodeBindings<TOuter>();
            }
            
            internal static readonly OpenedDatasetNodeBindingListFn<TOuter> Instance = new OpenedDatasetNodeBindingListFn<TOuter>();
        }
        
        /// <summary>
        /// True when the nodes array has at least one element; an empty array gives false.
        /// </summary>
        [Serializable]
        internal sealed class HasOpenedDatasetNodesFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal HasOpenedDatasetNodesFn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.nodes.Length > 0;
            }
            
            internal static readonly HasOpenedDatasetNodesFn<TOuter> Instance = new HasOpenedDatasetNodesFn<TOuter>();
        }
        
        /// <summary>
        /// Command handler that turns a node id into a RemoveNode message, subject to the same
        /// statusMsg gate as the drop handler.
        /// </summary>
        [Serializable] 
        internal sealed class RemoveNodeCommandFn<TOuter> : OptimizedClosures.FSharpFunc<object, Tuple<TOuter, OpenProjectModel>, FSharpOption<Msg>> 
        {
            [DebuggerNonUserCode]
            internal RemoveNodeCommandFn()
            {
            }
            
            public override FSharpOption<Msg> Invoke(object param, Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                {
                    var matchValue = param;
                    // The parameter must be a boxed int; a long, or the string "3", does not match
                    // and yields None.
                    if (matchValue is int)
                    {
                        var id = (int)matchValue;
                        // No range check is done on the id, unlike the stored-dataset remover
                        // below; only the statusMsg gate applies.
                        return null == m.statusMsg ? FSharpOption<Msg>.Some(Msg.NewRemoveNode(id)) : null;
                    }
                    return null; 
                }
            }
            
            internal static readonly RemoveNodeCommandFn<TOuter> Instance = new RemoveNodeCommandFn<TOuter>();
        }
        
        /// <summary>
        /// Delegates to canSubmit(m), so its value follows whatever rule canSubmit applies to the
        /// model.
        /// </summary>
        [Serializable]
        internal sealed class IsShowingStoredDatasetBoxesFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal IsShowingStoredDatasetBoxesFn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return canSubmit(m);
            }
            
            internal static readonly IsShowingStoredDatasetBoxesFn<TOuter> Instance = new IsShowingStoredDatasetBoxesFn<TOuter>();
        }
        
        /// <summary>
        /// Returns the statusMsg option itself: None when no message is held, Some(text) otherwise.
        /// </summary>
        [Serializable]
        internal sealed class ClosingDatasetFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, FSharpOption<string>> 
        {
            [DebuggerNonUserCode]
            internal ClosingDatasetFn()
            {
            }
            
            public override FSharpOption<string> Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.statusMsg;
            }
            
            internal static readonly ClosingDatasetFn<TOuter> Instance = new ClosingDatasetFn<TOuter>();
        }
        
        /// <summary>
        /// Returns nodeStats.NumPersistedSnapshots unchanged.
        /// </summary>
        [Serializable]
        internal sealed class ActiveStoredDatasetCountFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, int> 
        {
            [DebuggerNonUserCode]
            internal ActiveStoredDatasetCountFn()
            {
            }
            
            public override int Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.nodeStats.NumPersistedSnapshots;
            }
            
            internal static readonly ActiveStoredDatasetCountFn<TOuter> Instance = new ActiveStoredDatasetCountFn<TOuter>();
        }
        
        /// <summary>
        /// Returns the number of entries in nodeStats.DuplicateSnapshotIds.
        /// </summary>
        [Serializable]
        internal sealed class QueueCountFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, int> 
        {
            [DebuggerNonUserCode]
            internal QueueCountFn()
            {
            }
            
            public override int Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.nodeStats.DuplicateSnapshotIds.Count;
            }
            
            internal static readonly QueueCountFn<TOuter> Instance = new QueueCountFn<TOuter>();
        }
        
        /// <summary>
        /// Returns nodeStats.NumActiveNodesWithStorageErrors unchanged.
        /// </summary>
        [Serializable]
        internal sealed class DatasetMemoryConsumptionMbFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, int> 
        {
            [DebuggerNonUserCode]
            internal DatasetMemoryConsumptionMbFn()
            {
            }
            
            public override int Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.nodeStats.NumActiveNodesWithStorageErrors;
            }
            
            internal static readonly DatasetMemoryConsumptionMbFn<TOuter> Instance = new DatasetMemoryConsumptionMbFn<TOuter>();
        }
        
        /// <summary>
        /// Returns nodeStats.NumActiveSnapshotsWithDataErrors unchanged.
        /// </summary>
        [Serializable]
        internal sealed class MaxMemoryMbFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, int> 
        {
            [DebuggerNonUserCode]
            internal MaxMemoryMbFn()
            {
            }
            
            public override int Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.nodeStats.NumActiveSnapshotsWithDataErrors;
            }
            
            internal static readonly MaxMemoryMbFn<TOuter> Instance = new MaxMemoryMbFn<TOuter>();
        }
        
        /// <summary>
        /// Picks one caption from the model by testing conditions in a fixed order; the first
        /// condition that holds wins, so reordering the checks changes which caption shows when
        /// several apply.
        /// </summary>
        [Serializable]
        internal sealed class CaptionFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, OpenProjectCaption> 
        {
            [DebuggerNonUserCode]
            internal CaptionFn()
            {
            }
            
            public override OpenProjectCaption Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                // A held status message overrides every count-based caption below it.
                if (null != m.statusMsg) return OpenProjectCaption.Closing;
                // Any storage error wins over the snapshot counts. For example, 1 storage error
                // together with 3 persisted snapshots still gives OpenedViaManualOpen.
                if (m.nodeStats.NumActiveNodesWithStorageErrors > 0) return OpenProjectCaption.OpenedViaManualOpen;
                // Example: statusMsg None, no storage errors, 1 persisted snapshot and 3 nodes
                // gives QuickLoaded. With 0 nodes this check fails and evaluation moves on.
                if (m.nodeStats.NumPersistedSnapshots < 2 && m.nodes.Length > 0) return OpenProjectCaption.QuickLoaded;
                // Reached only when the checks above fail; one or more duplicate snapshot ids
                // selects OpeningFromQueue.
                if (m.nodeStats.DuplicateSnapshotIds.Count > 0) return OpenProjectCaption.OpeningFromQueue;
                // Data errors are tested after duplicates, so a model with both gets
                // OpeningFromQueue.
                if (m.nodeStats.NumActiveSnapshotsWithDataErrors > 0) return OpenProjectCaption.QuickLoadPending;
                // Example: 3 persisted snapshots and no errors or duplicates gives
                // OpenActiveDatasetsExist.
                if (m.nodeStats.NumPersistedSnapshots >= 2) return OpenProjectCaption.OpenActiveDatasetsExist;
                // Reached, for instance, with 0 persisted snapshots, 0 nodes and all error and
                // duplicate counts at 0.
                return OpenProjectCaption.Unknown; 
            }

            internal static readonly CaptionFn<TOuter> Instance = new CaptionFn<TOuter>();
        }
        
        /// <summary>
        /// Same canSubmit(m) test as IsShowingStoredDatasetBoxesFn, so the two always agree.
        /// </summary>
        [Serializable]
        internal sealed class IsShowingStoredDatasetBoxes2Fn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal IsShowingStoredDatasetBoxes2Fn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return canSubmit(m);
            }
            
            internal static readonly IsShowingStoredDatasetBoxes2Fn<TOuter> Instance = new IsShowingStoredDatasetBoxes2Fn<TOuter>();
        }

        /// <summary>
        /// Returns the model's storedDatasets array itself.
        /// </summary>
        [Serializable]
        internal sealed class StoredDatasetsFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, StoredDataset[]> 
        {
            [DebuggerNonUserCode]
            internal StoredDatasetsFn()
            {
            }
            
            public override StoredDataset[] Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.storedDatasets;
            }
            
            internal static readonly StoredDatasetsFn<TOuter> Instance = new StoredDatasetsFn<TOuter>();
        }
        
        /// <summary>
        /// Maps a stored dataset to its Guid id; not generic, since it sees only the dataset.
        /// </summary>
        [Serializable]
        internal sealed class StoredDatasetIdFn : FSharpFunc<StoredDataset, Guid> 
        {
            [DebuggerNonUserCode]
            internal StoredDatasetIdFn()
            {
            }
            
            public override Guid Invoke(StoredDataset sd)
            {
                return sd.id;
            }
            
            internal static readonly StoredDatasetIdFn Instance = new StoredDatasetIdFn();
        }
        
        /// <summary>
        /// Deferred builder for the per-dataset child bindings, typed so each child sees ((outer,
        /// model), StoredDataset).
        /// </summary>
        [Serializable]
        internal sealed class StoredDatasetBindingListFn<TOuter> : FSharpFunc<Unit, FSharpList<Binding<Tuple<Tuple<TOuter, OpenProjectModel>, StoredDataset>, Msg>>> 
        {
            [DebuggerNonUserCode]
            internal StoredDatasetBindingListFn()
            {
            }
            
            public override FSharpList<Binding<Tuple<Tuple<TOuter, OpenProjectModel>, StoredDataset>, Msg>> Invoke(Unit unit)
            {
                // Passes the parent tuple type and Msg as type arguments, so the shared
                // stored-dataset bindings produce this module's Msg.
                return storedDatasetBindings<Tuple<TOuter, OpenProjectModel>, Msg>();
            }
            
            internal static readonly StoredDatasetBindingListFn<TOuter> Instance = new StoredDatasetBindingListFn<TOuter>();
        }
        
        /// <summary>
        /// Command handler that turns a stored-dataset index into a RemoveStoredDataset message.
        /// </summary>
        [Serializable]
        internal sealed class RemoveStoredDatasetCommandFn<TOuter> : OptimizedClosures.FSharpFunc<object, Tuple<TOuter, OpenProjectModel>, FSharpOption<Msg>> 
        {
            [DebuggerNonUserCode]
            internal RemoveStoredDatasetCommandFn()
            {
            }
            
            public override FSharpOption<Msg> Invoke(object param, Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                {
                    var matchValue = param;
                    // Only a boxed int matches; other parameter types yield None.
                    if (matchValue is int)
                    {
                        var idx = (int)matchValue;
                        // Both conditions must hold. Example: index -1 gives None, and index 2
                        // with a status message held also gives None.
                        return idx >= 0 && m.statusMsg == null
                            ? FSharpOption<Msg>.Some(Msg.NewRemoveStoredDataset(idx))
                            : null;
                    }
                    return null; 
                }
            }
            
            internal static readonly RemoveStoredDatasetCommandFn<TOuter> Instance = new RemoveStoredDatasetCommandFn<TOuter>();
        }
        
        /// <summary>
        /// True when at least one stored dataset exists.
        /// </summary>
        [Serializable]
        internal sealed class HasStoredDatasetsFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal HasStoredDatasetsFn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return m.storedDatasets.Length > 0;
            }
            
            internal static readonly HasStoredDatasetsFn<TOuter> Instance = new HasStoredDatasetsFn<TOuter>();
        }
        
        /// <summary>
        /// True when selectedStoredDatasetIndex is None; it pairs with LastDeletedOrDefaultFn,
        /// which reports -1 in that same case.
        /// </summary>
        [Serializable]
        internal sealed class HasNoLastDeletedFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, bool> 
        {
            [DebuggerNonUserCode]
            internal HasNoLastDeletedFn()
            {
            }
            
            public override bool Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return null == m.selectedStoredDatasetIndex;
            }
            
            internal static readonly HasNoLastDeletedFn<TOuter> Instance = new HasNoLastDeletedFn<TOuter>();
        }
        
        /// <summary>
        /// Converts a boolean from the view into a message and ignores the model: true gives
        /// OpenNewDataset, false gives NoOp.
        /// </summary>
        [Serializable]
        internal sealed class OpenNewDatasetOnCreatingFn<TOuter> : OptimizedClosures.FSharpFunc<bool, Tuple<TOuter, OpenProjectModel>, Msg> 
        {
            [DebuggerNonUserCode]
            internal OpenNewDatasetOnCreatingFn()
            {
            }
            
            public override Msg Invoke(bool isCreating, Tuple<TOuter, OpenProjectModel> args)
            {
                return isCreating ? Msg.OpenNewDataset : Msg.NoOp;
            }
            
            internal static readonly OpenNewDatasetOnCreatingFn<TOuter> Instance = new OpenNewDatasetOnCreatingFn<TOuter>();
        }
        
        /// <summary>
        /// Exposes the selected stored-dataset index as a plain int for the view, with -1 meaning
        /// none is selected.
        /// </summary>
        [Serializable]
        internal sealed class LastDeletedOrDefaultFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, int> 
        {
            [DebuggerNonUserCode]
            internal LastDeletedOrDefaultFn()
            {
            }
            
            public override int Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                // Passes -1 as the fallback for an absent index. This is the same sentinel that
                // OpenDatasetByIndexFn maps back to OpenNewDataset.
                return Option.getOrElse(-1, m.selectedStoredDatasetIndex);
            }
            
            internal static readonly LastDeletedOrDefaultFn<TOuter> Instance = new LastDeletedOrDefaultFn<TOuter>();
        }
        
        /// <summary>
        /// Turns an index chosen in the view into the message that opens it.
        /// </summary>
        [Serializable]
        internal sealed class OpenDatasetByIndexFn<TOuter> : OptimizedClosures.FSharpFunc<int, Tuple<TOuter, OpenProjectModel>, Msg> 
        {
            [DebuggerNonUserCode]
            internal OpenDatasetByIndexFn()
            {
            }
            
            public override Msg Invoke(int idx, Tuple<TOuter, OpenProjectModel> args)
            {
                // -1 is the "nothing selected" sentinel, so it opens a new dataset. Any other
                // value, including other negatives such as -2, is passed on as a stored-dataset
                // index.
                return idx == -1 ? Msg.OpenNewDataset : Msg.NewOpenStoredDataset(idx);
            }
            
            internal static readonly OpenDatasetByIndexFn<TOuter> Instance = new OpenDatasetByIndexFn<TOuter>();
        }

        /// <summary>
        /// Delegates to datasetName(m) for the displayed name.
        /// </summary>
        [Serializable]
        internal sealed class CurrentDatasetNameFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, string> 
        {
            [DebuggerNonUserCode]
            internal CurrentDatasetNameFn()
            {
            }
            
            public override string Invoke(Tuple<TOuter, OpenProjectModel> args)
            {
                OpenProjectModel m = args.Item2;
                return datasetName(m);
            }
            
            internal static readonly CurrentDatasetNameFn<TOuter> Instance = new CurrentDatasetNameFn<TOuter>();
        }

        /// <summary>
        /// Wraps the entered text unchanged; no trimming or validation happens here, so an empty
        /// string is forwarded as well.
        /// </summary>
        [Serializable]
        internal sealed class UpdateAnalysisSetNameFn<TOuter> : OptimizedClosures.FSharpFunc<string, Tuple<TOuter, OpenProjectModel>, Msg> 
        {
            [DebuggerNonUserCode]
            internal UpdateAnalysisSetNameFn()
            {
            }
            
            public override Msg Invoke(string name, Tuple<TOuter, OpenProjectModel> args)
            {
                return Msg.NewUpdateAnalysisSetName(name);
            }
            
            internal static readonly UpdateAnalysisSetNameFn<TOuter> Instance = new UpdateAnalysisSetNameFn<TOuter>();
        }

        /// <summary>
        /// Produces RequestQuickLoad no matter what the model holds.
        /// </summary>
        [Serializable]
        internal sealed class RequestQuickLoadFn<TOuter> : FSharpFunc<Tuple<TOuter, OpenProjectModel>, Msg> 
        {
            [DebuggerNonUserCode]
            internal RequestQuickLoadFn()
            {
            }
            
            public override Msg Invoke(Tuple<TOuter, OpenProjectModel> m)
            {
                return Msg.RequestQuickLoad;
            }
            
            internal static readonly RequestQuickLoadFn<TOuter> Instance = new RequestQuickLoadFn<TOuter>();
        }    
        
        public static partial class Persistence
        {
            /// <summary>
            /// Orders snapshots by data date, then by project id, through a value-tuple comparison.
            /// Example: equal dates with project ids 5 and 7 give a negative result. Both DataDate
            /// values must be present, because reading Value on an empty one throws.
            /// </summary>
            internal static int compareSerializedSnapshots(SerializedSnapshot snapshot1, SerializedSnapshot snapshot2) =>
                GenericComparisonIntrinsic((snapshot1.DataDate.Value, snapshot1.ProjectId), 
                                           (snapshot2.DataDate.Value, snapshot2.ProjectId));
                
            /// <summary>
            /// Same ordering as compareSerializedSnapshots, but the left side comes from a
            /// ProjectInfo, whose DataDate is read directly. A result of 0 means the date and the
            /// project id both match.
            /// </summary>
            internal static int compareProjectInfoWithSerializedSnapshot(ProjectInfo projectInfo, SerializedSnapshot snapshot) =>
                GenericComparisonIntrinsic((projectInfo.DataDate, projectInfo.ProjectId), 
                                           (snapshot.DataDate.Value, snapshot.ProjectId));
            
            /// <summary>
            /// Builds the stored-dataset list from the dataset_ subfolders of persistenceRoot. The
            /// root must exist, because GetDirectories throws for a missing folder and nothing here
            /// catches that. Results keep the enumeration order and are not sorted.
            /// </summary>
            internal static StoredDataset[] loadAllStoredDatasets(string persistenceRoot)
            {
                var ret = new List<StoredDataset>();
                foreach (var dir in Directory.GetDirectories(persistenceRoot, "dataset_" + "*"))
                {
                    var rawGuid = new DirectoryInfo(dir).Name;
                    // A folder named exactly "dataset_" (length 8) leaves nothing to parse, so it
                    // is skipped before Substring is called.
                    if (rawGuid.Length <= "dataset_".Length) continue;
                    // The parsed Guid only decides whether the folder counts; the id stored in the
                    // result comes from the info file instead.
                    var parsedGuid = General.tryParseGuid.Invoke(rawGuid.Substring("dataset_".Length));
                    if (parsedGuid.IsNone) continue;
                    // Each dataset folder must hold a file named "info" that contains the
                    // serialized dataset description.
                    var infoPath = Path.Combine(dir, "info");
                    try
                    {
                        // A missing file, an unreadable file or malformed JSON throws, and the
                        // empty catch below skips that folder without stopping the scan.
                        var info = JsonConvert.DeserializeObject<SerializedDatasetInfo>(File.ReadAllText(infoPath));
                        // Entries whose info reports missing data are left out, which guarantees
                        // the Value reads below have values to read.
                        if (info.IsMissingData) continue;
                        ret.Add(new StoredDataset(info.Id.Value, dir, info.Name, info.Created.Value, 
                                info.LastAccessed.Value));
                    }
                    catch (Exception)
                    {
                    }
                }
                // Returns an empty array when no folder qualifies.
                return ret.ToArray();
            }

            /// <summary>
            /// Builds a ProjectInfo from a snapshot and a file path. Project id, name and data date
            /// come from the snapshot. The other fields get fixed values: -1, DateTime.MinValue,
            /// three ValueNone options and a critical path type of total float at most 0. Because
            /// DataDate.Value is read, the snapshot must carry a data date.
            /// </summary>
            internal static ProjectInfo mockProject(string xerFilePath, SerializedSnapshot serializedSnapshot) => new (
                -1,
                xerFilePath,
                serializedSnapshot.ProjectId,
                serializedSnapshot.Name,
                serializedSnapshot.DataDate.Value,
                DateTime.MinValue,
                FSharpValueOption<DateTime>.ValueNone,
                FSharpValueOption<DateTime>.ValueNone,
                FSharpValueOption<int>.ValueNone,
                CriticalPathType.NewTotalFloatMinutesAtMost(0)
            );
        }
    }
}
