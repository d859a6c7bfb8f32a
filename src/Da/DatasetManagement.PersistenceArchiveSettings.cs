/*
 * Loads archive settings for one stored dataset by reading its archive file from disk on a
 * thread-pool thread, then passing the model on to a continuation.
 */
#nullable disable
namespace Da
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    /// <summary>`DatasetManagement` domain model, specifically `Internal` submodule</summary>
    public static partial class DatasetManagement
    {
        /// <summary>
        /// `DatasetManagement` module worker functions, handling:
        /// - Disk I/O operations
        /// </summary>
        public static partial class Persistence
        {
            /// <summary>
            /// idx must index openProjectModel.datasets; with root "/p" and dataset id 7 the path
            /// is "/p/archive_7", and the read finishes before the continuation runs.
            /// </summary>
            private static async Task<OpenProjectModel> loadArchiveSettingsAsync(string persistenceRoot, int idx, OpenProjectModel openProjectModel)
            {
                StoredDataset dataset = openProjectModel.datasets[idx];
                string archivePath = Path.Combine(persistenceRoot, string.Concat("archive_", dataset.id.ToString()));
                await Task.Run(() => readArchive(dataset, archivePath));
                return await continueLoadArchiveSettingsAsync(idx, openProjectModel);
            }
        }
    }
}
