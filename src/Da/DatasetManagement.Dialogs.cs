/*
 * Shows the dataset dialog's file, folder and removal prompts. The browse methods run their dialog
 * synchronously on the WPF dispatcher and wrap the answer in an already completed Task. A
 * cancelled dialog yields null, which is None for FSharpOption.
 */
using System.Threading.Tasks;
using System.Windows;
using Microsoft.FSharp.Core;

namespace Da;

// The dialog's Windows dialogs (kept apart from update, so that update runs where WPF does not load).
public static partial class DatasetManagement
{
    /// <summary>
    /// Dispatcher.Invoke blocks the caller until the dialog closes, so Task.FromResult only wraps a
    /// finished answer.
    /// </summary>
    internal static Task<FSharpOption<string[]>> browseForFiles() =>
        Task.FromResult(Application.Current.Dispatcher.Invoke(() =>
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "All files (*.*)|*.*",
                Multiselect = true,
                Title = "Browse for Files"
            };

            // null is returned on cancel because it is how FSharpOption represents None.
            return dlg.ShowDialog() == true // owned by the active window: the dataset dialog
                ? FSharpOption<string[]>.Some(dlg.FileNames)
                : null;
        }));

    internal static Task<FSharpOption<string>> browseForFolder() =>
        Task.FromResult(Application.Current.Dispatcher.Invoke(() =>
        {
            // The WinForms dialog is disposed as soon as the lambda returns its result.
            using var dlg = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = "Browse for Folder",
                UseDescriptionForTitle = true,
                ShowNewFolderButton = true
            };

            return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK
                ? FSharpOption<string>.Some(dlg.SelectedPath)
                : null;
        }));

    /// <summary>
    /// Only OK counts as consent; Cancel and closing the box both return false.
    /// </summary>
    internal static bool confirmRemoval(string message) =>
        MessageBox.Show(message, "Remove Analysis Set", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK;
}
