/*
 * Computes the dataset dialog's next state in Elmish style: each message and the current
 * OpenProjectModel yield a new model and a command list. Slow work such as loading, browsing,
 * adding paths, opening, removing and loading snapshots is wrapped by ofTask, and its result comes
 * back into update as a completion message. statusMsg and isBusy mark an operation in progress,
 * and the completion handlers clear them. loadPending holds a quick-load request until the running
 * operation ends. Debouncers on the partial class run background saves and are cleared or
 * cancelled as the dialog opens or closes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class DatasetManagement
    {
        /// <summary>
        /// Turns a Task-producing delegate into an Elmish command through Cmd.OfAsync.either. The
        /// unit argument is passed as null, which is how F# represents unit. work() is called
        /// inside the lambda, so the task starts only when the command runs, not when update
        /// returns. The outcome becomes exactly one dispatched message: ofSuccess on a result,
        /// ofError on an exception.
        /// </summary>
        private static MsgCmd ofTask<T>(Func<Task<T>> work, Func<T, Msg> ofSuccess, Func<Exception, Msg> ofError) =>
            Elmish.Cmd.OfAsync.either<Unit, T, Msg>(
                FuncConvert.FromFunc<Unit, FSharpAsync<T>>(_ => FSharpAsync.AwaitTask(work())),
                null,
                FuncConvert.FromFunc(ofSuccess),
                FuncConvert.FromFunc(ofError));

        /// <summary>
        /// The model is an immutable record changed through with-copies. Some branches still have
        /// side effects before returning: debouncer calls, saveDatasetIfNeeded, and the blocking
        /// removal prompt.
        /// </summary>
        public static Tuple<OpenProjectModel, MsgCmd> update(Types.ApplicationContext appCtx, Msg msg, OpenProjectModel model)
        {
            // Messages without a payload are matched by Tag. Messages with a payload are matched
            // by subtype and deconstructed.
            switch (msg)
            {
                case { Tag: Msg.Tags.LoadDialog }:
                {
                    saveStoredDatasetDebouncer.ClearIdle();
                    saveDatasetDebouncer.ClearIdle();

                    // The stored list comes back as OperationCompletedOrCanceled. If the result is
                    // null there, the model stays unchanged.
                    return Tuple.Create(
                        model with { statusMsg = FSharpOption<string>.Some("Loading analysis sets...") },
                        ofTask(
                            () => loadStoredDatasets(appCtx),
                            result => new Msg.OperationCompletedOrCanceled(result),
                            ex => operationFailed("Failed to load analysis sets", ex)));
                }
                case { Tag: Msg.Tags.CancelDialog }:
                {
                    // Pending loads and opens are cancelled, but saves are not. The dialog closes
                    // only after both save tasks have finished.
                    loadDatasetsDebouncer.Cancel();
                    openStoredDatasetDebouncer.Cancel();

                    var task1 = saveStoredDatasetDebouncer.Processing;
                    var task2 = saveDatasetDebouncer.Processing;

                    // When no save is running, the dialog closes at once through an External
                    // CloseDialog message, without showing a status.
                    if (task1.IsCompleted && task2.IsCompleted)
                        return Tuple.Create(model, Elmish.Cmd.OfFunc.result<Msg>(new Msg.External(ExternalMsg.CloseDialog)));

                    return Tuple.Create(
                        model with { isBusy = true, statusMsg = FSharpOption<string>.Some("Saving analysis sets...") },
                        ofTask(
                            async () =>
                            {
                                // The empty continuations complete even when a save task faulted
                                // or was cancelled. Because of this, WhenAll never throws for a
                                // failed save and the dialog still closes.
                                var act1 = task1.ContinueWith(_ => { }, TaskContinuationOptions.ExecuteSynchronously);
                                var act2 = task2.ContinueWith(_ => { }, TaskContinuationOptions.ExecuteSynchronously);
                                await Task.WhenAll(act1, act2);
                                return (Unit)null;
                            },
                            _ => new Msg.External(ExternalMsg.CloseDialog),
                            ex => operationFailed("Failed to save analysis sets", ex)));
                }
                case { Tag: Msg.Tags.BrowseForFiles }:
                {
                    return Tuple.Create(
                        model,
                        ofTask(
                            browseForFiles,
                            files => new Msg.BrowseForFilesCompleted(files),
                            ex => operationFailed("Failed to retrieve selected files", ex)));
                }
                case { Tag: Msg.Tags.BrowseForFolder }:
                {
                    return Tuple.Create(
                        model,
                        ofTask(
                            browseForFolder,
                            folder => new Msg.BrowseForFolderCompleted(folder),
                            ex => operationFailed("Failed to retrieve selected folder", ex)));
                }
                case Msg.BrowseForFilesCompleted { Item: var files }:
                {
                    // files is an F# option, so null means None, for example when the picker was
                    // cancelled; nothing is done.
                    if (files == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    // Every path starts as PathType.Unknown, and addFilesAndFolders classifies it.
                    // With three selected files, the status reads "Processing 3
                    // file(s)/folder(s)...".
                    var datapaths = files.Value.Select(x => (x, PathType.Unknown)).ToArray();
                    var cmd = ofTask(
                        () => addFilesAndFolders(datapaths, model),
                        result => new Msg.OperationCompleted(result),
                        ex => operationFailed("Failed to process files", ex));

                    return Tuple.Create(
                        model with { statusMsg = FSharpOption<string>.Some($"Processing {datapaths.Length} file(s)/folder(s)...") },
                        cmd);
                }
                case Msg.BrowseForFolderCompleted { Item: var value }:
                {
                    if (value == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    var datapaths = new[] { (value.Value, PathType.Unknown) };

                    return Tuple.Create(
                        model with { statusMsg = FSharpOption<string>.Some("Processing folder...") },
                        ofTask(
                            () => addFilesAndFolders(datapaths, model),
                            result => new Msg.OperationCompleted(result),
                            ex => operationFailed("Failed to process folder", ex)));
                }
                case Msg.DropFiles { Item: var files }:
                {
                    // Unlike the browse results, the drop payload is a plain array rather than an
                    // option, so null is rejected by throwing.
                    if (files == null)
                        throw new ArgumentNullException("array");

                    var datapaths = files.Select(x => (x, PathType.Unknown)).ToArray();
                    var cmd = ofTask(
                        () => addFilesAndFolders(datapaths, model),
                        result => new Msg.OperationCompleted(result),
                        ex => operationFailed("Failed to process files", ex));

                    return Tuple.Create(
                        model with { statusMsg = FSharpOption<string>.Some($"Processing {datapaths.Length} file(s)/folder(s)...") },
                        cmd);
                }
                case Msg.RemoveNode { Item: var n }:
                {
                    // The edit is applied synchronously and no command follows.
                    // saveDatasetIfNeeded receives the updated model, not the old one.
                    var updated = removeNode(n, model);
                    saveDatasetIfNeeded(updated);
                    return Tuple.Create(updated, MsgCmd.Empty);
                }
                case Msg.SetNodeIsActive { Item1: var n, Item2: var value }:
                {
                    var updated = setNodeIsActive(n, value, model);
                    saveDatasetIfNeeded(updated);
                    return Tuple.Create(updated, MsgCmd.Empty);
                }
                case Msg.SetSnapshotIsActive { Item1: var n, Item2: var value }:
                {
                    var updated = setSnapshotIsActive(n, value, model);
                    saveDatasetIfNeeded(updated);
                    return Tuple.Create(updated, MsgCmd.Empty);
                }
                case { Tag: Msg.Tags.OpenNewDataset }:
                {
                    // Cancelling the pending open keeps a late open result from replacing the new
                    // empty dataset. Setting requireSave to false and statusMsg to null marks the
                    // cleared model as idle and unsaved.
                    openStoredDatasetDebouncer.Cancel();

                    return Tuple.Create(
                        clearDataset(model with
                        {
                            requireSave = false,
                            name = "",
                            statusMsg = null
                        }),
                        MsgCmd.Empty);
                }
                case Msg.OpenStoredDataset { Item: var value }:
                {
                    // The indexer throws if value is outside storedDatasets. Setting statusMsg
                    // makes a RequestQuickLoad that arrives during the open get deferred.
                    // openStoredDataset receives this updated copy, not the old model.
                    var opening = model with
                    {
                        name = model.storedDatasets[value].name,
                        loadPending = false,
                        statusMsg = FSharpOption<string>.Some("Opening dataset..."),
                        selectedStoredDatasetIndex = FSharpOption<int>.Some(value)
                    };
                    var cmd = ofTask(
                        () => openStoredDataset(opening, value),
                        result => new Msg.OperationCompletedOrCanceled(result),
                        ex => operationFailed("Failed to open analysis set", ex));

                    return Tuple.Create(opening, cmd);
                }
                case { Tag: Msg.Tags.RequestQuickLoad }:
                {
                    // A quick load has three outcomes. With no selection, it is ignored. While
                    // another operation shows a status, only loadPending is set, and
                    // OperationCompletedOrCanceled later dispatches LoadDataset. Otherwise
                    // LoadDataset is dispatched immediately.
                    if (model.selectedStoredDatasetIndex == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    if (model.statusMsg != null)
                        return Tuple.Create(model with { loadPending = true }, MsgCmd.Empty);

                    return Tuple.Create(model, Elmish.Cmd.OfFunc.result<Msg>(Msg.LoadDataset));
                }
                case Msg.RemoveStoredDataset { Item: var n }:
                {
                    var storedDataset = model.storedDatasets[n];
                    var message = $"Are you sure you want to remove the '{storedDataset.name}' analysis set, including all settings and customizations?";

                    // confirmRemoval prompts synchronously inside update. If the user declines,
                    // the model is returned unchanged.
                    if (confirmRemoval(message))
                    {
                        return Tuple.Create(
                            model with { isBusy = true, statusMsg = FSharpOption<string>.Some("Removing dataset...") },
                            ofTask(
                                () => removeStoredDataset(appCtx, model, n),
                                result => new Msg.RemoveStoredDatasetCompleted(result),
                                ex => operationFailed("Failed to remove analysis set", ex)));
                    }

                    return Tuple.Create(model, MsgCmd.Empty);
                }
                case Msg.RemoveStoredDatasetCompleted { Item: var removed }:
                {
                    // open another set only if the one open was removed
                    if (openedStoredDatasetId(removed) == openedStoredDatasetId(model))
                        return Tuple.Create(removed with { isBusy = false, statusMsg = null }, MsgCmd.Empty);

                    // When the opened dataset changed after removal, the set at the surviving
                    // selected index is opened. If there is no selection, a fresh empty dataset is
                    // started.
                    Msg next = removed.selectedStoredDatasetIndex is { } index
                        ? new Msg.OpenStoredDataset(index.Value)
                        : Msg.OpenNewDataset;

                    return Tuple.Create(
                        removed with { isBusy = false, statusMsg = null },
                        Elmish.Cmd.OfFunc.result<Msg>(next));
                }
                case Msg.UpdateAnalysisSetName { Item: var name }:
                {
                    // The rename always updates the model name. Only when a stored set is selected
                    // is its array entry replaced and its save handed to the debouncer, keyed by
                    // that set's id.
                    var updated = model with { name = name };
                    if (model.selectedStoredDatasetIndex is { } index)
                    {
                        var storedDataset = model.storedDatasets[index.Value] with { name = name };
                        updated = updated with { storedDatasets = replaceArrayElement(index.Value, storedDataset, model.storedDatasets) };
                        saveStoredDatasetDebouncer.TryExecute(storedDataset.id, _ => Persistence.saveStoredDataset(storedDataset));
                    }
                    return Tuple.Create(updated, MsgCmd.Empty);
                }
                case { Tag: Msg.Tags.LoadDataset }:
                {
                    // With four snapshots to load, the status reads "Loading 4 snapshot(s)...".
                    // OfTaskResult takes a work object built from appCtx and the snapshot list,
                    // two singleton mappers for the result's success and failure cases, and a
                    // mapper for thrown exceptions.
                    var snapshotsToLoad = getSnapshotsToLoad(model);
                    var cmd = Helpers.Cmd.OfTaskResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo, Msg>(
                        new LoadDatasetSucceeded(appCtx, snapshotsToLoad),
                        LoadDatasetCompletedProcess.Instance,
                        LoadDatasetCompletedFailure.Instance,
                        FuncConvert.FromFunc<Exception, Msg>(ex => operationFailed("Failed to load snapshots", ex)));

                    return Tuple.Create(
                        model with
                        {
                            isBusy = true,
                            statusMsg = FSharpOption<string>.Some($"Loading {snapshotsToLoad.Length} snapshot(s)...")
                        },
                        cmd);
                }
                case Msg.LoadDatasetSucceeded { Item: var dataset }:
                {
                    // The model is left as is, with isBusy still set. The stored result's three
                    // items are forwarded to the caller as an External NewDatasetLoaded message.
                    return Tuple.Create(
                        model,
                        ofTask(
                            () => storeLoadedDataset(appCtx, model, dataset),
                            result => Msg.NewExternal(ExternalMsg.NewDatasetLoaded(result.Item1, result.Item2, result.Item3)),
                            ex => operationFailed("Failed to save analysis set", ex)));
                }
                case Msg.LoadDatasetFailed { Item: var err }:
                {
                    // isBusy is cleared immediately. The model from handleLoadFailure then arrives
                    // through OperationCompleted, which persists it if needed and clears the
                    // status.
                    return Tuple.Create(
                        model with { isBusy = false },
                        ofTask(
                            () => handleLoadFailure(model, err),
                            result => new Msg.OperationCompleted(result),
                            ex => operationFailed("Failed to load analysis set", ex)));
                }
                case Msg.OperationCompleted { Item: var completed }:
                {
                    // The save check runs on every completion. Busy state and status are reset
                    // only when a status message was showing.
                    saveDatasetIfNeeded(completed);

                    if (completed.statusMsg != null)
                        return Tuple.Create(completed with { isBusy = false, statusMsg = null }, MsgCmd.Empty);

                    return Tuple.Create(completed, MsgCmd.Empty);
                }
                case Msg.OperationCompletedOrCanceled { Item: var completedOrCanceled }:
                {
                    // A null option means the operation was cancelled, so the current model is
                    // kept as is.
                    if (completedOrCanceled == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    var completed = completedOrCanceled.Value;

                    // Without a status message, the result is taken as is and no deferred load is
                    // dispatched.
                    if (completed.statusMsg == null)
                        return Tuple.Create(completed, MsgCmd.Empty);

                    // Both models are checked for loadPending because RequestQuickLoad may have
                    // set it on the live model after the operation captured its own copy. For
                    // example, an open starts with loadPending false, and the user quick-loads
                    // mid-open; model.loadPending is then true, so LoadDataset is dispatched once
                    // the open completes.
                    var cmd = completed.loadPending || model.loadPending
                        ? Elmish.Cmd.OfFunc.result<Msg>(Msg.LoadDataset)
                        : MsgCmd.Empty;

                    return Tuple.Create(
                        completed with
                        {
                            isBusy = false,
                            loadPending = false,
                            statusMsg = null
                        },
                        cmd);
                }
                case Msg.External:
                    // External messages are meant for the caller's update, so reaching this branch
                    // throws.
                    throw new Exception("should never handled by this update function");
                default:
                    // Any other message leaves the model unchanged and issues no command.
                    return Tuple.Create(model, MsgCmd.Empty);
            }
        }
    }
}
