/*
 * Sets up the program's starting state and exposes the main window's binding accessors under
 * readable names. The start state has no dataset, three list-box controllers, a new session
 * manager and a progress view model. Its command list holds one subscription, attached to the
 * timeline controller. Most of the remaining members are properties that return a shared compiled
 * closure instance, so every access yields the same function object.
 */
using System;
using Controls;
using Elmish.WPF;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da;

// The start of the Elmish program and the accessors of the main window's bindings (Program.bindings).
public static partial class Program
{
    /// No dataset yet; the timeline list reports the user's selections (the one subscription).
    public static Tuple<Model, Cmd> init()
    {
        // The same instance goes into the model and into the subscription below, so the
        // subscription watches the list the model holds.
        var timelineListBox = new SuperListBoxController();
        // The arguments are positional and must follow Model's constructor order, including the
        // start screen (Timeline) and the two false flags.
        var model = new Model("Belrovel Delay Analyzer 0.14.0", ProcessingDisplay.NoProcessing, FSharpValueOption<Annotations.DatasetModel>.ValueNone,
            timelineListBox, new SuperListBoxController(), new SuperListBoxController(), Da.Shared.Screen.Timeline, false,
            FSharpValueOption<DatasetManagement.OpenProjectModel>.ValueNone, false, new CancellationSessionManager(), new CalculationProgressVM());
        // A one-element command list: the timeline selection subscription placed in front of the
        // empty list.
        return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Cons(TimelineSelectionSubscription(timelineListBox), Cmd.Empty));
    }

    // The update's calls into WPF, kept out of update so that it compiles where WPF is absent (the tests).
    static void focusMainViewLater(Types.ApplicationContext appCtx) =>
        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(FocusMainView(appCtx), System.Windows.Threading.DispatcherPriority.Background);

    /// <summary>
    /// The main window is passed to the license check along with both dialog flags.
    /// </summary>
    static bool checkLicense(Types.ApplicationContext appCtx, bool showDialog, bool promptIfUnlicensed) =>
        appCtx.appManager.CheckLicense(appCtx.mainWindow, showDialog, promptIfUnlicensed);

    static void changeReportingSettingOf(Types.ApplicationContext appCtx) => appCtx.appManager.ChangeReportingSetting(appCtx.mainWindow);

    static void shutDownApplication() => System.Windows.Application.Current.Shutdown();

    /// <summary>
    /// ToString includes the exception type, message and stack trace, so all of it appears in the
    /// box.
    /// </summary>
    static void showErrorMessage(Exception exn) => System.Windows.MessageBox.Show(exn.ToString());

    /// <summary>
    /// Loop errors go to the logging closure as a pair of text and exception.
    /// </summary>
    static FSharpFunc<Tuple<string, Exception>, Unit> onError => LogLoopError.Instance;

    static FSharpFunc<Model, string> windowTitle => GetWindowTitle.Instance;
    static FSharpFunc<Model, Da.Shared.Screen> getScreen => GetScreen.Instance;
    static FSharpFunc<Da.Shared.Screen, FSharpFunc<Model, Msg>> setScreen => SetSelectedScreen.Instance;
    static FSharpFunc<Model, bool> isNetworkScreenEnabled => IsNetworkScreenEnabled.Instance;
    static FSharpFunc<Model, string> openDatasetName => GetOpenDatasetName.Instance;
    static FSharpFunc<Model, WindowState<DatasetManagement.OpenProjectModel>> openProjectWindowState => GetOpenProjectWindowState.Instance;
    static FSharpFunc<DatasetManagement.Msg, Msg> toDatasetManagementMsg => WrapDatasetManagementMsg.Instance;
    static FSharpFunc<Unit, FSharpList<Binding<Tuple<Model, DatasetManagement.OpenProjectModel>, DatasetManagement.Msg>>> openProjectBindings => OpenProjectBindingsThunk.Instance;
    static FSharpFunc<Unit, Da.Views.OpenProjectWindow> createOpenProjectWindow => CreateOpenProjectWindow.Instance;
    /// <summary>
    /// Opening a dataset is allowed only when the model is idle; canManageLicense below uses a
    /// separate idle-check closure.
    /// </summary>
    static FSharpFunc<Model, bool> canOpenDataset => IsIdle.Instance;
    /// <summary>
    /// The three controllers are taken by position in the model: first is the timeline, second the
    /// report contents, third the Gantt rows.
    /// </summary>
    static FSharpFunc<Model, SuperListBoxController> timelineController => GetFirstListController.Instance;
    static FSharpFunc<Model, SuperListBoxController> reportTableOfContentsController => GetSecondListController.Instance;
    static FSharpFunc<Model, SuperListBoxController> ganttGridRowsController => GetThirdListController.Instance;
    static FSharpFunc<Model, bool> isDatasetLoaded => HasDataset.Instance;
    static FSharpFunc<Model, FSharpValueOption<Annotations.DatasetModel>> datasetModel => GetDataset.Instance;
    /// <summary>
    /// The modal message shows whenever processing is under way; its text or progress view comes
    /// from the next two closures.
    /// </summary>
    static FSharpFunc<Model, bool> isModalMessageVisible => IsProcessing.Instance;
    static FSharpFunc<Model, FSharpValueOption<string>> modalSimpleMessage => GetSimpleMessage.Instance;
    static FSharpFunc<Model, FSharpValueOption<CalculationProgressVM>> modalCalculationProgressVM => GetCalculationProgress.Instance;
    static FSharpFunc<Model, Msg> cancelProcessing => CancelProcessing.Instance;
    static FSharpFunc<Model, bool> canManageLicense => IsIdleAlt.Instance;
    static FSharpFunc<Model, Msg> changeReportingSetting => ChangeReportingSettingMsg.Instance;
    static FSharpFunc<Model, Msg> flushLogs => FlushLogsMsg.Instance;
    static FSharpFunc<Model, Msg> exit => RequestExit.Instance;
}
