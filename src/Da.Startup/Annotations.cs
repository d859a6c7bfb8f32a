/*
 * Holds shared constants and placeholder values: a column-width table, a hue list, named colours
 * and "empty" view models that stand in when no real data is present. Most fields are read-only
 * and built once by the class's static initializer. The timeline details placeholder is built
 * separately in a nested class. idSet and counter are the only mutable state.
 */
using Da.Shared;
using Microsoft.FSharp.Core;
using System.Collections.Generic;
using System.Diagnostics;
using System;

namespace Da.Startup
{
  static class Annotations
  {
    /// <summary>
    /// Five widths, so valid indexes are 0 to 4.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly double[] columnWidths = new double[] { 234, 88, 188, 46, 287 };
    /// <summary>
    /// Eight single hue numbers, unlike the Color fields below, which are built from three
    /// components.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly double[] hues = new double[] { 210, 30, 120, 280, 0, 180, 60, 330 };
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color defaultColor = global::Da.Helpers.Colors.gray;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color green = new Color(0, 255, 54);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color lime = new Color(201, 255, 0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color violet = new Color(224, 0, 255);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color pink = new Color(255, 0, 170);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color periwinkle = new Color(123, 131, 255);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color skyBlue = new Color(123, 195, 255);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color paleYellow = new Color(255, 238, 161);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color paleOrange = new Color(255, 209, 161);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color brown = new Color(124, 58, 58);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ActivityViewModel emptyActivityViewModel = new ActivityViewModel(FSharpValueOption<int>.ValueNone, "", "", global::Da.Helpers.Colors.gray, "", "", "", "", System.DateTime.MinValue, System.DateTime.MinValue, false, false, 0, 0, default(OverlayNodeGlowStyle), default(OverlayEdgeStyle), false);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly global::Da.Shared.VertexHoverData emptyVertexHoverData = new global::Da.Shared.VertexHoverData(global::Da.Shared.VertexViewModel.NewActivityViewModel(global::Da.Annotations.VertexHoverData.emptyActivityViewModel), new List<VertexEdgeIdPair>(), new List<VertexEdgeIdPair>());
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly global::Da.Shared.ITimelineNodeDetails emptyNodeDetails = new global::Da.Annotations.TimelineNodeDetailsModule.EmptyNodeDetails();
    /// <summary>
    /// Annotations' own static initializer never touches EmptyDetails, so building the other fields
    /// does not build this value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static global::Da.Annotations.TimelineNodeDetails emptyTimelineNodeDetails => EmptyDetails.value;
    /// Built on first use: it loads the callout types, which need WPF.
    static class EmptyDetails
    {
      internal static readonly global::Da.Annotations.TimelineNodeDetails value = new global::Da.Annotations.TimelineNodeDetails(global::System.Array.Empty<global::Da.Shared.TextFragment>(), null, new global::Da.Annotations.TimelineNodeDetailsModule.EmptyDescription(), new global::Da.Annotations.TimelineNodeDetailsModule.EmptyLineItems(), global::Da.Shared.GeometryCalloutDataModule.empty, global::Da.Shared.PushPullSummaryModule.empty);
    }
    /// <summary>
    /// Writable shared state with nothing here to reset it, so its contents last as long as the
    /// process.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly HashSet<int> idSet = new HashSet<int>();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int counter = 0;
  }
}
