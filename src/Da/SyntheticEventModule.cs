/*
 * Derives the payload-free SyntheticEventKind of a SyntheticEvent by matching case numbers, with
 * no state of its own.
 */
namespace Da;

public static class SyntheticEventModule {
  /// <summary>
  /// Each SyntheticEvent tag maps to the kind with the same number; for example, a
  /// ForecastDurationChanged event (tag 8) gives ForecastDurationChangedKind. The discard arm
  /// returns StructureChangedKind, whereas AnnotatedSyntheticEventModule.getKind falls back to
  /// WbsNodeNameChangedKind. A null event throws NullReferenceException when Tag is read.
  /// </summary>
  public static SyntheticEventKind getKind(SyntheticEvent syntheticEvent) => syntheticEvent.Tag switch {
        SyntheticEvent.Tags.StructureChanged              => SyntheticEventKind.StructureChangedKind
      , SyntheticEvent.Tags.StructureInverted             => SyntheticEventKind.StructureInvertedKind
      , SyntheticEvent.Tags.CalendarEdited                => SyntheticEventKind.CalendarEditedKind
      , SyntheticEvent.Tags.CalendarReassigned            => SyntheticEventKind.CalendarReassignedKind
      , SyntheticEvent.Tags.ActivityTypeChanged           => SyntheticEventKind.ActivityTypeChangedKind
      , SyntheticEvent.Tags.ConstraintChanged             => SyntheticEventKind.ConstraintChangedKind
      , SyntheticEvent.Tags.ActualStartImproperlyChanged  => SyntheticEventKind.ActualStartImproperlyChangedKind
      , SyntheticEvent.Tags.ActualFinishImproperlyChanged => SyntheticEventKind.ActualFinishImproperlyChangedKind
      , SyntheticEvent.Tags.ForecastDurationChanged       => SyntheticEventKind.ForecastDurationChangedKind
      , SyntheticEvent.Tags.SuspendResumeChanged          => SyntheticEventKind.SuspendResumeChangedKind
      , SyntheticEvent.Tags.ActivityWbsNodeChanged        => SyntheticEventKind.ActivityWbsNodeChangedKind
      , SyntheticEvent.Tags.ActivityNameChanged           => SyntheticEventKind.ActivityNameChangedKind
      , SyntheticEvent.Tags.LagChanged                    => SyntheticEventKind.LagChangedKind
      , SyntheticEvent.Tags.WbsNodeAddedOrRemoved         => SyntheticEventKind.WbsNodeAddedOrRemovedKind
      , SyntheticEvent.Tags.WbsNodeNameChanged            => SyntheticEventKind.WbsNodeNameChangedKind
      , _                                                 => SyntheticEventKind.StructureChangedKind
    };
}
