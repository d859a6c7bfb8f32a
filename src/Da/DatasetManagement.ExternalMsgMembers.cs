/*
 * ExternalMsg is a closed message type with three cases: close dialog, dataset loaded and error.
 * It offers factory members, case tests, a numeric Tag, and structural equality and hashing. The
 * module also handles snapshot load failures. If any failure is a missing file, the affected XER
 * files are passed to refreshXerFiles; otherwise the whole error list goes to mergeDataErrors.
 * addLoadError turns one failure into a title and details pair keyed by snapshot node id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;

namespace Da;

public static partial class DatasetManagement {
    public abstract partial class ExternalMsg : IEquatable<ExternalMsg> {
        /// <summary>
        /// CloseDialog carries no data, so every access returns this one shared instance.
        /// </summary>
        private static readonly ExternalMsg closeDialog = new _CloseDialog();

        /// <summary>
        /// An internal constructor means no subclass can be declared outside this assembly.
        /// </summary>
        internal ExternalMsg() {
        }

        public static ExternalMsg CloseDialog => closeDialog;

        public bool IsCloseDialog => this is _CloseDialog;

        public static ExternalMsg NewDatasetLoaded(Guid datasetId, string datasetName, DelayCalculation.LoadedDataset item3) {
            return new DatasetLoaded(datasetId, datasetName, item3);
        }

        public bool IsDatasetLoaded => this is DatasetLoaded;

        public static ExternalMsg NewErrorOccurred(Exception item) {
            return new ErrorOccurred(item);
        }

        public bool IsErrorOccurred => this is ErrorOccurred;

        /// <summary>
        /// Cases map to ErrorOccurred 2 and DatasetLoaded 1; anything else, including _CloseDialog,
        /// gets 0.
        /// </summary>
        public int Tag => this switch {
            ErrorOccurred => 2,
            DatasetLoaded => 1,
            _ => 0
        };

        public bool Equals(ExternalMsg other) {
            // Checking Tag first means the casts below always match the case of this instance.
            if (other is null || Tag != other.Tag) {
                return false;
            }
            switch (this) {
                case DatasetLoaded loaded: {
                    var otherLoaded = (DatasetLoaded)other;
                    // The static object.Equals calls compare Item3 and Item and accept null on
                    // either side.
                    return loaded.datasetId.Equals(otherLoaded.datasetId)
                        && string.Equals(loaded.datasetName, otherLoaded.datasetName)
                        && Equals(loaded.Item3, otherLoaded.Item3);
                }
                case ErrorOccurred error:
                    return Equals(error.Item, ((ErrorOccurred)other).Item);
                default:
                    // Both sides have tag 0 and no fields, so they count as equal.
                    return true;
            }
        }

        public sealed override bool Equals(object obj) {
            return obj is ExternalMsg other && Equals(other);
        }

        public sealed override int GetHashCode() {
            switch (this) {
                case DatasetLoaded loaded: {
                    // The seed 1 matches the case's tag; Item3, name and id are then folded in,
                    // with a null name counting as 0.
                    int hash = 1;
                    hash = combineHash(hash, loaded.Item3.GetHashCode());
                    hash = combineHash(hash, loaded.datasetName?.GetHashCode() ?? 0);
                    hash = combineHash(hash, loaded.datasetId.GetHashCode());
                    return hash;
                }
                case ErrorOccurred error:
                    // The seed is the error tag 2, and a null exception hashes as 0.
                    return combineHash(2, error.Item?.GetHashCode() ?? 0);
                default:
                    return Tag;
            }
        }

        /// <summary>
        /// Mixes the running hash with the new value; int arithmetic wraps on overflow. Example:
        /// hash 1 and value 0 give (64 + 0) + 0 = 64, plus -1640531527, which is -1640531463.
        /// </summary>
        private static int combineHash(int hash, int value) {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        internal sealed class _CloseDialog : ExternalMsg {
            internal _CloseDialog() {
            }
        }
    }

    public static async Task<OpenProjectModel> updateOpenProjectModel(OpenProjectModel projectModel) {
        // An empty list is passed as the set of files to refresh.
        var existingFiles = new List<Tuple<int, string>>();
        return await refreshXerFiles(existingFiles, projectModel);
    }

    public static async Task<OpenProjectModel> handleSnapshotErrors(
        Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure>[] snapshotErrors,
        OpenProjectModel projectModel) {
        // Keeps only snapshots whose failure is a parse error of kind FileNotFound.
        var missingSnapshots = snapshotErrors
            .Where(error => error.Item2 is DelayCalculation.LoadFailure.ParseError { Item: Primavera.XerParser.ParseScheduleError.FileNotFound })
            .Select(error => error.Item1)
            .ToArray();

        // When any file is missing, only the refresh runs, and the other errors in this batch are
        // not merged here.
        if (missingSnapshots.Length > 0) {
            // Produces one tuple per xerNodeId, using the containing file of the first snapshot in
            // each group. Example: three snapshots from node 5 and one from node 8 give two
            // tuples.
            var missingFiles = missingSnapshots
                .GroupBy(snap => snap.xerNodeId)
                .Select(group => Tuple.Create(group.Key, group.First().projectInfo.ContainingFile))
                .ToArray();
            return await refreshXerFiles(missingFiles, projectModel);
        }

        return await mergeDataErrors(snapshotErrors, projectModel);
    }

    /// <summary>
    /// FSharpMap is immutable, so a new map is returned with the entry added. An existing entry for
    /// the same snapshot node id is replaced.
    /// </summary>
    private static FSharpMap<int, Tuple<string, string>> addLoadError(
        FSharpMap<int, Tuple<string, string>> errors,
        Tuple<DelayCalculation.SnapshotToLoad, DelayCalculation.LoadFailure> snapshotError) {
        var (snapshot, failure) = snapshotError;
        string title, details;

        switch (failure) {
            case DelayCalculation.LoadFailure.UsesUnsupportedFeatures unsupported: {
                var stats = unsupported.Item;
                var message = new StringBuilder();
                message.AppendLine("The following unsupported features were found:");
                // Each bullet appears only when its count is positive. Both external-relationship
                // bullets also require UsesExternalRelationships.
                if (stats.NumResourceDependentActivities > 0) {
                    message.Append("• ").Append(stats.NumResourceDependentActivities).AppendLine(" resource dependent activities");
                }
                if (stats.UsesExternalRelationships && stats.NumExternalRelationships > 0) {
                    message.Append("• ").Append(stats.NumExternalRelationships).AppendLine(" external relationships");
                }
                if (stats.UsesExternalRelationships && stats.NumActivitiesWithExternalStartOrFinish > 0) {
                    message.Append("• ").Append(stats.NumActivitiesWithExternalStartOrFinish).AppendLine(" activities with an external start or finish value");
                }
                if (stats.UsesNonstandardProgressedSchedulingMode) {
                    message.Append("• ").AppendLine("A progress scheduling mode other than Retained Logic");
                }
                if (stats.UsesNonstandardStartToStartLagMode) {
                    message.Append("• ").AppendLine("A start-to-start lag scheduling mode other than Early Start");
                }
                if (stats.UsesNonstandardLagCalendarMode) {
                    message.Append("• ").AppendLine("A lag calendar scheduling mode other than Predecessor Activity Calendar");
                }
                title = "Schedule uses P6 features that are not yet supported by Delay Analyzer. Please contact us to discuss accelerating support for these features.";
                // TrimEnd drops the newline from the last AppendLine. With no bullets, the details
                // are just the header line.
                details = message.ToString().TrimEnd();
                break;
            }
            case DelayCalculation.LoadFailure.HasCycle cycle:
                title = "The schedule contains at least one activity cycle (circular relationships); please review and correct in P6";
                // Lists each activity in the example cycle as a bullet of code and name, separated
                // by newlines.
                details = "An example cycle:\n" + string.Join('\n', cycle.Item.Select(act => $"• [{act.Code}] {act.Name}"));
                break;
            default: {
                // Any failure other than the two cases above must be a ParseError for this cast to
                // succeed.
                var parseError = ((DelayCalculation.LoadFailure.ParseError)failure).Item;
                switch (parseError) {
                    case Primavera.XerParser.ParseScheduleError.BadCalendarData badCalendar:
                        title = "Couldn't read file";
                        details = $"The data for calendar '{badCalendar.calendarName}' could not be read: {badCalendar.Item2.Message}";
                        break;
                    case Primavera.XerParser.ParseScheduleError.Unknown unknown:
                        title = "Couldn't read file";
                        details = unknown.Item.Message;
                        break;
                    // Any parse error other than BadCalendarData or Unknown is read as
                    // FileNotFound.
                    default:
                        title = "File not found";
                        details = ((Primavera.XerParser.ParseScheduleError.FileNotFound)parseError).Item.Message;
                        break;
                }
                break;
            }
        }

        return errors.Add(snapshot.snapshotNodeId, Tuple.Create(title, details));
    }
}
