/*
 * Checks that the Elmish loop's error handler receives a description of a failed update that
 * includes the printed message. The program's init dispatches one SelectScreen message, and its
 * update always throws.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using Cmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Da.Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Da.Tests.App;

public class ErrorReportingTests
{
    /// The Elmish loop reports a failed update with the message printed (%A): the messages must print, not recurse.
    [Fact]
    public void AFailedUpdateIsReportedWithTheMessage()
    {
        string reported = null;
        var msg = Program.Msg.NewSelectScreen(Da.Shared.Screen.Gantt);
        // The init command dispatches msg as soon as the program runs, so update is called at once
        // and throws.
        var init = FuncConvert.FromFunc<Unit, Tuple<int, Cmd>>(_ => Tuple.Create(0, Elmish.Cmd.OfFunc.result<Program.Msg>(msg)));
        var update = FuncConvert.FromFunc<Program.Msg, int, Tuple<int, Cmd>>((m, model) => throw new InvalidOperationException("update failed"));
        // The view ignores its model and dispatch and returns null for Unit.
        var view = FuncConvert.FromFunc<int, FSharpFunc<Program.Msg, Unit>, Unit>((model, dispatch) => null);
        var program = Elmish.ProgramModule.withErrorHandler(
            FuncConvert.FromAction<Tuple<string, Exception>>(error => reported = error.Item1),
            Elmish.ProgramModule.mkProgram(init, update, view));
        Elmish.ProgramModule.run(program);
        Assert.Contains("SelectScreen", reported);
    }
}
