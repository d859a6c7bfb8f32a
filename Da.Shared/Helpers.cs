using System;

namespace Da.Shared;

/// <summary>Formatting helpers shared by the model and the views.</summary>
public static class Helpers
{
    /// <summary>"5:30 PM".</summary>
    public static string getNiceTimeString(DateTime dt) => dt.ToString("h:mm tt");

    /// <summary>"Mon, 3/4" and, when not midnight, " 5:30 PM": day of week subdued, date emphasized.</summary>
    public static TextFragment[] getNiceDateTimeFragments(DateTime dt)
    {
        var day = new TextFragment(dt.ToString("ddd, "), TextFragmentEmphasis.Subdued);
        var date = new TextFragment(dt.ToString("M/d"), TextFragmentEmphasis.Emphasized);
        return dt.TimeOfDay == TimeSpan.Zero
            ? new[] { day, date }
            : new[] { day, date, new TextFragment(" " + getNiceTimeString(dt), TextFragmentEmphasis.Plain) };
    }

    /// <summary>"Mon, 3/4" or "Mon, 3/4 5:30 PM".</summary>
    public static string getNiceDateTimeString(DateTime dt) => string.Concat(Array.ConvertAll(getNiceDateTimeFragments(dt), f => f.text));

    /// <summary>"Mon, 3/4/2024" or "Mon, 3/4/2024 5:30 PM".</summary>
    public static string getNiceDateTimeStringWithYear(DateTime dt) =>
        dt.ToString("ddd, M/d/yyyy") + (dt.TimeOfDay == TimeSpan.Zero ? "" : " " + getNiceTimeString(dt));

    /// <summary>A work shift "8:00 AM - 5:00 PM"; a finish at the next midnight reads "12:00 AM".</summary>
    public static string getNiceShiftTimeString(DateTime start, DateTime finish) => $"{getNiceTimeString(start)} - {getNiceTimeString(finish)}";

    /// <summary>Column label of a revision sort key.</summary>
    public static string getRevisionKeyLabel(RevisionKey key) => key switch
    {
        RevisionKey.Short s => s.Item,
        RevisionKey.Name n => n.Item,
        _ => key.Tag switch
        {
            RevisionKey.Tags.FloatBefore => "Float Before",
            RevisionKey.Tags.FloatAfter => "Float After",
            RevisionKey.Tags.StructureChangeNumActivitiesAdded => "Activities Added",
            RevisionKey.Tags.StructureChangeNumActivitiesRemoved => "Activities Removed",
            RevisionKey.Tags.StructureChangeNumRelationshipsAdded => "Relationships Added",
            RevisionKey.Tags.StructureChangeNumRelationshipsRemoved => "Relationships Removed",
            RevisionKey.Tags.CalendarEditedNumActivitiesAfter => "Activities On Calendar",
            RevisionKey.Tags.Magnitude => "Change",
            RevisionKey.Tags.AbsoluteMagnitude => "Absolute Change",
            RevisionKey.Tags.DateTime => "Date",
            _ => "Prior Revision Date",
        },
    };
}
