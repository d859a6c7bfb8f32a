/*
 * Turns each diff into a CustomizedDiff ready for simulation, checking the cancellation token per
 * diff. Each diff's changes become synthetic events. Actual starts and finishes are split into
 * in-period progress and out-of-period improper changes. The activities in progress at the before
 * snapshot are listed. All events are packed into a single batch dated at the period finish. The
 * elapsed time is recorded with the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// Prepares each diff for simulation: the actual starts and finishes within the period are progress; every other change,
        /// actual dates outside the period included, is a schedule revision of the period's default batch at its end.
        public static CustomizedDataset customizeDataset(CancellationToken token, StructureAnalyzedDataset dataset)
        {
            var sw = Stopwatch.StartNew();
            var unified = dataset.unified;
            var structuresByProject = dataset.structuresByProject.rawArrayUnsafe;
            var diffs = dataset.diffed.diffs.rawArrayUnsafe.Select(d =>
            {
                token.ThrowIfCancellationRequested();
                Types.ScheduleSnapshot before = d.before, after = d.after;
                int periodStart = before.dataDate, periodFinish = after.dataDate, sourceProject = after.projectId;
                var beforeStructure = structuresByProject[before.projectId];
                var afterStructure = structuresByProject[after.projectId];
                var events = new List<SyntheticEvent>();
                // When before and after map to different structure ids, all change batches travel
                // in one StructureInverted event; otherwise each batch becomes its own
                // StructureChanged event.
                if (beforeStructure.id != afterStructure.id)
                    events.Add(SyntheticEvent.NewStructureInverted(new StructureInvertedEvent(sourceProject, d.structureChangeBatches, beforeStructure.id, afterStructure.id)));
                else
                    events.AddRange(d.structureChangeBatches.Select(b => SyntheticEvent.NewStructureChanged(new StructureChangedEvent(sourceProject, b))));
                events.AddRange(d.calendarEditedEvents.Select(SyntheticEvent.NewCalendarEdited));
                events.AddRange(d.calendarReassignedEvents.Select(SyntheticEvent.NewCalendarReassigned));
                events.AddRange(d.activityTypeChangedEvents.Select(SyntheticEvent.NewActivityTypeChanged));
                events.AddRange(d.constraintChangedEvents.Select(SyntheticEvent.NewConstraintChanged));
                // The period is inclusive at both ends. With data dates 100 and 107, actual dates
                // 100 and 107 count as progress, while 99 or 108 become improper changes.
                bool inPeriod(int date) => date >= periodStart && date <= periodFinish;
                // Out-of-period actual starts join the recorded improper starts as changes with no
                // old value and the actual date as the new value.
                var improperStarts = d.actualStartImproperlyChangedEvents
                    .Concat(d.actualStarts.Where(e => !inPeriod(e.actualStart)).Select(e => new ActualStartImproperlyChangedEvent(sourceProject, e.actId, FSharpValueOption<int>.ValueNone, FSharpValueOption<int>.NewValueSome(e.actualStart))))
                    .ToArray();
                events.AddRange(improperStarts.Select(SyntheticEvent.NewActualStartImproperlyChanged));
                events.AddRange(d.actualFinishImproperlyChangedEvents
                    .Concat(d.actualFinishes.Where(e => !inPeriod(e.actualFinish)).Select(e => new ActualFinishImproperlyChangedEvent(sourceProject, e.actId, FSharpValueOption<int>.ValueNone, FSharpValueOption<int>.NewValueSome(e.actualFinish))))
                    .Select(SyntheticEvent.NewActualFinishImproperlyChanged));
                events.AddRange(d.suspendResumeChangedEvents.Select(SyntheticEvent.NewSuspendResumeChanged));
                events.AddRange(d.actWbsNodeChangedEvents.Select(SyntheticEvent.NewActivityWbsNodeChanged));
                events.AddRange(d.actNameChangedEvents.Select(SyntheticEvent.NewActivityNameChanged));
                events.AddRange(d.lagChangedEvents.Select(SyntheticEvent.NewLagChanged));
                events.AddRange(d.wbsNodeAddedOrRemovedEvents.Select(SyntheticEvent.NewWbsNodeAddedOrRemoved));
                // Name changes of non-root WBS nodes only; each is handed to
                // AddWbsNodeNameChangedEvent, which is built over this events list.
                SeqModule.Iterate(new AddWbsNodeNameChangedEvent(events), SeqModule.Filter(new IsNotRootWbsNode(unified.schedule), d.wbsNodeNameChangedEvents));
                // int.MaxValue marks an unset actual date, so in progress means existing, started
                // and not finished in the before snapshot.
                var inProgress = Enumerable.Range(0, before.activityExists.rawArrayUnsafe.Length)
                    .Where(a => before.activityExists.rawArrayUnsafe[a] && before.activityActualStart.rawArrayUnsafe[a] != int.MaxValue
                        && before.activityActualFinish.rawArrayUnsafe[a] == int.MaxValue)
                    .ToArray();
                // The single batch has id 0 and is dated periodFinish, so every non-progress
                // change applies together at the end of the period.
                return new Customization.CustomizedDiff(d.id, before, after, beforeStructure,
                    d.actualStarts.Where(e => inPeriod(e.actualStart)).ToArray(), d.actualFinishes.Where(e => inPeriod(e.actualFinish)).ToArray(), inProgress,
                    new[] { new SyntheticBatch(0, periodFinish, true, events.ToArray()) }, new HashSet<int>(improperStarts.Select(e => e.actId)));
            }).ToArray();
            return new CustomizedDataset(dataset, dataset.diffed, unified, unified.snapshots, dataset.structuresByProject,
                new TypedIndexArray<Customization.CustomizedDiff>(diffs), sw.Elapsed);
        }
    }
}
