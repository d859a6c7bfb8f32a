/*
 * Merges the loaded schedules into one unified schedule plus one snapshot per schedule, all keyed
 * by shared ids. unifyDataset runs in phases: it gathers activities and relationships from every
 * schedule, orders activities in a postorder over predecessors and gives them ids through
 * handleTransferredActivity, and builds the successor view. It then folds calendars into versions
 * and processed calendars, folds WBS nodes into one tree, and finally fills each snapshot's
 * per-activity, per-relationship and per-WBS arrays by those ids. Times become whole minutes since
 * the dataset's base date, with int.MaxValue for a missing date. Progress goes 0, 20, 40, 60, then
 * per snapshot up to 100.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;
using Primavera;
using UtilFs.Collections;
using static Primavera.Scheduling.Calendars;

namespace Da
{
    public static partial class DelayCalculation
    {
        /// <summary>
        /// Floors rather than truncates, so a date 30 seconds before the base gives -1, not 0, and
        /// 90 seconds after gives 1; the cast to int assumes the span fits in int minutes.
        /// </summary>
        static int minutesSince(DateTime baseDate, DateTime date) => (int)Math.Floor((date - baseDate).TotalMinutes);

        /// <summary>
        /// int.MaxValue stands for a missing date, so comparisons and minimums treat an absent
        /// actual as later than any real one.
        /// </summary>
        static int minutesOrMax(DateTime baseDate, FSharpValueOption<DateTime> date) => date.IsSome ? minutesSince(baseDate, date.Item) : int.MaxValue;

        /// Puts the snapshots on one network: activities are the same across snapshots when their codes are, relationships when
        /// their ends and type are, calendars when their names are (a new version when their data changes) and WBS nodes when
        /// their code paths are (every project node is the root). Activity ids go predecessors first, finished activities first.
        public static UnifiedDataset unifyDataset(CancellationToken token, FSharpFunc<int, Unit> reportPercent, LoadedDataset dataset)
        {
            var sw = Stopwatch.StartNew();
            // Progress is reported at fixed stages: 0 here, 20 after the network, 40 after
            // calendars, 60 after the WBS, then spread over the snapshots.
            reportPercent.Invoke(0);
            var schedules = dataset.schedules.rawArrayUnsafe;
            var baseDate = dataset.baseDate;

            // activities and their predecessors over all snapshots
            var byCode = new Dictionary<string, UnificationActivity>();
            // Keeps activities in first-seen order, which decides the order of roots with equal
            // earliest finish in the postorder below.
            var seen = new List<UnificationActivity>();
            // Relationship identity is predecessor code, successor code and type, so the same pair
            // with two types counts as two relationships; its final size is numRels.
            var relKeys = new HashSet<(string, string, RelationshipType)>();
            foreach (var s in schedules)
            {
                var acts = s.Activities.rawArrayUnsafe;
                foreach (var a in acts)
                {
                    if (!byCode.TryGetValue(a.Code, out var ua))
                    {
                        // earliestActualFinish starts at DateTime.MaxValue so the first real
                        // actual finish always replaces it, and never-finished activities sort
                        // last.
                        ua = new UnificationActivity(a.Code, new HashSet<string>(), DateTime.MaxValue, new List<(UnificationActivity, RelationshipType)>(), VisitState.NotVisited);
                        byCode.Add(a.Code, ua);
                        seen.Add(ua);
                    }
                    // Collects every distinct name the activity has in any snapshot.
                    ua.names.Add(a.Name);
                    // Keeps the earliest actual finish the activity has in any snapshot.
                    if (a.ActualFinish.IsSome && a.ActualFinish.Item < ua.earliestActualFinish) ua.earliestActualFinish = a.ActualFinish.Item;
                }
                // Relationship ends are indexes into this snapshot's own activity array, so they
                // are turned into codes first; a relationship is added to the successor's
                // predecessor list only the first time its key is seen, so the list holds no
                // duplicates.
                foreach (var r in s.Relationships)
                    if (relKeys.Add((acts[r.Predecessor].Code, acts[r.Successor].Code, r.Type)))
                        byCode[acts[r.Successor].Code].predecessors.Add((byCode[acts[r.Predecessor].Code], r.Type));
            }
            // Cancellation is checked only between phases, never inside the loops.
            token.ThrowIfCancellationRequested();

            // postorder over predecessors, from the earliest finished activities
            var postorder = new List<UnificationActivity>(seen.Count);
            // Iterative depth-first search: an activity is popped once to mark it Visiting and
            // push it back above its predecessors, and popped again, after all of them, to append
            // it, so each activity lands after every predecessor reachable from it.
            var stack = new Stack<UnificationActivity>();
            // OrderBy is stable, so ties, including all unfinished activities at
            // DateTime.MaxValue, keep first-seen order; every seen activity is a candidate root,
            // so every one ends up in postorder.
            foreach (var root in seen.OrderBy(a => a.earliestActualFinish))
            {
                // Activities already reached from an earlier root are skipped.
                if (!root.visitState.IsNotVisited) continue;
                stack.Push(root);
                while (stack.Count > 0)
                {
                    var act = stack.Pop();
                    // An activity can be pushed twice while still NotVisited, by two successors;
                    // the later copy finds it Visited and is dropped.
                    if (act.visitState.IsVisited) continue;
                    // Second pop: all its predecessors have been handled, so it is emitted.
                    if (act.visitState.IsVisiting) { act.visitState = VisitState.Visited; postorder.Add(act); continue; }
                    act.visitState = VisitState.Visiting;
                    stack.Push(act);
                    // Pushing in reverse order makes the first predecessor pop first; a
                    // predecessor that is Visiting, on the current path, is not pushed, so a cycle
                    // stops there instead of looping.
                    for (int i = act.predecessors.Count - 1; i >= 0; i--)
                        if (act.predecessors[i].Item1.visitState.IsNotVisited) stack.Push(act.predecessors[i].Item1);
                }
            }

            // numActs equals seen.Count because every activity is appended exactly once.
            int numActs = postorder.Count, numRels = relKeys.Count;
            var activityNames = new Primavera.Helpers.AutoIncrementDictionary<ValueTuple<int, string>>();
            var actIdByCode = new Dictionary<string, int>();
            var relIdByActs = new Dictionary<ValueTuple<int, int, RelationshipType>, int>();
            var predRels = new Types.UnifiedRel[numRels];
            var predHandles = new Types.RelsHandle[numActs];
            var deferred = new List<ValueTuple<int, string, int, RelationshipType>>();
            var actCodes = new string[numActs];
            // The id counters are refs so handleTransferredActivity can advance them across calls.
            FSharpRef<int> nextActId = new FSharpRef<int>(0), nextRelId = new FSharpRef<int>(0);
            foreach (var act in postorder)
                handleTransferredActivity(activityNames, actIdByCode, relIdByActs, predRels, predHandles, deferred, actCodes, nextActId, nextRelId, act);
            // Deferred relationships name their predecessor by code; they are resolved here, once
            // every activity has an id in actIdByCode, and fill the remaining slots of predRels.
            foreach (var (relId, predCode, succId, relType) in deferred)
            {
                int predId = actIdByCode[predCode];
                relIdByActs.Add((predId, succId, relType), relId);
                predRels[relId] = new Types.UnifiedRel(relId, predId, succId, relType);
            }
            // Activity ids are positions in postorder; names are interned per activity as (id,
            // name), so two activities with the same name get different name ids.
            var firstNames = postorder.Select((act, id) => activityNames.GetOrIncrement((id, act.names.First()))).ToArray();
            // Sorting by predecessor id, then by relationship id, makes each activity's outgoing
            // relationships one contiguous run.
            var succRels = predRels.OrderBy(r => r.predActId).ThenBy(r => r.id).ToArray();
            var relIdToSuccIdx = new int[numRels];
            // Inverse of that order: the position in succRels of each relationship id.
            for (int i = 0; i < succRels.Length; i++) relIdToSuccIdx[succRels[i].id] = i;
            var succHandles = new Types.RelsHandle[numActs];
            // One pass over the sorted runs gives each activity its start and count; for
            // predecessor ids [0, 0, 2], activity 0 gets (0, 2), activity 1 gets (2, 0) and
            // activity 2 gets (2, 1).
            for (int i = 0, a = 0; a < numActs; a++)
            {
                int start = i;
                while (i < succRels.Length && succRels[i].predActId == a) i++;
                succHandles[a] = new Types.RelsHandle(start, i - start);
            }
            var network = new Types.UnifiedNetwork(numActs, numRels, new TypedIndexArray<Types.UnifiedRel>(predRels), new TypedIndexArray<Types.UnifiedRel>(predRels),
                succRels, new TypedIndexArray<int>(relIdToSuccIdx), new TypedIndexArray<Types.RelsHandle>(predHandles), new TypedIndexArray<Types.RelsHandle>(succHandles),
                new TypedIndexArray<string>(actCodes), actIdByCode, new TypedIndexArray<string>(activityNames.Keys.Select(k => k.Item2).ToArray()),
                new TypedIndexArray<int>(firstNames));
            reportPercent.Invoke(20);

            // calendars: one per name, a version per distinct data, a processed calendar per distinct data
            var calIds = new Primavera.Helpers.AutoIncrementDictionary<string>();
            // A calendar gets a new version only when its data or its conversion factors differ
            // from every earlier version under the same name.
            var versionIds = new Primavera.Helpers.AutoIncrementDictionary<ValueTuple<int, string, TimeConversionFactors>>();
            // Processed calendars are shared by data alone, so two names, or two versions
            // differing only in conversion factors, with identical data share one
            // ProcessedCalendar.
            var processedIds = new Primavera.Helpers.AutoIncrementDictionary<string>();
            var versions = new List<Types.UnifiedCalendarVersion>();
            var processed = new List<ProcessedCalendar>();
            var snapshotCalIds = new int[schedules.Length][];
            var snapshotVersions = new Dictionary<int, int>[schedules.Length];
            for (int p = 0; p < schedules.Length; p++)
            {
                var cals = schedules[p].Calendars.rawArrayUnsafe;
                snapshotCalIds[p] = new int[cals.Length];
                snapshotVersions[p] = new Dictionary<int, int>();
                for (int c = 0; c < cals.Length; c++)
                {
                    var cal = cals[c];
                    int calId = snapshotCalIds[p][c] = calIds.GetOrIncrement(cal.Name);
                    int versionId = versionIds.GetOrIncrement((calId, cal.Data, cal.ConversionFactors));
                    // A new key gets the next id, which equals versions.Count, so this branch runs
                    // once per version, in the snapshot where it first appears.
                    if (versionId == versions.Count)
                    {
                        int processedId = processedIds.GetOrIncrement(cal.Data);
                        if (processedId == processed.Count) processed.Add(new ProcessedCalendar(cal, baseDate));
                        // The label names the project and data date of the snapshot where the
                        // version first appears, and p records that snapshot.
                        versions.Add(new Types.UnifiedCalendarVersion(versionId, calId, processedId,
                            $"{cal.Name} ({dataset.projectInfos.rawArrayUnsafe[p].ProjectName} {schedules[p].DataDate:yyyy-MM-dd})", cal.Name, cal.ConversionFactors, p));
                    }
                    // If a snapshot holds two calendars with the same name, the later one decides
                    // that snapshot's version.
                    snapshotVersions[p][calId] = versionId;
                }
            }
            // Each calendar's versions are listed in creation order, so the first is the one from
            // the earliest snapshot that had it.
            var calendars = calIds.Keys.Select((name, id) => new Types.UnifiedCalendar(id, name,
                new TypedIndexArray<int>(versions.Where(v => v.calId == id).Select(v => v.id).ToArray()))).ToArray();
            // a calendar a snapshot lacks keeps its latest earlier version (or its first one)
            var snapshotCalendarVersions = new Types.UnifiedCalendarVersion[schedules.Length][];
            // Starting from each calendar's first version gives snapshots before a calendar
            // appears that first version.
            var current = calendars.Select(c => versions[c.versions.rawArrayUnsafe[0]]).ToArray();
            // Carries versions forward: with X at v0 in snapshot 1 and v1 in snapshot 3, snapshots
            // 0 to 2 get v0 and snapshots 3 and 4 get v1, even if snapshot 4 lacks X.
            for (int p = 0; p < schedules.Length; p++)
            {
                foreach (var kv in snapshotVersions[p]) current[kv.Key] = versions[kv.Value];
                // Cloned so later updates to current leave earlier snapshots' arrays unchanged.
                snapshotCalendarVersions[p] = (Types.UnifiedCalendarVersion[])current.Clone();
            }
            token.ThrowIfCancellationRequested();
            reportPercent.Invoke(40);

            // WBS: nodes by code path under one root
            var wbsIds = new Dictionary<(int, string), int>();
            // The single root takes the code of the first root node any snapshot has, or "" when
            // none has one.
            var wbsCodes = new List<string> { schedules.Select(s => s.WbsNodes.rawArrayUnsafe.FirstOrDefault(n => n.Parent < 0)?.Code).FirstOrDefault(c => c != null) ?? "" };
            var wbsParents = new List<int> { -1 };
            // The root's own code is left out of full codes, so root P, child A and grandchild B
            // give full codes "A" and "A.B".
            var wbsFullCodes = new List<string> { "" };
            var wbsNames = new Primavera.Helpers.AutoIncrementDictionary<ValueTuple<int, string>>();
            // -1 marks a node whose first name has not been seen yet.
            var initialWbsNames = new List<int> { -1 };
            var snapshotWbs = new int[schedules.Length][];
            for (int p = 0; p < schedules.Length; p++)
            {
                var nodes = schedules[p].WbsNodes.rawArrayUnsafe;
                var map = snapshotWbs[p] = Enumerable.Repeat(-1, nodes.Length).ToArray();
                // Memoized recursion from a node up to its root: every snapshot root maps to 0,
                // and a child is found or created under its parent's unified id, so a parent
                // always gets a lower id than its children.
                int Unify(int n)
                {
                    if (map[n] >= 0) return map[n];
                    var node = nodes[n];
                    if (node.Parent < 0) return map[n] = 0;
                    int parent = Unify(node.Parent);
                    if (!wbsIds.TryGetValue((parent, node.Code), out int id))
                    {
                        wbsIds.Add((parent, node.Code), id = wbsCodes.Count);
                        wbsCodes.Add(node.Code); wbsParents.Add(parent); initialWbsNames.Add(-1);
                        wbsFullCodes.Add(parent == 0 ? node.Code : wbsFullCodes[parent] + "." + node.Code);
                    }
                    return map[n] = id;
                }
                for (int n = 0; n < nodes.Length; n++)
                {
                    int id = Unify(n);
                    // The first name seen for a node becomes its initial name; later names are
                    // interned but leave it unchanged.
                    int nameId = wbsNames.GetOrIncrement((id, nodes[n].Name));
                    if (initialWbsNames[id] < 0) initialWbsNames[id] = nameId;
                }
            }
            // Only runs when no snapshot has any WBS node, because snapshot roots are named
            // through Unify's mapping to 0.
            if (initialWbsNames[0] < 0) initialWbsNames[0] = wbsNames.GetOrIncrement((0, ""));
            int numWbs = wbsCodes.Count;
            var wbsNodes = new Types.UnifiedWbsNode[numWbs];
            var wbsChildren = Enumerable.Range(0, numWbs).Select(_ => new List<Types.UnifiedWbsNode>()).ToArray();
            for (int w = 0; w < numWbs; w++) // parents get lower ids than their children
            {
                // Safe to index wbsNodes at the parent because parents have lower ids and are
                // built first.
                var parent = wbsParents[w] < 0 ? FSharpValueOption<Types.UnifiedWbsNode>.ValueNone : FSharpValueOption<Types.UnifiedWbsNode>.NewValueSome(wbsNodes[wbsParents[w]]);
                wbsNodes[w] = new Types.UnifiedWbsNode(w, wbsCodes[w], wbsFullCodes[w], initialWbsNames[w], parent.IsSome ? parent.Item.depth + 1 : 0, parent, wbsChildren[w]);
                if (parent.IsSome) wbsChildren[parent.Item.id].Add(wbsNodes[w]);
            }
            var postorderedNodes = new List<int>(numWbs);
            // Recursive postorder puts children before their parent and ends with the root; every
            // node hangs from the root, so every node is listed.
            void Postorder(Types.UnifiedWbsNode node) { foreach (var child in node.children) Postorder(child); postorderedNodes.Add(node.id); }
            Postorder(wbsNodes[0]);
            var wbs = new Types.UnifiedWbs(new TypedIndexArray<Types.UnifiedWbsNode>(wbsNodes), postorderedNodes.ToArray(), wbsNodes[0],
                new TypedIndexArray<string>(wbsNames.Keys.Select(k => k.Item2).ToArray()));
            var schedule = new Types.UnifiedSchedule<ProcessedCalendar>(baseDate, network,
                new Types.UnifiedCalendars<ProcessedCalendar>(new TypedIndexArray<Types.UnifiedCalendar>(calendars),
                    new TypedIndexArray<Types.UnifiedCalendarVersion>(versions.ToArray()), new TypedIndexArray<ProcessedCalendar>(processed.ToArray())), wbs);
            reportPercent.Invoke(60);

            // one snapshot per schedule
            var snapshots = new Types.ScheduleSnapshot[schedules.Length];
            // Every per-snapshot array is indexed by unified activity, relationship or WBS id;
            // entries for items this snapshot lacks keep their defaults.
            for (int p = 0; p < schedules.Length; p++)
            {
                token.ThrowIfCancellationRequested();
                var s = schedules[p];
                var exists = new bool[numActs];
                var calendarId = new int[numActs];
                var types = new ActivityType[numActs];
                // Activities missing from this snapshot keep As Soon As Possible, no actuals
                // (int.MaxValue), calendar 0 and their first name.
                var constraints = Enumerable.Repeat(ActivityConstraint.AsSoonAsPossible, numActs).ToArray();
                var calculationConstraints = new int[numActs];
                var remaining = new int[numActs];
                var actualStarts = Enumerable.Repeat(int.MaxValue, numActs).ToArray();
                var actualFinishes = Enumerable.Repeat(int.MaxValue, numActs).ToArray();
                var actWbs = new int[numActs];
                var names = (int[])firstNames.Clone();
                var suspendResume = new Dictionary<int, ValueTuple<int, int>>();
                var alap = new List<int>();
                foreach (var act in s.Activities)
                {
                    int a = actIdByCode[act.Code];
                    exists[a] = true;
                    // An activity without a calendar, index below 0, gets unified calendar 0; the
                    // version actually used comes from this snapshot's calendar versions.
                    calendarId[a] = act.Calendar >= 0 ? snapshotCalIds[p][act.Calendar] : 0;
                    types[a] = act.ActivityType;
                    constraints[a] = act.Constraint;
                    calculationConstraints[a] = Primavera.Helpers.mapActivityConstraint(baseDate, act.Constraint);
                    remaining[a] = act.RemainingDuration;
                    actualStarts[a] = minutesOrMax(baseDate, act.ActualStart);
                    actualFinishes[a] = minutesOrMax(baseDate, act.ActualFinish);
                    actWbs[a] = act.Wbs >= 0 ? snapshotWbs[p][act.Wbs] : 0;
                    names[a] = activityNames.GetOrIncrement((a, act.Name));
                    // Suspension is kept only for started, unfinished activities; a missing resume
                    // date becomes int.MinValue.
                    if (act.SuspendDate.IsSome && actualStarts[a] != int.MaxValue && actualFinishes[a] == int.MaxValue)
                        suspendResume[a] = (minutesSince(baseDate, act.SuspendDate.Item), act.ResumeDate.IsSome ? minutesSince(baseDate, act.ResumeDate.Item) : int.MinValue);
                    if (act.Constraint.IsAsLateAsPossible) alap.Add(a);
                }
                var relExists = new bool[numRels];
                var lags = new int[numRels];
                var acts = s.Activities.rawArrayUnsafe;
                foreach (var r in s.Relationships)
                {
                    // Every relationship was registered in the first phase, so this lookup finds
                    // an id for each one in the snapshot.
                    int relId = relIdByActs[(actIdByCode[acts[r.Predecessor].Code], actIdByCode[acts[r.Successor].Code], r.Type)];
                    relExists[relId] = true;
                    lags[relId] = r.Lag;
                }
                var wbsExists = new bool[numWbs];
                // Nodes start with their initial names and take this snapshot's names where it has
                // them; the root always exists.
                var wbsNodeNames = wbsNodes.Select(n => n.initialName).ToArray();
                wbsExists[0] = true;
                var nodes = s.WbsNodes.rawArrayUnsafe;
                for (int n = 0; n < nodes.Length; n++)
                {
                    int w = snapshotWbs[p][n];
                    wbsExists[w] = true;
                    wbsNodeNames[w] = wbsNames.GetOrIncrement((w, nodes[n].Name));
                }
                snapshots[p] = new Types.ScheduleSnapshot(p, dataset.projectInfos.rawArrayUnsafe[p], dataset.snapshotIds.rawArrayUnsafe[p], minutesSince(baseDate, s.DataDate),
                    s.ScheduledFinish.IsSome ? FSharpValueOption<int>.NewValueSome(minutesSince(baseDate, s.ScheduledFinish.Item)) : FSharpValueOption<int>.ValueNone,
                    new TypedIndexArray<bool>(wbsExists), new TypedIndexArray<int>(wbsNodeNames), new TypedIndexArray<Types.UnifiedCalendarVersion>(snapshotCalendarVersions[p]),
                    new TypedIndexArray<bool>(exists), new TypedIndexArray<int>(calendarId), new TypedIndexArray<ActivityType>(types),
                    new TypedIndexArray<ActivityConstraint>(constraints), new TypedIndexArray<int>(calculationConstraints), new TypedIndexArray<int>(remaining),
                    new TypedIndexArray<int>(actualStarts), new TypedIndexArray<int>(actualFinishes), new TypedIndexArray<int>(actWbs), new TypedIndexArray<int>(names),
                    suspendResume, alap.ToArray(), new TypedIndexArray<bool>(relExists), new TypedIndexArray<int>(lags));
                // Integer division: with 3 snapshots this reports 73, 86 and 100.
                reportPercent.Invoke(60 + 40 * (p + 1) / schedules.Length);
            }
            return new UnifiedDataset(schedule, new TypedIndexArray<Types.ScheduleSnapshot>(snapshots), sw.Elapsed);
        }
    }
}
