/*
 * Analyzes each schedule structure for the delay calculation. One iterative depth-first search
 * over existing predecessor relationships either reports a cycle or produces every activity in
 * predecessor-first order. The serializable FSharpFunc subclasses are closures that carry their
 * captured state into F# pipelines: WBS path keys, per-period progress, the per-structure
 * ScheduleStructureInfo, and WBS descriptions built on the deepest common WBS ancestor. Progress
 * lives in one shared dictionary of fractions keyed by index: InitPeriodFraction zeroes an entry
 * per index, and reporters overwrite entries under a lock. Render buffers are built only on
 * Windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    public static partial class DelayCalculation
    {
        // Depth-first search over the existing predecessors of every activity. Each activity is pushed, expanded (Visiting, pushed
        // again under its predecessors) and, when popped the second time, finished (Visited). A Visiting predecessor closes a cycle.
        // Returns whether there is a cycle; order (when given) receives the activities predecessors first.
        static bool visitAll(Types.UnifiedNetwork network, Stack<int> stack, TypedIndexArray<VisitState> visitArray, TypedIndexArray<bool> activityExists,
            TypedIndexArray<bool> relExists, List<int> order)
        {
            // The visit and stack buffers are passed in and reused across calls, so the states of
            // an earlier run are wiped first.
            var visits = visitArray.rawArrayUnsafe;
            System.Array.Clear(visits);
            stack.Clear();
            for (int root = 0; root < network.numActivities; root++)
            {
                // Each activity id is tried as a root; roots already reached from an earlier root
                // are skipped.
                if (!visits[root].IsNotVisited) continue;
                stack.Push(root);
                while (stack.Count > 0)
                {
                    int act = stack.Pop();
                    // An activity can be pushed by several successors before it is expanded, so
                    // copies popped after it finished are dropped.
                    if (visits[act].IsVisited) continue;
                    // On the second pop, everything pushed above it (its predecessors) has
                    // finished, so it lands in the order after them.
                    if (visits[act].IsVisiting)
                    {
                        visits[act] = VisitState.Visited;
                        order?.Add(act);
                        continue;
                    }
                    visits[act] = VisitState.Visiting;
                    // It is pushed again beneath its predecessors so that it pops a second time
                    // only after they are done.
                    stack.Push(act);
                    // Non-existing activities are still marked and emitted, so the order holds
                    // every id, but they contribute no edges.
                    if (!activityExists.rawArrayUnsafe[act]) continue;
                    foreach (var rel in Helpers.GlobalNetwork.getPredecessors(network, act))
                    {
                        if (!relExists.rawArrayUnsafe[rel.id]) continue;
                        var pred = visits[rel.predActId];
                        // A Visiting predecessor is still on the current search path, so the edge
                        // closes a cycle; a self-relationship counts too. When an order is wanted,
                        // the edge is skipped and the search goes on.
                        if (pred.IsVisiting)
                        {
                            if (order == null) return true;
                        }
                        else if (pred.IsNotVisited) stack.Push(rel.predActId);
                    }
                }
            }
            // With an order list this is always reached, so cycles are reported only when order is
            // null.
            return false;
        }

        /// Whether the existing activities and relationships form a cycle.
        internal static bool analyzeScheduleChanges(Types.UnifiedNetwork network, Stack<int> stack, TypedIndexArray<VisitState> visitArray,
            TypedIndexArray<bool> activityExists, TypedIndexArray<bool> relExists) =>
            visitAll(network, stack, visitArray, activityExists, relExists, null);

        /// Every activity id, predecessors (along existing relationships) before successors.
        internal static int[] analyzeScheduleStructure(Types.UnifiedNetwork network, Stack<int> stack, TypedIndexArray<VisitState> visitArray,
            TypedIndexArray<bool> activityExists, TypedIndexArray<bool> relExists)
        {
            // Every activity id becomes Visited exactly once, so the list ends with numActivities
            // entries. For example, an A→B relationship places A before B.
            var order = new List<int>(network.numActivities);
            visitAll(network, stack, visitArray, activityExists, relExists, order);
            return order.ToArray();
        }

        /// The full WBS code of each activity's WBS node, the key the network layout orders siblings by.
        internal static TypedIndexArray<string> getWbsPathLookup(TypedIndexArray<Types.UnifiedWbsNode> wbsNodes, TypedIndexArray<int> actWbsNodes) =>
            new TypedIndexArray<string>(System.Array.ConvertAll(actWbsNodes.rawArrayUnsafe, node => wbsNodes.rawArrayUnsafe[node].fullCode));

        /// <summary>
        /// F# function object mapping an activity id to its precomputed WBS path.
        /// TreeifyFinalWbsPathKey inherits the same lookup and differs only in runtime type.
        /// </summary>
        [Serializable]
        internal class TreeifyWbsPathKey : FSharpFunc<int, string>
        {
            public TypedIndexArray<string> wbsPaths;
            internal TreeifyWbsPathKey(TypedIndexArray<string> wbsPaths) { this.wbsPaths = wbsPaths; }
            public override string Invoke(int actId) => wbsPaths.rawArrayUnsafe[actId];
        }

        [Serializable]
        internal sealed class TreeifyFinalWbsPathKey : TreeifyWbsPathKey
        {
            internal TreeifyFinalWbsPathKey(TypedIndexArray<string> wbsPaths) : base(wbsPaths) { }
        }

        /// <summary>
        /// Two-argument closure that ignores the structure and registers its index with fraction 0.
        /// </summary>
        [Serializable]
        internal sealed class InitPeriodFraction : OptimizedClosures.FSharpFunc<int, Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>, Unit>
        {
            public Dictionary<int, double> fractionCompleteByPeriod;
            internal InitPeriodFraction(Dictionary<int, double> fractionCompleteByPeriod) { this.fractionCompleteByPeriod = fractionCompleteByPeriod; }
            public override Unit Invoke(int idx, Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>> structure)
            {
                // Registering every index here makes fractionCompleteByPeriod.Count the
                // denominator used later in AnalyzeScheduleDelay.
                fractionCompleteByPeriod[idx] = 0.0;
                return null;
            }
        }

        [Serializable]
        internal sealed class ReportPeriodProgress : FSharpFunc<double, Unit>
        {
            public FSharpFunc<int, Unit> reportPercent;
            public Dictionary<int, double> fractionCompleteByPeriod;
            public double invNumPeriods;
            public int periodId;

            internal ReportPeriodProgress(FSharpFunc<int, Unit> reportPercent, Dictionary<int, double> fractionCompleteByPeriod, double invNumPeriods, int periodId)
            {
                this.reportPercent = reportPercent;
                this.fractionCompleteByPeriod = fractionCompleteByPeriod;
                this.invNumPeriods = invNumPeriods;
                this.periodId = periodId;
            }

            public override Unit Invoke(double fraction)
            {
                // The lock covers both the write and the aggregate report, so concurrent reporters
                // never see or publish a half-updated dictionary.
                lock (fractionCompleteByPeriod)
                {
                    fractionCompleteByPeriod[periodId] = fraction;
                    reportDataProcessingProgress(reportPercent, fractionCompleteByPeriod, null);
                }
                return null;
            }
        }

        /// Turns a (first snapshot, topological order, layout) triple into the ScheduleStructureInfo with that index.
        [Serializable]
        internal sealed class AnalyzeScheduleDelay : OptimizedClosures.FSharpFunc<int, Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>>, ScheduleStructure.ScheduleStructureInfo>
        {
            public FSharpFunc<int, Unit> reportPercent;
            public DiffedDataset dataset;
            public Types.UnifiedNetwork network;
            public TypedIndexArray<Types.UnifiedWbsNode> wbsNodes;
            public Dictionary<int, double> fractionCompleteByPeriod;

            internal AnalyzeScheduleDelay(FSharpFunc<int, Unit> reportPercent, DiffedDataset dataset, Types.UnifiedNetwork network,
                TypedIndexArray<Types.UnifiedWbsNode> wbsNodes, Dictionary<int, double> fractionCompleteByPeriod)
            {
                this.reportPercent = reportPercent;
                this.dataset = dataset;
                this.network = network;
                this.wbsNodes = wbsNodes;
                this.fractionCompleteByPeriod = fractionCompleteByPeriod;
            }

            public override ScheduleStructure.ScheduleStructureInfo Invoke(int id, Tuple<int, int[], FSharpValueOption<Trees.TreeifiedSchedule>> structure)
            {
                // The tuple holds the first snapshot using this structure, the activity order from
                // analyzeScheduleStructure, and the optional tree layout.
                var (firstProject, order, tree) = structure;
                var ordinals = new int[order.Length];
                // Inverts the order into positions: order [2,0,1] gives ordinals[2]=0,
                // ordinals[0]=1, ordinals[1]=2. This relies on order listing each activity id
                // exactly once.
                for (int i = 0; i < order.Length; i++) ordinals[order[i]] = i;
                // Visual data exists only when a tree layout was built. Off Windows it carries
                // null render inputs, and the activity types come from the structure's first
                // snapshot.
                var visual = tree.IsSome
                    ? FSharpValueOption<ScheduleStructure.VisualStructure>.NewValueSome(new ScheduleStructure.VisualStructure(tree.Item,
                        // the network control's render buffers are WPF (System.Windows.Point); only build them where WPF runs
                        OperatingSystem.IsWindows() ? renderTreeifiedSchedule(tree.Item, dataset.unified.snapshots.rawArrayUnsafe[firstProject].activityType) : null))
                    : FSharpValueOption<ScheduleStructure.VisualStructure>.ValueNone;
                // Marks this structure as fully processed; with four registered entries, each
                // accounts for 1.0 / 4 = 0.25 of the total.
                createPeriodReporter(reportPercent, fractionCompleteByPeriod, 1.0 / fractionCompleteByPeriod.Count, id).Invoke(1.0);
                return new ScheduleStructure.ScheduleStructureInfo(id, firstProject, visual, order, new TypedIndexArray<int>(ordinals));
            }
        }

        /// The network diagram's vertices (one per tree node, levels of effort and WBS summaries drawn as hammocks) and edges.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Da.Shared.NetworkRenderInputs renderTreeifiedSchedule(Trees.TreeifiedSchedule tree, TypedIndexArray<Primavera.ActivityType> actTypes)
        {
            // Vertices are indexed by nodeId and edges by edgeId, so those ids must lie within
            // nodes.Length and maxEdgeId. Slots with no edge stay at their default.
            var nodes = tree.nodesById.rawArrayUnsafe;
            var vertices = new Da.Shared.VertexData[nodes.Length];
            var edges = new Da.Shared.EdgeStaticData[tree.maxEdgeId + 1];
            foreach (var node in nodes)
            {
                var center = new System.Windows.Point(node.layout.x, node.layout.y);
                // A node is drawn as a hammock only when it is an activity of type level of effort
                // or WBS summary; every other node is Normal.
                bool hammock = node.nodeType is Trees.NodeType.Activity a
                    && (actTypes.rawArrayUnsafe[a.item] == Primavera.ActivityType.LevelOfEffort || actTypes.rawArrayUnsafe[a.item] == Primavera.ActivityType.WbsSummary);
                vertices[node.nodeId] = new Da.Shared.VertexData(hammock ? Da.Shared.VertexStyle.Hammock : Da.Shared.VertexStyle.Normal, center);
                // Each edge starts at its parent's center; tree edges are flagged true and
                // non-tree edges false.
                foreach (var edge in node.children) edges[edge.edgeId] = Trees.makeEdgeStaticData(edge.relId, center, edge.child, true);
                foreach (var edge in node.nonTreeChildren) edges[edge.edgeId] = Trees.makeEdgeStaticData(edge.relId, center, edge.child, false);
            }
            return new Da.Shared.NetworkRenderInputs(vertices, edges);
        }

        /// <summary>
        /// Climbs from whichever node is deeper (node1 on ties) until the ids meet. From depths 3
        /// and 1, node1 climbs twice, then the two climb in turn. Both nodes must share a root,
        /// since the climb reads parent.Item.
        /// </summary>
        internal static Types.UnifiedWbsNode getDeepestCommonWbsAncestor(Types.UnifiedWbsNode node1, Types.UnifiedWbsNode node2)
        {
            while (node1.id != node2.id)
            {
                if (node1.depth >= node2.depth) node1 = node1.parent.Item;
                else node2 = node2.parent.Item;
            }
            return node1;
        }

        /// The deepest WBS node containing both ends of every relationship.
        [Serializable]
        internal sealed class CommonAncestorOfRels : FSharpFunc<IEnumerable<Types.UnifiedRel>, int>
        {
            public TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes;
            public TypedIndexArray<int> actWbsNodes;
            internal CommonAncestorOfRels(TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, TypedIndexArray<int> actWbsNodes)
            {
                this.globalWbsNodes = globalWbsNodes;
                this.actWbsNodes = actWbsNodes;
            }
            /// <summary>
            /// Each relationship's ancestor node id from getCompleteCommonAncestor is folded
            /// pairwise into the deepest node common to all of them. Aggregate without a seed
            /// throws on an empty sequence, so at least one relationship is needed.
            /// </summary>
            public override int Invoke(IEnumerable<Types.UnifiedRel> rels) =>
                rels.Select(rel => getCompleteCommonAncestor(globalWbsNodes, actWbsNodes, rel))
                    .Aggregate((a, b) => getDeepestCommonWbsAncestor(globalWbsNodes.rawArrayUnsafe[a], globalWbsNodes.rawArrayUnsafe[b]).id);
        }

        /// The full WBS code of the activity's node.
        [Serializable]
        internal sealed class ActivityWbsDescription : FSharpFunc<int, string>
        {
            public TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes;
            public TypedIndexArray<int> actWbsNodes;
            internal ActivityWbsDescription(TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, TypedIndexArray<int> actWbsNodes)
            {
                this.globalWbsNodes = globalWbsNodes;
                this.actWbsNodes = actWbsNodes;
            }
            /// <summary>
            /// Two lookups: activity to WBS node index, then node to its fullCode.
            /// </summary>
            public override string Invoke(int actId) => globalWbsNodes.rawArrayUnsafe[actWbsNodes.rawArrayUnsafe[actId]].fullCode;
        }

        /// The full WBS code of the deepest node containing every activity of the chain.
        [Serializable]
        internal sealed class ChainDescription : FSharpFunc<Trees.ChainLink[], string>
        {
            public TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes;
            public TypedIndexArray<int> actWbsNodes;
            internal ChainDescription(TypedIndexArray<Types.UnifiedWbsNode> globalWbsNodes, TypedIndexArray<int> actWbsNodes)
            {
                this.globalWbsNodes = globalWbsNodes;
                this.actWbsNodes = actWbsNodes;
            }
            /// <summary>
            /// Folds the chain's WBS nodes to their deepest common ancestor; an empty chain makes
            /// Aggregate throw.
            /// </summary>
            public override string Invoke(Trees.ChainLink[] chain) =>
                chain.Select(link => globalWbsNodes.rawArrayUnsafe[actWbsNodes.rawArrayUnsafe[link.activityId]])
                    .Aggregate(getDeepestCommonWbsAncestor).fullCode;
        }
    }
}
