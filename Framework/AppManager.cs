using System;
using System.IO;
using System.Windows;
using Serilog;

namespace Framework
{
    /// The product's identity, its per-user folder and log file, its licence check (through KeyLibrary)
    /// and its error-reporting setting (kept in a small settings file in the app folder).
    public sealed class AppManager
    {
        readonly KeyLibrary.Products product;
        readonly string version, title, licenseUrl, settingsPath;

        public AppManager(KeyLibrary.Products product, string version, string title, string licenseUrl)
        {
            this.product = product;
            this.version = version;
            this.title = title;
            this.licenseUrl = licenseUrl;
            AppDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), title);
            Directory.CreateDirectory(AppDirectory);
            settingsPath = Path.Combine(AppDirectory, "settings.txt");
            if (File.Exists(settingsPath))
                foreach (var line in File.ReadAllLines(settingsPath))
                {
                    var parts = line.Split('=', 2);
                    if (parts.Length == 2 && parts[0] == "errorReporting") ErrorReportingEnabled = parts[1] == "true";
                }
            Serilog.Log.Logger = createLogger();
            Serilog.Log.Information("{title} {version} started", title, version);
        }

        /// Writable per-user folder of this product.
        public string AppDirectory { get; }

        public bool ErrorReportingEnabled { get; private set; }

        /// Asks the licence client whether this product and version are licensed.
        public bool IsLicensed => KeyLibrary.LicenseClient.Validate(product, version);

        /// Checks the licence; shows the licence dialog when asked to, or when unlicensed and asked to prompt.
        public bool CheckLicense(Window owner, bool showDialog, bool promptIfUnlicensed)
        {
            bool licensed = IsLicensed;
            if (!licensed) Serilog.Log.Warning("{title} {version} is not licensed", title, version);
            if (showDialog || (!licensed && promptIfUnlicensed))
                TaskDialog.Show(owner, title,
                    licensed ? $"{title} {version} is licensed." : $"{title} {version} is not licensed.\n\nTo get a licence, visit:\n{licenseUrl}",
                    MessageBoxButton.OK, licensed ? MessageBoxImage.Information : MessageBoxImage.Warning);
            return licensed;
        }

        /// Asks whether error reports may be sent, showing the current setting, and stores the answer.
        public void ChangeReportingSetting(Window owner)
        {
            var answer = TaskDialog.Show(owner, title,
                $"Send error reports to the maker of {title} when something goes wrong?\n\nError reporting is now {(ErrorReportingEnabled ? "on" : "off")}.",
                MessageBoxButton.YesNo, MessageBoxImage.Question);
            ErrorReportingEnabled = answer == MessageBoxResult.Yes;
            File.WriteAllLines(settingsPath, new[] { "errorReporting=" + (ErrorReportingEnabled ? "true" : "false") });
        }

        /// Writes out everything logged so far, then goes on logging to the same folder.
        public void FlushLogs()
        {
            Serilog.Log.CloseAndFlush();
            Serilog.Log.Logger = createLogger();
        }

        ILogger createLogger() =>
            new LoggerConfiguration().MinimumLevel.Verbose()
                .WriteTo.File(Path.Combine(AppDirectory, "logs", "log-.txt"), rollingInterval: RollingInterval.Day)
                .CreateLogger();
    }
}
