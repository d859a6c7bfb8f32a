/*
 * Builds the Elmish.WPF binding list for the open-project view and defines the records that form
 * its tree of opened dataset nodes. Each nested holder class caches one F# function in a static
 * readonly field. bindings<TParent>() reads those fields to wire named view properties, commands
 * and two submodel sequences to a model pair made of a parent model and an OpenProjectModel.
 * OpenedFolder and OpenedXerFile both implement IOpenedDatasetNode, so a folder's children can mix
 * files and folders, and each XER file holds an array of OpenedSnapshot values. OpenedSnapshot and
 * OpenedXerFile define field-by-field equality and hashing that check fields in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using Da.Shared;
using Elmish.WPF;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Primavera;

namespace Da;

public static partial class DatasetManagement
{

    /// <summary>
    /// Each holder class below wraps one function in a static readonly field. Static fields of a
    /// generic class exist once per closed type, so every TParent gets its own cached instance,
    /// created the first time that closed type is used.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    internal class IsProcessingGetter<TParent>
    {
        /// <summary>
        /// Source for the read-only IsProcessing flag. It is true exactly when IsClosingDatasetFn
        /// returns true for the current parent and OpenProjectModel pair.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            IsClosingDatasetFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    internal class IsBusyGetter<TParent>
    {
        /// <summary>
        /// Source for IsBusy. It comes from IsOpeningNewViaDialogFn, not from the closing check
        /// that feeds IsProcessing, so the two flags can differ.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            IsOpeningNewViaDialogFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    internal class CanBrowseForFilesGetter<TParent>
    {
        /// <summary>
        /// CanExecute predicate for BrowseFilesCommand. While it returns false, the command stays
        /// disabled and Msg.BrowseForFiles cannot be dispatched from the view.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            IsNotClosingDatasetFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    internal class CanBrowseForFolderGetter<TParent>
    {
        /// <summary>
        /// Same role for BrowseFolderCommand, but backed by its own instance,
        /// IsNotClosingDataset2Fn, rather than sharing the files predicate.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            IsNotClosingDataset2Fn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    internal class IsDropEnabledGetter<TParent>
    {
        /// <summary>
        /// Drives IsDropEnabled as a plain one-way flag. It does not gate DropFilesCommand, whose
        /// enablement comes only from its own exec function below.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            IsNotClosingDataset3Fn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    internal class DropFilesExec<TParent>
    {
        /// <summary>
        /// Curried exec for DropFilesCommand: it takes the raw command parameter as object, then
        /// the model pair, and yields an optional Msg. Under cmdParamIf the command can execute
        /// only while this returns Some, and that Some value is what gets dispatched.
        /// </summary>
        public static readonly FSharpFunc<object,FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,FSharpOption<global::Da.DatasetManagement.Msg>>> Value =
            DropFilesCommandFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    internal class RootNodesGetter<TParent>
    {
        /// <summary>
        /// Returns the top-level nodes bound as RootNodes. The array may hold both OpenedFolder and
        /// OpenedXerFile values, since both implement IOpenedDatasetNode.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.Shared.IOpenedDatasetNode[]> Value =
            OpenedDatasetNodesFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    internal class NodeIdGetter
    {
        /// <summary>
        /// Key selector for RootNodes items. Elmish.WPF matches existing item view models to new
        /// model items by this int, so ids must be distinct within one array.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
        public static readonly FSharpFunc<global::Da.Shared.IOpenedDatasetNode,int> Value =
            OpenedDatasetNodeIdFn.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
    internal class NodeBindings<TParent>
    {
        /// <summary>
        /// Per-node binding factory. It takes unit and returns bindings whose model is the parent
        /// pair paired again with one node, so each node binding can still read the
        /// OpenProjectModel as well as its own node.
        /// </summary>
        public static readonly FSharpFunc<Unit,FSharpList<Binding<Tuple<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.Shared.IOpenedDatasetNode>,global::Da.DatasetManagement.Msg>>> Value =
            OpenedDatasetNodeBindingListFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
    internal class HasNodesGetter<TParent>
    {
        /// <summary>
        /// Source for HasNodes, a one-way bool computed by HasOpenedDatasetNodesFn from the same
        /// model pair that RootNodes reads.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            HasOpenedDatasetNodesFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
    internal class RemoveExec<TParent>
    {
        /// <summary>
        /// Exec for RemoveCommand, with the same contract as DropFilesExec: the view's parameter
        /// comes first, and a None result disables the command.
        /// </summary>
        public static readonly FSharpFunc<object,FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,FSharpOption<global::Da.DatasetManagement.Msg>>> Value =
            RemoveNodeCommandFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
    internal class CanSubmitCommandGetter<TParent>
    {
        /// <summary>
        /// Gates SubmitCommand, which dispatches Msg.LoadDataset. The separate CanSubmit property
        /// is fed by a different instance, IsShowingStoredDatasetBoxes2Fn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            IsShowingStoredDatasetBoxesFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
    internal class ProcessingMessageGetter<TParent>
    {
        /// <summary>
        /// Yields an optional string. oneWayOpt hands None to the view as null, so
        /// ProcessingMessage has no text whenever ClosingDatasetFn returns None.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,FSharpOption<string>> Value =
            ClosingDatasetFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
    internal class NumSnapshotsGetter<TParent>
    {
        /// <summary>
        /// Supplies the int bound as NumSnapshots, computed by ActiveStoredDatasetCountFn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int> Value =
            ActiveStoredDatasetCountFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 14)]
    internal class NumDuplicateSnapshotsGetter<TParent>
    {
        /// <summary>
        /// Supplies the int bound as NumDuplicateSnapshots, computed by QueueCountFn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int> Value =
            QueueCountFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 15)]
    internal class NumFatalErrorsGetter<TParent>
    {
        /// <summary>
        /// Supplies the int bound as NumFatalErrors, computed by DatasetMemoryConsumptionMbFn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int> Value =
            DatasetMemoryConsumptionMbFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 16)]
    internal class NumNonFatalErrorsGetter<TParent>
    {
        /// <summary>
        /// Supplies the int bound as NumNonFatalErrors, computed by MaxMemoryMbFn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int> Value =
            MaxMemoryMbFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 17)]
    internal class CaptionGetter<TParent>
    {
        /// <summary>
        /// Passes an OpenProjectCaption value to the view as is. Any formatting of it is left to
        /// the view side.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.Shared.OpenProjectCaption> Value =
            CaptionFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 18)]
    internal class CanSubmitGetter<TParent>
    {
        /// <summary>
        /// Source for the CanSubmit property. It is distinct from CanSubmitCommandGetter, which
        /// gates the command itself.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            IsShowingStoredDatasetBoxes2Fn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 19)]
    internal class StoredDatasetsGetter<TParent>
    {
        /// <summary>
        /// Returns the array behind the StoredDatasets submodel sequence. Its order is the order
        /// items appear in the view.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.StoredDataset[]> Value =
            StoredDatasetsFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 20)]
    internal class StoredDatasetIdGetter
    {
        /// <summary>
        /// Keys StoredDatasets items by Guid. As with node ids, each Guid must be distinct within
        /// the array for items to be matched across updates.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field)]
        public static readonly FSharpFunc<global::Da.DatasetManagement.StoredDataset,Guid> Value =
            StoredDatasetIdFn.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 21)]
    internal class StoredDatasetBindings<TParent>
    {
        /// <summary>
        /// Per-item binding factory for stored datasets. Each item model pairs the parent pair with
        /// one StoredDataset.
        /// </summary>
        public static readonly FSharpFunc<Unit,FSharpList<Binding<Tuple<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.StoredDataset>,global::Da.DatasetManagement.Msg>>> Value =
            StoredDatasetBindingListFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 22)]
    internal class RemoveDatasetExec<TParent>
    {
        /// <summary>
        /// Exec for RemoveDatasetCommand. It takes the view parameter and the model pair, and the
        /// command is enabled only while the result is Some.
        /// </summary>
        public static readonly FSharpFunc<object,FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,FSharpOption<global::Da.DatasetManagement.Msg>>> Value =
            RemoveStoredDatasetCommandFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 23)]
    internal class HasStoredDatasetsGetter<TParent>
    {
        /// <summary>
        /// Source for HasStoredDatasets, computed by HasStoredDatasetsFn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            HasStoredDatasetsFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 24)]
    internal class IsCreatingNewDatasetGetter<TParent>
    {
        /// <summary>
        /// Getter half of the IsCreatingNewDataset two-way binding, read from HasNoLastDeletedFn.
        /// The view value is recomputed from the model after each update rather than kept by the
        /// view.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool> Value =
            HasNoLastDeletedFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 25)]
    internal class IsCreatingNewDatasetSetter<TParent>
    {
        /// <summary>
        /// Setter half: it takes the bool the view wrote, then the model pair, and returns the Msg
        /// to dispatch. The displayed value changes only if the updated model makes the getter
        /// return the new value.
        /// </summary>
        public static readonly FSharpFunc<bool,FSharpFunc<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg>> Value =
            OpenNewDatasetOnCreatingFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 26)]
    internal class SelectedStoredDatasetIdxGetter<TParent>
    {
        /// <summary>
        /// Getter for the int bound as SelectedStoredDatasetIdx, computed by
        /// LastDeletedOrDefaultFn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int> Value =
            LastDeletedOrDefaultFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 27)]
    internal class SelectedStoredDatasetIdxSetter<TParent>
    {
        /// <summary>
        /// Setter for SelectedStoredDatasetIdx: the index chosen in the view is turned into a Msg
        /// by OpenDatasetByIndexFn.
        /// </summary>
        public static readonly FSharpFunc<int,FSharpFunc<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg>> Value =
            OpenDatasetByIndexFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 28)]
    internal class AnalysisSetNameGetter<TParent>
    {
        /// <summary>
        /// Getter for AnalysisSetName, read from CurrentDatasetNameFn.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,string> Value =
            CurrentDatasetNameFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 29)]
    internal class AnalysisSetNameSetter<TParent>
    {
        /// <summary>
        /// Setter for AnalysisSetName: each string written by the view becomes a Msg from
        /// UpdateAnalysisSetNameFn.
        /// </summary>
        public static readonly FSharpFunc<string,FSharpFunc<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg>> Value =
            UpdateAnalysisSetNameFn<TParent>.Instance;
    }

    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 30)]
    internal class QuickSelectDatasetExec<TParent>
    {
        /// <summary>
        /// Exec for QuickSelectDatasetCommand. Binding.cmd takes no predicate, so this command is
        /// always executable and always dispatches what this function returns.
        /// </summary>
        public static readonly FSharpFunc<global::System.Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg> Value =
            RequestQuickLoadFn<TParent>.Instance;
    }

    /// <summary>
    /// Returns the full binding list for the view. TParent is carried through unchanged, so any
    /// parent model type can be paired with OpenProjectModel. The strings passed to Invoke are the
    /// property names the view binds to, so renaming one here breaks the matching view binding.
    /// </summary>
    public static FSharpList<Binding<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg>> bindings<TParent> ()
    {
        // Each factory call is partially applied and then given its property name through Invoke.
        // cmdIf entries take a fixed Msg plus a predicate, cmdParamIf entries take an exec that
        // returns an option, and the trailing null arguments pass None for optional settings.
        var bindingList = new Binding<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg>[] {
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool,global::Da.DatasetManagement.Msg> (IsProcessingGetter<TParent>.Value).Invoke ("IsProcessing"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool,global::Da.DatasetManagement.Msg> (IsBusyGetter<TParent>.Value).Invoke ("IsBusy"),
            global::Elmish.WPF.Extensions.cmdIf<global::Da.DatasetManagement.Msg,Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>> (global::Da.DatasetManagement.Msg.BrowseForFiles, CanBrowseForFilesGetter<TParent>.Value, null).Invoke ("BrowseFilesCommand"),
            global::Elmish.WPF.Extensions.cmdIf<global::Da.DatasetManagement.Msg,Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>> (global::Da.DatasetManagement.Msg.BrowseForFolder, CanBrowseForFolderGetter<TParent>.Value, null).Invoke ("BrowseFolderCommand"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool,global::Da.DatasetManagement.Msg> (IsDropEnabledGetter<TParent>.Value).Invoke ("IsDropEnabled"),
            Binding.cmdParamIf<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg> (DropFilesExec<TParent>.Value, null, null).Invoke ("DropFilesCommand"),
            Binding.subModelSeq<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.Shared.IOpenedDatasetNode[],global::Da.Shared.IOpenedDatasetNode,int,global::Da.DatasetManagement.Msg> (RootNodesGetter<TParent>.Value, NodeIdGetter.Value, NodeBindings<TParent>.Value).Invoke ("RootNodes"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool,global::Da.DatasetManagement.Msg> (HasNodesGetter<TParent>.Value).Invoke ("HasNodes"),
            Binding.cmdParamIf<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg> (RemoveExec<TParent>.Value, null, null).Invoke ("RemoveCommand"),
            global::Elmish.WPF.Extensions.cmdIf<global::Da.DatasetManagement.Msg,Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>> (global::Da.DatasetManagement.Msg.LoadDataset, CanSubmitCommandGetter<TParent>.Value, null).Invoke ("SubmitCommand"),
            Binding.oneWayOpt<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,string,global::Da.DatasetManagement.Msg> (ProcessingMessageGetter<TParent>.Value).Invoke ("ProcessingMessage"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int,global::Da.DatasetManagement.Msg> (NumSnapshotsGetter<TParent>.Value).Invoke ("NumSnapshots"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int,global::Da.DatasetManagement.Msg> (NumDuplicateSnapshotsGetter<TParent>.Value).Invoke ("NumDuplicateSnapshots"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int,global::Da.DatasetManagement.Msg> (NumFatalErrorsGetter<TParent>.Value).Invoke ("NumFatalErrors"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int,global::Da.DatasetManagement.Msg> (NumNonFatalErrorsGetter<TParent>.Value).Invoke ("NumNonFatalErrors"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.Shared.OpenProjectCaption,global::Da.DatasetManagement.Msg> (CaptionGetter<TParent>.Value).Invoke ("Caption"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool,global::Da.DatasetManagement.Msg> (CanSubmitGetter<TParent>.Value).Invoke ("CanSubmit"),
            Binding.subModelSeq<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.StoredDataset[],global::Da.DatasetManagement.StoredDataset,Guid,global::Da.DatasetManagement.Msg> (StoredDatasetsGetter<TParent>.Value, StoredDatasetIdGetter.Value, StoredDatasetBindings<TParent>.Value).Invoke ("StoredDatasets"),
            Binding.cmdParamIf<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg> (RemoveDatasetExec<TParent>.Value, null, null).Invoke ("RemoveDatasetCommand"),
            Binding.oneWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool,global::Da.DatasetManagement.Msg> (HasStoredDatasetsGetter<TParent>.Value).Invoke ("HasStoredDatasets"),
            Binding.twoWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,bool,global::Da.DatasetManagement.Msg> (IsCreatingNewDatasetGetter<TParent>.Value, IsCreatingNewDatasetSetter<TParent>.Value, null).Invoke ("IsCreatingNewDataset"),
            Binding.twoWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,int,global::Da.DatasetManagement.Msg> (SelectedStoredDatasetIdxGetter<TParent>.Value, SelectedStoredDatasetIdxSetter<TParent>.Value, null).Invoke ("SelectedStoredDatasetIdx"),
            Binding.twoWay<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,string,global::Da.DatasetManagement.Msg> (AnalysisSetNameGetter<TParent>.Value, AnalysisSetNameSetter<TParent>.Value, null).Invoke ("AnalysisSetName"),
            Binding.cmd<Tuple<TParent,global::Da.DatasetManagement.OpenProjectModel>,global::Da.DatasetManagement.Msg> (QuickSelectDatasetExec<TParent>.Value, null).Invoke ("QuickSelectDatasetCommand"),
        };
        // Converts the array to the immutable F# list Elmish.WPF consumes, keeping the array's
        // order.
        return ListModule.OfArray (bindingList);
    }
    
    /// <summary>
    /// Immutable record pairing a node id with the ProjectInfo of one snapshot. OpenedXerFile keeps
    /// an array of these, and its equality depends on theirs.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class OpenedSnapshot : global::System.IEquatable<global::Da.DatasetManagement.OpenedSnapshot>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so only the public properties nodeId and
        /// projectInfo appear there.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _nodeId;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Primavera.ProjectInfo _projectInfo;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int nodeId => _nodeId;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::Primavera.ProjectInfo projectInfo => _projectInfo;

        /// <summary>
        /// Stores both values as given, with no validation. A null projectInfo is accepted and
        /// later hashes and compares through F# generic equality.
        /// </summary>
        public OpenedSnapshot (int nodeId, global::Primavera.ProjectInfo projectInfo)
        {
            _nodeId = nodeId;
            _projectInfo = projectInfo;
        }

        /// <summary>
        /// Formats with F# "%+A", which prints the record with its field names. This can be costly
        /// for large ProjectInfo values.
        /// </summary>
        public override string ToString ()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.DatasetManagement.OpenedSnapshot,string>> (new PrintfFormat<FSharpFunc<global::Da.DatasetManagement.OpenedSnapshot,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.DatasetManagement.OpenedSnapshot> ("%+A")).Invoke (this);
        }

        /// <summary>
        /// Folds fields in reverse declaration order, projectInfo first and then nodeId. Each step
        /// adds the field's hash to the running hash shifted left 6 plus the running hash shifted
        /// right 2, then adds the fixed constant. With the running hash at 0, the first step is
        /// just the constant plus the projectInfo hash, and nodeId is then mixed with that result.
        /// </summary>
        public int GetHashCode (global::System.Collections.IEqualityComparer comp)
        {
            if (!(this is null)) {
                int hash = 0;
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Primavera.ProjectInfo> (comp, _projectInfo) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_nodeId + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// Uses F#'s GenericEqualityComparer, so dictionary and set lookups hash the same fields
        /// that Equals compares.
        /// </summary>
        public sealed override int GetHashCode ()
        {
            return GetHashCode (LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer overload used through IStructuralEquatable. nodeId is checked first, so
        /// differing ids return false without comparing ProjectInfo, which is compared with the
        /// supplied comp.
        /// </summary>
        public bool Equals (object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (!(this is null)) {
                DatasetManagement.OpenedSnapshot openedSnapshot;
                if ((openedSnapshot = obj as DatasetManagement.OpenedSnapshot) is object) {
                    if (_nodeId == openedSnapshot._nodeId)
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Primavera.ProjectInfo> (comp, _projectInfo, openedSnapshot._projectInfo);
                    return false;
                }
                return false;
            }
            // Reached only when the receiver is null: two nulls count as equal.
            return obj is null;
        }

        /// <summary>
        /// Typed overload that compares ProjectInfo with F# equivalence-relation equality, under
        /// which NaN equals NaN, rather than deferring to a caller's comparer.
        /// </summary>
        public bool Equals (global::Da.DatasetManagement.OpenedSnapshot obj)
        {
            if (!(this is null)) {
                if (obj is object) {
                    if (_nodeId == obj._nodeId)
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Primavera.ProjectInfo> (_projectInfo, obj._projectInfo);
                    return false;
                }
                return false;
            }
            return obj is null;
        }

        /// <summary>
        /// Anything that is not an OpenedSnapshot, including null, gives false. Otherwise this
        /// delegates to the typed overload and its equivalence-relation rules.
        /// </summary>
        public sealed override bool Equals (object obj)
        {
            DatasetManagement.OpenedSnapshot openedSnapshot;
            if ((openedSnapshot = obj as DatasetManagement.OpenedSnapshot) is object)
                return Equals (openedSnapshot);
            return false;
        }
    }

    /// <summary>
    /// Tree node for one opened XER file. It holds the node id, the file path, the path as shown,
    /// and the OpenedSnapshot entries it contains. Id exposes nodeId for IOpenedDatasetNode.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class OpenedXerFile : global::System.IEquatable<global::Da.DatasetManagement.OpenedXerFile>, global::System.Collections.IStructuralEquatable, global::Da.Shared.IOpenedDatasetNode
    {
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _nodeId;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string _path;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string _displayPath;

        /// <summary>
        /// The constructor stores the array reference as passed, and the snapshots property returns
        /// that same array. Changing its elements afterwards changes this record's equality and
        /// hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Da.DatasetManagement.OpenedSnapshot[] _snapshots;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int nodeId => _nodeId;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string path => _path;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public string displayPath => _displayPath;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Da.DatasetManagement.OpenedSnapshot[] snapshots => _snapshots;

        /// <summary>
        /// Assigns all four fields directly. Nulls for the strings or the array are not rejected.
        /// </summary>
        public OpenedXerFile (int nodeId, string path, string displayPath, global::Da.DatasetManagement.OpenedSnapshot[] snapshots)
        {
            _nodeId = nodeId;
            _path = path;
            _displayPath = displayPath;
            _snapshots = snapshots;
        }

        public override string ToString ()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Da.DatasetManagement.OpenedXerFile,string>> (new PrintfFormat<FSharpFunc<global::Da.DatasetManagement.OpenedXerFile,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Da.DatasetManagement.OpenedXerFile> ("%+A")).Invoke (this);
        }

        /// <summary>
        /// Hashes snapshots, displayPath, path and nodeId in that order, the reverse of
        /// declaration, using the same shift-and-add step as OpenedSnapshot. A null string adds 0,
        /// and the array is hashed with F# generic hashing under comp.
        /// </summary>
        public int GetHashCode (global::System.Collections.IEqualityComparer comp)
        {
            if (!(this is null)) {
                int hash = 0;
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.DatasetManagement.OpenedSnapshot[]> (comp, _snapshots) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((_displayPath == null ? 0 : _displayPath.GetHashCode ()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((_path == null ? 0 : _path.GetHashCode ()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (_nodeId + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        /// <summary>
        /// Routes through the comparer overload with F#'s generic equality comparer, keeping
        /// hashing consistent with the structural Equals.
        /// </summary>
        public sealed override int GetHashCode ()
        {
            return GetHashCode (LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks nodeId, then path, then displayPath, and only then the snapshots arrays, so
        /// cheaper mismatches return early. Static string.Equals is ordinal and treats two nulls as
        /// equal, so display paths "a" and "A" make two otherwise equal files unequal. The arrays
        /// are compared element by element with comp.
        /// </summary>
        public bool Equals (object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (!(this is null)) {
                DatasetManagement.OpenedXerFile openedXerFile;
                if ((openedXerFile = obj as DatasetManagement.OpenedXerFile) is object) {
                    if (_nodeId == openedXerFile._nodeId) {
                        if (string.Equals (_path, openedXerFile._path)) {
                            if (string.Equals (_displayPath, openedXerFile._displayPath))
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Da.DatasetManagement.OpenedSnapshot[]> (comp, _snapshots, openedXerFile._snapshots);
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj is null;
        }

        /// <summary>
        /// Returns the same value as nodeId.
        /// </summary>
        public int Id => _nodeId;

        /// <summary>
        /// Same field order as the comparer overload, but the arrays are compared with F#
        /// equivalence-relation equality, which ends in OpenedSnapshot's own equality for each
        /// element.
        /// </summary>
        public bool Equals (global::Da.DatasetManagement.OpenedXerFile obj)
        {
            if (!(this is null)) {
                if (obj is object) {
                    if (_nodeId == obj._nodeId) {
                        if (string.Equals (_path, obj._path)) {
                            if (string.Equals (_displayPath, obj._displayPath))
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Da.DatasetManagement.OpenedSnapshot[]> (_snapshots, obj._snapshots);
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj is null;
        }

        /// <summary>
        /// Anything that is not an OpenedXerFile, including null, gives false. Otherwise this
        /// delegates to the typed overload.
        /// </summary>
        public sealed override bool Equals (object obj)
        {
            DatasetManagement.OpenedXerFile openedXerFile;
            if ((openedXerFile = obj as DatasetManagement.OpenedXerFile) is object)
                return Equals (openedXerFile);
            return false;
        }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class OpenedFolder : global::System.IEquatable<global::Da.DatasetManagement.OpenedFolder>, global::System.Collections.IStructuralEquatable, global::Da.Shared.IOpenedDatasetNode
    {
        /// <summary>
        /// Folder node id, exposed as nodeId like the ids of the file nodes that share the tree.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int _nodeId;

        /// <summary>
        /// The path is kept in two forms: normalizedPath here and displayPath below, each with its
        /// own property.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string _normalizedPath;

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string _displayPath;

        /// <summary>
        /// Children are typed by the interface, so a folder can hold OpenedXerFile and OpenedFolder
        /// entries, which makes the node structure a tree of any depth.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Da.Shared.IOpenedDatasetNode[] _children;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int nodeId => _nodeId;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string normalizedPath => _normalizedPath;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public string displayPath => _displayPath;

        [global::Microsoft.FSharp.Core.CompilationMapping (global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Da.Shared.IOpenedDatasetNode[] children => _children;

        /// <summary>
        /// Stores the children array by reference, so later changes to that array are visible
        /// through children.
        /// </summary>
        public OpenedFolder (int nodeId, string normalizedPath, string displayPath, global::Da.Shared.IOpenedDatasetNode[] children)
        {
            _nodeId = nodeId;
            _normalizedPath = normalizedPath;
            _displayPath = displayPath;
            _children = children;
        }
    }
}
