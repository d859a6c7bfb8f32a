/*
 * Holds shared collections and a counter in static fields, so every caller works on the same
 * instances; readonly fixes each reference, not the contents.
 */
using System.Collections.Generic;
using static Da.TimelineDetails;

namespace Da.Scratch;

static class ScratchBuffers {
    internal static readonly Dictionary<int, Da.TimelineAggregation.Impacts> ImpactsById = new();

    internal static readonly List<(int, Da.TimelineAggregation.Impacts)> ImpactList = new();

    internal static readonly System.Text.StringBuilder Text = new();

    /// <summary>
    /// Each int key can map to several (int, RelationshipType) entries.
    /// </summary>
    internal static readonly Microsoft.Collections.Extensions.MultiValueDictionary<int, (int, Primavera.RelationshipType)> Relationships = new();

    internal static readonly List<(DiffType, int, int)> Diffs = new();

    internal static readonly List<int> Ids = new();

    internal static readonly List<int> SecondaryIds = new();

    internal static readonly List<(int, int)> IdPairs = new();

    internal static readonly List<int> ExtraIds = new();

    /// <summary>
    /// Unlike the collections, this field can be reassigned; it starts at zero.
    /// </summary>
    internal static int Counter = 0;
}
