using System;

namespace Framework
{
    /// The app's log: Serilog's global logger, which AppManager points at a file in the app directory.
    /// Holds no WPF type, so non-UI code may call it.
    public static class Log
    {
        public static void Verbose<T>(string messageTemplate, T propertyValue) =>
            Serilog.Log.Verbose(messageTemplate, propertyValue);

        public static void Error<T>(Exception exception, string messageTemplate, T propertyValue) =>
            Serilog.Log.Error(exception, messageTemplate, propertyValue);
    }
}
