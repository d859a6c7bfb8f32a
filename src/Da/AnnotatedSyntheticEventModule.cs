/*
 * Classifies annotated synthetic events by case and by the entity that a case refers to.
 * areSameEventType compares only case tags. getKind converts a case to the payload-free
 * SyntheticEventKind with the same number. haveSameKindAndTarget also compares the identifier that
 * each case points at, such as an activity, calendar, relation, batch or WBS node. All three read
 * Tag or pattern-match the case classes and keep no state.
 */
namespace Da;

/// <summary>
/// Holds no fields, so each function depends only on its arguments.
/// </summary>
public static class AnnotatedSyntheticEventModule {
  /// <summary>
  /// Returns true exactly when both tags are equal and within 0 to 14, so for every constructed
  /// value it behaves like event1.Tag == event2.Tag. For example, two lag changes (12, 12) give
  /// true, while a lag change and a name change (12, 11) give false. A null argument throws
  /// NullReferenceException when its Tag is read.
  /// </summary>
  public static bool areSameEventType(AnnotatedSyntheticEvent event1, AnnotatedSyntheticEvent event2) => (event1.Tag, event2.Tag) switch {
        (AnnotatedSyntheticEvent.Tags.AnnotatedStructureChanged, AnnotatedSyntheticEvent.Tags.AnnotatedStructureChanged)                           => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedStructureInverted, AnnotatedSyntheticEvent.Tags.AnnotatedStructureInverted)                         => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedCalendarEdited, AnnotatedSyntheticEvent.Tags.AnnotatedCalendarEdited)                               => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedCalendarReassigned, AnnotatedSyntheticEvent.Tags.AnnotatedCalendarReassigned)                       => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedActivityTypeChanged, AnnotatedSyntheticEvent.Tags.AnnotatedActivityTypeChanged)                     => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedConstraintChanged, AnnotatedSyntheticEvent.Tags.AnnotatedConstraintChanged)                         => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedActualStartImproperlyChanged, AnnotatedSyntheticEvent.Tags.AnnotatedActualStartImproperlyChanged)   => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedActualFinishImproperlyChanged, AnnotatedSyntheticEvent.Tags.AnnotatedActualFinishImproperlyChanged) => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedForecastDurationChanged, AnnotatedSyntheticEvent.Tags.AnnotatedForecastDurationChanged)             => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedSuspendResumeChanged, AnnotatedSyntheticEvent.Tags.AnnotatedSuspendResumeChanged)                   => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedActivityWbsNodeChanged, AnnotatedSyntheticEvent.Tags.AnnotatedActivityWbsNodeChanged)               => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedActivityNameChanged, AnnotatedSyntheticEvent.Tags.AnnotatedActivityNameChanged)                     => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedLagChanged, AnnotatedSyntheticEvent.Tags.AnnotatedLagChanged)                                       => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedWbsNodeAddedOrRemoved, AnnotatedSyntheticEvent.Tags.AnnotatedWbsNodeAddedOrRemoved)                 => true
      , (AnnotatedSyntheticEvent.Tags.AnnotatedWbsNodeNameChanged, AnnotatedSyntheticEvent.Tags.AnnotatedWbsNodeNameChanged)                       => true
      , _                                                                                                                                          => false
    };
  /// <summary>
  /// Maps each tag to the kind with the same number; for example, tag 8 gives
  /// ForecastDurationChangedKind, whose tag is also 8. Tag 14 has no explicit arm and reaches
  /// WbsNodeNameChangedKind through the discard, whereas SyntheticEventModule.getKind falls back to
  /// StructureChangedKind. A null event throws when Tag is read.
  /// </summary>
  public static SyntheticEventKind getKind(AnnotatedSyntheticEvent syntheticEvent) => syntheticEvent.Tag switch {
        AnnotatedSyntheticEvent.Tags.AnnotatedStructureChanged              => SyntheticEventKind.StructureChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedStructureInverted             => SyntheticEventKind.StructureInvertedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedCalendarEdited                => SyntheticEventKind.CalendarEditedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedCalendarReassigned            => SyntheticEventKind.CalendarReassignedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedActivityTypeChanged           => SyntheticEventKind.ActivityTypeChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedConstraintChanged             => SyntheticEventKind.ConstraintChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedActualStartImproperlyChanged  => SyntheticEventKind.ActualStartImproperlyChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedActualFinishImproperlyChanged => SyntheticEventKind.ActualFinishImproperlyChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedForecastDurationChanged       => SyntheticEventKind.ForecastDurationChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedSuspendResumeChanged          => SyntheticEventKind.SuspendResumeChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedActivityWbsNodeChanged        => SyntheticEventKind.ActivityWbsNodeChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedActivityNameChanged           => SyntheticEventKind.ActivityNameChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedLagChanged                    => SyntheticEventKind.LagChangedKind
      , AnnotatedSyntheticEvent.Tags.AnnotatedWbsNodeAddedOrRemoved         => SyntheticEventKind.WbsNodeAddedOrRemovedKind
      , _                                                                   => SyntheticEventKind.WbsNodeNameChangedKind
    };
  /// <summary>
  /// Requires the same case and the same target. Structure changes match on batch id, calendar
  /// edits on calId, lag changes on relId, and WBS node cases on wbsNodeId. Every other activity
  /// case matches on actId. Any two structure inversions match, since no key is read for them.
  /// Mixed cases, and null arguments (neither type nor property patterns match null), fall to the
  /// discard and give false. The @ prefix only lets the field named event be written as an
  /// identifier.
  /// </summary>
  public static bool haveSameKindAndTarget(AnnotatedSyntheticEvent event1, AnnotatedSyntheticEvent event2) => (event1, event2) switch {
        (AnnotatedSyntheticEvent.AnnotatedStructureChanged structureChanged1, AnnotatedSyntheticEvent.AnnotatedStructureChanged structureChanged2) => structureChanged1.Item.@event.batch.id == structureChanged2.Item.@event.batch.id
      , ({ Tag: AnnotatedSyntheticEvent.Tags.AnnotatedStructureInverted }, { Tag: AnnotatedSyntheticEvent.Tags.AnnotatedStructureInverted }) => true
      , (AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendarEdited1, AnnotatedSyntheticEvent.AnnotatedCalendarEdited calendarEdited2) => calendarEdited1.Item.@event.calId == calendarEdited2.Item.@event.calId
      , (AnnotatedSyntheticEvent.AnnotatedCalendarReassigned calendarReassigned1, AnnotatedSyntheticEvent.AnnotatedCalendarReassigned calendarReassigned2) => calendarReassigned1.Item.@event.actId == calendarReassigned2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged activityTypeChanged1, AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged activityTypeChanged2) => activityTypeChanged1.Item.@event.actId == activityTypeChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedConstraintChanged constraintChanged1, AnnotatedSyntheticEvent.AnnotatedConstraintChanged constraintChanged2) => constraintChanged1.Item.@event.actId == constraintChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged actualStartImproperlyChanged1, AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged actualStartImproperlyChanged2) => actualStartImproperlyChanged1.Item.@event.actId == actualStartImproperlyChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged actualFinishImproperlyChanged1, AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged actualFinishImproperlyChanged2) => actualFinishImproperlyChanged1.Item.@event.actId == actualFinishImproperlyChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged forecastDurationChanged1, AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged forecastDurationChanged2) => forecastDurationChanged1.Item.@event.actId == forecastDurationChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged suspendResumeChanged1, AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged suspendResumeChanged2) => suspendResumeChanged1.Item.@event.actId == suspendResumeChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged activityWbsNodeChanged1, AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged activityWbsNodeChanged2) => activityWbsNodeChanged1.Item.@event.actId == activityWbsNodeChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedActivityNameChanged activityNameChanged1, AnnotatedSyntheticEvent.AnnotatedActivityNameChanged activityNameChanged2) => activityNameChanged1.Item.@event.actId == activityNameChanged2.Item.@event.actId
      , (AnnotatedSyntheticEvent.AnnotatedLagChanged lagChanged1, AnnotatedSyntheticEvent.AnnotatedLagChanged lagChanged2) => lagChanged1.Item.@event.relId == lagChanged2.Item.@event.relId
      , (AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved wbsNodeAddedOrRemoved1, AnnotatedSyntheticEvent.AnnotatedWbsNodeAddedOrRemoved wbsNodeAddedOrRemoved2) => wbsNodeAddedOrRemoved1.Item.wbsNodeId == wbsNodeAddedOrRemoved2.Item.wbsNodeId
      , (AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged wbsNodeNameChanged1, AnnotatedSyntheticEvent.AnnotatedWbsNodeNameChanged wbsNodeNameChanged2) => wbsNodeNameChanged1.Item.wbsNodeId == wbsNodeNameChanged2.Item.wbsNodeId
      , _ => false
    };
}
