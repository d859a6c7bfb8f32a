/*
 * Defines small function objects, called through the FSharpFunc interface, that read
 * Program.Model, turn it into Program.Msg values, or supply init, update and binding lists to the
 * Elmish.WPF program. It also declares the fields of the cancellation session types. Most closures
 * keep no fields and expose one shared Instance. They either read a single part of the model
 * (processing display, open-project state, a list controller, the dataset) or map any model to a
 * fixed message. CancelProcessing has a side effect: it asks the model's cancellation session
 * manager to cancel before returning NoOp. UpdateClosure and EndSessionOnDispose carry fields;
 * UpdateClosure passes the captured application context into every Program.update call.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Media.Animation;
using System.Threading;
using Da.Shared;
using MenuItem = System.Windows.Controls.MenuItem;
using TaskDialog = Framework.TaskDialog;
using TextBox = System.Windows.Controls.TextBox;
using Thumb = System.Windows.Controls.Primitives.Thumb;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Da;

public static partial class Program
{

    internal sealed partial class CreateOpenProjectWindow : FSharpFunc<Unit, Da.Views.OpenProjectWindow>
    {
        /// <summary>
        /// Creates a new window on every call and sets its Owner to the application's current main
        /// window. Application.Current must be set, otherwise reading MainWindow throws
        /// NullReferenceException.
        /// </summary>
        public override Da.Views.OpenProjectWindow Invoke(Unit unitVar0)
        {
            var window = new Da.Views.OpenProjectWindow();
            window.Owner = System.Windows.Application.Current.MainWindow;
            return window;
        }

        /// <summary>
        /// One shared object serves every caller because the class keeps no per-call state.
        /// </summary>
        internal static readonly Da.Program.CreateOpenProjectWindow Instance = new Da.Program.CreateOpenProjectWindow();
    }

    [Serializable]
    public partial class CancellationSession : IDisposable
    {
        internal CancellationToken token;

        internal FSharpFunc<Unit, Unit> onDispose;
    }

    [Serializable]
    public partial class CancellationSessionManager
    {
        internal object sync;

        internal CancellationTokenSource cts;
    }

    [Serializable]
    internal sealed class IsIdle : FSharpFunc<Program.Model, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IsIdle()
        {
        }

        /// <summary>
        /// Idle requires both conditions. processingDisplay must equal NoProcessing, and
        /// openProjectModel must be in its tag-0 case. For example, NoProcessing with tag 1 gives
        /// false, and any other display case gives false without openProjectModel being read.
        /// </summary>
        public override bool Invoke(Model m)
        {
            var x = m.processingDisplay;
            Program.ProcessingDisplay y = Program.ProcessingDisplay.NoProcessing;
            // F# generic equality compares union values by structure, so a NoProcessing value that
            // is a different object still matches.
            if (x.Equals(y, LanguagePrimitives.GenericEqualityComparer))
            {
                int tag = m.openProjectModel.Tag;
                return tag == 0;
            }
            return false;
        }

        internal static readonly Da.Program.IsIdle Instance = new Da.Program.IsIdle();
    }

    [Serializable]
    internal sealed class GetFirstListController : FSharpFunc<Program.Model, Controls.SuperListBoxController>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal GetFirstListController()
        {
        }

        /// <summary>
        /// The first, second and third getters return timelineListBox, reportTableOfContentsListBox
        /// and ganttGridListBox. Each returns the model field unchanged.
        /// </summary>
        public override Controls.SuperListBoxController Invoke(Program.Model m)
        {
            return m.timelineListBox;
        }

        internal static readonly Da.Program.GetFirstListController Instance = new Da.Program.GetFirstListController();
    }

    [Serializable]
    internal sealed class GetSecondListController : FSharpFunc<Program.Model, Controls.SuperListBoxController>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal GetSecondListController()
        {
        }

        public override Controls.SuperListBoxController Invoke(Program.Model m)
        {
            return m.reportTableOfContentsListBox;
        }

        internal static readonly Da.Program.GetSecondListController Instance = new Da.Program.GetSecondListController();
    }

    [Serializable]
    internal sealed class GetThirdListController : FSharpFunc<Program.Model, Controls.SuperListBoxController>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal GetThirdListController()
        {
        }

        public override Controls.SuperListBoxController Invoke(Program.Model m)
        {
            return m.ganttGridListBox;
        }

        internal static readonly Da.Program.GetThirdListController Instance = new Da.Program.GetThirdListController();
    }

    [Serializable]
    internal sealed class HasDataset : FSharpFunc<Program.Model, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal HasDataset()
        {
        }

        /// <summary>
        /// In a value option, tag 0 is ValueNone and tag 1 is ValueSome, so this is true exactly
        /// when the model's dataset holds a value.
        /// </summary>
        public override bool Invoke(Program.Model m)
        {
            FSharpValueOption<Annotations.DatasetModel> dataset = m.dataset;
            int tag = dataset.Tag;
            return tag == 1;
        }

        internal static readonly Da.Program.HasDataset Instance = new Da.Program.HasDataset();
    }

    [Serializable]
    internal sealed class GetDataset : FSharpFunc<Program.Model, FSharpValueOption<Annotations.DatasetModel>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal GetDataset()
        {
        }

        public override FSharpValueOption<Annotations.DatasetModel> Invoke(Program.Model m)
        {
            return m.dataset;
        }

        internal static readonly Da.Program.GetDataset Instance = new Da.Program.GetDataset();
    }

    [Serializable]
    internal sealed class DatasetBindingsThunk : FSharpFunc<Unit, FSharpList<Elmish.WPF.Binding<Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DatasetBindingsThunk()
        {
        }

        /// <summary>
        /// Builds a new dataset binding list on every call through Program.datasetBindings. These
        /// bindings read the model paired with its dataset.
        /// </summary>
        public override FSharpList<Elmish.WPF.Binding<Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>> Invoke(Unit a)
        {
            return Da.Program.datasetBindings();
        }

        internal static readonly Da.Program.DatasetBindingsThunk Instance = new Da.Program.DatasetBindingsThunk();
    }

    [Serializable]
    internal sealed class IsProcessing : FSharpFunc<Program.Model, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IsProcessing()
        {
        }

        /// <summary>
        /// Exact negation of the NoProcessing test in IsIdle, without the open-project check. Any
        /// other display case gives true, even while a project is being opened.
        /// </summary>
        public override bool Invoke(Model m)
        {
            var x = m.processingDisplay;
            Program.ProcessingDisplay y = Program.ProcessingDisplay.NoProcessing;
            if (x.Equals(y, LanguagePrimitives.GenericEqualityComparer))
            {
                return false;
            }
            return true;
        }

        internal static readonly Da.Program.IsProcessing Instance = new Da.Program.IsProcessing();
    }

    [Serializable]
    internal sealed class GetSimpleMessage : FSharpFunc<Program.Model, FSharpValueOption<string>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal GetSimpleMessage()
        {
        }

        /// <summary>
        /// Extracts the text only for the SimpleMessage case. Every other case, including
        /// NoProcessing and calculation progress, gives ValueNone.
        /// </summary>
        public override FSharpValueOption<string> Invoke(Program.Model m)
        {
            var display = m.processingDisplay;
            if (display is Program.ProcessingDisplay.SimpleMessage)
            {
                var item = ((Program.ProcessingDisplay.SimpleMessage)display).item;
                return FSharpValueOption<string>.NewValueSome(item);
            }
            return FSharpValueOption<string>.ValueNone;
        }

        internal static readonly Da.Program.GetSimpleMessage Instance = new Da.Program.GetSimpleMessage();
    }

    [Serializable]
    internal sealed class GetCalculationProgress : FSharpFunc<Program.Model, FSharpValueOption<Program.CalculationProgressVM>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal GetCalculationProgress()
        {
        }

        /// <summary>
        /// For the calculation-progress case it returns calculationProgressVM from the model, not
        /// data carried by the display case.
        /// </summary>
        public override FSharpValueOption<Program.CalculationProgressVM> Invoke(Program.Model m)
        {
            var x = m.processingDisplay;
            if (x is Program.ProcessingDisplay._CalculationProgress)
            {
                return FSharpValueOption<Program.CalculationProgressVM>.NewValueSome((m.calculationProgressVM));
            }
            return FSharpValueOption<Program.CalculationProgressVM>.ValueNone;
        }

        internal static readonly Da.Program.GetCalculationProgress Instance = new Da.Program.GetCalculationProgress();
    }

    [Serializable]
    internal sealed class CancelProcessing : FSharpFunc<Program.Model, Program.Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CancelProcessing()
        {
        }

        /// <summary>
        /// The side effect comes first: the manager is asked to cancel the current session.
        /// Returning NoOp then gives the update step no further work.
        /// </summary>
        public override Program.Msg Invoke(Program.Model m)
        {
            m.cancellationSessionManager.TryCancelCurrentSession();
            return Program.Msg.NoOp;
        }

        internal static readonly Da.Program.CancelProcessing Instance = new Da.Program.CancelProcessing();
    }

    [Serializable]
    internal sealed class IsIdleAlt : FSharpFunc<Program.Model, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IsIdleAlt()
        {
        }

        /// <summary>
        /// Same test as IsIdle. It is true only when the display is NoProcessing and
        /// openProjectModel is in its tag-0 case.
        /// </summary>
        public override bool Invoke(Model m)
        {
            var x = m.processingDisplay;
            Program.ProcessingDisplay y = Program.ProcessingDisplay.NoProcessing;
            if (x.Equals(y, LanguagePrimitives.GenericEqualityComparer))
            {
                int tag = m.openProjectModel.Tag;
                return tag == 0;
            }
            return false;
        }

        internal static readonly Da.Program.IsIdleAlt Instance = new Da.Program.IsIdleAlt();
    }

    [Serializable]
    internal sealed partial class EndSessionOnDispose : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Session manager captured by this closure. The field is public, so it can be assigned
        /// directly.
        /// </summary>
        public Program.CancellationSessionManager @this;
    }

    [Serializable]
    internal sealed class ChangeReportingSettingMsg : FSharpFunc<Program.Model, Program.Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ChangeReportingSettingMsg()
        {
        }

        /// <summary>
        /// Ignores the model and always yields ChangeReportingSetting.
        /// </summary>
        public override Program.Msg Invoke(Program.Model m)
        {
            return Program.Msg.ChangeReportingSetting;
        }

        internal static readonly Da.Program.ChangeReportingSettingMsg Instance = new Da.Program.ChangeReportingSettingMsg();
    }

    [Serializable]
    internal sealed class FlushLogsMsg : FSharpFunc<Program.Model, Program.Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FlushLogsMsg()
        {
        }

        /// <summary>
        /// Ignores the model and always yields FlushLogs.
        /// </summary>
        public override Program.Msg Invoke(Program.Model m)
        {
            return Program.Msg.FlushLogs;
        }

        internal static readonly Da.Program.FlushLogsMsg Instance = new Da.Program.FlushLogsMsg();
    }

    [Serializable]
    internal sealed class RequestExit : FSharpFunc<Program.Model, Program.Msg>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal RequestExit()
        {
        }

        /// <summary>
        /// Once isShuttingDown is set, further exit requests map to NoOp, so Exit is not dispatched
        /// again while shutting down.
        /// </summary>
        public override Program.Msg Invoke(Program.Model m)
        {
            if (m.isShuttingDown)
            {
                return Program.Msg.NoOp;
            }
            return Program.Msg.Exit;
        }

        internal static readonly Da.Program.RequestExit Instance = new Da.Program.RequestExit();
    }

    [Serializable]
    internal sealed class LogLoopError : FSharpFunc<Tuple<string, Exception>, Unit>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal LogLoopError()
        {
        }

        /// <summary>
        /// Receives the loop's message text and exception. With a debugger attached it logs
        /// nothing. Otherwise it logs the exception with the text under the "elmish loop error"
        /// template. Returning null is how F# Unit is represented.
        /// </summary>
        public override Unit Invoke(Tuple<string, Exception> tupledArg)
        {
            string item = tupledArg.Item1;
            Exception item2 = tupledArg.Item2;
            if (System.Diagnostics.Debugger.IsAttached)
            {
                return null;
            }
            else
            {
                Framework.Log.Error<string>(item2, "elmish loop error: {msg}", item);
                return null;
            }
        }

        internal static readonly Da.Program.LogLoopError Instance = new Da.Program.LogLoopError();
    }

    [Serializable]
    internal sealed class InitThunk : FSharpFunc<Unit, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal InitThunk()
        {
        }

        /// <summary>
        /// Defers Program.init until the function is invoked, then returns the initial model
        /// together with its list of startup commands.
        /// </summary>
        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Unit a)
        {
            return Program.init();
        }

        internal static readonly Da.Program.InitThunk Instance = new Da.Program.InitThunk();
    }

    [Serializable]
    internal sealed class UpdateClosure : OptimizedClosures.FSharpFunc<Program.Msg, Program.Model, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
    {
        /// <summary>
        /// Application context fixed at construction. Every update call receives it as the first
        /// argument.
        /// </summary>
        public Types.ApplicationContext appCtx;

        [System.Diagnostics.DebuggerNonUserCode]
        internal UpdateClosure(Types.ApplicationContext appCtx)
        {
            this.appCtx = appCtx;
        }

        /// <summary>
        /// The two-argument closure form lets a caller pass message and model in one call without
        /// building a partial closure. The order msg then model follows Program.update's parameters
        /// after appCtx.
        /// </summary>
        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Program.Msg msg, Program.Model model)
        {
            return Program.update(appCtx, msg, model);
        }
    }

    [Serializable]
    internal sealed class BindingsThunk : FSharpFunc<Unit, FSharpList<Elmish.WPF.Binding<Program.Model, Program.Msg>>>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal BindingsThunk()
        {
        }

        /// <summary>
        /// Forwards its unit argument to bindings with Unit as the type argument. The binding list
        /// is built afresh on each call.
        /// </summary>
        public override FSharpList<Elmish.WPF.Binding<Program.Model, Program.Msg>> Invoke(Unit a)
        {
            return Program.bindings<Unit>(a);
        }

        internal static readonly Da.Program.BindingsThunk Instance = new Da.Program.BindingsThunk();
    }
}
