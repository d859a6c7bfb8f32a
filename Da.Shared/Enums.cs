namespace Da.Shared;

/// <summary>Duration shape of a timeline event, for row rendering; callers compare and hash it as an int.</summary>
public enum TimelineEventDurationType { Instant, Day, Week, Interval, DayInterval, Cohort }

/// <summary>Kind of schedule revision, in the order of the tags of Da.SyntheticEventKind.</summary>
public enum RevisionKind
{
    structureChanged, structureInverted, calendarEdited, calendarReassigned, activityTypeChanged, constraintChanged,
    actualStartImproperlyChanged, actualFinishImproperlyChanged, forecastDurationChanged, suspendResumeChanged,
    activityWbsNodeChanged, activityNameChanged, lagChanged, wbsNodeAddedOrRemoved, wbsNodeNameChanged
}

/// <summary>Icon shown next to an activity in the revision-details lists.</summary>
public enum IconMode { NoIcon, Suspend, Successor }

/// <summary>Criticality of an activity's delay event.</summary>
public enum ActivityEventCriticality { NonCritical, NearCritical, Critical }

/// <summary>Glow drawn around a vertex in the hover overlay (default: Normal).</summary>
public enum OverlayNodeGlowStyle { Normal, NearCritical, Critical }

/// <summary>Style of the predecessor edge in the hover overlay (default: none).</summary>
public enum OverlayEdgeStyle { NoOverlay, Normal, NearCritical, Critical }

/// <summary>Drawing style of a network edge.</summary>
public enum EdgeStyle { Normal, NearCritical, Critical }
