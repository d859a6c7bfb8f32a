/*
 * Converts a SyntheticEventKind into the RevisionKind enum from Da.Shared, one enum member per
 * kind, without keeping any state.
 */
using Da.Shared;

namespace Da;

public static class SyntheticEventKindModule {
  /// <summary>
  /// Switches on the tag, so each of the fifteen kinds maps to the RevisionKind member with the
  /// matching name; for example, tag 12 gives lagChanged. Only a tag outside 0 to 14 reaches the
  /// discard arm, which also returns structureChanged, the result for tag 0 and for a
  /// default-initialised kind.
  /// </summary>
  public static RevisionKind toSharedEnum(SyntheticEventKind kind) => kind.Tag switch {
        SyntheticEventKind.Tags.StructureChangedKind              => RevisionKind.structureChanged
      , SyntheticEventKind.Tags.StructureInvertedKind             => RevisionKind.structureInverted
      , SyntheticEventKind.Tags.CalendarEditedKind                => RevisionKind.calendarEdited
      , SyntheticEventKind.Tags.CalendarReassignedKind            => RevisionKind.calendarReassigned
      , SyntheticEventKind.Tags.ActivityTypeChangedKind           => RevisionKind.activityTypeChanged
      , SyntheticEventKind.Tags.ConstraintChangedKind             => RevisionKind.constraintChanged
      , SyntheticEventKind.Tags.ActualStartImproperlyChangedKind  => RevisionKind.actualStartImproperlyChanged
      , SyntheticEventKind.Tags.ActualFinishImproperlyChangedKind => RevisionKind.actualFinishImproperlyChanged
      , SyntheticEventKind.Tags.ForecastDurationChangedKind       => RevisionKind.forecastDurationChanged
      , SyntheticEventKind.Tags.SuspendResumeChangedKind          => RevisionKind.suspendResumeChanged
      , SyntheticEventKind.Tags.ActivityWbsNodeChangedKind        => RevisionKind.activityWbsNodeChanged
      , SyntheticEventKind.Tags.ActivityNameChangedKind           => RevisionKind.activityNameChanged
      , SyntheticEventKind.Tags.LagChangedKind                    => RevisionKind.lagChanged
      , SyntheticEventKind.Tags.WbsNodeAddedOrRemovedKind         => RevisionKind.wbsNodeAddedOrRemoved
      , SyntheticEventKind.Tags.WbsNodeNameChangedKind            => RevisionKind.wbsNodeNameChanged
      , _                                                         => RevisionKind.structureChanged
    };
}
