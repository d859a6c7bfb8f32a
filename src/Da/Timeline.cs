/*
 * Holds a timeline's serializable state: event nodes per period, parentless root nodes, a node
 * lookup table, a partition scheme, a list-box controller and a Guid identifier.
 */
using System;
using UtilFs.Collections;

namespace Da;

[Serializable]
public class Timeline
{
    internal TypedIndexArray<PeriodTimelineEventNodes> timelineEventNodesByPeriod;
    internal TypedIndexArray<TimelineNode> periodRoots; // Nodes with no parent
    internal Da.Shared.TimelinePartitionScheme partitionScheme;
    internal TypedIndexArray<TimelineNode> nodesLookup;
    internal int maxPushPullSize;
    internal Controls.SuperListBoxController listBox;
    internal Guid id;
}
