/*
 * Builds the scheduling engine's inputs for a diff's before snapshot and rolls engine results up
 * the WBS. createScheduleInputs allocates arrays sized to the unified schedule, then fills them
 * through rewindScheduleInputs. The rewind can later be run again on the same inputs object to
 * return it to a diff's before state. Disposable wrappers hand checked-out inputs back to a cache
 * by diff id through closures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;
using UtilFs.Collections;
using static Primavera.Scheduling.Calendars;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// The engine inputs of a diff's before snapshot on its structure.
        public static ScheduleInputs<Types.UnifiedCalendarVersion> createScheduleInputs(CustomizedDataset dataset, int diffId)
        {
            var schedule = dataset.unified.schedule;
            int n = schedule.network.numActivities, m = schedule.network.numRelationships, c = schedule.calendars.calendars.rawArrayUnsafe.Length;
            var wbsNodes = schedule.wbs.nodes.rawArrayUnsafe;
            // Arrays are sized by activity count n, relationship count m, calendar count c and WBS
            // node count. Activities start with int.MaxValue actual dates, the value that means
            // unset.
            var inputs = new ScheduleInputs<Types.UnifiedCalendarVersion>(
                new TypedIndexArray<ActivityInputs>(Enumerable.Range(0, n).Select(a => new ActivityInputs(a, 0, 0, int.MaxValue, int.MaxValue, 0, 0, 0)).ToArray()),
                new TypedIndexArray<Primavera.ActivityConstraint>(new Primavera.ActivityConstraint[n]), new TypedIndexArray<int>(new int[n]),
                new TypedIndexArray<int>(new int[n]), new Dictionary<int, (int, int)>(), new TypedIndexArray<ProcessedCalendar>(new ProcessedCalendar[c]),
                new TypedIndexArray<Types.UnifiedCalendarVersion>(new Types.UnifiedCalendarVersion[c]), new TypedIndexArray<RelationshipInputs>(new RelationshipInputs[m]),
                new RelationshipInputs[m], new TypedIndexArray<int>(new int[m]), new TypedIndexArray<int>(new int[m]),
                new TypedIndexArray<bool>(new bool[wbsNodes.Length]), new TypedIndexArray<int>(new int[wbsNodes.Length]),
                new TypedIndexArray<int>(wbsNodes.Select(w => w.parent.IsSome ? w.parent.Item.id : -1).ToArray()),
                System.Array.Empty<int>(), new List<int>(), 0, 0, 0, ForwardPassMode.P6);
            // ValueNone makes the remaining lags a copy of the snapshot's lags.
            rewindScheduleInputs(dataset, FSharpValueOption<TypedIndexArray<int>>.ValueNone, diffId, inputs);
            return inputs;
        }

        /// <summary>
        /// The lags array has one entry per relationship, so outputs are sized by activity and
        /// relationship counts.
        /// </summary>
        public static ScheduleCalculationOutputs createScheduleOutputs<T>(ScheduleInputs<T> inputs) =>
            new ScheduleCalculationOutputs(inputs.activities.rawArrayUnsafe.Length, inputs.lags.rawArrayUnsafe.Length);

        /// Puts the inputs back to the diff's before snapshot, with the given remaining lags (else the lags: a forward pass computes them).
        public static void rewindScheduleInputs(CustomizedDataset dataset, FSharpValueOption<TypedIndexArray<int>> remLags, int diffId,
            ScheduleInputs<Types.UnifiedCalendarVersion> inputs)
        {
            var diff = dataset.diffs.rawArrayUnsafe[diffId];
            var s = diff.before;
            var structure = diff.beforeStructure;
            var schedule = dataset.unified.schedule;
            var network = schedule.network;
            var acts = inputs.activities.rawArrayUnsafe;
            // Suspension dates are rebuilt from scratch so that no entry survives from an earlier
            // rewind.
            inputs.activitySuspendResumeDates.Clear();
            for (int a = 0; a < acts.Length; a++)
            {
                var act = acts[a];
                bool exists = s.activityExists.rawArrayUnsafe[a];
                // The predecessor offset and the activity type share one field.
                // calculateWbsOutputs reads the type back from its low three bits.
                act.predsOffset_activityType = ActivityInputs.pack(network.unifiedPredHandles.rawArrayUnsafe[a].offset, s.activityType.rawArrayUnsafe[a]);
                act.activityConstraint = s.activityCalculationConstraint.rawArrayUnsafe[a];
                act.actualStart = s.activityActualStart.rawArrayUnsafe[a];
                act.actualFinish = s.activityActualFinish.rawArrayUnsafe[a];
                // A finished activity gets zero remaining duration whatever the snapshot holds.
                act.remainingDuration = act.actualFinish != int.MaxValue ? 0 : s.activityRemainingDuration.rawArrayUnsafe[a];
                act.calendarId = s.activityCalendarId.rawArrayUnsafe[a];
                (int, int) suspendResume = default;
                // Only existing activities can be suspended; a non-existing activity gets neither
                // the dictionary entry nor the bit.
                bool suspended = exists && s.activitySuspendResume.TryGetValue(a, out suspendResume);
                if (suspended) inputs.activitySuspendResumeDates[a] = suspendResume;
                // The flags are 0 for a non-existing activity; otherwise ExistsBit, plus
                // HasSuspensionBit when suspended.
                act.exists_hasSuspension = (byte)(!exists ? 0 : ActivityInputs.ExistsBit | (suspended ? ActivityInputs.HasSuspensionBit : 0));
            }
            // The snapshot's activityConstraint goes here, while activityCalculationConstraint was
            // stored on each activity above.
            System.Array.Copy(s.activityConstraint.rawArrayUnsafe, inputs.activityConstraints.rawArrayUnsafe, acts.Length);
            System.Array.Copy(s.activityName.rawArrayUnsafe, inputs.activityNames.rawArrayUnsafe, acts.Length);
            System.Array.Copy(s.activityWbsNode.rawArrayUnsafe, inputs.activityWbsNodes.rawArrayUnsafe, acts.Length);
            var versions = s.calendarVersion.rawArrayUnsafe;
            for (int c = 0; c < versions.Length; c++)
            {
                inputs.calendarVersions.rawArrayUnsafe[c] = versions[c];
                // Each calendar takes the version from the snapshot and the processed calendar
                // that version points to.
                inputs.calendars.rawArrayUnsafe[c] = schedule.calendars.processedCalendars.rawArrayUnsafe[versions[c].processedId];
            }
            var rels = network.unifiedRels.rawArrayUnsafe;
            for (int r = 0; r < rels.Length; r++)
            {
                bool exists = s.relationshipExists.rawArrayUnsafe[r];
                int lag = s.relationshipLag.rawArrayUnsafe[r];
                // Each relationship is written twice. The predecessor side is indexed by
                // relationship id and the successor side goes to the slot unifiedRelIdToSuccRelIdx
                // gives. Both carry whether the lag is nonzero.
                inputs.predecessorRelationships.rawArrayUnsafe[r] = RelationshipInputs.create(exists, lag != 0, rels[r].relType, rels[r].predActId);
                inputs.successorRelationships[network.unifiedRelIdToSuccRelIdx.rawArrayUnsafe[r]] = RelationshipInputs.create(exists, lag != 0, rels[r].relType, rels[r].succActId);
                inputs.lags.rawArrayUnsafe[r] = lag;
            }
            // Supplied remaining lags win; otherwise remaining lags restart as the full lags.
            System.Array.Copy(remLags.IsSome ? remLags.Item.rawArrayUnsafe : inputs.lags.rawArrayUnsafe, inputs.remLags.rawArrayUnsafe, rels.Length);
            System.Array.Copy(s.wbsNodeExists.rawArrayUnsafe, inputs.wbsNodeExists.rawArrayUnsafe, s.wbsNodeExists.rawArrayUnsafe.Length);
            System.Array.Copy(s.wbsNodeName.rawArrayUnsafe, inputs.wbsNodeNames.rawArrayUnsafe, s.wbsNodeName.rawArrayUnsafe.Length);
            // The structure's array is assigned, not copied, so it must not be changed through the
            // inputs.
            inputs.topoSortedActivityIds = structure.topoSortedActIds;
            inputs.topoSortedAlapActivityIds.Clear();
            // ALAP activities are listed in their structure's topological order.
            inputs.topoSortedAlapActivityIds.AddRange(s.alapActivities.OrderBy(a => structure.topoSortOrdinals.rawArrayUnsafe[a]));
            inputs.activeActivityOffset = 0;
            inputs.dataDate = s.dataDate;
            inputs.structure = structure.id;
            inputs.currentForwardPassMode = ForwardPassMode.P6;
        }

        /// Per WBS node, over the existing activities below it (WBS summaries aside): the earliest remaining start and latest
        /// remaining finish of those not completed, the earliest actual start and the latest actual finish.
        public static void calculateWbsOutputs<T>(ScheduleInputs<T> inputs, ScheduleCalculationOutputs outputs, Types.UnifiedWbs wbs, WbsOutputs wbsOutputs)
        {
            int[] remStarts = wbsOutputs.nodeRemStarts.rawArrayUnsafe, remFinishes = wbsOutputs.nodeRemFinishes.rawArrayUnsafe,
                actualStarts = wbsOutputs.nodeActualStarts.rawArrayUnsafe, actualFinishes = wbsOutputs.nodeActualFinishes.rawArrayUnsafe;
            // The min accumulators start at int.MaxValue and the max ones at int.MinValue; a node
            // with no contributing activities keeps these values.
            System.Array.Fill(remStarts, int.MaxValue); System.Array.Fill(remFinishes, int.MinValue);
            System.Array.Fill(actualStarts, int.MaxValue); System.Array.Fill(actualFinishes, int.MinValue);
            var acts = inputs.activities.rawArrayUnsafe;
            var fp = outputs.forwardPass;
            for (int a = 0; a < acts.Length; a++)
            {
                var act = acts[a];
                // Non-existing activities and WBS summaries are skipped; the activity type sits in
                // the low three bits of the packed field.
                if ((act.exists_hasSuspension & ActivityInputs.ExistsBit) == 0 || (act.predsOffset_activityType & 7) == (int)Primavera.ActivityType.WbsSummary) continue;
                int node = inputs.activityWbsNodes.rawArrayUnsafe[a];
                // Remaining dates come only from activities that are not completed; actual dates
                // come from any activity with the date set.
                if (fp.actStatuses.rawArrayUnsafe[a] != ActivityStatus.Completed)
                {
                    remStarts[node] = Math.Min(remStarts[node], fp.actRemStarts.rawArrayUnsafe[a]);
                    remFinishes[node] = Math.Max(remFinishes[node], fp.actRemFinishes.rawArrayUnsafe[a]);
                }
                if (act.actualStart != int.MaxValue) actualStarts[node] = Math.Min(actualStarts[node], act.actualStart);
                if (act.actualFinish != int.MaxValue) actualFinishes[node] = Math.Max(actualFinishes[node], act.actualFinish);
            }
            // Postorder folds each child into its parent after the child is complete. A leaf with
            // remaining start 10 and a sibling with 12 give their parent 10, which then rises
            // further.
            foreach (int node in wbs.postorderedNodes)
            {
                var parent = wbs.nodes.rawArrayUnsafe[node].parent;
                if (parent.IsNone) continue;
                int p = parent.Item.id;
                remStarts[p] = Math.Min(remStarts[p], remStarts[node]); remFinishes[p] = Math.Max(remFinishes[p], remFinishes[node]);
                actualStarts[p] = Math.Min(actualStarts[p], actualStarts[node]); actualFinishes[p] = Math.Max(actualFinishes[p], actualFinishes[node]);
            }
        }

        public partial class CachedScheduleInputs
        {
            internal CachedScheduleInputs(Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs, FSharpFunc<Unit, Unit> onDispose)
            {
                this.inputs = inputs;
                this.onDispose = onDispose;
            }

            /// <summary>
            /// Runs the check-in callback handed to the constructor.
            /// </summary>
            public void Dispose() => onDispose.Invoke(null);
        }

        /// Checked-out inputs with their engine and WBS outputs; disposing checks them back in.
        [Serializable]
        public sealed class CachedScheduleInputsAndOutputs : IDisposable
        {
            internal FSharpFunc<Unit, Unit> onDispose;
            public ScheduleInputs<Types.UnifiedCalendarVersion> inputs { get; }
            public ScheduleCalculationOutputs outputs { get; }
            public WbsOutputs wbsOutputs { get; }

            internal CachedScheduleInputsAndOutputs(ScheduleInputs<Types.UnifiedCalendarVersion> inputs, ScheduleCalculationOutputs outputs, WbsOutputs wbsOutputs,
                FSharpFunc<Unit, Unit> onDispose)
            {
                this.inputs = inputs;
                this.outputs = outputs;
                this.wbsOutputs = wbsOutputs;
                this.onDispose = onDispose;
            }

            /// <summary>
            /// Runs the check-in callback handed to the constructor.
            /// </summary>
            public void Dispose() => onDispose.Invoke(null);
        }

        /// <summary>
        /// Checks a diff's inputs back into the cache under its diff id. CheckInRewoundDiff does
        /// the same and differs only in type.
        /// </summary>
        [Serializable]
        internal class CheckInNewDiff : FSharpFunc<Unit, Unit>
        {
            public ScheduleInputsOutputsCache cache;
            public int diffId;
            internal CheckInNewDiff(ScheduleInputsOutputsCache cache, int diffId) { this.cache = cache; this.diffId = diffId; }
            public override Unit Invoke(Unit _)
            {
                checkInByDiffId(cache, diffId, null);
                return null;
            }
        }

        [Serializable]
        internal sealed class CheckInRewoundDiff : CheckInNewDiff
        {
            internal CheckInRewoundDiff(ScheduleInputsOutputsCache cache, int diffId) : base(cache, diffId) { }
        }

        /// <summary>
        /// Checks inputs back in under the pointer's period, which serves as the diff id.
        /// CheckInPtrInputsAndOutputs differs only in type.
        /// </summary>
        [Serializable]
        internal class CheckInPtrInputs : FSharpFunc<Unit, Unit>
        {
            public ScheduleInputsOutputsCache cache;
            public TimelineEventPtr ptr;
            internal CheckInPtrInputs(ScheduleInputsOutputsCache cache, TimelineEventPtr ptr) { this.cache = cache; this.ptr = ptr; }
            public override Unit Invoke(Unit _)
            {
                checkInByDiffId(cache, ptr.period, null);
                return null;
            }
        }

        [Serializable]
        internal sealed class CheckInPtrInputsAndOutputs : CheckInPtrInputs
        {
            internal CheckInPtrInputsAndOutputs(ScheduleInputsOutputsCache cache, TimelineEventPtr ptr) : base(cache, ptr) { }
        }
    }
}
