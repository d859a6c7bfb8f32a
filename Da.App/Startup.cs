// Stand-in for the Da.App start project, which is not part of the first commit (src/Da/Program.BindingsAndMain.cs
// says the program starts there): the WPF application with the main window, driven by Da.Program.run.
using System;
using System.Windows;

namespace Da.App
{
    public static class Startup
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
            var window = new Views.MainWindow();
            global::Da.Program.run(window);
            app.Run(window);
        }
    }
}
