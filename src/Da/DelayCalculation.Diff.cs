/*
 * Finds the changes between consecutive snapshots and groups structural changes into batches.
 * diffDataset pairs each snapshot with the next. Batching puts fragnet removals and removed
 * relationships before additions. The sort-key closures are stateless singletons giving the keys
 * F# sorting uses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    public static partial class ScheduleStructure
    {
        /// One batch per added fragnet, per removed fragnet and per relationship added or removed between activities that stay
        /// (the relationships of added and removed fragnets belong to their fragnets).
        public static StructureChangeBatch[] batchStructureChanges(Types.UnifiedNetwork network, Fragnet[] addedFragnets, Fragnet[] removedFragnets,
            List<int> addedRels, List<int> removedRels)
        {
            // Relationships belonging to an added or removed fragnet are excluded from the
            // standalone relationship batches.
            var inFragnets = new HashSet<int>(addedFragnets.Concat(removedFragnets).SelectMany(f => f.IterateAllRelationships()));
            var batches = new List<StructureChangeBatch>();
            var none = System.Array.Empty<Fragnet>();
            // Batch ids are positions in this order: removed fragnets, removed relationships,
            // added fragnets, added relationships. With one of each, the ids are 0 to 3.
            foreach (var f in removedFragnets) batches.Add(new StructureChangeBatch(batches.Count, none, new[] { f }, System.Array.Empty<int>(), System.Array.Empty<int>()));
            foreach (int rel in removedRels.Where(r => !inFragnets.Contains(r)))
                batches.Add(new StructureChangeBatch(batches.Count, none, none, System.Array.Empty<int>(), new[] { rel }));
            foreach (var f in addedFragnets) batches.Add(new StructureChangeBatch(batches.Count, new[] { f }, none, System.Array.Empty<int>(), System.Array.Empty<int>()));
            foreach (int rel in addedRels.Where(r => !inFragnets.Contains(r)))
                batches.Add(new StructureChangeBatch(batches.Count, none, none, new[] { rel }, System.Array.Empty<int>()));
            return batches.ToArray();
        }
    }

    public static partial class DelayCalculation
    {
        /// The changes between each pair of consecutive snapshots.
        public static DiffedDataset diffDataset(CancellationToken token, UnifiedDataset dataset)
        {
            var sw = Stopwatch.StartNew();
            var snapshots = dataset.snapshots.rawArrayUnsafe;
            // n snapshots give n-1 diffs; Math.Max keeps zero snapshots from giving a negative
            // length.
            var diffs = new DiffedSnapshots[Math.Max(0, snapshots.Length - 1)];
            for (int i = 0; i < diffs.Length; i++)
            {
                token.ThrowIfCancellationRequested();
                // Diff i compares snapshot i with snapshot i+1, so a diff's id is the index of its
                // before snapshot.
                diffs[i] = diffSchedulingState(dataset, i, snapshots[i], snapshots[i + 1]);
            }
            return new DiffedDataset(dataset, new TypedIndexArray<DiffedSnapshots>(diffs), sw.Elapsed);
        }

        [Serializable]
        internal sealed class SortStartedByDate : FSharpFunc<ActivityStartedEvent, int>
        {
            /// <summary>
            /// The closure holds no state, so one shared instance serves every sort.
            /// </summary>
            internal static readonly SortStartedByDate Instance = new SortStartedByDate();
            public override int Invoke(ActivityStartedEvent e) => e.actualStart;
        }

        [Serializable]
        internal sealed class SortFinishedByDate : FSharpFunc<ActivityFinishedEvent, int>
        {
            internal static readonly SortFinishedByDate Instance = new SortFinishedByDate();
            public override int Invoke(ActivityFinishedEvent e) => e.actualFinish;
        }

        /// Removals before additions.
        [Serializable]
        internal sealed class SortWbsNodeEventsByAdded : FSharpFunc<WbsNodeAddedOrRemovedEvent, bool>
        {
            internal static readonly SortWbsNodeEventsByAdded Instance = new SortWbsNodeEventsByAdded();
            /// <summary>
            /// F# sorts false before true, so sorting on isAdded puts removals ahead of additions.
            /// </summary>
            public override bool Invoke(WbsNodeAddedOrRemovedEvent e) => e.isAdded;
        }
    }
}
