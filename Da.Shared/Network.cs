using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.FSharp.Core;

namespace Da.Shared;

/// <summary>How a network vertex is drawn.</summary>
public sealed class VertexStyle : FsUnion<VertexStyle>
{
    VertexStyle(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int Normal = 0, Hammock = 1; }
    public static VertexStyle Normal { get; } = new(Tags.Normal, nameof(Normal));
    public static VertexStyle Hammock { get; } = new(Tags.Hammock, nameof(Hammock));
}

/// <summary>Per-vertex render data of the network diagram (mutated in place by the colouring and labelling passes).</summary>
public sealed class VertexData
{
    public VertexData(VertexStyle style, Point center) { this.style = style; this.center = center; }
    public VertexStyle style;
    public Point center;
    public int colorSetId;
    public string label = "";
}

/// <summary>Static geometry of one network edge.</summary>
public sealed record EdgeStaticData(int relId, bool isTreeEdge, Point center1, Point center2, Point midpoint, bool useMidpoint) : FsRecord;

/// <summary>Render buffers of the network-diagram control, with its registry of vertex colour sets.</summary>
public sealed class NetworkRenderInputs
{
    readonly List<Color[]> colorSets = new();
    readonly Dictionary<(Color, Color, Color), int> colorSetIds = new();

    public NetworkRenderInputs(VertexData[] vertexData, EdgeStaticData[] edgeStaticData)
    {
        VertexData = vertexData;
        EdgeStaticData = edgeStaticData;
    }

    /// <summary>Identifies this rendering, so callouts placed on it can be matched to it.</summary>
    public Guid Id { get; } = Guid.NewGuid();
    public VertexData[] VertexData { get; }
    public EdgeStaticData[] EdgeStaticData { get; }
    /// <summary>The registered colour sets, indexed by the ids RegisterColor/RegisterColorSet return.</summary>
    public IReadOnlyList<Color[]> ColorSets => colorSets;

    /// <summary>Raised by FocusOnVertex; the network control scrolls the vertex into view.</summary>
    public event Action<int> FocusVertexRequested;
    public void FocusOnVertex(int vertexId) => FocusVertexRequested?.Invoke(vertexId);

    public void ClearRegisteredColors() { colorSets.Clear(); colorSetIds.Clear(); }
    public int RegisterColor(Color color) => Register(color, null, null);
    public int RegisterColorSet(Color first, Color last) => Register(first, null, last);
    public int RegisterColorSet(Color first, Color middle, Color last) => Register(first, middle, last);

    int Register(Color first, Color middle, Color last)
    {
        if (colorSetIds.TryGetValue((first, middle, last), out int id)) return id;
        id = colorSets.Count;
        colorSets.Add(middle is null ? (last is null ? new[] { first } : new[] { first, last }) : new[] { first, middle, last });
        colorSetIds.Add((first, middle, last), id);
        return id;
    }
}

/// <summary>One bar of the Gantt chart, in timeline minutes; the last bar is the project finish.</summary>
public readonly record struct GanttBarData(int start, int finish);

/// <summary>Render inputs of the Gantt view.</summary>
public sealed class GanttRenderInputs
{
    public GanttRenderInputs(GanttBarData[] barData, DateTime baseDate) { BarData = barData; BaseDate = baseDate; }
    public GanttBarData[] BarData { get; }
    /// <summary>The date the bars' minutes count from (the schedule's base date), for the time axis.</summary>
    public DateTime BaseDate { get; }
    /// <summary>Raised by FocusOnBar; the Gantt control scrolls the bar into view.</summary>
    public event Action<int> FocusBarRequested;
    public void FocusOnBar(int barId) => FocusBarRequested?.Invoke(barId);
}

/// <summary>One activity as shown in the vertex hover pane.</summary>
public sealed record ActivityViewModel(
    FSharpValueOption<int> activityId, string code, string name, Color color, string wbsCode, string wbsName,
    string calendar, string constraint, DateTime start, DateTime finish, bool hasActualStart, bool hasActualFinish,
    int minDrivingDate, int remainingDuration, OverlayNodeGlowStyle glowStyle, OverlayEdgeStyle predEdgeStyle,
    bool isHighlighted) : FsRecord;

/// <summary>The activities of a collapsed chain, as shown in the vertex hover pane.</summary>
public sealed record ActivityChainViewModel(ActivityViewModel[] activities) : FsRecord
{
    public bool Equals(ActivityChainViewModel obj) => obj is not null && Same(activities, obj.activities);
    public override int GetHashCode() => Hash(activities);
}

/// <summary>What a network vertex represents.</summary>
public abstract class VertexViewModel : FsUnion<VertexViewModel>
{
    VertexViewModel(int tag, string name) : base(tag, name) { }
    public static class Tags { public const int ActivityViewModel = 0, ActivityChainViewModel = 1; }
    public static VertexViewModel NewActivityViewModel(Da.Shared.ActivityViewModel item) => new ActivityViewModel(item);
    public static VertexViewModel NewActivityChainViewModel(Da.Shared.ActivityChainViewModel item) => new ActivityChainViewModel(item);

    public sealed class ActivityViewModel : VertexViewModel
    {
        internal ActivityViewModel(Da.Shared.ActivityViewModel item) : base(Tags.ActivityViewModel, nameof(ActivityViewModel)) => Item = item;
        public Da.Shared.ActivityViewModel Item { get; }
        protected override object Fields => Item;
    }

    public sealed class ActivityChainViewModel : VertexViewModel
    {
        internal ActivityChainViewModel(Da.Shared.ActivityChainViewModel item) : base(Tags.ActivityChainViewModel, nameof(ActivityChainViewModel)) => Item = item;
        public Da.Shared.ActivityChainViewModel Item { get; }
        protected override object Fields => Item;
    }
}

/// <summary>A neighbouring vertex of the hovered one, with the activity it shows (none for the project start).</summary>
public sealed record VertexEdgeIdPair(int vertexId, FSharpOption<int> activityId) : FsRecord;

/// <summary>Hover payload of a network vertex.</summary>
public sealed record VertexHoverData(VertexViewModel vertex, List<VertexEdgeIdPair> predecessors, List<VertexEdgeIdPair> successors) : FsRecord;

/// <summary>Answers hover queries of the network view.</summary>
public interface IVertexHoverDataLookup
{
    VertexHoverData Query(int vertexId);
}
