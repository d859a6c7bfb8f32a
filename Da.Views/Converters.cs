// Stand-in for the value converters of the Da.Views XAML assembly, which is not part of the first commit: the few
// conversions the plain views below need between the Elmish view-model values and WPF properties.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Da.Shared;

namespace Da.Views
{
    /// <summary>Collapsed for null, false or an empty string (Visible otherwise); with Invert the other way round.</summary>
    public sealed class ValueToVisibility : IValueConverter
    {
        public bool Invert { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (value is not (null or false or "")) != Invert ? Visibility.Visible : Visibility.Collapsed;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>Screen to its tag (the tab index) and back.</summary>
    public sealed class ScreenToIndex : IValueConverter
    {
        static readonly Screen[] screens = { Screen.Timeline, Screen.Report, Screen.Network, Screen.Gantt };
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is Screen s ? s.Tag : 0;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is int i && i >= 0 && i < screens.Length ? screens[i] : Binding.DoNothing;
    }

    /// <summary>Da.Shared.Color (or null) to a brush.</summary>
    public sealed class ColorToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is Color c ? Frozen(c) : System.Windows.Media.Brushes.Transparent;
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;

        internal static System.Windows.Media.Brush Frozen(Color c)
        {
            var brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(c.r, c.g, c.b));
            brush.Freeze();
            return brush;
        }
    }

    /// <summary>The "Open Project" window's caption state to the line shown above the tree.</summary>
    public sealed class CaptionToText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value as OpenProjectCaption)?.Tag switch
        {
            OpenProjectCaption.Tags.Closing => "Please wait...",
            OpenProjectCaption.Tags.OpenedViaManualOpen => "Some files or folders cannot be read: remove them or uncheck them to continue.",
            OpenProjectCaption.Tags.QuickLoaded => "Add or check at least two schedule snapshots to analyse.",
            OpenProjectCaption.Tags.OpeningFromQueue => "Some snapshots occur more than once; only one of each is analysed.",
            OpenProjectCaption.Tags.QuickLoadPending => "Some checked snapshots have data errors (see the notes in the list).",
            OpenProjectCaption.Tags.OpenActiveDatasetsExist => "Ready: press Analyse to compare the checked snapshots.",
            _ => "Add XER files or folders: browse, or drop them on this window.",
        };
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
