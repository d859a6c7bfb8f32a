/*
 * Wraps dataset loading, opening and saving in TaskDebouncer instances held in static fields, so
 * every caller shares them. Load and open return the produced model only when the debouncer marks
 * the result fresh, and null otherwise. Opening a stored dataset first awaits the save debouncer's
 * processing for that dataset's hash.
 */
using System;
using System.Threading.Tasks;
using Da.Cs;
using Microsoft.FSharp.Core;

namespace Da;

public static partial class DatasetManagement
{
    #region "Private functions"

    private static TaskDebouncer<OpenProjectModel> loadDatasetsDebouncer = new TaskDebouncer<OpenProjectModel>();

    private static TaskDebouncer<OpenProjectModel> openStoredDatasetDebouncer =
        new TaskDebouncer<OpenProjectModel>();

    private static TaskDebouncer<Unit> saveDatasetDebouncer = new TaskDebouncer<Unit>();
    private static TaskDebouncer<Unit> saveStoredDatasetDebouncer = new TaskDebouncer<Unit>();

    private static async Task<OpenProjectModel?> loadDatasets(Types.ApplicationContext appCtx)
    {
        var result = await loadDatasetsDebouncer.TryExecute(async _ =>
            await Persistence.loadOpenProjectModel(appCtx.dataDir));

        // A result that is not fresh becomes null, so callers must handle null.
        return result.IsFresh ? result.Value : null;
    }

    private static async Task<OpenProjectModel?> openStoredDataset(
        OpenProjectModel model, int idx)
    {
        var result = await openStoredDatasetDebouncer.TryExecute(async ct =>
        {
            // debounce also based on underlying dataset hash
            await saveDatasetDebouncer.ProcessingForKey(model.datasets[idx].hash);

            // idx must be valid for both datasets and fetchedPriceHistoryListItems, since both
            // lists are indexed with it.
            return await OpenStoredDatasetRepository.openStoredDatasetLowLevel(model.settingsForSnapshots,
                model.staticSettings, model.forecasts, model.exchangeCurrency,
                model.fetchedPriceHistoryListItems[idx].name,
                model.fetchedPriceHistoryListItems[idx].description,
                model.datasets[idx].hash);
        });

        return result.IsFresh ? result.Value : null;
    }

    private static Task saveDataset(StoredDataset newStoredDataset)
    {
        // Returns the debouncer's task without awaiting it, leaving completion to the caller.
        return saveDatasetDebouncer.TryExecute(async _ => await Persistence.saveStoredDataset(newStoredDataset));
    }

    private static async Task saveDatasetComplete(Task saveStoredDatasetProcessing,
        Task saveDatasetProcessing)
    {
        // Awaits in a fixed order: a failure in the first task surfaces before the second is
        // observed.
        await saveStoredDatasetProcessing;
        await saveDatasetProcessing;
    }

    private static async Task<Tuple<Guid, string, DelayCalculation.LoadedDataset>> saveStoredDataset(
        Types.ApplicationContext appCtx,
        OpenProjectModel model, DelayCalculation.LoadedDataset loadedDataset)
    {
        // Waits on this debouncer's current processing before starting the save.
        await saveStoredDatasetDebouncer.Processing;

        // The second element of the returned pair is discarded; only the id is used.
        var (datasetId, _) = await OpenStoredDatasetRepository.saveOpenedDataset(appCtx.cs, appCtx.dataDir, model,
            loadedDataset.dataset);

        return Tuple.Create(datasetId, model.name, loadedDataset);
    }

    #endregion
}
