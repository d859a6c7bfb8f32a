/*
 * Writes and reads the binary caches of a parsed schedule and of a diff simulation. Each stream
 * begins with an int version that expectVersion checks, arrays are prefixed by their int count,
 * and an optional date is stored as ticks, with -1 read back as none. Every reader has to consume
 * fields in exactly the order its writer emits them; the constructor calls work because C#
 * evaluates arguments from left to right. The simulation cache names activities by their codes
 * instead of ids, so it is resolved against the reading dataset's unified network, and the read
 * yields none when any code is unknown there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Primavera;
using UtilFs.Collections;
using static Da.Simulation;

namespace Da;

/// The binary formats of the parsed-schedule cache (cache-bin/ps) and the simulation cache (cache-bin/sim).
public static partial class Serialization
{
  /// <summary>
  /// The count is written as an int, followed by each item through the callback.
  /// </summary>
  static void writeArray<T>(BinaryWriter w, T[] items, Action<T> write)
  {
    w.Write(items.Length);
    foreach (var item in items) write(item);
  }

  /// <summary>
  /// The count read first sizes the array; the items are then read in order.
  /// </summary>
  static T[] readArray<T>(BinaryReader r, Func<T> read)
  {
    var items = new T[r.ReadInt32()];
    for (int i = 0; i < items.Length; i++) items[i] = read();
    return items;
  }

  /// <summary>
  /// Ticks of -1 mean none; any other value is read as a DateTime from ticks.
  /// </summary>
  static FSharpValueOption<DateTime> readDateTimeOption(BinaryReader r) =>
    r.ReadInt64() is var ticks && ticks == -1L ? FSharpValueOption<DateTime>.ValueNone : FSharpValueOption<DateTime>.NewValueSome(new DateTime(ticks));

  /// <summary>
  /// A cache written in another version throws FormatException instead of being misread.
  /// </summary>
  static void expectVersion(BinaryReader r, int version)
  {
    if (r.ReadInt32() != version) throw new FormatException("unknown cache data version");
  }

  /// <summary>
  /// The parsed-schedule format, version 1.
  /// </summary>
  public static class ParsedSchedule
  {
    const int version = 1;

    /// <summary>
    /// Writes the header, calendars, WBS nodes, activities, calculated fields, relationships and
    /// feature stats, in that order; read depends on this order.
    /// </summary>
    public static void write(BinaryWriter w, XerParser.Output output)
    {
      var s = output.Schedule;
      w.Write(version);
      // Dates are written as their ticks.
      w.Write(s.ProjectId); w.Write(s.DataDate.Ticks); w.Write(s.PlanStart.Ticks);
      writeDateTimeOption(w, s.ScheduledFinish); writeDateTimeOption(w, s.MustFinishBy); w.Write(s.DefaultCalendar);
      // A shift array is a count followed by start-minute and finish-minute pairs.
      void Shifts(WorkShift[] shifts) => writeArray(w, shifts, x => { w.Write(x.StartMinute); w.Write(x.FinishMinute); });
      // For each calendar: id, name, the four hours-per conversion factors, the standard shifts,
      // the exceptions (a date followed by its shifts), then the data string.
      writeArray(w, s.Calendars.rawArrayUnsafe, c =>
      {
        w.Write(c.Id); w.Write(c.Name);
        w.Write(c.ConversionFactors.HoursPerDay); w.Write(c.ConversionFactors.HoursPerWeek); w.Write(c.ConversionFactors.HoursPerMonth); w.Write(c.ConversionFactors.HoursPerYear);
        // The standard shifts are an array of shift arrays.
        writeArray(w, c.StandardShifts, Shifts);
        writeArray(w, c.Exceptions, e => { w.Write(e.Date.Ticks); Shifts(e.Shifts); });
        w.Write(c.Data);
      });
      writeArray(w, s.WbsNodes.rawArrayUnsafe, n => { w.Write(n.Id); w.Write(n.Parent); w.Write(n.Code); w.Write(n.Name); });
      // The activity type and, for relationships, the relationship type are written as ints and
      // cast back on read.
      writeArray(w, s.Activities.rawArrayUnsafe, a =>
      {
        w.Write(a.Id); w.Write(a.Code); w.Write(a.Name); w.Write((int)a.ActivityType); w.Write(a.Calendar); w.Write(a.Wbs);
        writeConstraint(w, a.Constraint);
        w.Write(a.RemainingDuration); w.Write(a.OriginalDuration);
        writeDateTimeOption(w, a.ActualStart); writeDateTimeOption(w, a.ActualFinish); writeDateTimeOption(w, a.SuspendDate); writeDateTimeOption(w, a.ResumeDate);
      });
      writeArray(w, s.ActivityCalculatedFields.rawArrayUnsafe, f => { writeDateTimeOption(w, f.Start); writeDateTimeOption(w, f.Finish); });
      writeArray(w, s.Relationships.rawArrayUnsafe, x => { w.Write(x.Predecessor); w.Write(x.Successor); w.Write((int)x.Type); w.Write(x.Lag); });
      // The feature stats field order (int, bool, int, int, bool, bool, bool) has to match the
      // constructor call in read.
      var f = output.AdvancedFeatureStats;
      w.Write(f.NumResourceDependentActivities); w.Write(f.UsesExternalRelationships); w.Write(f.NumExternalRelationships);
      w.Write(f.NumActivitiesWithExternalStartOrFinish); w.Write(f.UsesNonstandardProgressedSchedulingMode);
      w.Write(f.UsesNonstandardStartToStartLagMode); w.Write(f.UsesNonstandardLagCalendarMode);
    }

    /// <summary>
    /// Reads the fields in the order write emits them.
    /// </summary>
    public static XerParser.Output read(BinaryReader r)
    {
      expectVersion(r, version);
      int projectId = r.ReadInt32();
      // Both dates are rebuilt from their ticks.
      DateTime dataDate = new DateTime(r.ReadInt64()), planStart = new DateTime(r.ReadInt64());
      var scheduledFinish = readDateTimeOption(r); var mustFinishBy = readDateTimeOption(r); int defaultCalendar = r.ReadInt32();
      WorkShift[] Shifts() => readArray(r, () => new WorkShift(r.ReadInt32(), r.ReadInt32()));
      // Arguments are read left to right, which matches the writer's calendar layout.
      var calendars = readArray(r, () => new Calendar(r.ReadInt32(), r.ReadString(),
        new TimeConversionFactors(r.ReadDouble(), r.ReadDouble(), r.ReadDouble(), r.ReadDouble()),
        readArray(r, Shifts), readArray(r, () => new CalendarException(new DateTime(r.ReadInt64()), Shifts())), r.ReadString()));
      var wbsNodes = readArray(r, () => new WbsNode(r.ReadInt32(), r.ReadInt32(), r.ReadString(), r.ReadString()));
      // The activity type is cast back from int, and the constraint is read between the WBS id and
      // the durations, where writeConstraint put it.
      var activities = readArray(r, () => new Activity(r.ReadInt32(), r.ReadString(), r.ReadString(), (ActivityType)r.ReadInt32(), r.ReadInt32(), r.ReadInt32(),
        readConstraint(r), r.ReadInt32(), r.ReadInt32(), readDateTimeOption(r), readDateTimeOption(r), readDateTimeOption(r), readDateTimeOption(r)));
      var calculated = readArray(r, () => new ActivityCalculatedFields(readDateTimeOption(r), readDateTimeOption(r)));
      var relationships = readArray(r, () => new Relationship(r.ReadInt32(), r.ReadInt32(), (RelationshipType)r.ReadInt32(), r.ReadInt32()));
      var stats = new XerParser.AdvancedScheduleFeatureStats(r.ReadInt32(), r.ReadBoolean(), r.ReadInt32(), r.ReadInt32(), r.ReadBoolean(), r.ReadBoolean(), r.ReadBoolean());
      // The arrays are wrapped in TypedIndexArray for the schedule.
      return new XerParser.Output(new Schedule(projectId, dataDate, planStart, scheduledFinish, mustFinishBy, defaultCalendar,
        new TypedIndexArray<Calendar>(calendars), new TypedIndexArray<WbsNode>(wbsNodes), new TypedIndexArray<Activity>(activities),
        new TypedIndexArray<ActivityCalculatedFields>(calculated), new TypedIndexArray<Relationship>(relationships)), stats);
    }

    // tag, then the date(s): (kind, date) of the primary and, for EarlyDate/LateDate, -1 or (kind, date) of the secondary
    static void writeConstraint(BinaryWriter w, ActivityConstraint c)
    {
      // The tag is always written first; AsSoonAsPossible and AsLateAsPossible write nothing after
      // it.
      w.Write(c.Tag);
      switch (c)
      {
        case ActivityConstraint.StartOn x: w.Write(x.Item.Ticks); break;
        case ActivityConstraint.FinishOn x: w.Write(x.Item.Ticks); break;
        case ActivityConstraint.MandatoryStart x: w.Write(x.Item.Ticks); break;
        case ActivityConstraint.MandatoryFinish x: w.Write(x.Item.Ticks); break;
        case ActivityConstraint.EarlyDate x:
          // The primary constraint's kind tag and date.
          w.Write(x.Item.Item1.Tag); w.Write(x.Item.Item1.Item.Ticks);
          // An absent secondary constraint is written as kind -1 with a date of 0, so both forms
          // take the same number of bytes.
          w.Write(x.Item.Item2.IsSome ? x.Item.Item2.Item.Tag : -1); w.Write(x.Item.Item2.IsSome ? x.Item.Item2.Item.Item.Ticks : 0L);
          break;
        case ActivityConstraint.LateDate x:
          w.Write(x.Item.Item1.Tag); w.Write(x.Item.Item1.Item.Ticks);
          w.Write(x.Item.Item2.IsSome ? x.Item.Item2.Item.Tag : -1); w.Write(x.Item.Item2.IsSome ? x.Item.Item2.Item.Item.Ticks : 0L);
          break;
      }
    }

    /// <summary>
    /// Reads a constraint written by writeConstraint.
    /// </summary>
    static ActivityConstraint readConstraint(BinaryReader r)
    {
      int tag = r.ReadInt32();
      DateTime Date() => new DateTime(r.ReadInt64());
      // Kind 0 is read as the start variant, and any other kind as the finish variant.
      EarlyDateConstraint Early(int kind, DateTime d) => kind == 0 ? EarlyDateConstraint.NewStartOnOrAfter(d) : EarlyDateConstraint.NewFinishOnOrAfter(d);
      LateDateConstraint Late(int kind, DateTime d) => kind == 0 ? LateDateConstraint.NewStartOnOrBefore(d) : LateDateConstraint.NewFinishOnOrBefore(d);
      // Any tag that has no case here is read as AsSoonAsPossible, with no date read.
      switch (tag)
      {
        case ActivityConstraint.Tags.StartOn: return ActivityConstraint.NewStartOn(Date());
        case ActivityConstraint.Tags.FinishOn: return ActivityConstraint.NewFinishOn(Date());
        case ActivityConstraint.Tags.MandatoryStart: return ActivityConstraint.NewMandatoryStart(Date());
        case ActivityConstraint.Tags.MandatoryFinish: return ActivityConstraint.NewMandatoryFinish(Date());
        case ActivityConstraint.Tags.EarlyDate:
        {
          // The secondary date is read even when kind is negative, which consumes the 0
          // placeholder.
          var primary = Early(r.ReadInt32(), Date()); int kind = r.ReadInt32(); var d = Date();
          return ActivityConstraint.NewEarlyDate(Tuple.Create(primary, kind < 0 ? FSharpValueOption<LateDateConstraint>.ValueNone : FSharpValueOption<LateDateConstraint>.NewValueSome(Late(kind, d))));
        }
        case ActivityConstraint.Tags.LateDate:
        {
          var primary = Late(r.ReadInt32(), Date()); int kind = r.ReadInt32(); var d = Date();
          return ActivityConstraint.NewLateDate(Tuple.Create(primary, kind < 0 ? FSharpValueOption<EarlyDateConstraint>.ValueNone : FSharpValueOption<EarlyDateConstraint>.NewValueSome(Early(kind, d))));
        }
        // AsLateAsPossible carries no date.
        case ActivityConstraint.Tags.AsLateAsPossible: return ActivityConstraint.AsLateAsPossible;
        default: return ActivityConstraint.AsSoonAsPossible;
      }
    }
  }

  /// Activities are written by code, so a cached simulation can be read back into any dataset that unifies the same snapshots.
  public static class Simulation
  {
    /// <summary>
    /// The simulation format, version 1.
    /// </summary>
    const int version = 1;

    /// <summary>
    /// The key bytes for a simulation's parameters: the version, the target activity's code (an
    /// empty string for a non-activity target) and the near-critical maximum.
    /// </summary>
    public static byte[] serializeSimParams<T>(Types.UnifiedSchedule<T> unified, SimulationParameters simParams)
    {
      using var stream = new MemoryStream();
      // The writer is disposed, which flushes it, before the stream is copied out;
      // MemoryStream.ToArray still works after the stream is closed.
      using (var w = new BinaryWriter(stream))
      {
        w.Write(version);
        w.Write(simParams.target is Primavera.Scheduling.Engine.BackwardPassTarget.Activity a ? unified.network.activityCodes.rawArrayUnsafe[a.Item] : "");
        w.Write(simParams.nearCriticalMax);
      }
      return stream.ToArray();
    }

    /// <summary>
    /// Writes a diff simulation with activities given by code.
    /// </summary>
    public static void write<T>(BinaryWriter w, Types.UnifiedSchedule<T> unified, DiffSimulation sim)
    {
      var codes = unified.network.activityCodes.rawArrayUnsafe;
      // Writes an activity by its code, so that read can map it to an id in another dataset.
      void Act(int id) => w.Write(codes[id]);
      w.Write(version);
      // Nine header ints, read back into n[0] to n[8] in this order.
      foreach (int x in new[] { sim.firstGoEventIdx, sim.numGoEvents, sim.switchToSDAModeEventIdx, sim.switchToP6ModeEventIdx, sim.initialTargetFinish,
                 sim.targetFinishAfterGo, sim.finalTargetFinish, sim.maxProjectFinish, sim.maxActivityFloat })
        w.Write(x);
      writeArray(w, sim.events.rawArrayUnsafe, e =>
      {
        // The detail tag decides the layout that follows. The reader maps tags 0 to 4 to
        // StartJumps, FinishJumps, EarlyActuals, Interval and Revision, and any other tag to a
        // mode change, so these tags must keep those values.
        w.Write(e.start); w.Write(e.finish); w.Write(e.targetFinishDelta); w.Write(e.detail.Tag);
        switch (e.detail)
        {
          case SimulationEventDetail.StartJumps x: writeArray(w, x.Item, j => { Act(j.activityId); w.Write(j.isPostponement); w.Write(j.isPartialDriver); }); break;
          case SimulationEventDetail.FinishJumps x: writeArray(w, x.Item, j => { Act(j.activityId); w.Write(j.isPostponement); w.Write(j.isPartialDriver); }); break;
          case SimulationEventDetail.EarlyActuals x:
            writeArray(w, x.Item, a => { Act(a.activityId); w.Write(a.forecast); w.Write(a.workingTimeDelta); w.Write(a.isStart); w.Write(a.forcedStart); w.Write(a.hasImpact); });
            break;
          // The status is written as an int, and the criticality as its tag, which
          // criticalityFromIndex reads back.
          case SimulationEventDetail.Interval x: writeArray(w, x.Item, i => { Act(i.activityId); w.Write((int)i.status); w.Write(i.criticality.Tag); }); break;
          case SimulationEventDetail.Revision x:
            var rev = x.Item;
            // The input batch is written as its index among the diff's synthetic batches; an index
            // of -1 (not found) makes the reader throw.
            w.Write(System.Array.IndexOf(sim.diff.syntheticBatches, rev.inputBatch));
            writeArray(w, rev.generatedSyntheticEvents, g =>
            {
              // Every generated synthetic event is taken to be a forecast-duration change, and the
              // reader rebuilds only that kind.
              var f = ((SyntheticEvent.ForecastDurationChanged)g).item;
              Act(f.actId); w.Write(f.actIsStarted); w.Write(f.availableProgress); w.Write(f.beforeRemDur); w.Write(f.afterRemDur);
            });
            // Each annotated event becomes an (after, before) pair, which the reader pairs by
            // position with the batch events followed by the generated ones.
            writeArray(w, rev.annotatedEvents, a => { var (after, before) = annotationFloats(a); w.Write(after); w.Write(before); });
            // The revision's target-finish push, then its pull.
            w.Write(rev.targetFinishPush); w.Write(rev.targetFinishPull);
            break;
          // The reader maps mode tag 0 to P6 and any other tag to SDA.
          case SimulationEventDetail.ForwardPassModeChangedTo x: w.Write(x.Item.Tag); break;
        }
      });
      // Each consumption interval is its start, its finish and the codes of its activities.
      writeArray(w, sim.consumptionIntervals, c => { w.Write(c.start); w.Write(c.finish); writeArray(w, c.activityIds, Act); });
    }

    /// The cached simulation of diff, or none when an activity of it is not in the dataset.
    public static FSharpValueOption<DiffSimulation> read<T>(BinaryReader r, Types.UnifiedSchedule<T> unified, Customization.CustomizedDiff diff)
    {
      // Resolves the codes against this dataset's unified network.
      var ids = unified.network.activityCodeToId;
      bool complete = true;
      // An unknown code clears complete and yields 0, so reading goes on and stays aligned with
      // the stream; the result is then none.
      int Act() { if (ids.TryGetValue(r.ReadString(), out int id)) return id; complete = false; return 0; }
      expectVersion(r, version);
      var n = new int[9];
      // n[0] is firstGoEventIdx and n[1] numGoEvents; n[2] to n[8] follow the writer's order.
      for (int i = 0; i < n.Length; i++) n[i] = r.ReadInt32();
      var revisions = new List<(int, ScheduleRevisionBatch)>();
      var events = readArray(r, () =>
      {
        int start = r.ReadInt32(), finish = r.ReadInt32(), delta = r.ReadInt32();
        SimulationEventDetail detail;
        switch (r.ReadInt32())
        {
          case 0: detail = SimulationEventDetail.NewStartJumps(readArray(r, () => new StartJump(Act(), r.ReadBoolean(), r.ReadBoolean()))); break;
          case 1: detail = SimulationEventDetail.NewFinishJumps(readArray(r, () => new FinishJump(Act(), r.ReadBoolean(), r.ReadBoolean()))); break;
          case 2: detail = SimulationEventDetail.NewEarlyActuals(readArray(r, () => new EarlyActual(Act(), r.ReadInt32(), r.ReadInt32(), r.ReadBoolean(), r.ReadBoolean(), r.ReadBoolean()))); break;
          case 3: detail = SimulationEventDetail.NewInterval(readArray(r, () => new ActivityInterval(Act(), (IntervalStatus)r.ReadInt32(), criticalityFromIndex(r.ReadInt32())))); break;
          case 4:
            int batchIdx = r.ReadInt32();
            // A batch index outside this diff's batches means the cache belongs to another diff.
            if (batchIdx < 0 || batchIdx >= diff.syntheticBatches.Length) throw new FormatException("the cached simulation does not match the diff's batches");
            var batch = diff.syntheticBatches[batchIdx];
            var generated = readArray(r, () => SyntheticEvent.NewForecastDurationChanged(new ForecastDurationChangedEvent(Act(), r.ReadBoolean(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32())));
            // The events the annotations are numbered against: the batch's own events, then the
            // generated ones.
            var applied = batch.events.Concat(generated).ToArray();
            int k = 0;
            // k walks through applied in step with the annotations, so the i-th annotation wraps
            // the i-th applied event.
            var annotated = readArray(r, () => annotate(applied[k++], r.ReadInt32(), r.ReadInt32()));
            // The last two ints are the target-finish push and pull, in the order they were
            // written.
            var rev = new ScheduleRevisionBatch(batch, generated, annotated, r.ReadInt32(), r.ReadInt32());
            detail = SimulationEventDetail.NewRevision(rev);
            break;
          // Mode 0 is read as P6 and any other as SDA.
          default: detail = SimulationEventDetail.NewForwardPassModeChangedTo(r.ReadInt32() == 0 ? Primavera.Scheduling.ForwardPassMode.P6 : Primavera.Scheduling.ForwardPassMode.SDA); break;
        }
        return (start, finish, delta, detail);
      }).Select((e, idx) =>
      {
        // readArray has already read every event, so the position in the array becomes the event
        // id; revisions are collected together with that index.
        if (e.detail is SimulationEventDetail.Revision rev) revisions.Add((idx, rev.Item));
        return new SimulationEvent(idx, e.start, e.finish, e.delta, e.detail);
      }).ToArray();
      // The consumption intervals come last, after all the events.
      var consumption = readArray(r, () => new DurationConsumptionInterval(r.ReadInt32(), r.ReadInt32(), readArray(r, Act)));
      // The header ints go into the constructor in the order written. Any unresolved activity code
      // makes the result none, even though the whole stream was read.
      return !complete ? FSharpValueOption<DiffSimulation>.ValueNone
        : FSharpValueOption<DiffSimulation>.NewValueSome(new DiffSimulation(diff, new TypedIndexArray<SimulationEvent>(events), n[0], n[1], revisions.ToArray(),
          n[2], n[3], n[4], n[5], n[6], n[7], n[8], consumption));
    }

    /// <summary>
    /// The two ints written for an annotated event. A calendar edit stores its activity count as
    /// after with 0 as before; the cases with no numbers give (0, 0).
    /// </summary>
    static (int, int) annotationFloats(AnnotatedSyntheticEvent a) => a switch
    {
      AnnotatedSyntheticEvent.AnnotatedStructureChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedStructureInverted x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedCalendarEdited x => (x.Item.numActivitiesAfter, 0),
      AnnotatedSyntheticEvent.AnnotatedCalendarReassigned x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedActivityTypeChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedConstraintChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedActualStartImproperlyChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedActualFinishImproperlyChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedForecastDurationChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedSuspendResumeChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedActivityWbsNodeChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedActivityNameChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      AnnotatedSyntheticEvent.AnnotatedLagChanged x => (x.Item.afterFloat, x.Item.beforeFloat),
      _ => (0, 0),
    };

    /// <summary>
    /// Rebuilds the annotation of a synthetic event from the two ints. A calendar edit takes after
    /// as its activity count, and both WBS node cases ignore the numbers; anything left over is
    /// taken to be a WBS node name change.
    /// </summary>
    static AnnotatedSyntheticEvent annotate(SyntheticEvent e, int after, int before) => e switch
    {
      SyntheticEvent.StructureChanged x => AnnotatedSyntheticEvent.NewAnnotatedStructureChanged(new FloatChange<int, int, StructureChangedEvent>(after, before, x.item)),
      SyntheticEvent.StructureInverted x => AnnotatedSyntheticEvent.NewAnnotatedStructureInverted(new FloatChange<int, int, StructureInvertedEvent>(after, before, x.item)),
      SyntheticEvent.CalendarEdited x => AnnotatedSyntheticEvent.NewAnnotatedCalendarEdited(new EventWithActivityCount<CalendarEditedEvent, int>(x.item, after)),
      SyntheticEvent.CalendarReassigned x => AnnotatedSyntheticEvent.NewAnnotatedCalendarReassigned(new FloatChange<int, int, ActivityCalendarReassignedEvent>(after, before, x.item)),
      SyntheticEvent.ActivityTypeChanged x => AnnotatedSyntheticEvent.NewAnnotatedActivityTypeChanged(new FloatChange<int, int, ActivityTypeChangedEvent>(after, before, x.item)),
      SyntheticEvent.ConstraintChanged x => AnnotatedSyntheticEvent.NewAnnotatedConstraintChanged(new FloatChange<int, int, ConstraintChangedEvent>(after, before, x.item)),
      SyntheticEvent.ActualStartImproperlyChanged x => AnnotatedSyntheticEvent.NewAnnotatedActualStartImproperlyChanged(new FloatChange<int, int, ActualStartImproperlyChangedEvent>(after, before, x.item)),
      SyntheticEvent.ActualFinishImproperlyChanged x => AnnotatedSyntheticEvent.NewAnnotatedActualFinishImproperlyChanged(new FloatChange<int, int, ActualFinishImproperlyChangedEvent>(after, before, x.item)),
      SyntheticEvent.ForecastDurationChanged x => AnnotatedSyntheticEvent.NewAnnotatedForecastDurationChanged(new DurationOrNameFloatChange<int, int, ForecastDurationChangedEvent>(after, before, x.item)),
      SyntheticEvent.SuspendResumeChanged x => AnnotatedSyntheticEvent.NewAnnotatedSuspendResumeChanged(new FloatChange<int, int, SuspendResumeChangedEvent>(after, before, x.item)),
      SyntheticEvent.ActivityWbsNodeChanged x => AnnotatedSyntheticEvent.NewAnnotatedActivityWbsNodeChanged(new FloatChange<int, int, ActivityWbsNodeChangedEvent>(after, before, x.item)),
      SyntheticEvent.ActivityNameChanged x => AnnotatedSyntheticEvent.NewAnnotatedActivityNameChanged(new DurationOrNameFloatChange<int, int, ActivityNameChangedEvent>(after, before, x.item)),
      SyntheticEvent.LagChanged x => AnnotatedSyntheticEvent.NewAnnotatedLagChanged(new FloatChange<int, int, LagChangedEvent>(after, before, x.item)),
      SyntheticEvent.WbsNodeAddedOrRemoved x => AnnotatedSyntheticEvent.NewAnnotatedWbsNodeAddedOrRemoved(x.item),
      _ => AnnotatedSyntheticEvent.NewAnnotatedWbsNodeNameChanged(((SyntheticEvent.WbsNodeNameChanged)e).item),
    };
  }
}
