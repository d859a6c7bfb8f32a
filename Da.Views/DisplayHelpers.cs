// Part of the stand-in Da.Views views (the Da.Views XAML assembly is not part of the first commit): plain text for
// the details panels, the activity lists of the find box and target picker, and the fixed command parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using Controls;
using Da.Shared;

namespace Da.Views
{
    /// <summary>An object as lines of "name: value" over its public properties (three levels deep, lists itemised),
    /// for the details panels (timeline node details, report sections).</summary>
    public sealed class DetailsText : IValueConverter
    {
        const int MaxLines = 400;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = new StringBuilder();
            Write(text, value, 0);
            return text.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;

        // Only values whose text is safe to show: the program's F#-style records print themselves with %+A, which
        // recurses into ToString for the types whose F# metadata the decompiled code lacks.
        static bool IsLeaf(object value) =>
            value is string or DateTime or Enum or TextFragment[] || value.GetType().IsPrimitive || IsUnion(value.GetType());

        /// The content of a value option (null for ValueNone), any other value as it is.
        static object Unwrapped(object value) =>
            value != null && value.GetType().Name.StartsWith("FSharpValueOption")
                ? ((bool)value.GetType().GetProperty("IsSome").GetValue(value) ? value.GetType().GetProperty("Value").GetValue(value) : null)
                : value;

        // The Da.Shared unions print their case name.
        static bool IsUnion(Type type) =>
            type != null && (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(FsUnion<>) || IsUnion(type.BaseType));

        static string Leaf(object value) => value switch
        {
            TextFragment[] fragments => string.Concat(fragments.Select(f => f.text)),
            DateTime d => d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : d.ToString("g"),
            double x => x.ToString("0.##"),
            _ => value.ToString(),
        };

        static void Write(StringBuilder text, object value, int depth)
        {
            value = Unwrapped(value);
            if (value == null) return;
            if (IsLeaf(value)) { Line(text, depth, Leaf(value)); return; }
            if (value is IEnumerable items)
            {
                foreach (var item in items)
                    if (text.Length < MaxLines * 80) Write(text, item is SuperListBoxItem row ? row.Data : item, depth);
                return;
            }
            if (depth > 2) return;
            foreach (var p in value.GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length > 0 || p.Name is "EqualityContract" or "calloutData" or "callout" or "Tag"
                    || p.PropertyType == typeof(GeometryCalloutData) || p.Name.StartsWith("Is")) continue;
                object v;
                try { v = Unwrapped(p.GetValue(value)); } catch { continue; }
                if (v == null) continue;
                if (IsLeaf(v)) Line(text, depth, p.Name + ": " + Leaf(v));
                else { Line(text, depth, p.Name + ":"); Write(text, v, depth + 1); }
            }
        }

        static void Line(StringBuilder text, int depth, string line) => text.Append(' ', depth * 4).AppendLine(line);
    }

    /// <summary>The activities that timeline node details carry: the activityView (a GlobalActivityView, with Id, Code and
    /// Name) of each property that is a NetworkRevisionDetailActivityDataContext, such as the revision details' activity.</summary>
    public sealed class DetailsActivities : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value?.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => p.GetValue(value))
                .Select(v => v?.GetType().GetProperty("activityView")?.GetValue(v)).Where(a => a != null).ToList();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>One element of a sectioned list (an activity of the find box or target picker) with its handle.</summary>
    public sealed record ListElement(ElementHandle Handle, object Element);

    /// <summary>The elements of a searchable list, all of them or those the source's own query finds for the parameter.</summary>
    public static class ListElements
    {
        public static List<ListElement> All(ISearchableListSource source) =>
            source == null ? new List<ListElement>() :
            source.Sections.SelectMany((section, s) => section.Elements.Cast<object>().Select((e, i) => new ListElement(new ElementHandle(s, i), e))).ToList();

        public static List<ListElement> Query(ISearchableListSource source, string text) =>
            source == null ? new List<ListElement>() :
            source.Query(text ?? "").SelectMany(visible => visible.SortedVisibleElementIdxs
                .Where((_, n) => n > 0 || !visible.IsFirstElementPhantom)
                .Select(i => new ListElement(new ElementHandle(visible.SectionIdx, i), source.Sections[visible.SectionIdx].Elements[i]))).ToList();
    }

    public sealed class AllListElements : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ListElements.All(value as ISearchableListSource);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>The title of a report section (the item of the table of contents): the project overview
    /// (Report.ProjectOverviewData) or a period (Report.PeriodData).</summary>
    public sealed class ReportSectionTitle : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object get(string name) => value?.GetType().GetProperty(name)?.GetValue(value);
            return get("periodNumber") is int n
                ? $"Period {n}: {get("periodStart"):d} to {get("periodFinish"):d}"
                : get("datasetName") is string name ? "Overview: " + name : value?.ToString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>Minutes to days (signed, one decimal); int.MinValue (no value) to nothing.</summary>
    public sealed class MinutesToDays : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is int m && m != int.MinValue ? (m / 1440.0).ToString("+0.#;-0.#;0", culture) + "d" : "";
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>An int column of a revision row; int.MinValue (not applicable) to nothing.</summary>
    public sealed class IntOrBlank : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is int i && i != int.MinValue ? i.ToString(culture) : "";
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }

    /// <summary>Fixed command parameters used by the views.</summary>
    public static class Parameters
    {
        public static MoveCurrentInstantParameter DayBack { get; } = new(false, true, true);
        public static MoveCurrentInstantParameter DayForward { get; } = new(false, false, true);
    }
}
