/*
 * Tracks how schedule structure changes across an ordered list of diffed snapshots, and manages a
 * check-out/check-in cache of schedule-engine inputs and outputs. analyzeStructureOfDataset walks
 * the diffs in order while keeping two pairs of existence-flag arrays: a working pair and a copy
 * taken before each diff's additions. Each time analyzeScheduleChanges returns true it records an
 * ordering, and optionally a tree, then maps all records in parallel to ScheduleStructureInfo
 * values and spreads them over every snapshot index. applyBufferChanges and applyDictChanges build
 * per-facet data either from the uncustomized snapshot or by layering a change list over the
 * previous customized snapshot. The checkOut and checkIn methods share the cache's dictionaries,
 * and a checked-out flag stops a diff's inputs from being checked out twice without a check-in.
 */
namespace Da {
public static partial class DelayCalculation {
    /// <summary>
    /// Returns a StructureAnalyzedDataset. Its postAdditionsChanges holds one ScheduleStructureInfo
    /// per recorded change plus one for the final state, and its allChangesWithNonChanges maps
    /// every snapshot index to the info in force there. Progress runs from 0 to 80 here, and the
    /// parallel phase reports through AnalyzeScheduleDelay. The token is checked once per diff and
    /// again by the parallel query.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{ 1, 1, 1 })]
    public static DelayCalculation.StructureAnalyzedDataset analyzeStructureOfDataset(System.Threading.CancellationToken token, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit> reportPercent, DelayCalculation.DiffedDataset dataset) {
        // Progress value reported once the final schedule has been appended, on the same 80.0
        // scale as the per-diff percentages.
        double attr80 = 80.0;
        System.Diagnostics.Stopwatch performanceTimer = System.Diagnostics.Stopwatch.StartNew();
        reportPercent.Invoke(0);
        Types.UnifiedNetwork network = dataset.unified.schedule.network;
        System.Collections.Generic.Stack<int> stack = new System.Collections.Generic.Stack<int>();
        // One zero-initialised visit state per activity, reused together with stack by every
        // analyzeScheduleChanges and analyzeScheduleStructure call rather than reallocated for
        // each diff.
        UtilFs.Collections.TypedIndexArray<DelayCalculation.VisitState> visitArray = new UtilFs.Collections.TypedIndexArray<DelayCalculation.VisitState>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<DelayCalculation.VisitState>(network.numActivities));
        UtilFs.Collections.TypedIndexArray<Types.UnifiedWbsNode> wbsArray = dataset.unified.schedule.wbs.nodes;
        // Working flag array seeded with a copy of snapshot 0's activityExists. Additions are
        // applied to this copy in place, so the snapshot's own array is not written through it.
        UtilFs.Collections.TypedIndexArray<bool> buffersIsCustomized = new UtilFs.Collections.TypedIndexArray<bool>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<bool>(dataset.unified.snapshots.rawArrayUnsafe[0].activityExists.rawArrayUnsafe.Length));
        System.Array.Copy(dataset.unified.snapshots.rawArrayUnsafe[0].activityExists.rawArrayUnsafe, buffersIsCustomized.rawArrayUnsafe, buffersIsCustomized.rawArrayUnsafe.Length);
        // Working flag array seeded the same way from snapshot 0's relationshipExists.
        UtilFs.Collections.TypedIndexArray<bool> calendarsIsCustomized = new UtilFs.Collections.TypedIndexArray<bool>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<bool>(dataset.unified.snapshots.rawArrayUnsafe[0].relationshipExists.rawArrayUnsafe.Length));
        System.Array.Copy(dataset.unified.snapshots.rawArrayUnsafe[0].relationshipExists.rawArrayUnsafe, calendarsIsCustomized.rawArrayUnsafe, calendarsIsCustomized.rawArrayUnsafe.Length);
        // Scratch arrays holding the flags as they were before a diff's additions;
        // analyzeScheduleStructure and treeify read these when a change is recorded.
        UtilFs.Collections.TypedIndexArray<bool> buffersIsCustomized2 = new UtilFs.Collections.TypedIndexArray<bool>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<bool>(buffersIsCustomized.rawArrayUnsafe.Length));
        UtilFs.Collections.TypedIndexArray<bool> calendarsIsCustomized2 = new UtilFs.Collections.TypedIndexArray<bool>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<bool>(calendarsIsCustomized.rawArrayUnsafe.Length));
        // Each entry is (scheduleIndexOfPrecedingChange, order from analyzeScheduleStructure,
        // optional treeified schedule). The final state is always appended after the loop, so the
        // list is never empty when it is mapped.
        var allSchedulesInOrder = new System.Collections.Generic.List<System.Tuple<int, int[], Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>>>();
        // Snapshot index whose activity types and WBS nodes describe the structure being recorded.
        // It starts at 0 and moves to after.projectId each time a change is recorded.
        int scheduleIndexOfPrecedingChange = 0;
        // Treeification is replaced by ValueNone for larger networks: 4000 activities are
        // treeified, 4001 are not.
        bool shouldTreeify = dataset.unified.schedule.network.numActivities <= 4000;
        // These timers only feed the Verbose log line after the loop.
        System.Diagnostics.Stopwatch totalTimer = new System.Diagnostics.Stopwatch();
        System.Diagnostics.Stopwatch batchTimer = new System.Diagnostics.Stopwatch();
        System.Diagnostics.Stopwatch copyTimer = new System.Diagnostics.Stopwatch();
        System.Diagnostics.Stopwatch cycleTimer = new System.Diagnostics.Stopwatch();
        System.Diagnostics.Stopwatch treeifyTimer = new System.Diagnostics.Stopwatch();
        System.Diagnostics.Stopwatch topoTimer = new System.Diagnostics.Stopwatch();
        totalTimer.Start();
        for (int i = 0, n = dataset.diffs.rawArrayUnsafe.Length - 1; i <= n; ++i) {
            // Scaled into 0..80 with length+1 in the denominator, so the last diff stays below the
            // value reported after the loop. With 4 diffs this gives 0, 16, 32, 48, and then 64
            // after the loop.
            int percent = (int)(i / (dataset.diffs.rawArrayUnsafe.Length + 1.0) * 80.0);
            reportPercent.Invoke(percent);
            DiffedSnapshots diffedSnapshots = dataset.diffs.rawArrayUnsafe[i];
            token.ThrowIfCancellationRequested();
            // A diff with no structure change batches leaves both working arrays exactly as they
            // are.
            if (diffedSnapshots.structureChangeBatches.Length == 0) {
                continue;
            }
            copyTimer.Start();
            // Saves the flags before additions, so the pre-addition state is still available if
            // this diff records a change.
            System.Array.Copy(buffersIsCustomized.rawArrayUnsafe, buffersIsCustomized2.rawArrayUnsafe, buffersIsCustomized.rawArrayUnsafe.Length);
            System.Array.Copy(calendarsIsCustomized.rawArrayUnsafe, calendarsIsCustomized2.rawArrayUnsafe, calendarsIsCustomized.rawArrayUnsafe.Length);
            copyTimer.Stop();
            batchTimer.Start();
            ScheduleStructure.StructureChangeBatch[] structureChangeBatchArray = diffedSnapshots.structureChangeBatches;
            // Additions from all of this diff's batches are applied in place to the working arrays
            // before the check below.
            for (int m = 0, mlen = structureChangeBatchArray.Length; m < mlen; ++m) {
                ScheduleStructure.applyBatchAdditions(structureChangeBatchArray[m], buffersIsCustomized, calendarsIsCustomized);
            }
            batchTimer.Stop();
            cycleTimer.Start();
            // When this returns false, the additions stay in the working arrays and carry into the
            // next diff's pre-addition copy.
            if (analyzeScheduleChanges(network, stack, visitArray, buffersIsCustomized, calendarsIsCustomized)) {
                cycleTimer.Stop();
                topoTimer.Start();
                // The order is computed from the pre-addition copies, so it describes the
                // structure in force before this diff.
                int[] orderArr = analyzeScheduleStructure(network, stack, visitArray, buffersIsCustomized2, calendarsIsCustomized2);
                topoTimer.Stop();
                Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule> treeifiedSchedule;
                if (shouldTreeify) {
                    // Types and WBS nodes come from the snapshot of the preceding recorded change,
                    // matching the pre-addition flags used for the order.
                    UtilFs.Collections.TypedIndexArray<Primavera.ActivityType> aTypes = dataset.unified.snapshots.rawArrayUnsafe[scheduleIndexOfPrecedingChange].activityType;
                    UtilFs.Collections.TypedIndexArray<int> aTaskWbsIds = dataset.unified.snapshots.rawArrayUnsafe[scheduleIndexOfPrecedingChange].activityWbsNode;
                    treeifyTimer.Start();
                    var aTaskPathIds = getWbsPathLookup(wbsArray, aTaskWbsIds);
                    var aTreeifiedSchedule = Trees.treeify(new Da.DelayCalculation.TreeifyWbsPathKey(aTaskPathIds), orderArr, buffersIsCustomized2, calendarsIsCustomized2, aTypes, network);
                    treeifyTimer.Stop();
                    treeifiedSchedule = Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>.NewValueSome(aTreeifiedSchedule);
                } else {
                    treeifiedSchedule = Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>.ValueNone;
                }
                allSchedulesInOrder.Add(new System.Tuple<int, int[], Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>>(scheduleIndexOfPrecedingChange, orderArr, treeifiedSchedule));
                copyTimer.Start();
                // After recording, the working arrays are replaced wholesale by the after
                // snapshot's existence flags. The next diff therefore starts from that snapshot
                // rather than from the accumulated additions.
                System.Array.Copy(diffedSnapshots.after.activityExists.rawArrayUnsafe, buffersIsCustomized.rawArrayUnsafe, buffersIsCustomized.rawArrayUnsafe.Length);
                System.Array.Copy(diffedSnapshots.after.relationshipExists.rawArrayUnsafe, calendarsIsCustomized.rawArrayUnsafe, calendarsIsCustomized.rawArrayUnsafe.Length);
                copyTimer.Stop();
                scheduleIndexOfPrecedingChange = diffedSnapshots.after.projectId;
            } else {
                cycleTimer.Stop();
            }
        }
        totalTimer.Stop();
        Serilog.Log.Verbose("total = {tot}, ba = {ba}, copy = {copy}, treeify = {treeify}, cycle = {cycle}, topo = {topo}", new object[]{totalTimer.ElapsedMilliseconds, batchTimer.ElapsedMilliseconds, copyTimer.ElapsedMilliseconds, treeifyTimer.ElapsedMilliseconds, cycleTimer.ElapsedMilliseconds, topoTimer.ElapsedMilliseconds});
        // With 4 diffs this is 4 / 5 * 80 = 64.
        int finalPercent = (int)(dataset.diffs.rawArrayUnsafe.Length / (dataset.diffs.rawArrayUnsafe.Length + 1.0) * 80.0);
        reportPercent.Invoke(finalPercent);
        // The final entry uses the working arrays directly. It covers the structure after the last
        // diff, including additions from diffs whose check returned false.
        int[] finalOrder = analyzeScheduleStructure(network, stack, visitArray, buffersIsCustomized, calendarsIsCustomized);
        Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule> finalTreeified;
        if (shouldTreeify) {
            UtilFs.Collections.TypedIndexArray<Primavera.ActivityType> finalTypes = dataset.unified.snapshots.rawArrayUnsafe[scheduleIndexOfPrecedingChange].activityType;
            UtilFs.Collections.TypedIndexArray<int> finalTaskWbsIds = dataset.unified.snapshots.rawArrayUnsafe[scheduleIndexOfPrecedingChange].activityWbsNode;
            var finalPathLookup = getWbsPathLookup(wbsArray, finalTaskWbsIds);
            finalTreeified = Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>.NewValueSome(Trees.treeify(new Da.DelayCalculation.TreeifyFinalWbsPathKey(finalPathLookup), finalOrder, buffersIsCustomized, calendarsIsCustomized, finalTypes, network));
        } else {
            finalTreeified = Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>.ValueNone;
        }
        allSchedulesInOrder.Add(new System.Tuple<int, int[], Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>>(scheduleIndexOfPrecedingChange, finalOrder, finalTreeified));
        reportPercent.Invoke((int)attr80);
        var fractionCompleteByPeriod = new System.Collections.Generic.Dictionary<int, double>();
        // InitPeriodFraction fills fractionCompleteByPeriod from each list entry and its index.
        // This happens before the parallel mapping, which receives the same dictionary through
        // AnalyzeScheduleDelay.
        Microsoft.FSharp.Collections.SeqModule.IterateIndexed<System.Tuple<int, int[], Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>>>(new Da.DelayCalculation.InitPeriodFraction(fractionCompleteByPeriod), allSchedulesInOrder);
        // ordered keeps mapi's indices and ToArray's output in list order, so postAdditionsChanges
        // lines up entry for entry with allSchedulesInOrder.
        var allSchedulesInOrder_asP1 = FSharp.Collections.ParallelSeq.PSeqModule.ordered<System.Tuple<int, int[], Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>>>(allSchedulesInOrder);
        var allSchedulesInOrder_asP2 = FSharp.Collections.ParallelSeq.PSeqModule.withCancellation<System.Tuple<int, int[], Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>>>(token, allSchedulesInOrder_asP1);
        System.Linq.ParallelQuery<Da.ScheduleStructure.ScheduleStructureInfo> all = FSharp.Collections.ParallelSeq.PSeqModule.mapi<System.Tuple<int, int[], Microsoft.FSharp.Core.FSharpValueOption<Trees.TreeifiedSchedule>>, Da.ScheduleStructure.ScheduleStructureInfo>(new Da.DelayCalculation.AnalyzeScheduleDelay(reportPercent, dataset, network, wbsArray, fractionCompleteByPeriod), allSchedulesInOrder_asP2);
        // ToArray forces the parallel query, so a cancellation through token surfaces here as an
        // exception.
        UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> postAdditionsChanges = new UtilFs.Collections.TypedIndexArray<Da.ScheduleStructure.ScheduleStructureInfo>(Microsoft.FSharp.Collections.SeqModule.ToArray<Da.ScheduleStructure.ScheduleStructureInfo>(all));
        int numSchedules = dataset.unified.snapshots.rawArrayUnsafe.Length;
        // One slot per snapshot, filled below. Slots before the first entry's firstProject keep
        // their ZeroCreate default.
        UtilFs.Collections.TypedIndexArray<ScheduleStructure.ScheduleStructureInfo> allChangesWithNonChanges = new UtilFs.Collections.TypedIndexArray<Da.ScheduleStructure.ScheduleStructureInfo>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<Da.ScheduleStructure.ScheduleStructureInfo>(numSchedules));
        // Each entry except the last covers the snapshots from its firstProject up to one before
        // the next entry's firstProject. For example, firstProject values 0, 3 and 7 with 10
        // snapshots give 0–2, 3–6 and, below, 7–9. If p > q nothing is written.
        for (int o = 0, olen = postAdditionsChanges.rawArrayUnsafe.Length - 2; o <= olen; ++o) {
            ScheduleStructure.ScheduleStructureInfo structureDelayChange = postAdditionsChanges.rawArrayUnsafe[o];
            int p = structureDelayChange.firstProject;
            int q = postAdditionsChanges.rawArrayUnsafe[o + 1].firstProject - 1;
            if (p <= q) {
                do {
                    allChangesWithNonChanges.rawArrayUnsafe[p] = structureDelayChange;
                } while (++p <= q);
            }
        }
        // The last entry has no successor, so it fills from its firstProject to the end of the
        // array.
        Da.ScheduleStructure.ScheduleStructureInfo structureDelayChange2 = postAdditionsChanges.rawArrayUnsafe[postAdditionsChanges.rawArrayUnsafe.Length - 0 - 1];
        for (int r = structureDelayChange2.firstProject, rlen = allChangesWithNonChanges.rawArrayUnsafe.Length; r < rlen; ++r) {
            allChangesWithNonChanges.rawArrayUnsafe[r] = structureDelayChange2;
        }
        // performanceTimer covers the whole method, including the parallel phase.
        return new DelayCalculation.StructureAnalyzedDataset(dataset, dataset.unified, postAdditionsChanges, allChangesWithNonChanges, performanceTimer.Elapsed);
    }
    /// <summary>
    /// Builds one facet's buffer for a snapshot. If the facet is not in isCustomized, the
    /// uncustomized snapshot's buffer is returned and changes are ignored. Otherwise the changes
    /// are layered over the previous customized snapshot's buffer.
    /// </summary>
    internal static UtilFs.Collections.TypedIndexArray<T> applyBufferChanges<T>(System.Collections.Generic.HashSet<DelayCalculation.SnapshotFacet> isCustomized, Types.ScheduleSnapshot prevCustomizedSnapshot, Types.ScheduleSnapshot uncustomizedSnapshot, DelayCalculation.SnapshotFacet facet, System.Collections.Generic.List<System.ValueTuple<int, T>> changes, Microsoft.FSharp.Core.FSharpFunc<Types.ScheduleSnapshot, UtilFs.Collections.TypedIndexArray<T>> bufSelector) {
        UtilFs.Collections.TypedIndexArray<T> ret;
        if (isCustomized.Contains(facet)) {
            // With no changes, the selector's result for the previous snapshot is returned
            // directly rather than copied.
            if (changes.Count == 0) {
                return bufSelector.Invoke(prevCustomizedSnapshot);
            }
            // The buffer is copied first so the writes below do not touch the previous snapshot's
            // array.
            UtilFs.Collections.TypedIndexArray<T> ret2 = bufSelector.Invoke(prevCustomizedSnapshot);
            ret = new UtilFs.Collections.TypedIndexArray<T>(Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<T>(ret2.rawArrayUnsafe.Length));
            System.Array.Copy(ret2.rawArrayUnsafe, ret.rawArrayUnsafe, ret.rawArrayUnsafe.Length);
            System.Collections.Generic.List<System.ValueTuple<int, T>>.Enumerator enumerator = changes.GetEnumerator();
            try {
                // Changes are applied in list order, so a later change to the same index wins:
                // [(2,a),(2,b)] leaves b at index 2. An index outside the array throws
                // IndexOutOfRangeException.
                while (enumerator.MoveNext()) {
                    System.ValueTuple<int, T> kvp = enumerator.Current;
                    int index = kvp.Item1;
                    ret.rawArrayUnsafe[index] = kvp.Item2;
                }
            } finally {
                enumerator.Dispose();
            }
        } else {
            ret = bufSelector.Invoke(uncustomizedSnapshot);
        }
        return ret;
    }
    /// <summary>
    /// Dictionary counterpart of applyBufferChanges. It makes the same choice between the
    /// uncustomized and the previous customized snapshot, and each change either removes a key or
    /// sets a (value, int) pair.
    /// </summary>
    internal static System.Collections.Generic.Dictionary<TKey, System.ValueTuple<TValue, int>> applyDictChanges<TKey, TValue>(System.Collections.Generic.HashSet<DelayCalculation.SnapshotFacet> isCustomized, Types.ScheduleSnapshot prevCustomizedSnapshot, Types.ScheduleSnapshot uncustomizedSnapshot, DelayCalculation.SnapshotFacet facet, System.Collections.Generic.List<System.ValueTuple<TKey, System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<TValue>, Microsoft.FSharp.Core.FSharpValueOption<int>>>> changes, Microsoft.FSharp.Core.FSharpFunc<Types.ScheduleSnapshot, System.Collections.Generic.Dictionary<TKey, System.ValueTuple<TValue, int>>> dictSelector) {
        System.Collections.Generic.Dictionary<TKey, System.ValueTuple<TValue, int>> ret;
        if (isCustomized.Contains(facet)) {
            if (changes.Count == 0) {
                return dictSelector.Invoke(prevCustomizedSnapshot);
            }
            // A new dictionary is built from the previous one, so the removals and writes below
            // leave the previous snapshot's dictionary unchanged.
            ret = new System.Collections.Generic.Dictionary<TKey, System.ValueTuple<TValue, int>>(dictSelector.Invoke(prevCustomizedSnapshot));
            System.Collections.Generic.List<System.ValueTuple<TKey, System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<TValue>, Microsoft.FSharp.Core.FSharpValueOption<int>>>>.Enumerator enumerator = changes.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    System.ValueTuple<TKey, System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<TValue>, Microsoft.FSharp.Core.FSharpValueOption<int>>> change = enumerator.Current;
                    // Tag 0 is ValueNone, so a change with both parts ValueNone is a removal.
                    // Removing a key that is absent does nothing.
                    bool removed = change.Item2.Item1.Tag == 0 && change.Item2.Item2.Tag == 0;
                    if (removed) {
                        ret.Remove(change.Item1);
                    } else {
                        Microsoft.FSharp.Core.FSharpValueOption<TValue> item = change.Item2.Item1;
                        Microsoft.FSharp.Core.FSharpValueOption<int> item2 = change.Item2.Item2;
                        TKey key = change.Item1;
                        // Otherwise the value part is read with GetValue, and a missing int part
                        // is stored as int.MinValue. For example, (ValueSome v, ValueNone) stores
                        // (v, int.MinValue).
                        TValue item3 = Microsoft.FSharp.Core.ValueOption.GetValue<TValue>(item);
                        int item4 = (item2.Tag != 0 ? item2.Item : int.MinValue);
                        ret[key] = new System.ValueTuple<TValue, int>(item3, item4);
                    }
                }
            } finally {
                enumerator.Dispose();
            }
        } else {
            ret = dictSelector.Invoke(uncustomizedSnapshot);
        }
        return ret;
    }
    /// <summary>
    /// Indexes the processed calendars directly by the version's processedId.
    /// </summary>
    internal static Primavera.Scheduling.Calendars.ProcessedCalendar getProcessedCalendar(Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> schedule, Types.UnifiedCalendarVersion calVersion) {
        return schedule.calendars.processedCalendars.rawArrayUnsafe[calVersion.processedId];
    }
    /// <summary>
    /// Creates four arrays with one slot per WBS node. The first and third start at int.MaxValue
    /// and the second and fourth at int.MinValue, so any real value compares below or above the
    /// respective starting value.
    /// </summary>
    public static DelayCalculation.WbsOutputs createWbsOutputs(Types.UnifiedWbs unifiedWbs) {
        DelayCalculation.WbsOutputs wbsOutputs = new DelayCalculation.WbsOutputs(new UtilFs.Collections.TypedIndexArray<int>(Microsoft.FSharp.Collections.ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, int.MaxValue)), new UtilFs.Collections.TypedIndexArray<int>(Microsoft.FSharp.Collections.ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, System.Int32.MinValue)), new UtilFs.Collections.TypedIndexArray<int>(Microsoft.FSharp.Collections.ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, int.MaxValue)), new UtilFs.Collections.TypedIndexArray<int>(Microsoft.FSharp.Collections.ArrayModule.Create<int>(unifiedWbs.nodes.rawArrayUnsafe.Length, System.Int32.MinValue)));
        return wbsOutputs;
    }
    /// <summary>
    /// Checks out schedule inputs for diffId. On first use it builds and caches inputs, outputs,
    /// WBS outputs and a remLags copy; on later use it rewinds the cached inputs. The result
    /// carries a CheckInNewDiff or CheckInRewoundDiff bound to this cache and diffId.
    /// </summary>
    internal static DelayCalculation.CachedScheduleInputs checkOutByDiffId(DelayCalculation.ScheduleInputsOutputsCache @this, int diffId, DelayCalculation.CustomizedDataset dataset, Customization.CustomizedDiff diff, Microsoft.FSharp.Core.Unit unitVar0) {
        Microsoft.FSharp.Core.FSharpValueOption<System.ValueTuple<Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>, bool, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>>> cached = UtilFs.General.tryGetValue<int, System.ValueTuple<Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>, bool, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>>>(@this.inputsCache, diffId);
        DelayCalculation.CachedScheduleInputs ret;
        // Tag 0 means the cache has no entry for diffId yet.
        if (cached.Tag == 0) {
            Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs = createScheduleInputs(dataset, diffId);
            Primavera.Scheduling.ScheduleCalculationOutputs outputs = createScheduleOutputs(scheduleInputs);
            DelayCalculation.WbsOutputs wbsOutputs = createWbsOutputs(dataset.unified.schedule.wbs);
            // The forward pass runs before the remLags copy is taken below, so the saved copy
            // reflects the inputs after this pass.
            Primavera.Scheduling.Engine.forwardPass(false, scheduleInputs, outputs.buffers, outputs.forwardPass, Primavera.Scheduling.Engine.Impulse.None, Primavera.Scheduling.Engine.ImpulseDataModule.empty);
            Da.DelayCalculation.calculateWbsOutputs(scheduleInputs, outputs, dataset.unified.schedule.wbs, wbsOutputs);
            // The inputs are stored with the checked-out flag set to true and no early vertical
            // finish. The outputs entry records ProjectFinish as its backward-pass target.
            @this.inputsCache.Add(diffId, new System.ValueTuple<Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>, bool, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>>(scheduleInputs, true, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>.ValueNone));
            @this.outputsCache.Add(diffId, new System.ValueTuple<Primavera.Scheduling.ScheduleCalculationOutputs, DelayCalculation.WbsOutputs, Primavera.Scheduling.Engine.BackwardPassTarget, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>>(outputs, wbsOutputs, Primavera.Scheduling.Engine.BackwardPassTarget.ProjectFinish, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>.ValueNone));
            // remLags is copied into a new array and paired with this diff object, so a later
            // checkout can tell whether the same diff is passed again.
            @this.initialRemLagsCache.Add(diffId, new System.ValueTuple<UtilFs.Collections.TypedIndexArray<int>, Customization.CustomizedDiff>(new UtilFs.Collections.TypedIndexArray<int>(Microsoft.FSharp.Collections.ArrayModule.Copy<int>(scheduleInputs.remLags.rawArrayUnsafe)), diff));
            var diffId2 = diffId;
            ret = new DelayCalculation.CachedScheduleInputs(scheduleInputs, new DelayCalculation.CheckInNewDiff(@this, diffId2));
        } else {
            System.ValueTuple<Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>, bool, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>> item = cached.Item;
            bool isCheckedOut = item.Item2;
            Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs = item.Item1;
            // Checking out a second time before checkInByDiffId throws.
            if (isCheckedOut) {
                System.Exception exn = new System.Exception("that diff is already checked out");
                throw exn;
            }
            System.ValueTuple<UtilFs.Collections.TypedIndexArray<int>, Customization.CustomizedDiff> item2 = @this.initialRemLagsCache[diffId];
            UtilFs.Collections.TypedIndexArray<int> remLags = item2.Item1;
            Customization.CustomizedDiff cachedDiff = item2.Item2;
            // This uses reference equality, not structural equality. Only the very same diff
            // object reuses the saved remLags; an equal but distinct object takes the else branch.
            if (object.ReferenceEquals(cachedDiff, diff)) {
                rewindScheduleInputs(dataset, Microsoft.FSharp.Core.FSharpValueOption<UtilFs.Collections.TypedIndexArray<int>>.NewValueSome(remLags), diffId, inputs);
            } else {
                // For a different diff, the inputs are rewound without saved remLags, and the
                // forward pass and WBS outputs are recomputed into the cached output objects. The
                // saved remLags copy and diff are then replaced, so the next checkout with this
                // diff takes the branch above.
                rewindScheduleInputs(dataset, Microsoft.FSharp.Core.FSharpValueOption<UtilFs.Collections.TypedIndexArray<int>>.ValueNone, diffId, inputs);
                System.ValueTuple<Primavera.Scheduling.ScheduleCalculationOutputs, DelayCalculation.WbsOutputs, Primavera.Scheduling.Engine.BackwardPassTarget, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>> item3 = @this.outputsCache[diffId];
                DelayCalculation.WbsOutputs wbsOutputs2 = item3.Item2;
                Primavera.Scheduling.ScheduleCalculationOutputs outputs2 = item3.Item1;
                Primavera.Scheduling.Engine.forwardPass(false, inputs, outputs2.buffers, outputs2.forwardPass, Primavera.Scheduling.Engine.Impulse.None, Primavera.Scheduling.Engine.ImpulseDataModule.empty);
                Da.DelayCalculation.calculateWbsOutputs(inputs, outputs2, dataset.unified.schedule.wbs, wbsOutputs2);
                @this.initialRemLagsCache[diffId] = new System.ValueTuple<UtilFs.Collections.TypedIndexArray<int>, Customization.CustomizedDiff>(new UtilFs.Collections.TypedIndexArray<int>(Microsoft.FSharp.Collections.ArrayModule.Copy<int>(inputs.remLags.rawArrayUnsafe)), diff);
                // After the new forward pass, the outputs entry is reset to ProjectFinish with no
                // early vertical finish.
                @this.outputsCache[diffId] = new System.ValueTuple<Primavera.Scheduling.ScheduleCalculationOutputs, DelayCalculation.WbsOutputs, Primavera.Scheduling.Engine.BackwardPassTarget, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>>(outputs2, wbsOutputs2, Primavera.Scheduling.Engine.BackwardPassTarget.ProjectFinish, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>.ValueNone);
            }
            // The diff is marked checked out again, and its stored early vertical finish is
            // cleared to ValueNone.
            @this.inputsCache[diffId] = new System.ValueTuple<Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>, bool, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>>(inputs, true, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>.ValueNone);
            var diffId3 = diffId;
            ret = new DelayCalculation.CachedScheduleInputs(inputs, new DelayCalculation.CheckInRewoundDiff(@this, diffId3));
        }
        return ret;
    }
    /// <summary>
    /// The inputs come from the cache's checkOutInputs, and ptr is kept in CheckInPtrInputs for the
    /// matching check-in.
    /// </summary>
    internal static DelayCalculation.CachedScheduleInputs checkOutByPtr(DelayCalculation.ScheduleInputsOutputsCache @this, TimelineEventPtr ptr, DelayCalculation.PartitionedDataset dataset, Microsoft.FSharp.Core.Unit unitVar0) {
        Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs = @this.checkOutInputs(dataset, ptr);
        return new DelayCalculation.CachedScheduleInputs(scheduleInputs, new DelayCalculation.CheckInPtrInputs(@this, ptr));
    }
    /// <summary>
    /// Also returns the cached outputs for ptr.period. The full schedule and WBS outputs are rerun
    /// unless the cached backward-pass target equals backwardPassTarget and the cached early
    /// vertical finish equals ValueSome of ptr's simulation pointer. A cached ValueNone never
    /// matches, so such an entry is always recomputed.
    /// </summary>
    internal static DelayCalculation.CachedScheduleInputsAndOutputs checkOutWithOutputs(DelayCalculation.ScheduleInputsOutputsCache @this, TimelineEventPtr ptr, DelayCalculation.PartitionedDataset dataset, Primavera.Scheduling.Engine.BackwardPassTarget backwardPassTarget, Microsoft.FSharp.Core.Unit unitVar0) {
        Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs = @this.checkOutInputs(dataset, ptr);
        System.ValueTuple<Primavera.Scheduling.ScheduleCalculationOutputs, DelayCalculation.WbsOutputs, Primavera.Scheduling.Engine.BackwardPassTarget, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>> item = @this.outputsCache[ptr.period];
        DelayCalculation.WbsOutputs wbsOutputs = item.Item2;
        Primavera.Scheduling.Engine.BackwardPassTarget lastBpTarget = item.Item3;
        Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr> lastEarlyVerticalFinish = item.Item4;
        Primavera.Scheduling.ScheduleCalculationOutputs outputs = item.Item1;
        // ptr is converted through dataset.simulated.simulations so it can be compared with the
        // cached early vertical finish.
        Simulation.SimulationPtr simPtr = TimelineModule.convertToSimPtr(dataset.simulated.simulations, ptr);
        if (!(lastBpTarget.Equals(backwardPassTarget, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer) && lastEarlyVerticalFinish.Equals(Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>.NewValueSome(simPtr), Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))) {
            // The recomputation writes into the cached output objects in place.
            Primavera.Scheduling.Engine.schedule(backwardPassTarget, scheduleInputs, outputs.buffers, outputs.forwardPass, outputs.backwardPass);
            Da.DelayCalculation.calculateWbsOutputs(scheduleInputs, outputs, dataset.unified.schedule.wbs, wbsOutputs);
        }
        return new DelayCalculation.CachedScheduleInputsAndOutputs(scheduleInputs, outputs, wbsOutputs, new DelayCalculation.CheckInPtrInputsAndOutputs(@this, ptr));
    }
    /// <summary>
    /// Clears the checked-out flag for diffId and keeps the inputs and stored early vertical
    /// finish. It throws if the diff is not checked out, for example on a second check-in in a row.
    /// </summary>
    internal static void checkInByDiffId(DelayCalculation.ScheduleInputsOutputsCache @this, int diffId, Microsoft.FSharp.Core.Unit unitVar0) {
        System.ValueTuple<Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>, bool, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>> item = @this.inputsCache[diffId];
        Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr> lastEarlyVerticalFinish = item.Item3;
        bool isCheckedOut = item.Item2;
        Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs = item.Item1;
        if (!isCheckedOut) {
            System.Exception exn = new System.Exception("attempting to check in for a diff that is not checked out");
            throw exn;
        }
        @this.inputsCache[diffId] = new System.ValueTuple<Primavera.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion>, bool, Microsoft.FSharp.Core.FSharpValueOption<Simulation.SimulationPtr>>(inputs, false, lastEarlyVerticalFinish);
    }
    /// <summary>
    /// Wraps the reporter, the shared fraction dictionary, the inverse period count and the period
    /// id into a ReportPeriodProgress function for that one period.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpFunc<double, Microsoft.FSharp.Core.Unit> createPeriodReporter(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit> reportPercent, System.Collections.Generic.Dictionary<int, double> fractionCompleteByPeriod, double invNumPeriods, int periodId) {
        return new Da.DelayCalculation.ReportPeriodProgress(reportPercent, fractionCompleteByPeriod, invNumPeriods, periodId);
    }
}
}
