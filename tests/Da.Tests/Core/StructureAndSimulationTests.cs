/*
 * Tests core schedule routines on tiny hand-built networks: ScheduleStructure.getFragnets,
 * Simulation.playBackSimulation and Trees.treeify. Network and Snapshot build just the unified
 * network and schedule snapshot these need. Every relationship is finish-to-start, there are no
 * calendars, and most per-activity fields are zero. The playback tests set up ScheduleInputs as
 * the schedule stood before a structure-change batch, play one revision event, and then read the
 * inputs back, since playBackSimulation writes its result into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Da;
using Microsoft.FSharp.Core;
using Primavera;
using Primavera.Scheduling;
using UtilFs.Collections;
using Xunit;
using static Primavera.Scheduling.Calendars;

namespace Da.Tests.Core;

public class StructureAndSimulationTests
{
    /// <summary>
    /// Wraps the items in a TypedIndexArray. The tests read them back through rawArrayUnsafe.
    /// </summary>
    static TypedIndexArray<T> Arr<T>(params T[] items) => new TypedIndexArray<T>(items);

    /// A network of n activities; rels must be listed grouped by successor (rel id = position).
    static Types.UnifiedNetwork Network(int n, params (int pred, int succ)[] rels)
    {
        // Each UnifiedRel gets its position as id, its predecessor, its successor and FinishStart.
        var unified = rels.Select((r, id) => new Types.UnifiedRel(id, r.pred, r.succ, RelationshipType.FinishStart)).ToArray();
        // bySucc holds the rels ordered by predecessor activity, which groups each activity's
        // successor relationships. OrderBy is stable, so ties keep id order.
        var bySucc = unified.OrderBy(r => r.predActId).ToArray();
        var succIdx = new int[rels.Length];
        // succIdx maps a rel id to its position in bySucc. For rels (0,1), (1,2), (3,4), (2,5),
        // (4,5), the order by predecessor is r0, r1, r3, r2, r4, so succIdx is [0, 1, 3, 2, 4].
        for (int i = 0; i < bySucc.Length; i++) succIdx[bySucc[i].id] = i;
        // For each activity a, a handle holds two values: the first index in sorted whose key is
        // at least a (or the array length if there is none), and the count of entries whose key
        // equals a. That picks out a's block when sorted is in ascending key order. For example,
        // with (0,1), (1,2) keyed by successor, activities 0, 1 and 2 get (0,0), (0,1) and (1,1).
        Types.RelsHandle[] Handles(Func<Types.UnifiedRel, int> key, Types.UnifiedRel[] sorted) =>
            Enumerable.Range(0, n).Select(a => new Types.RelsHandle(System.Array.FindIndex(sorted, r => key(r) >= a) is var o && o >= 0 ? o : sorted.Length, sorted.Count(r => key(r) == a))).ToArray();
        // The unified rel array is given twice, then bySucc with its index map and the two handle
        // arrays. The trailing fields are null.
        return new Types.UnifiedNetwork(n, rels.Length, Arr(unified), Arr(unified), bySucc, Arr(succIdx),
            Arr(Handles(r => r.succActId, unified)), Arr(Handles(r => r.predActId, bySucc)), null, null, null, null);
    }

    static Types.ScheduleSnapshot Snapshot(bool[] activityExists, bool[] relationshipExists, int[] remainingDuration = null, int[] lags = null, int[] calculationConstraint = null)
    {
        // Only activity existence, calculation constraint, remaining duration, relationship
        // existence and lags vary. Every other field is fixed for all activities.
        int n = activityExists.Length;
        return new Types.ScheduleSnapshot(1, null, Guid.Empty, 0, FSharpValueOption<int>.ValueNone, Arr<bool>(), Arr<int>(), Arr<Types.UnifiedCalendarVersion>(),
            Arr(activityExists), Arr(new int[n]), Arr(new ActivityType[n]), Arr(new ActivityConstraint[n]), Arr(calculationConstraint ?? new int[n]),
            Arr(remainingDuration ?? new int[n]), Arr(Enumerable.Repeat(int.MaxValue, n).ToArray()), Arr(Enumerable.Repeat(int.MaxValue, n).ToArray()),
            Arr(new int[n]), Arr(new int[n]), new Dictionary<int, ValueTuple<int, int>>(), new int[0], Arr(relationshipExists), Arr(lags ?? new int[relationshipExists.Length]));
    }

    [Fact]
    public void GetFragnetsGroupsConnectedActivitiesAndSplitsTheirExistingRelationships()
    {
        // r0: 0->1, r1: 1->2, r2: 3->4, r3: 2->5, r4: 4->5 (does not exist)
        var network = Network(6, (0, 1), (1, 2), (3, 4), (2, 5), (4, 5));
        // Every activity is marked absent, and r4 is the one relationship that does not exist.
        var snapshot = Snapshot(new bool[6], new[] { true, true, true, true, false });

        // Ordering by smallest activity makes the asserts independent of the order in which
        // getFragnets returns fragnets.
        var fragnets = ScheduleStructure.getFragnets(new[] { 1, 2, 4 }, network, snapshot).OrderBy(f => f.activities.Min()).ToArray();

        Assert.Equal(2, fragnets.Length);
        Assert.Equal(new[] { 1, 2 }, fragnets[0].activities.OrderBy(a => a));
        // For {1, 2}, r1 (1->2) is internal, r0 comes in from activity 0, and r3 goes out to
        // activity 5.
        Assert.Equal(new[] { 1 }, fragnets[0].internalRelationships);
        Assert.Equal(new[] { 0 }, fragnets[0].externalPredRelationships);
        Assert.Equal(new[] { 3 }, fragnets[0].externalSuccRelationships);
        Assert.Equal(new[] { 4 }, fragnets[1].activities);
        // For {4}, r2 comes in from 3. r4 would go out to 5, but it does not exist, so there is no
        // external successor.
        Assert.Equal(new[] { 2 }, fragnets[1].externalPredRelationships);
        Assert.Empty(fragnets[1].externalSuccRelationships);
    }

    [Fact]
    public void PlayBackSimulationAppliesTheStructureChangesUpToThePointer()
    {
        // r0: 0->1, r1: 1->2; before: activity 2 and r1 do not exist. The batch adds activity 2 with r1 and removes r0.
        var network = Network(3, (0, 1), (1, 2));
        // The after snapshot: all three activities exist, r0 does not and r1 does, activity 2 has
        // remaining duration 120 and r1 has lag 60.
        var after = Snapshot(new[] { true, true, true }, new[] { false, true }, remainingDuration: new[] { 0, 0, 120 }, lags: new[] { 0, 60 });
        // The before inputs: activities 0 and 1 carry the exists bit, activity 2 does not, and ids
        // match positions.
        var activities = new[] { 0, 0, 1 }.Select((offset, id) => new ActivityInputs(id, ActivityInputs.pack(offset, ActivityType.TaskDependent), 0,
            int.MaxValue, int.MaxValue, 10, 0, id == 2 ? (byte)0 : ActivityInputs.ExistsBit)).ToArray();
        // r0 is created with true and r1 with false as the first argument on both the predecessor
        // and successor sides, the opposite of what the asserts expect after playback.
        var inputs = new ScheduleInputs<Types.UnifiedCalendarVersion>(Arr(activities), Arr(new ActivityConstraint[3]), Arr(new int[3]), Arr(new int[3]),
            new Dictionary<int, (int, int)>(), Arr<ProcessedCalendar>(), Arr<Types.UnifiedCalendarVersion>(),
            Arr(RelationshipInputs.create(true, false, RelationshipType.FinishStart, 0), RelationshipInputs.create(false, false, RelationshipType.FinishStart, 1)),
            new[] { RelationshipInputs.create(true, false, RelationshipType.FinishStart, 1), RelationshipInputs.create(false, false, RelationshipType.FinishStart, 2) },
            Arr(0, 0), Arr(0, 0), Arr<bool>(), Arr<int>(), Arr<int>(), new[] { 0, 1, 2 }, new List<int>(), 0, 0, 0, ForwardPassMode.P6);
        // The batch adds a fragnet of activity 2 that lists r1, and its last array names r0, the
        // relationship removed.
        var batch = new ScheduleStructure.StructureChangeBatch(0, new[] { new ScheduleStructure.Fragnet(new[] { 2 }, new int[0], new[] { 1 }, new int[0]) },
            new ScheduleStructure.Fragnet[0], new int[0], new[] { 0 });
        // The batch becomes one StructureChanged event, and this revision is the simulation's only
        // event, at index 0.
        var revision = new Simulation.ScheduleRevisionBatch(new SyntheticBatch(0, 0, false, new[] { SyntheticEvent.NewStructureChanged(new StructureChangedEvent(0, batch)) }),
            new SyntheticEvent[0], new AnnotatedSyntheticEvent[0], 0, 0);
        var diff = new Customization.CustomizedDiff(0, after, after, null, new ActivityStartedEvent[0], new ActivityFinishedEvent[0], new int[0], new SyntheticBatch[0], new HashSet<int>());
        var events = Arr(new Simulation.SimulationEvent(0, 0, 0, 0, Simulation.SimulationEventDetail.NewRevision(revision)));
        var simulation = new Simulation.DiffSimulation(diff, events, 0, 0, new[] { (0, revision) }, 0, 1, 0, 0, 0, 0, 0, new Simulation.DurationConsumptionInterval[0]);
        var schedule = new Types.UnifiedSchedule<ProcessedCalendar>(DateTime.MinValue, network, null, null);

        // The pointer is at event 0, the revision, so its batch is played into inputs.
        Simulation.playBackSimulation(schedule, Arr(after), null, new Simulation.SimulationPtr(simulation, FSharpValueOption<int>.NewValueSome(0), 5), inputs);

        // The inputs were created in P6 mode, and playing the structure change leaves them in SDA.
        Assert.True(inputs.currentForwardPassMode.IsSDA);
        Assert.Equal(ActivityInputs.ExistsBit, inputs.activities.rawArrayUnsafe[2].exists_hasSuspension);
        // The added activity takes the after snapshot's remaining duration of 120.
        Assert.Equal(120, inputs.activities.rawArrayUnsafe[2].remainingDuration);
        Assert.False(inputs.predecessorRelationships.rawArrayUnsafe[0].IsActive);
        Assert.False(inputs.successorRelationships[0].IsActive);
        Assert.True(inputs.predecessorRelationships.rawArrayUnsafe[1].IsActive);
        Assert.True(inputs.successorRelationships[1].IsActive);
        // r1 gains the has-lag bit, and both its lag and remaining lag take the snapshot's 60.
        Assert.Equal(RelationshipInputs.HasLagBit, inputs.predecessorRelationships.rawArrayUnsafe[1].exists_ignored_hasLag_unused_isFinal_relType_id & RelationshipInputs.HasLagBit);
        Assert.Equal(60, inputs.lags.rawArrayUnsafe[1]);
        Assert.Equal(60, inputs.remLags.rawArrayUnsafe[1]);
    }

    [Fact]
    public void PlayBackSimulationKeepsTheAsLateAsPossibleActivitiesInTopologicalOrderWhenTheStructureChanges()
    {
        // r0: 0->1; activity 1 exists and is as late as possible. The batch adds activity 0, as late as possible too, with r0.
        var after = Snapshot(new[] { true, true }, new[] { true }, calculationConstraint: new[] { 5, 5 });
        var activities = new[] { 0, 1 }.Select(id => new ActivityInputs(id, ActivityInputs.pack(0, ActivityType.TaskDependent), 5,
            int.MaxValue, int.MaxValue, 10, 0, id == 0 ? (byte)0 : ActivityInputs.ExistsBit)).ToArray();
        var inputs = new ScheduleInputs<Types.UnifiedCalendarVersion>(Arr(activities), Arr(new ActivityConstraint[2]), Arr(new int[2]), Arr(new int[2]),
            new Dictionary<int, (int, int)>(), Arr<ProcessedCalendar>(), Arr<Types.UnifiedCalendarVersion>(),
            Arr(RelationshipInputs.create(false, false, RelationshipType.FinishStart, 0)), new[] { RelationshipInputs.create(false, false, RelationshipType.FinishStart, 1) },
            Arr(0), Arr(0), Arr<bool>(), Arr<int>(), Arr<int>(), new[] { 0, 1 }, new List<int> { 1 }, 0, 0, 0, ForwardPassMode.P6);
        var batch = new ScheduleStructure.StructureChangeBatch(0, new[] { new ScheduleStructure.Fragnet(new[] { 0 }, new int[0], new int[0], new[] { 0 }) },
            new ScheduleStructure.Fragnet[0], new int[0], new int[0]);
        var revision = new Simulation.ScheduleRevisionBatch(new SyntheticBatch(0, 0, false, new[] { SyntheticEvent.NewStructureChanged(new StructureChangedEvent(0, batch)) }),
            new SyntheticEvent[0], new AnnotatedSyntheticEvent[0], 0, 0);
        var diff = new Customization.CustomizedDiff(0, after, after, null, new ActivityStartedEvent[0], new ActivityFinishedEvent[0], new int[0], new SyntheticBatch[0], new HashSet<int>());
        var events = Arr(new Simulation.SimulationEvent(0, 0, 0, 0, Simulation.SimulationEventDetail.NewRevision(revision)));
        var simulation = new Simulation.DiffSimulation(diff, events, 0, 0, new[] { (0, revision) }, 0, 1, 0, 0, 0, 0, 0, new Simulation.DurationConsumptionInterval[0]);
        // A single structure covering activities 0 and 1, with no visual.
        var structures = Arr(new ScheduleStructure.ScheduleStructureInfo(0, 0, FSharpValueOption<ScheduleStructure.VisualStructure>.ValueNone, new[] { 0, 1 }, Arr(0, 1)));

        Simulation.playBackSimulation(new Types.UnifiedSchedule<ProcessedCalendar>(DateTime.MinValue, Network(2, (0, 1)), null, null), Arr(after), structures,
            new Simulation.SimulationPtr(simulation, FSharpValueOption<int>.NewValueSome(0), 5), inputs);

        // Activity 0, added by the batch, must come before 1 because r0 runs 0->1.
        Assert.Equal(new[] { 0, 1 }, inputs.topoSortedAlapActivityIds);
    }

    [Fact]
    public void TreeifyCollapsesChainsAndHangsEachNodeFromItsDeepestPredecessor()
    {
        // 0->1, 0->2, 1->3, 2->3, then the chain 3->4->...->21 (more than 20 activities, so chains collapse)
        var rels = new List<(int, int)> { (0, 1), (0, 2), (1, 3), (2, 3) };
        // Adds (3,4) through (20,21), 18 relationships, for 22 in all.
        for (int a = 4; a <= 21; a++) rels.Add((a - 1, a));
        var network = Network(22, rels.ToArray());
        var exists = Enumerable.Repeat(true, 22).ToArray();

        // Activity ids map to themselves, and all 22 activities and relationships exist with the
        // default activity type.
        var tree = Trees.treeify(FuncConvert.FromFunc<int, int>(a => a), Enumerable.Range(0, 22).ToArray(), Arr(exists),
            Arr(Enumerable.Repeat(true, rels.Count).ToArray()), Arr(new ActivityType[22]), network);

        // Activity 3 starts the chain, so it shares a node with 21.
        var chainNode = tree.activityGeometryLookup[3].nodeId;
        Assert.Equal(chainNode, tree.activityGeometryLookup[21].nodeId);
        // order is the position within the chain node, counted from 3: activity 10 is at 10 - 3 =
        // 7.
        Assert.Equal(7, tree.activityGeometryLookup[10].order);
        // The chain holds activities 3 to 21, 19 in all.
        Assert.Equal(19, ((Trees.NodeType.SimpleChain)tree.nodesById.rawArrayUnsafe[chainNode].nodeType).Item.Length);
        // The four nodes are 0, 1, 2 and the chain.
        Assert.Equal(4, tree.nonMasterNodes.Count);
        // r5 (5->6) lies inside the chain, so it collapses into the chain node. Its order 3
        // matches activity 6's position (6 - 3).
        var collapsed = Assert.IsType<Trees.RelationshipGeometry.Collapsed>(tree.relationshipGeometryLookup[rels.IndexOf((5, 6))]);
        Assert.Equal((chainNode, 3), (collapsed.nodeId, collapsed.order));
        // Both predecessors of 3 are at the same depth. Activity 3 hangs from 1 through r2, and r3
        // from 2 is left as a non-tree edge.
        Assert.IsType<Trees.RelationshipGeometry.TreeEdge>(tree.relationshipGeometryLookup[2]);
        Assert.IsType<Trees.RelationshipGeometry.NonTreeEdge>(tree.relationshipGeometryLookup[3]);

        var node1 = tree.nodesById.rawArrayUnsafe[tree.activityGeometryLookup[1].nodeId].layout;
        var node2 = tree.nodesById.rawArrayUnsafe[tree.activityGeometryLookup[2].nodeId].layout;
        var chain = tree.nodesById.rawArrayUnsafe[chainNode].layout;
        // y grows with depth: 1 and 2 at 2, the chain at 3 below them, and the master sink at 4
        // after the chain.
        Assert.Equal((2.0, 2.0, 3.0, 4.0), (node1.y, node2.y, chain.y, tree.masterSink.layout.y));
        // Nodes 1 and 2, at the same depth, are at least one unit apart in x.
        Assert.True(Math.Abs(node1.x - node2.x) >= 1.0);
    }
}
