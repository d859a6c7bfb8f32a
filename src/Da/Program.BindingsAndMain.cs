/*
 * Describes the main window's state to Elmish.WPF and starts the app. Each binding pairs a
 * property name the view uses with a projection of Model, or with a Msg to dispatch. run creates
 * the data and cache directories, then builds the database metadata, then creates or updates the
 * databases, and only then starts the Elmish loop with update tied to that context. The console
 * entry point runs a schedule date check instead of opening the window. CalculationProgressVM
 * pushes progress changes to the view, and ProcessingDisplay is a three-case union ordered by its
 * Tag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Elmish.WPF;
using Serilog;
using Framework;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// The argument is ignored, and each call builds a fresh list. Each Invoke takes the
        /// property name the view binds to, so renaming one of these strings breaks the matching
        /// view binding without any compile error.
        /// </summary>
        public static FSharpList<Binding<Model, Msg>> bindings<TArg>(TArg unused)
        {
            return ListModule.OfArray(new[]
            {
                Elmish.WPF.Extensions.cmdMsg<Msg, Model>(Msg.CheckLicense, null).Invoke("WindowLoadedCommand"),
                Binding.oneWay<Model, string, Msg>(windowTitle).Invoke("WindowTitle"),
                Binding.twoWay<Model, Da.Shared.Screen, Msg>(getScreen, setScreen, null).Invoke("Screen"),
                Binding.oneWay<Model, bool, Msg>(isNetworkScreenEnabled).Invoke("IsNetworkScreenEnabled"),
                Binding.oneWay<Model, string, Msg>(openDatasetName).Invoke("OpenDatasetName"),
                Binding.subModelWin<Model, DatasetManagement.OpenProjectModel, DatasetManagement.Msg, Msg, Da.Views.OpenProjectWindow>(
                    openProjectWindowState,
                    toDatasetManagementMsg,
                    openProjectBindings,
                    createOpenProjectWindow,
                    FSharpOption<Msg>.Some(Msg.NewDatasetManagement(DatasetManagement.Msg.CancelDialog)),
                    FSharpOption<bool>.Some(true)).Invoke("OpenProjectWindow"),
                Elmish.WPF.Extensions.cmdMsgIf<Msg, Model>(Msg.OpenDataset, canOpenDataset, null).Invoke("OpenCommand"),
                Binding.oneWay<Model, Controls.SuperListBoxController, Msg>(timelineController).Invoke("TimelineController"),
                Binding.oneWay<Model, Controls.SuperListBoxController, Msg>(reportTableOfContentsController).Invoke("ReportTableOfContentsController"),
                Binding.oneWay<Model, Controls.SuperListBoxController, Msg>(ganttGridRowsController).Invoke("GanttGridRowsController"),
                Binding.oneWay<Model, bool, Msg>(isDatasetLoaded).Invoke("IsDatasetLoaded"),
                Binding.subModelOpt<Model, Annotations.DatasetModel, Msg>(datasetModel, DatasetBindingsThunk.Instance, null).Invoke("Dataset"),
                Binding.oneWay<Model, bool, Msg>(isModalMessageVisible).Invoke("IsModalMessageVisible"),
                Binding.oneWayOpt<Model, string, Msg>(modalSimpleMessage).Invoke("ModalSimpleMessage"),
                Binding.oneWayOpt<Model, CalculationProgressVM, Msg>(modalCalculationProgressVM).Invoke("ModalCalculationProgressVM"),
                Binding.cmd<Model, Msg>(cancelProcessing, null).Invoke("CancelProcessingCommand"),
                Elmish.WPF.Extensions.cmdMsgIf<Msg, Model>(Msg.ManageLicense, canManageLicense, null).Invoke("ManageLicenseCommand"),
                Binding.cmd<Model, Msg>(changeReportingSetting, null).Invoke("ChangeReportingSettingCommand"),
                Binding.cmd<Model, Msg>(flushLogs, null).Invoke("FlushLogsCommand"),
                Binding.cmd<Model, Msg>(exit, null).Invoke("ExitCommand"),
            });
        }

        /// <summary>
        /// Each of the four CreateDirectory calls runs only when its directory is missing. The
        /// cache directories must exist before the metadata is built from their paths.
        /// </summary>
        public static void run(System.Windows.Window window)
        {
            var appManager = new AppManager(KeyLibrary.Products.DelayAnalyzer, "0.14.0", "Belrovel Delay Analyzer", "https://belrovel.example/support/get_license.php");
            string dataDirectory = Path.Combine(appManager.AppDirectory, "data");
            if (!Directory.Exists(dataDirectory))
            {
                Directory.CreateDirectory(dataDirectory);
            }

            // The sda and cache names are database file paths inside the data directory, not
            // directories; getConnectionStrings turns them into connection strings.
            string mainDatabasePath = Path.Combine(dataDirectory, "sda");
            string cacheDatabasePath = Path.Combine(dataDirectory, "cache");
            string binaryCacheDirectory = Path.Combine(dataDirectory, "cache-bin");
            string projectScheduleCacheDirectory = Path.Combine(binaryCacheDirectory, "ps");
            string simulationCacheDirectory = Path.Combine(binaryCacheDirectory, "sim");
            if (!Directory.Exists(binaryCacheDirectory))
            {
                Directory.CreateDirectory(binaryCacheDirectory);
            }
            if (!Directory.Exists(projectScheduleCacheDirectory))
            {
                Directory.CreateDirectory(projectScheduleCacheDirectory);
            }
            if (!Directory.Exists(simulationCacheDirectory))
            {
                Directory.CreateDirectory(simulationCacheDirectory);
            }

            var databaseMetadata = new Types.DatabaseMetadata(
                Database.getConnectionStrings<string, string>(mainDatabasePath, cacheDatabasePath),
                projectScheduleCacheDirectory,
                simulationCacheDirectory);
            var applicationContext = new Types.ApplicationContext(appManager, window, dataDirectory, databaseMetadata);
            // Runs before the loop starts, so the databases already exist when update first
            // handles a message.
            Database.createOrUpdateDatabases(databaseMetadata);

            var config = new ElmConfig(false, false, false, 1);
            // onError wraps the whole program. The FromConverter call adapts bindings<Unit> to the
            // unit-to-list function that mkProgramWpf expects.
            var program = Elmish.ProgramModule.withErrorHandler(
                onError,
                Elmish.WPF.Program.mkProgramWpf<Model, Msg>(
                    InitThunk.Instance,
                    update(applicationContext),
                    FSharpFunc<Unit, FSharpList<Binding<Model, Msg>>>.FromConverter(bindings<Unit>)));
            Elmish.WPF.Program.startElmishLoop<Model, Msg>(config, window, program);
        }

        /// <summary>
        /// For each project, parses the schedule with full calendar data, builds a calculation
        /// schedule, recalculates it, and compares every computed start and finish with the dates
        /// stored in the file. A parse or creation failure breaks into the debugger and moves on to
        /// the next project. A date mismatch breaks but keeps checking the remaining activities.
        /// </summary>
        static void checkCalculatedDates(Primavera.ProjectInfo[] projectInfos)
        {
            var options = new Primavera.XerParser.Options(true, true, Primavera.XerParser.CalendarMode.FullCalendarData);
            foreach (var projectInfo in projectInfos)
            {
                var parseResult = Primavera.XerParser.ParseSchedule(CancellationToken.None, options, projectInfo);
                if (parseResult.IsError)
                {
                    Debugger.Break();
                    continue;
                }

                var output = parseResult.ResultValue;
                var creationResult = Primavera.Scheduling.CalculationScheduleModule.Create(output.Schedule);
                if (creationResult.IsError)
                {
                    Debugger.Break();
                    continue;
                }

                var calculatedDates = creationResult.ResultValue.Calculate();
                // The count comes from ActivityCalculatedFields. Activities, StartDates and
                // FinishDates are read at the same index, so all four arrays are treated as
                // parallel.
                int activityCount = output.Schedule.ActivityCalculatedFields.rawArrayUnsafe.Length;
                for (int index = 0; index < activityCount; index++)
                {
                    var activityType = output.Schedule.Activities.rawArrayUnsafe[index].ActivityType;
                    // Level-of-effort and WBS summary activities are skipped, so their dates are
                    // never compared.
                    if (activityType == Primavera.ActivityType.LevelOfEffort || activityType == Primavera.ActivityType.WbsSummary)
                    {
                        continue;
                    }

                    var calculatedFields = output.Schedule.ActivityCalculatedFields.rawArrayUnsafe[index];
                    DateTime start = calculatedDates.StartDates.rawArrayUnsafe[index];
                    DateTime finish = calculatedDates.FinishDates.rawArrayUnsafe[index];
                    // A missing stored date becomes DateTime.MinValue. An activity with no stored
                    // start therefore matches only when its computed start is also MinValue.
                    if (!DateTime.Equals(start, UtilFs.ValueOption.getOrElse(DateTime.MinValue, calculatedFields.Start)))
                    {
                        Debugger.Break();
                    }
                    if (!DateTime.Equals(finish, UtilFs.ValueOption.getOrElse(DateTime.MinValue, calculatedFields.Finish)))
                    {
                        Debugger.Break();
                    }
                }
            }
        }

        /// <summary>
        /// Reads every project from the file at xerPath and checks each one. If reading the file
        /// fails, it breaks into the debugger and returns without checking anything.
        /// </summary>
        public static void primaveraTest(string xerPath)
        {
            var result = Primavera.XerParser.ParseProjectInfos(xerPath);
            if (result.IsError)
            {
                Debugger.Break();
                return;
            }
            checkCalculatedDates(result.ResultValue);
        }

        /// <summary>
        /// The schedule check runs first, then a notice points to the other startup project, and
        /// Console.Read waits for input before returning 0.
        /// </summary>
        [STAThread]
        public static int main(string[] argv)
        {
            primaveraTest("test xer");

            Console.WriteLine("The entry point for SDA is now the Da.App project.\nRight click on that project in solution explorer and select Set as Startup Project.");
            var x = Console.Read();
            return 0;
        }

        public partial class CalculationProgressVM : INotifyPropertyChanged
        {
            internal int numLogicalCores;
            internal string cpuDescription;
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> propertyChangedEvent;
            internal int stageNum;
            internal int numStages;
            internal string stageName;
            internal int percentComplete;

            /// <summary>
            /// Uses ordinal string equality, so PropertyChanged fires only when the name actually
            /// changes. For example, setting the same stage name twice raises the event once.
            /// </summary>
            public string StageName
            {
                get => stageName;
                set
                {
                    if (!string.Equals(value, stageName))
                    {
                        stageName = value;
                        propertyChangedEvent.Trigger(this, new PropertyChangedEventArgs("StageName"));
                    }
                }
            }

            /// <summary>
            /// Copies the four values through the properties rather than the fields, so any change
            /// notification in those setters is raised.
            /// </summary>
            public void UpdateProperties(DelayCalculation.CalculationProgress calculationProgress)
            {
                StageNum = calculationProgress.stageNum;
                NumStages = calculationProgress.numStages;
                StageName = calculationProgress.stageName;
                PercentComplete = calculationProgress.percentComplete;
            }
        }

        [Serializable]
        public abstract partial class ProcessingDisplay : IEquatable<ProcessingDisplay>, IStructuralEquatable, IComparable<ProcessingDisplay>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The two cases without data each use one shared instance. NoProcessing and
            /// CalculationProgress therefore return the same object every time they are read.
            /// </summary>
            internal static readonly ProcessingDisplay _unique_NoProcessing = new _NoProcessing();
            internal static readonly ProcessingDisplay _unique_CalculationProgress = new _CalculationProgress();

            internal ProcessingDisplay()
            {
            }

            public static ProcessingDisplay NoProcessing => _unique_NoProcessing;

            public bool IsNoProcessing => this is _NoProcessing;

            public static ProcessingDisplay NewSimpleMessage(string item)
            {
                return new SimpleMessage(item);
            }

            public bool IsSimpleMessage => this is SimpleMessage;

            public static ProcessingDisplay CalculationProgress => _unique_CalculationProgress;

            public bool IsCalculationProgress => this is _CalculationProgress;

            /// <summary>
            /// NoProcessing is 0, SimpleMessage is 1 and CalculationProgress is 2, and CompareTo
            /// orders the cases by this number.
            /// </summary>
            public int Tag
            {
                get
                {
                    if (this is _CalculationProgress)
                    {
                        return 2;
                    }
                    if (this is SimpleMessage)
                    {
                        return 1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Formats the value with F#'s %+A structured printing.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<ProcessingDisplay, string>, Unit, string, string, ProcessingDisplay>("%+A")).Invoke(this);
            }

            /// <summary>
            /// A null argument sorts before any case. Different cases compare by tag difference;
            /// for example, SimpleMessage against CalculationProgress gives 1 - 2 = -1. Two
            /// SimpleMessages compare their text ordinally, and two of the same data-less case are
            /// equal.
            /// </summary>
            public int CompareTo(ProcessingDisplay obj)
            {
                if (obj == null)
                {
                    return 1;
                }

                int thisTag = Tag;
                int otherTag = obj.Tag;
                if (thisTag != otherTag)
                {
                    return thisTag - otherTag;
                }
                if (this is SimpleMessage thisMessage)
                {
                    return string.CompareOrdinal(thisMessage.item, ((SimpleMessage)obj).item);
                }
                return 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object that is not a ProcessingDisplay,
            /// while null still reaches the typed overload and returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((ProcessingDisplay)obj);
            }

            /// <summary>
            /// The comparer argument is never consulted, and the comparison is the same as the
            /// typed overload.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((ProcessingDisplay)obj);
            }
        }
    }
}
