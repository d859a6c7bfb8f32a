/*
 * Turns asynchronous dataset work into Msg values for DatasetManagement. Most operations come as a
 * trio of objects. A Process object's Invoke calls a task-returning function and wraps the task
 * with FSharpAsync.AwaitTask. A success object packs the result into a Msg case. A failure object
 * wraps any Exception as Msg.External(ExternalMsg.ErrorOccurred). Objects that need inputs (a
 * model, an index, paths or the application context) capture them in public fields set by their
 * constructor; objects with no fields are shared through a static Instance. Dataset loading
 * differs: it runs the synchronous loadDataset through Task.Run and yields an FSharpResult that
 * maps to a success Msg or a LoadDatasetFailed Msg, and small proxy classes at the top expose the
 * payload of several Msg cases through an Item property.
 */
namespace Da
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Elmish;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;

    public static partial class DatasetManagement
    {
        public partial class Msg
        {
            internal partial class LoadDatasetFailedDebugTypeProxy
            {
                /// <summary>
                /// Item gives the LoadFailureInfo payload of the wrapped LoadDatasetFailed case a
                /// readable name.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                public DelayCalculation.LoadFailureInfo Item
                {
                    get
                    {
                        // The payload is read from the wrapped case on each access; nothing is
                        // cached in the proxy.
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps one OperationCompleted message and exposes its OpenProjectModel payload as
            /// Item, holding the message by reference without altering it.
            /// </summary>
            [SpecialName]
            internal class OperationCompletedDebugTypeProxy
            {
                /// <summary>
                /// Set only by the constructor; if it is null, reading Item throws a
                /// NullReferenceException.
                /// </summary>
                internal DatasetManagement.Msg.OperationCompleted _obj;

                public OperationCompletedDebugTypeProxy(DatasetManagement.Msg.OperationCompleted obj)
                {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                public OpenProjectModel Item
                {
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Same shape as the OperationCompleted proxy, but Item is an FSharpOption, so it may
            /// hold None rather than a model.
            /// </summary>
            [SpecialName]
            internal class OperationCompletedOrCanceledDebugTypeProxy
            {
                internal DatasetManagement.Msg.OperationCompletedOrCanceled _obj;

                public OperationCompletedOrCanceledDebugTypeProxy(DatasetManagement.Msg.OperationCompletedOrCanceled obj)
                {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                public FSharpOption<OpenProjectModel> Item
                {
                    get
                    {
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Exposes the ExternalMsg carried by an External message. Within this code, that value
            /// is either ErrorOccurred from a failure object or CloseDialog from
            /// DeleteStoredDatasetCompletedSuccess.
            /// </summary>
            [SpecialName]
            internal class ExternalDebugTypeProxy
            {
                internal DatasetManagement.Msg.External _obj;

                public ExternalDebugTypeProxy(DatasetManagement.Msg.External obj)
                {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                public ExternalMsg Item
                {
                    get
                    {
                        return _obj.item;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a model with the StoredDataset to write, so that the save can be started later
        /// from a token-taking Invoke.
        /// </summary>
        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SaveStoredDataset
        {
            public OpenProjectModel newModel;

            public StoredDataset dataset;

            public SaveStoredDataset(OpenProjectModel newModel, StoredDataset dataset)
            {
                this.newModel = newModel;
                this.dataset = dataset;
            }

            /// <summary>
            /// The cancellation token is accepted but not passed to Persistence.saveDataset, so
            /// cancelling it does not affect the save. The dataset goes first in the call and the
            /// model second.
            /// </summary>
            internal Task<Unit> Invoke(CancellationToken _arg1)
            {
                return Persistence.saveDataset(dataset, newModel);
            }
        }

        /// <summary>
        /// Reloads the stored datasets for the captured application context and waits for the
        /// optional model that the reload yields.
        /// </summary>
        [Serializable]
        internal sealed class RemoveStoredDatasetCompletedProcess : FSharpFunc<Unit, FSharpAsync<FSharpOption<OpenProjectModel>>>
        {
            public Types.ApplicationContext appCtx;

            internal RemoveStoredDatasetCompletedProcess(Types.ApplicationContext appCtx)
            {
                this.appCtx = appCtx;
            }

            public override FSharpAsync<FSharpOption<OpenProjectModel>> Invoke(Unit x)
            {
                // loadStoredDatasets is called as soon as Invoke runs, so its work starts then.
                // The returned async only waits on that task and surfaces its result or its
                // exception.
                return FSharpAsync.AwaitTask(DatasetManagement.loadStoredDatasets(appCtx));
            }
        }

        [Serializable]
        internal sealed class RemoveStoredDatasetCompletedSuccess : FSharpFunc<FSharpOption<OpenProjectModel>, Msg>
        {
            internal RemoveStoredDatasetCompletedSuccess()
            {
            }

            /// <summary>
            /// Passes the option through unchanged, so Some model and None both become
            /// OperationCompletedOrCanceled, and the receiver of that message sees either.
            /// </summary>
            public override Msg Invoke(FSharpOption<OpenProjectModel> arg0)
            {
                return Msg.NewOperationCompletedOrCanceled(arg0);
            }

            /// <summary>
            /// No state is captured, so one shared instance serves every call. Every field-less
            /// object below follows the same pattern.
            /// </summary>
            internal static readonly RemoveStoredDatasetCompletedSuccess Instance = new RemoveStoredDatasetCompletedSuccess();
        }

        [Serializable]
        internal sealed class RemoveStoredDatasetCompletedFail : FSharpFunc<Exception, Msg>
        {
            internal RemoveStoredDatasetCompletedFail()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                // The exception is neither rethrown nor inspected here; every failure object in
                // this code maps any exception the same way, to ExternalMsg.ErrorOccurred inside
                // Msg.External.
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly RemoveStoredDatasetCompletedFail Instance = new RemoveStoredDatasetCompletedFail();
        }

        /// <summary>
        /// Waits on two save tasks captured at construction. Neither task is started here, and
        /// either may already be running or finished.
        /// </summary>
        [Serializable]
        internal sealed class DeleteStoredDatasetCompletedProcess : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Task saveStoredDatasetProcessing;

            public Task saveDatasetProcessing;

            /// <summary>
            /// Argument order matters: the stored-dataset save comes first and the dataset save
            /// second, and both are handed to awaitSaves in that order.
            /// </summary>
            internal DeleteStoredDatasetCompletedProcess(Task saveStoredDatasetProcessing, Task saveDatasetProcessing)
            {
                this.saveStoredDatasetProcessing = saveStoredDatasetProcessing;
                this.saveDatasetProcessing = saveDatasetProcessing;
            }

            public override FSharpAsync<Unit> Invoke(Unit x)
            {
                // awaitSaves is called when Invoke runs. A fault in the task it returns surfaces
                // from the returned async instead of being caught here.
                return FSharpAsync.AwaitTask(DatasetManagement.awaitSaves(saveStoredDatasetProcessing, saveDatasetProcessing));
            }
        }

        [Serializable]
        internal sealed class DeleteStoredDatasetCompletedSuccess : FSharpFunc<Unit, Msg>
        {
            internal DeleteStoredDatasetCompletedSuccess()
            {
            }

            public override Msg Invoke(Unit unitVar0)
            {
                // The unit result is dropped, and success is reported only as
                // ExternalMsg.CloseDialog inside Msg.External, with no model attached.
                return Msg.NewExternal(ExternalMsg.CloseDialog);
            }

            internal static readonly DeleteStoredDatasetCompletedSuccess Instance = new DeleteStoredDatasetCompletedSuccess();
        }

        [Serializable]
        internal sealed class DeleteStoredDatasetCompletedFail : FSharpFunc<Exception, Msg>
        {
            internal DeleteStoredDatasetCompletedFail()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly DeleteStoredDatasetCompletedFail Instance = new DeleteStoredDatasetCompletedFail();
        }

        /// <summary>
        /// Starts DatasetManagement.browseForFiles when invoked and waits for the chosen paths,
        /// carried as an optional string array.
        /// </summary>
        [Serializable]
        internal sealed class BrowseForFilesProcess : FSharpFunc<Unit, FSharpAsync<FSharpOption<string[]>>>
        {
            internal BrowseForFilesProcess()
            {
            }

            public override FSharpAsync<FSharpOption<string[]>> Invoke(Unit x)
            {
                return FSharpAsync.AwaitTask(DatasetManagement.browseForFiles());
            }

            internal static readonly BrowseForFilesProcess Instance = new BrowseForFilesProcess();
        }

        [Serializable]
        internal sealed class BrowseForFilesCompletedProcess : FSharpFunc<FSharpOption<string[]>, Msg>
        {
            internal BrowseForFilesCompletedProcess()
            {
            }

            public override Msg Invoke(FSharpOption<string[]> arg0)
            {
                // Forwards the option unchanged, so None and Some with an empty array both arrive
                // as BrowseForFilesCompleted payloads without filtering here.
                return Msg.NewBrowseForFilesCompleted(arg0);
            }

            internal static readonly BrowseForFilesCompletedProcess Instance = new BrowseForFilesCompletedProcess();
        }

        [Serializable]
        internal sealed class BrowseForFilesCompletedFailure : FSharpFunc<Exception, Msg>
        {
            internal BrowseForFilesCompletedFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly BrowseForFilesCompletedFailure Instance = new BrowseForFilesCompletedFailure();
        }

        /// <summary>
        /// Same flow as the file browse, but for one folder: browseForFolder starts when Invoke
        /// runs, and its optional string later becomes BrowseForFolderCompleted.
        /// </summary>
        [Serializable]
        internal sealed class BrowseForFolderProcess : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>
        {
            internal BrowseForFolderProcess()
            {
            }

            public override FSharpAsync<FSharpOption<string>> Invoke(Unit x)
            {
                return FSharpAsync.AwaitTask(DatasetManagement.browseForFolder());
            }

            internal static readonly BrowseForFolderProcess Instance = new BrowseForFolderProcess();
        }

        [Serializable]
        internal sealed class BrowseForFolderCompletedProcess : FSharpFunc<FSharpOption<string>, Msg>
        {
            internal BrowseForFolderCompletedProcess()
            {
            }

            public override Msg Invoke(FSharpOption<string> arg0)
            {
                return Msg.NewBrowseForFolderCompleted(arg0);
            }

            internal static readonly BrowseForFolderCompletedProcess Instance = new BrowseForFolderCompletedProcess();
        }

        [Serializable]
        internal sealed class BrowseForFolderCompletedFailure : FSharpFunc<Exception, Msg>
        {
            internal BrowseForFolderCompletedFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly BrowseForFolderCompletedFailure Instance = new BrowseForFolderCompletedFailure();
        }

        /// <summary>
        /// On invocation, calls addFilesAndFolders(paths, model) with the captured values and waits
        /// for the updated model.
        /// </summary>
        [Serializable]
        internal sealed class AddFilesAndFoldersToNewDatasetProcess : FSharpFunc<Unit, FSharpAsync<OpenProjectModel>>
        {
            public OpenProjectModel model;

            /// <summary>
            /// Each entry pairs a path string with its PathType. The constructor stores the array
            /// reference as given, so changes made to the array before Invoke runs are seen by the
            /// call.
            /// </summary>
            public ValueTuple<string, PathType>[] paths;

            internal AddFilesAndFoldersToNewDatasetProcess(OpenProjectModel model, ValueTuple<string, PathType>[] paths)
            {
                this.model = model;
                this.paths = paths;
            }

            public override FSharpAsync<OpenProjectModel> Invoke(Unit x)
            {
                return FSharpAsync.AwaitTask(addFilesAndFolders(paths, model));
            }
        }

        [Serializable]
        internal sealed class AddFilesAndFoldersToNewDatasetSuccess : FSharpFunc<OpenProjectModel, Msg>
        {
            internal AddFilesAndFoldersToNewDatasetSuccess()
            {
            }

            /// <summary>
            /// The updated model is wrapped as OperationCompleted. Its payload is a plain model
            /// rather than an option, unlike the stored-dataset reload and archive paths.
            /// </summary>
            public override Msg Invoke(OpenProjectModel arg0)
            {
                return Msg.NewOperationCompleted(arg0);
            }

            internal static readonly AddFilesAndFoldersToNewDatasetSuccess Instance = new AddFilesAndFoldersToNewDatasetSuccess();
        }

        [Serializable]
        internal sealed class AddFilesAndFoldersToNewDatasetFailure : FSharpFunc<Exception, Msg>
        {
            internal AddFilesAndFoldersToNewDatasetFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly AddFilesAndFoldersToNewDatasetFailure Instance = new AddFilesAndFoldersToNewDatasetFailure();
        }

        /// <summary>
        /// The body matches the new-dataset variant: the same addFilesAndFolders call on the
        /// captured model and paths, with the same success and failure Msg cases. The resulting
        /// messages therefore do not record which variant ran.
        /// </summary>
        [Serializable]
        internal sealed class AddFilesAndFoldersToStoredDatasetProcess : FSharpFunc<Unit, FSharpAsync<OpenProjectModel>>
        {
            public OpenProjectModel model;

            public ValueTuple<string, PathType>[] paths;

            internal AddFilesAndFoldersToStoredDatasetProcess(OpenProjectModel model, ValueTuple<string, PathType>[] paths)
            {
                this.model = model;
                this.paths = paths;
            }

            public override FSharpAsync<OpenProjectModel> Invoke(Unit x)
            {
                return FSharpAsync.AwaitTask(addFilesAndFolders(paths, model));
            }
        }

        [Serializable]
        internal sealed class AddFilesAndFoldersToStoredDatasetSuccess : FSharpFunc<OpenProjectModel, Msg>
        {
            internal AddFilesAndFoldersToStoredDatasetSuccess()
            {
            }

            public override Msg Invoke(OpenProjectModel arg0)
            {
                return Msg.NewOperationCompleted(arg0);
            }

            internal static readonly AddFilesAndFoldersToStoredDatasetSuccess Instance = new AddFilesAndFoldersToStoredDatasetSuccess();
        }

        [Serializable]
        internal sealed class AddFilesAndFoldersToStoredDatasetFailure : FSharpFunc<Exception, Msg>
        {
            internal AddFilesAndFoldersToStoredDatasetFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly AddFilesAndFoldersToStoredDatasetFailure Instance = new AddFilesAndFoldersToStoredDatasetFailure();
        }

        /// <summary>
        /// A third variant with the same call and the same Msg mapping as the two above.
        /// </summary>
        [Serializable]
        internal sealed class AddFilesAndFoldersToOpenDatasetProcess : FSharpFunc<Unit, FSharpAsync<OpenProjectModel>>
        {
            public OpenProjectModel model;

            public ValueTuple<string, PathType>[] paths;

            internal AddFilesAndFoldersToOpenDatasetProcess(OpenProjectModel model, ValueTuple<string, PathType>[] paths)
            {
                this.model = model;
                this.paths = paths;
            }

            public override FSharpAsync<OpenProjectModel> Invoke(Unit x)
            {
                return FSharpAsync.AwaitTask(addFilesAndFolders(paths, model));
            }
        }

        [Serializable]
        internal sealed class AddFilesAndFoldersToOpenDatasetSuccess : FSharpFunc<OpenProjectModel, Msg>
        {
            internal AddFilesAndFoldersToOpenDatasetSuccess()
            {
            }

            public override Msg Invoke(OpenProjectModel arg0)
            {
                return Msg.NewOperationCompleted(arg0);
            }

            internal static readonly AddFilesAndFoldersToOpenDatasetSuccess Instance = new AddFilesAndFoldersToOpenDatasetSuccess();
        }

        [Serializable]
        internal sealed class AddFilesAndFoldersToOpenDatasetFailure : FSharpFunc<Exception, Msg>
        {
            internal AddFilesAndFoldersToOpenDatasetFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly AddFilesAndFoldersToOpenDatasetFailure Instance = new AddFilesAndFoldersToOpenDatasetFailure();
        }

        /// <summary>
        /// Calls DatasetManagement.openStoredDataset with the captured model and index idx, and
        /// waits for an optional model.
        /// </summary>
        [Serializable]
        internal sealed class ArchiveStoredDatasetProcess : FSharpFunc<Unit, FSharpAsync<FSharpOption<OpenProjectModel>>>
        {
            public OpenProjectModel model;

            /// <summary>
            /// idx is passed straight through without a range check here; openStoredDataset
            /// receives it as is.
            /// </summary>
            public int idx;

            internal ArchiveStoredDatasetProcess(OpenProjectModel model, int idx)
            {
                this.model = model;
                this.idx = idx;
            }

            public override FSharpAsync<FSharpOption<OpenProjectModel>> Invoke(Unit x)
            {
                return FSharpAsync.AwaitTask(DatasetManagement.openStoredDataset(model, idx));
            }
        }

        [Serializable]
        internal sealed class ArchiveStoredDatasetSuccess : FSharpFunc<FSharpOption<OpenProjectModel>, Msg>
        {
            internal ArchiveStoredDatasetSuccess()
            {
            }

            public override Msg Invoke(FSharpOption<OpenProjectModel> arg0)
            {
                // Some and None results both become OperationCompletedOrCanceled, the same case
                // that RemoveStoredDatasetCompletedSuccess produces.
                return Msg.NewOperationCompletedOrCanceled(arg0);
            }

            internal static readonly ArchiveStoredDatasetSuccess Instance = new ArchiveStoredDatasetSuccess();
        }

        [Serializable]
        internal sealed class ArchiveStoredDatasetFailure : FSharpFunc<Exception, Msg>
        {
            internal ArchiveStoredDatasetFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly ArchiveStoredDatasetFailure Instance = new ArchiveStoredDatasetFailure();
        }

        /// <summary>
        /// Calls Persistence.archiveStoredDataset for the entry at idx and waits for the model it
        /// returns.
        /// </summary>
        [Serializable]
        internal sealed class ArchiveStoredDatasetCompletedProcess : FSharpFunc<Unit, FSharpAsync<OpenProjectModel>>
        {
            public Types.ApplicationContext appCtx;

            public OpenProjectModel model;

            public int idx;

            internal ArchiveStoredDatasetCompletedProcess(Types.ApplicationContext appCtx, OpenProjectModel model, int idx)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.idx = idx;
            }

            public override FSharpAsync<OpenProjectModel> Invoke(Unit x)
            {
                // appCtx.dataDir is read when Invoke runs, not at construction. Arguments go in
                // the order directory, index, model.
                return FSharpAsync.AwaitTask(Persistence.archiveStoredDataset(appCtx.dataDir, idx, model));
            }
        }

        [Serializable]
        internal sealed class ArchiveStoredDatasetCompletedSuccess : FSharpFunc<OpenProjectModel, Msg>
        {
            internal ArchiveStoredDatasetCompletedSuccess()
            {
            }

            public override Msg Invoke(OpenProjectModel arg0)
            {
                // A finished archive is reported as RemoveStoredDatasetCompleted carrying the
                // returned model, rather than as OperationCompleted.
                return Msg.NewRemoveStoredDatasetCompleted(arg0);
            }

            internal static readonly ArchiveStoredDatasetCompletedSuccess Instance = new ArchiveStoredDatasetCompletedSuccess();
        }

        [Serializable]
        internal sealed class ArchiveStoredDatasetCompletedFailure : FSharpFunc<Exception, Msg>
        {
            internal ArchiveStoredDatasetCompletedFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly ArchiveStoredDatasetCompletedFailure Instance = new ArchiveStoredDatasetCompletedFailure();
        }

        /// <summary>
        /// Holds what one dataset load needs so that the load can run as a parameterless function
        /// on another thread.
        /// </summary>
        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LoadDatasetProcess
        {
            public Types.ApplicationContext appCtx;

            public DelayCalculation.SnapshotToLoad[] snapshotsToLoad;

            public LoadDatasetProcess(Types.ApplicationContext appCtx, DelayCalculation.SnapshotToLoad[] snapshotsToLoad)
            {
                this.appCtx = appCtx;
                this.snapshotsToLoad = snapshotsToLoad;
            }

            internal FSharpResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo> Invoke()
            {
                // default(CancellationToken) never signals cancellation, so nothing captured here
                // can stop the load once it starts. Reported failures come back as the Error side
                // of the FSharpResult, while an exception thrown by loadDataset escapes this
                // method.
                return DelayCalculation.loadDataset(appCtx, default(CancellationToken), snapshotsToLoad);
            }
        }

        /// <summary>
        /// Builds a fresh LoadDatasetProcess from the captured context and snapshots each time it
        /// is invoked, then starts the load.
        /// </summary>
        [Serializable]
        internal sealed class LoadDatasetSucceeded : FSharpFunc<Unit, Task<FSharpResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo>>>
        {
            public Types.ApplicationContext appCtx;

            public DelayCalculation.SnapshotToLoad[] snapshotsToLoad;

            internal LoadDatasetSucceeded(Types.ApplicationContext appCtx, DelayCalculation.SnapshotToLoad[] snapshotsToLoad)
            {
                this.appCtx = appCtx;
                this.snapshotsToLoad = snapshotsToLoad;
            }

            public override Task<FSharpResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo>> Invoke(Unit unitVar0)
            {
                // Task.Run queues the synchronous loadDataset call on a thread-pool thread. An
                // exception from that call faults the returned task. The Task is returned directly
                // instead of being wrapped in FSharpAsync as the other processes do.
                return Task.Run(new Func<FSharpResult<DelayCalculation.LoadedDataset, DelayCalculation.LoadFailureInfo>>(new LoadDatasetProcess(appCtx, snapshotsToLoad).Invoke));
            }
        }

        [Serializable]
        internal sealed class LoadDatasetCompletedProcess : FSharpFunc<DelayCalculation.LoadedDataset, Msg>
        {
            internal LoadDatasetCompletedProcess()
            {
            }

            public override Msg Invoke(DelayCalculation.LoadedDataset arg0)
            {
                // Takes the Ok value of the load Result, a LoadedDataset, and wraps it as
                // LoadDatasetSucceeded.
                return Msg.NewLoadDatasetSucceeded(arg0);
            }

            internal static readonly LoadDatasetCompletedProcess Instance = new LoadDatasetCompletedProcess();
        }

        [Serializable]
        internal sealed class LoadDatasetCompletedFailure : FSharpFunc<DelayCalculation.LoadFailureInfo, Msg>
        {
            internal LoadDatasetCompletedFailure()
            {
            }

            public override Msg Invoke(DelayCalculation.LoadFailureInfo arg0)
            {
                // Takes the Error value of the load Result. A reported load failure therefore
                // becomes LoadDatasetFailed, separate from an exception, which LoadDatasetFailure
                // turns into ErrorOccurred.
                return Msg.NewLoadDatasetFailed(arg0);
            }

            internal static readonly LoadDatasetCompletedFailure Instance = new LoadDatasetCompletedFailure();
        }

        [Serializable]
        internal sealed class LoadDatasetFailure : FSharpFunc<Exception, Msg>
        {
            internal LoadDatasetFailure()
            {
            }

            public override Msg Invoke(Exception exn)
            {
                return Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
            }

            internal static readonly LoadDatasetFailure Instance = new LoadDatasetFailure();
        }

        [Serializable]
        internal sealed partial class SaveLoadedDatasetProcess : FSharpFunc<Unit, FSharpAsync<Tuple<Guid, string, DelayCalculation.LoadedDataset>>>
        {
            public Types.ApplicationContext appCtx;

            public OpenProjectModel model;

            public DelayCalculation.LoadedDataset loadedDataset;

            /// <summary>
            /// Stores the context, the current model and the loaded dataset for a save step. Per
            /// its base type, that step's async result is a tuple of a Guid, a string and the
            /// LoadedDataset.
            /// </summary>
            internal SaveLoadedDatasetProcess(Types.ApplicationContext appCtx, OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.loadedDataset = loadedDataset;
            }
        }
    }
}
