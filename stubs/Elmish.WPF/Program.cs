// Stand-in for the Elmish.WPF package (program part), which the package registry does not serve.
// Written from Da's call sites: builds an Elmish 3 program whose view is the binding list, and runs it with
// the window's DataContext as its view model and every dispatch marshalled to the window's Dispatcher.
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// <summary>Logging settings of the loop: messages and errors to the console and/or Trace, and the
    /// messages whose handling (update and view-model update) took longer than MeasureLimitMs.</summary>
    public sealed record ElmConfig(bool LogConsole, bool LogTrace, bool Measure, int MeasureLimitMs);

    public static class Program
    {
        public static global::Elmish.Program<Unit, TModel, TMsg, FSharpList<Binding<TModel, TMsg>>> mkProgramWpf<TModel, TMsg>(
            FSharpFunc<Unit, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>> init,
            FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> update,
            FSharpFunc<Unit, FSharpList<Binding<TModel, TMsg>>> bindings) =>
            ProgramModule.mkProgram(init, update,
                FuncConvert.FromFunc<TModel, FSharpFunc<TMsg, Unit>, FSharpList<Binding<TModel, TMsg>>>((_, _) => bindings.Invoke(null)));

        /// <summary>Starts the loop and returns: the first model makes the view model (window.DataContext),
        /// each later model updates it. Messages are handled on the window's Dispatcher thread.</summary>
        public static void startElmishLoop<TModel, TMsg>(
            ElmConfig config, FrameworkElement window, global::Elmish.Program<Unit, TModel, TMsg, FSharpList<Binding<TModel, TMsg>>> program)
        {
            var dispatcher = window.Dispatcher;
            var view = ProgramModule.view(program);
            ViewModel<TModel, TMsg> vm = null;

            void Log(string line)
            {
                if (config.LogConsole) Console.WriteLine(line);
                if (config.LogTrace || !config.LogConsole) Trace.WriteLine(line);
            }

            void Handle(FSharpFunc<TMsg, Unit> dispatch, TMsg msg)
            {
                if (config.LogConsole || config.LogTrace) Log("Elmish message: " + msg);
                var watch = config.Measure ? Stopwatch.StartNew() : null;
                dispatch.Invoke(msg);
                if (watch != null && watch.ElapsedMilliseconds > config.MeasureLimitMs)
                    Log($"Elmish message handled in {watch.ElapsedMilliseconds} ms: {msg}");
            }

            var setState = FuncConvert.FromAction<TModel, FSharpFunc<TMsg, Unit>>((model, dispatch) =>
            {
                if (vm != null) { vm.UpdateModel(model); return; }
                vm = new ViewModel<TModel, TMsg>(model, view.Invoke(model).Invoke(dispatch), msg => dispatch.Invoke(msg));
                window.DataContext = vm;
            });
            var syncDispatch = FuncConvert.FromFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>(dispatch =>
                FuncConvert.FromAction<TMsg>(msg =>
                {
                    if (dispatcher.CheckAccess()) Handle(dispatch, msg);
                    else dispatcher.InvokeAsync(() => Handle(dispatch, msg));
                }));
            var logErrors = FuncConvert.FromFunc<FSharpFunc<Tuple<string, Exception>, Unit>, FSharpFunc<Tuple<string, Exception>, Unit>>(onError =>
                FuncConvert.FromAction<Tuple<string, Exception>>(error =>
                {
                    if (config.LogConsole || config.LogTrace) Log("Elmish error: " + error.Item1 + Environment.NewLine + error.Item2);
                    onError.Invoke(error);
                }));

            var running = ProgramModule.mapErrorHandler(logErrors,
                ProgramModule.withSyncDispatch(syncDispatch, ProgramModule.withSetState(setState, program)));
            dispatcher.Invoke(() => ProgramModule.run(running));
        }
    }
}
