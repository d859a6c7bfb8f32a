/*
 * Holds process-wide defaults and shared state for dataset handling: an empty node-stats record
 * labelled as a new analysis set, an empty open-project model, title and message pairs for missing
 * snapshots, files and folders, path separator values, and four debouncers. Every field is static,
 * and all except cwdChar and invocations are readonly.
 */
#nullable disable
namespace Da.Internal
{
    using System;
    using System.IO;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    internal static class DatasetManagement
    {
        internal static readonly Da.DatasetManagement.NodeStats emptyNodeStats = new Da.DatasetManagement.NodeStats(
            0,
            0,
            0,
            SetModule.Empty<int>(),
            SetModule.Empty<int>(),
            "[New Analysis Set]");

        /// <summary>
        /// Arrays and maps start empty, flags false, strings blank and two fields null, while the
        /// snapshot info comes from Da.DatasetManagement.emptySnapshotInfo.
        /// </summary>
        internal static readonly Da.DatasetManagement.OpenProjectModel emptyOpenProjectModel = new Da.DatasetManagement.OpenProjectModel(
            Array.Empty<Da.Shared.IOpenedDatasetNode>(),
            SetModule.Empty<int>(),
            0,
            MapModule.Empty<int, Tuple<string, string>>(),
            MapModule.Empty<int, Tuple<string, string>>(),
            false,
            "",
            false,
            false,
            null,
            Da.DatasetManagement.emptySnapshotInfo,
            Array.Empty<Da.DatasetManagement.StoredDataset>(),
            null);

        /// <summary>
        /// Each error is a (title, message) pair, and the message tells the user which link removes
        /// the missing entry.
        /// </summary>
        internal static readonly Tuple<string, string> snapshotNotFoundError = new Tuple<string, string>("Snapshot not found", "This snapshot has been removed since the file was first imported. If this is acceptable, remove it by clicking the [remove snapshot] link.");
        internal static readonly Tuple<string, string> fileNotFoundError     = new Tuple<string, string>("File not found (or inaccessible)", "This file has been removed since it was first imported. If this is acceptable, remove it by clicking the [remove] link.");
        internal static readonly Tuple<string, string> dirNotFoundError      = new Tuple<string, string>("Folder not found (or inaccessible)", "This folder has been removed since it was first imported. If this is acceptable, remove it by clicking the [remove] link.");
        internal static readonly char separatorCh = Path.DirectorySeparatorChar;
        internal static char cwdChar = Da.DatasetManagement.directorySeparatorChar;
        /// <summary>
        /// Built from cwdChar once, during type initialisation, so a later assignment to cwdChar
        /// leaves this string unchanged.
        /// </summary>
        internal static readonly string separatorStr = cwdChar.ToString();
        /// <summary>
        /// Holds both the primary and alternate separators, which differ on Windows ('\\' and '/')
        /// and are both '/' on Unix.
        /// </summary>
        internal static readonly char[] separatorChars = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
        internal static readonly Da.Cs.TaskDebouncer<Da.DatasetManagement.OpenProjectModel> tr2Boost = new Da.Cs.TaskDebouncer<Da.DatasetManagement.OpenProjectModel>();
        internal static readonly Da.Cs.TaskDebouncer<Da.DatasetManagement.OpenProjectModel> txrBoost = new Da.Cs.TaskDebouncer<Da.DatasetManagement.OpenProjectModel>();
        /// <summary>
        /// Unlike the two debouncers above, these are keyed by Guid and produce Unit, so each key
        /// gets its own debounce.
        /// </summary>
        internal static readonly Da.Cs.TaskDebouncerByKey<Unit, Guid> tr2BoostMultikey = new Da.Cs.TaskDebouncerByKey<Unit, Guid>();
        internal static readonly Da.Cs.TaskDebouncerByKey<Unit, Guid> txmrBoost = new Da.Cs.TaskDebouncerByKey<Unit, Guid>();
        internal static int invocations;
    }
}
