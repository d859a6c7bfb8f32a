/*
 * Pairs a before and after schedule snapshot with the arrays of change events found between them,
 * under one integer id. The constructor stores each argument as given, and the getter-only
 * properties keep those references fixed afterward. ToString relies on the F# record mapping to
 * print all of it.
 */
using System;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Da;

/// <summary>
/// The record-type mapping lets F# code and F#'s structured printing treat this C# class as a
/// record, with its public properties as the fields.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class DiffedSnapshots
{
    /// <summary>
    /// Builds an F# format of "%+A" and applies it to this instance, so the text is F#'s structured
    /// layout of the properties, with the event arrays printed element by element.
    /// </summary>
    public override string ToString()
        => PrintFormatToString(new PrintfFormat<FSharpFunc<DiffedSnapshots, string>, Unit, string, string,DiffedSnapshots>
            ("%+A")).Invoke(this);
    
    public int id { get; }
    
    /// <summary>
    /// Both snapshots are held by reference; neither is copied or compared here.
    /// </summary>
    public Types.ScheduleSnapshot before { get; }
    public Types.ScheduleSnapshot after { get; }

    /// <summary>
    /// Each array below is the same instance the caller passed in, so later writes by that caller
    /// to its elements show through this object, though the property itself can't be reassigned.
    /// </summary>
    public ScheduleStructure.StructureChangeBatch[] structureChangeBatches { get; }
    public CalendarEditedEvent[] calendarEditedEvents { get; }
    public ActivityStartedEvent[] actualStarts { get; }
    public ActivityFinishedEvent[] actualFinishes { get; }
    public ActivityCalendarReassignedEvent[] calendarReassignedEvents { get; }
    public ActivityTypeChangedEvent[] activityTypeChangedEvents { get; }
    public ConstraintChangedEvent[] constraintChangedEvents { get; }
    public ActualStartImproperlyChangedEvent[] actualStartImproperlyChangedEvents { get; }
    public ActualFinishImproperlyChangedEvent[] actualFinishImproperlyChangedEvents { get; }
    public SuspendResumeChangedEvent[] suspendResumeChangedEvents { get; }
    public ActivityWbsNodeChangedEvent[] actWbsNodeChangedEvents { get; }
    public ActivityNameChangedEvent[] actNameChangedEvents { get; }
    public LagChangedEvent[] lagChangedEvents { get; }
    public WbsNodeAddedOrRemovedEvent[] wbsNodeAddedOrRemovedEvents { get; }
    public WbsNodeNameChangedEvent[] wbsNodeNameChangedEvents { get; }

    /// <summary>
    /// Arguments map to properties by name with no validation: a null array or snapshot is stored
    /// as null, and an empty array means no events of that kind.
    /// </summary>
    public DiffedSnapshots(int id,Types.ScheduleSnapshot before, Types.ScheduleSnapshot after,
        ScheduleStructure.StructureChangeBatch[] structureChangeBatches, CalendarEditedEvent[] calendarEditedEvents,
        ActivityStartedEvent[] actualStarts, ActivityFinishedEvent[] actualFinishes,
        ActivityCalendarReassignedEvent[] calendarReassignedEvents, ActivityTypeChangedEvent[] activityTypeChangedEvents,
        ConstraintChangedEvent[] constraintChangedEvents,
        ActualStartImproperlyChangedEvent[] actualStartImproperlyChangedEvents,
        ActualFinishImproperlyChangedEvent[] actualFinishImproperlyChangedEvents,
        SuspendResumeChangedEvent[] suspendResumeChangedEvents,
        ActivityWbsNodeChangedEvent[] actWbsNodeChangedEvents,
        ActivityNameChangedEvent[] actNameChangedEvents, LagChangedEvent[] lagChangedEvents,
        WbsNodeAddedOrRemovedEvent[] wbsNodeAddedOrRemovedEvents,
        WbsNodeNameChangedEvent[] wbsNodeNameChangedEvents)
    {
        this.id = id;
        this.before = before;
        this.after = after;
        this.structureChangeBatches = structureChangeBatches;
        this.calendarEditedEvents = calendarEditedEvents;
        this.actualStarts = actualStarts;
        this.actualFinishes = actualFinishes;
        this.calendarReassignedEvents = calendarReassignedEvents;
        this.activityTypeChangedEvents = activityTypeChangedEvents;
        this.constraintChangedEvents = constraintChangedEvents;
        this.actualStartImproperlyChangedEvents = actualStartImproperlyChangedEvents;
        this.actualFinishImproperlyChangedEvents = actualFinishImproperlyChangedEvents;
        this.suspendResumeChangedEvents = suspendResumeChangedEvents;
        this.actWbsNodeChangedEvents = actWbsNodeChangedEvents;
        this.actNameChangedEvents = actNameChangedEvents;
        this.lagChangedEvents = lagChangedEvents;
        this.wbsNodeAddedOrRemovedEvents = wbsNodeAddedOrRemovedEvents;
        this.wbsNodeNameChangedEvents = wbsNodeNameChangedEvents;
    }
}
