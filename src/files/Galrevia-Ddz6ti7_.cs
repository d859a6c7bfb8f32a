using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.DatasetManagement.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da
{
    public static partial class DatasetManagement
    {
        private static MsgCmd ofTask<T>(Func<Task<T>> work, Func<T, Msg> ofSuccess, Func<Exception, Msg> ofError) =>
            Elmish.Cmd.OfAsync.either<Unit, T, Msg>(
                FuncConvert.FromFunc<Unit, FSharpAsync<T>>(_ => FSharpAsync.AwaitTask(work())),
                null,
                FuncConvert.FromFunc(ofSuccess),
                FuncConvert.FromFunc(ofError));

        internal static Tuple<OpenProjectModel, MsgCmd> update(Types.ApplicationContext appCtx, Msg msg, OpenProjectModel model)
        {
            switch (msg)
            {
                case Msg.LoadStoredDatasets:
                {
                    saveStoredDatasetDebouncer.ClearIdle();
                    saveDatasetDebouncer.ClearIdle();

                    return Tuple.Create(
                        model with { statusMsg = "Loading analysis sets..." },
                        ofTask(
                            () => loadStoredDatasets(appCtx),
                            result => new Msg.OperationCompletedOrCanceled(result),
                            ex => operationFailed("Failed to load analysis sets", ex)));
                }
                case Msg.Close:
                {
                    loadDatasetsDebouncer.Cancel();
                    openStoredDatasetDebouncer.Cancel();

                    var task1 = saveStoredDatasetDebouncer.Processing;
                    var task2 = saveDatasetDebouncer.Processing;

                    if (task1.IsCompleted && task2.IsCompleted)
                        return Tuple.Create(model, Elmish.Cmd.OfFunc.result<Msg>(new Msg.External(ExternalMsg.CloseDialog)));

                    return Tuple.Create(
                        model with { isBusy = true, statusMsg = "Saving analysis sets..." },
                        ofTask(
                            async () =>
                            {
                                var act1 = task1.ContinueWith(_ => { }, TaskContinuationOptions.ExecuteSynchronously);
                                var act2 = task2.ContinueWith(_ => { }, TaskContinuationOptions.ExecuteSynchronously);
                                await Task.WhenAll(act1, act2);
                                return (Unit)null;
                            },
                            _ => new Msg.External(ExternalMsg.CloseDialog),
                            ex => operationFailed("Failed to save analysis sets", ex)));
                }
                case Msg.BrowseForFiles:
                {
                    return Tuple.Create(
                        model,
                        ofTask(
                            () => Task.FromResult(Application.Current.Dispatcher.Invoke(() =>
                            {
                                var dlg = new Microsoft.Win32.OpenFileDialog
                                {
                                    Filter = "All files (*.*)|*.*",
                                    Multiselect = true,
                                    Title = "Browse for Files"
                                };

                                return dlg.ShowDialog(Application.Current.MainWindow) == true
                                    ? dlg.FileNames
                                    : null;
                            })),
                            files => new Msg.BrowseForFilesCompleted(files),
                            ex => operationFailed("Failed to retrieve selected files", ex)));
                }
                case Msg.BrowseForFolder:
                {
                    return Tuple.Create(
                        model,
                        ofTask(
                            () => Task.FromResult(Application.Current.Dispatcher.Invoke(() =>
                            {
                                using var dlg = new System.Windows.Forms.FolderBrowserDialog
                                {
                                    Description = "Browse for Folder",
                                    UseDescriptionForTitle = true,
                                    ShowNewFolderButton = true
                                };

                                return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK
                                    ? dlg.SelectedPath
                                    : null;
                            })),
                            folder => new Msg.BrowseForFolderCompleted(folder),
                            ex => operationFailed("Failed to retrieve selected folder", ex)));
                }
                case Msg.BrowseForFilesCompleted(var files):
                {
                    if (files == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    var datapaths = files.Select(x => (x, PathType.Unknown)).ToArray();
                    var cmd = ofTask(
                        () => OpenProjectModel.AddDatapaths(model, datapaths),
                        result => new Msg.OperationCompleted(result),
                        ex => operationFailed("Failed to process files", ex));

                    return Tuple.Create(
                        model with { statusMsg = $"Processing {datapaths.Length} file(s)/folder(s)..." },
                        cmd);
                }
                case Msg.BrowseForFolderCompleted(var value):
                {
                    if (value == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    var datapaths = new[] { (value, PathType.Unknown) };

                    return Tuple.Create(
                        model with { statusMsg = "Processing folder..." },
                        ofTask(
                            () => OpenProjectModel.AddDatapaths(model, datapaths),
                            result => new Msg.OperationCompleted(result),
                            ex => operationFailed("Failed to process folder", ex)));
                }
                case Msg.DropFiles(var files):
                {
                    if (files == null)
                        throw new ArgumentNullException("array");

                    var datapaths = files.Select(x => (x, PathType.Unknown)).ToArray();
                    var cmd = ofTask(
                        () => OpenProjectModel.AddDatapaths(model, datapaths),
                        result => new Msg.OperationCompleted(result),
                        ex => operationFailed("Failed to process files", ex));

                    return Tuple.Create(
                        model with { statusMsg = $"Processing {datapaths.Length} file(s)/folder(s)..." },
                        cmd);
                }
                case Msg.RemoveNode(var n):
                {
                    var updated = removeNode(n, model);
                    saveDatasetIfNeeded(updated);
                    return Tuple.Create(updated, MsgCmd.Empty);
                }
                case Msg.SetNodeIsActive(var n, var value):
                {
                    var updated = setNodeIsActive(n, value, model);
                    saveDatasetIfNeeded(updated);
                    return Tuple.Create(updated, MsgCmd.Empty);
                }
                case Msg.SetSnapshotIsActive(var n, var value):
                {
                    var updated = setSnapshotIsActive(n, value, model);
                    saveDatasetIfNeeded(updated);
                    return Tuple.Create(updated, MsgCmd.Empty);
                }
                case Msg.OpenNewDataset:
                {
                    openStoredDatasetDebouncer.Cancel();

                    return Tuple.Create(
                        clearDataset(model with
                        {
                            introspect = false,
                            change = "",
                            statusMsg = null
                        }),
                        MsgCmd.Empty);
                }
                case Msg.OpenStoredDataset(var value):
                {
                    var cmd = ofTask(
                        () => openStoredDataset(model, value),
                        result => new Msg.OperationCompletedOrCanceled(result),
                        ex => operationFailed("Failed to open analysis set", ex));

                    return Tuple.Create(
                        model with
                        {
                            change = model.storedDatasets[value].folder,
                            loadPending = false,
                            statusMsg = "Opening dataset...",
                            selectedStoredDatasetIndex = value
                        },
                        cmd);
                }
                case Msg.RequestLoadDataset:
                {
                    if (model.selectedStoredDatasetIndex == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    if (model.statusMsg != null)
                        return Tuple.Create(model with { loadPending = true }, MsgCmd.Empty);

                    return Tuple.Create(model, Elmish.Cmd.OfFunc.result<Msg>(new Msg.LoadDataset()));
                }
                case Msg.RemoveStoredDataset(var n):
                {
                    var storedDataset = model.storedDatasets[n];
                    var message = $"Are you sure you want to remove the '{storedDataset.folder}' analysis set, including all settings and customizations?";

                    if (MessageBox.Show(message, "Remove Analysis Set", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
                    {
                        return Tuple.Create(
                            model with { isBusy = true, statusMsg = "Removing dataset..." },
                            ofTask(
                                () => removeStoredDataset(appCtx, model, n),
                                result => new Msg.RemoveStoredDatasetCompleted(result),
                                ex => operationFailed("Failed to remove analysis set", ex)));
                    }

                    return Tuple.Create(model, MsgCmd.Empty);
                }
                case Msg.RemoveStoredDatasetCompleted(var removed):
                {
                    Msg next = removed.selectedStoredDatasetIndex is int index
                        ? new Msg.OpenStoredDataset(index)
                        : new Msg.OpenNewDataset();

                    return Tuple.Create(
                        removed with { isBusy = false, statusMsg = null },
                        Elmish.Cmd.OfFunc.result<Msg>(next));
                }
                case Msg.DatasetStored:
                {
                    return updateStoredDataset(msg, model);
                }
                case Msg.LoadDataset:
                {
                    var snapshotsToLoad = getSnapshotsToLoad(model);
                    var cmd = Helpers.Cmd.OfTaskResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo, Msg>(
                        () => loadSnapshots(appCtx, snapshotsToLoad),
                        dataset => new Msg.LoadDatasetSucceeded(dataset),
                        failure => new Msg.LoadDatasetFailed(failure),
                        ex => operationFailed("Failed to load snapshots", ex));

                    return Tuple.Create(
                        model with
                        {
                            isBusy = true,
                            statusMsg = $"Loading {snapshotsToLoad.Length} snapshot(s)..."
                        },
                        cmd);
                }
                case Msg.LoadDatasetSucceeded(var dataset):
                {
                    return Tuple.Create(
                        model,
                        ofTask(
                            () => storeLoadedDataset(appCtx, model, dataset),
                            result => new Msg.DatasetStored(result),
                            ex => operationFailed("Failed to save analysis set", ex)));
                }
                case Msg.LoadDatasetFailed(var err):
                {
                    return Tuple.Create(
                        model with { isBusy = false },
                        ofTask(
                            () => handleLoadFailure(model, err),
                            result => new Msg.OperationCompleted(result),
                            ex => operationFailed("Failed to load analysis set", ex)));
                }
                case Msg.OperationCompleted(var completed):
                {
                    saveDatasetIfNeeded(completed);

                    if (completed.statusMsg != null)
                        return Tuple.Create(completed with { isBusy = false, statusMsg = null }, MsgCmd.Empty);

                    return Tuple.Create(completed, MsgCmd.Empty);
                }
                case Msg.OperationCompletedOrCanceled(var completed):
                {
                    if (completed == null)
                        return Tuple.Create(model, MsgCmd.Empty);

                    if (completed.statusMsg == null)
                        return Tuple.Create(completed, MsgCmd.Empty);

                    var cmd = completed.loadPending
                        ? Elmish.Cmd.OfFunc.result<Msg>(new Msg.LoadDataset())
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
                    throw new Exception("should never handled by this update function");
                default:
                    return Tuple.Create(model, MsgCmd.Empty);
            }
        }
    }
}
