/*
 * Holds the timeline's row helpers: one method adds a schedule-revision group row to the list-box
 * buffer, and several small function objects test or map TimelineNode values. Two lazy sequences
 * list the rows that are visible to a SuperListBoxController. VisibleChildrenSequence yields a
 * node's child rows, or the node alone when it has no children or is collapsed.
 * FollowingSiblingsSequence yields every row after a node, climbing through its ancestors. Both
 * sequences expand each sibling through ThisAndPartitionSameYearSiblings and resume through an
 * integer state field between calls to GenerateNext. Close disposes any open enumerators, inner
 * ones first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using UtilFs.Collections;

namespace Da
{
    public static partial class TimelineModule
    {
        /// <summary>
        /// Appends one header row for a schedule-revision group to addToListBoxBuf. The row's width
        /// and column headers depend on the group's revision kind, and the row is keyed by the
        /// group's columnHeaderNodeId and the node's id.
        /// </summary>
        internal static void AddScheduleRevisionGroupToListBox(TimelineNode node, TimelineNodeType nodeType, Unit unit)
        {
            // This is a direct cast, so any other node type throws InvalidCastException; callers
            // must pass a ScheduleRevisionGroup node.
            var scheduleRevisionGroupProps = ((TimelineNodeType.ScheduleRevisionGroup)nodeType).Item;
            // Chooses a width and header value for each kind. Both structure kinds share
            // networkRevisedHeaders at 1000, and seven activity-level kinds share
            // activityFloatBeforeAndAfterHeaders at 660. CalendarEditedKind gets an empty header
            // at 800. WBS node additions or removals get a single "wbs node" column at 905, and
            // every other kind gets the same column at 900. The header slot is typed object
            // because the cases mix header objects and a plain string.
            var widthAndHeaders =
                scheduleRevisionGroupProps.revisionKind.Tag switch
                {
                    SyntheticEventKind.Tags.StructureChangedKind => new ValueTuple<int?, object>(1000, networkRevisedHeaders),
                    SyntheticEventKind.Tags.StructureInvertedKind => new ValueTuple<int?, object>(1000, networkRevisedHeaders),
                    SyntheticEventKind.Tags.CalendarEditedKind => new ValueTuple<int?, object>(800, ""),
                    SyntheticEventKind.Tags.CalendarReassignedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.ActivityTypeChangedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.ConstraintChangedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.ActualStartImproperlyChangedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.ActualFinishImproperlyChangedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.ForecastDurationChangedKind => new ValueTuple<int?, object>(700, forecastDurationChangedHeaders),
                    SyntheticEventKind.Tags.SuspendResumeChangedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.ActivityWbsNodeChangedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.ActivityNameChangedKind => new ValueTuple<int?, object>(660, activityFloatBeforeAndAfterHeaders),
                    SyntheticEventKind.Tags.LagChangedKind => new ValueTuple<int?, object>(1100, lagRevisedHeaders),
                    SyntheticEventKind.Tags.WbsNodeAddedOrRemovedKind => new ValueTuple<int?, object>(905, new ColumnHeaderInfo<string, string>("wbs node", "The WBS code and (changed) name. Drag the left border of the Timeline pane to increase the amount of visible text.")),
                    _ => new ValueTuple<int?, object>(900, new ColumnHeaderInfo<string, string>("wbs node", "The WBS code and (changed) name. Drag the left border of the Timeline pane to increase the amount of visible text."))
                };
            var width = widthAndHeaders.Item1;
            // For example, a LagChangedKind group gives width 1100 and lagRevisedHeaders.
            var headers = widthAndHeaders.Item2;
            if (width == null) { return; }
            // The five trailing false arguments are passed unchanged for every revision kind.
            addToListBoxBuf.Add(new Controls.SuperListBoxItem(
                scheduleRevisionGroupProps.columnHeaderNodeId, headers, node.id,
                width.Value,
                false, false, false, false, false
                ));
        }

        /// <summary>
        /// A two-argument predicate over simulation event partitions. It is true only when the
        /// first event of each partition is a progress event and both partitions start in the same
        /// Sunday-based calendar week.
        /// </summary>
        [Serializable]
        internal sealed class SameWeekProgressEvents : OptimizedClosures.FSharpFunc<SimulationEventPartition, SimulationEventPartition, bool>
        {
            /// <summary>
            /// Reference date. A partition's start is added to it as a number of minutes to get a
            /// calendar time.
            /// </summary>
            public DateTime baseDate;

            /// <summary>
            /// Holds the events that the partitions' firstIdx values index into.
            /// </summary>
            public Simulation.DiffSimulation simulation;

            [DebuggerNonUserCode]
            internal SameWeekProgressEvents(DateTime baseDate, Simulation.DiffSimulation simulation)
            {
                this.baseDate = baseDate;
                this.simulation = simulation;
            }

            /// <summary>
            /// Uses evt1.firstIdx and evt2.firstIdx as raw indexes into simulation.events, with no
            /// bounds check beyond the array's own.
            /// </summary>
            public override bool Invoke(SimulationEventPartition evt1, SimulationEventPartition evt2)
            {
                TypedIndexArray<Simulation.SimulationEvent> simulationEvents = simulation.events;
                // Each start is converted to baseDate plus start minutes, truncated to midnight,
                // and then moved back by its DayOfWeek number, where Sunday is 0. This gives the
                // Sunday that opens its week. For example, a Wednesday moves back 3 days and the
                // following Saturday moves back 6, so both land on the same Sunday and match. The
                // next Sunday moves back 0 and does not match. The && operator short-circuits, so
                // the week is compared only when both events are progress events.
                return isProgressEvent(simulationEvents.rawArrayUnsafe[evt1.firstIdx]) && isProgressEvent(simulationEvents.rawArrayUnsafe[evt2.firstIdx]) && DateTime.Equals(baseDate.AddMinutes(evt1.start).Date.AddDays(-((int)baseDate.AddMinutes(evt1.start).DayOfWeek)), baseDate.AddMinutes(evt2.start).Date.AddDays(-((int)baseDate.AddMinutes(evt2.start).DayOfWeek)));
            }
        }

        /// <summary>
        /// Node predicate that captures an instant and defers to containsInstantInclusive.
        /// ContainsInstantFilter2 through ContainsInstantFilter6 have the same body and differ only
        /// by name.
        /// </summary>
        [Serializable]
        internal sealed class ContainsInstantFilter1 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal ContainsInstantFilter1(int instant)
            {
                this.instant = instant;
            }

            /// <summary>
            /// Returns whatever containsInstantInclusive reports for the captured instant and this
            /// node.
            /// </summary>
            public override bool Invoke(TimelineNode node)
            {
                return containsInstantInclusive(instant, node);
            }
        }

        [Serializable]
        internal sealed class ContainsInstantFilter2 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal ContainsInstantFilter2(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                return containsInstantInclusive(instant, node);
            }
        }

        [Serializable]
        internal sealed class ContainsInstantFilter3 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal ContainsInstantFilter3(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                return containsInstantInclusive(instant, node);
            }
        }

        [Serializable]
        internal sealed class ContainsInstantFilter4 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal ContainsInstantFilter4(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                return containsInstantInclusive(instant, node);
            }
        }

        /// <summary>
        /// Node predicate that matches schedule-revised-event nodes belonging to the captured
        /// batch.
        /// </summary>
        [Serializable]
        internal sealed class BatchFilter : FSharpFunc<TimelineNode, bool>
        {
            public int batchId;

            [DebuggerNonUserCode]
            internal BatchFilter(int batchId)
            {
                this.batchId = batchId;
            }

            public override bool Invoke(TimelineNode node)
            {
                // The type test uses "as", so a node of another kind does not match here and falls
                // through.
                var scheduleRevisedEvent = node.nodeType as TimelineNodeType.ScheduleRevisedEvent;
                if (scheduleRevisedEvent != null)
                {
                    return scheduleRevisedEvent.Item.batchId == batchId;
                }
                // Any node that is not a ScheduleRevisedEvent throws rather than returning false,
                // so this filter may only be applied to lists made up entirely of revised-event
                // nodes.
                throw new Exception("impossible");
            }
        }

        [Serializable]
        internal sealed class ContainsInstantFilter5 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal ContainsInstantFilter5(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                return containsInstantInclusive(instant, node);
            }
        }

        /// <summary>
        /// Node predicate that is true only for schedule-revised-event nodes whose simulation
        /// partition starts exactly at the captured instant. RevisedEventAtInstantFilter2 through
        /// RevisedEventAtInstantFilter4 are identical.
        /// </summary>
        [Serializable]
        internal sealed class RevisedEventAtInstantFilter1 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal RevisedEventAtInstantFilter1(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                var scheduleRevisedEvent = node.nodeType as TimelineNodeType.ScheduleRevisedEvent;
                // Unlike BatchFilter, a node of any other type simply gives false, so this filter
                // can run over mixed node lists.
                return scheduleRevisedEvent != null && scheduleRevisedEvent.Item.simulationPartition.start == instant;
            }
        }

        [Serializable]
        internal sealed class RevisedEventAtInstantFilter2 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal RevisedEventAtInstantFilter2(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                var scheduleRevisedEvent = node.nodeType as TimelineNodeType.ScheduleRevisedEvent;
                return scheduleRevisedEvent != null && scheduleRevisedEvent.Item.simulationPartition.start == instant;
            }
        }

        [Serializable]
        internal sealed class ContainsInstantFilter6 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal ContainsInstantFilter6(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                return containsInstantInclusive(instant, node);
            }
        }

        [Serializable]
        internal sealed class RevisedEventAtInstantFilter3 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal RevisedEventAtInstantFilter3(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                var scheduleRevisedEvent = node.nodeType as TimelineNodeType.ScheduleRevisedEvent;
                return scheduleRevisedEvent != null && scheduleRevisedEvent.Item.simulationPartition.start == instant;
            }
        }

        [Serializable]
        internal sealed class RevisedEventAtInstantFilter4 : FSharpFunc<TimelineNode, bool>
        {
            public int instant;

            [DebuggerNonUserCode]
            internal RevisedEventAtInstantFilter4(int instant)
            {
                this.instant = instant;
            }

            public override bool Invoke(TimelineNode node)
            {
                var scheduleRevisedEvent = node.nodeType as TimelineNodeType.ScheduleRevisedEvent;
                return scheduleRevisedEvent != null && scheduleRevisedEvent.Item.simulationPartition.start == instant;
            }
        }

        /// <summary>
        /// Node-to-option mapping that captures one annotated revision. It suits a choose-style
        /// pass, where only nodes that yield ValueSome are kept.
        /// </summary>
        [Serializable]
        internal sealed class RevisionNodeChooser : FSharpFunc<TimelineNode, FSharpValueOption<TimelineNode>>
        {
            public AnnotatedSyntheticEvent revision;

            [DebuggerNonUserCode]
            internal RevisionNodeChooser(AnnotatedSyntheticEvent revision)
            {
                this.revision = revision;
            }

            public override FSharpValueOption<TimelineNode> Invoke(TimelineNode node)
            {
                // The result, ValueSome or ValueNone, comes entirely from
                // getScheduleRevisionNodeWithKindAndTarget for this revision and node.
                return getScheduleRevisionNodeWithKindAndTarget(revision, node);
            }
        }

        /// <summary>
        /// Node predicate that matches schedule-revision-group nodes of one captured revision kind.
        /// </summary>
        [Serializable]
        internal sealed class RevisionGroupKindFilter : FSharpFunc<TimelineNode, bool>
        {
            public SyntheticEventKind kind;

            [DebuggerNonUserCode]
            internal RevisionGroupKindFilter(SyntheticEventKind kind)
            {
                this.kind = kind;
            }

            public override bool Invoke(TimelineNode node)
            {
                var scheduleRevisionGroup = node.nodeType as TimelineNodeType.ScheduleRevisionGroup;
                // The kinds are compared with F# generic equality, so two kind values match when
                // they are structurally equal, not only when they are the same reference.
                return scheduleRevisionGroup != null && scheduleRevisionGroup.Item.revisionKind.Equals(kind, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// A lazy, restartable sequence of the rows shown under a node. If the node has no children
        /// or is collapsed in the list box, it yields the node itself. Otherwise it yields the rows
        /// of each child in child order, and the node itself is not yielded.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VisibleChildrenSequence : GeneratedSequenceBase<TimelineNode>
        {
            /// <summary>
            /// Supplies the collapsed state that decides whether children are listed.
            /// </summary>
            public Controls.SuperListBoxController listBox;

            public TimelineNode node;

            /// <summary>
            /// Enumerator over node.childNodes. It is live only in states 2 through 4.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<TimelineNode> childEnumerator;

            /// <summary>
            /// Enumerator over the rows for the current child. It is live only in states 3 and 4.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<TimelineNode> childRowEnumerator;

            /// <summary>
            /// Resume point. 0 means not started, 1 means the node itself was just yielded, 2 means
            /// advancing to the next child, 3 or 4 means yielding the current child's rows, and 5
            /// means finished.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TimelineNode current;

            public VisibleChildrenSequence(Controls.SuperListBoxController listBox, TimelineNode node, IEnumerator<TimelineNode> childEnumerator, IEnumerator<TimelineNode> childRowEnumerator, int state, TimelineNode current)
            {
                this.listBox = listBox;
                this.node = node;
                this.childEnumerator = childEnumerator;
                this.childRowEnumerator = childRowEnumerator;
                this.state = state;
                this.current = current;
            }

            /// <summary>
            /// Runs until it has a value to yield, then returns 1 with that value in current. It
            /// returns 0 once the sequence has ended, and never hands off to another sequence.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<TimelineNode> next)
            {
                while (true)
                {
                    switch (state)
                    {
                        case 0:
                            // Collapse is checked only when iteration begins, so a collapse
                            // toggled mid-enumeration is not seen until a fresh enumerator is
                            // made.
                            if (node.childNodes.Count == 0 || listBox.GetIsCollapsed(node.id))
                            {
                                state = 1;
                                current = node;
                                return 1;
                            }
                            childEnumerator = node.childNodes.GetEnumerator();
                            state = 2;
                            break;
                        // After the node itself has been yielded, the sequence goes straight to
                        // the end state.
                        case 1:
                            state = 5;
                            break;
                        case 2:
                            if (childEnumerator.MoveNext())
                            {
                                TimelineNode child = childEnumerator.Current;
                                // Each child adds all the rows produced by
                                // ThisAndPartitionSameYearSiblings for it, not just a single row.
                                childRowEnumerator = ThisAndPartitionSameYearSiblings(listBox, child).GetEnumerator();
                                state = 3;
                            }
                            else
                            {
                                state = 5;
                                // The children enumerator is disposed and cleared as soon as it
                                // runs out, so Close has nothing left to release.
                                LanguagePrimitives.IntrinsicFunctions.Dispose(childEnumerator);
                                childEnumerator = null;
                            }
                            break;
                        case 3:
                        case 4:
                            // States 3 and 4 behave the same. State 4 only records that a value
                            // was yielded, so the next call resumes here.
                            if (childRowEnumerator.MoveNext())
                            {
                                TimelineNode sibling = childRowEnumerator.Current;
                                state = 4;
                                current = sibling;
                                return 1;
                            }
                            state = 2;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(childRowEnumerator);
                            childRowEnumerator = null;
                            break;
                        // State 5, and any unexpected value, ends the sequence and clears the last
                        // yielded value.
                        default:
                            current = null;
                            return 0;
                    }
                }
            }

            /// <summary>
            /// Disposes whichever enumerators are open for the current state, the child-row one
            /// before the children one. The state is advanced before each dispose, so a dispose
            /// that throws is not retried.
            /// </summary>
            public override void Close()
            {
                Exception ex = null;
                while (state != 5)
                {
                    try
                    {
                        switch (state)
                        {
                            case 3:
                            case 4:
                                // State 2 is set before disposing the row enumerator, and state 5
                                // before disposing the children enumerator. If either dispose
                                // throws, the loop moves on with the next state.
                                state = 2;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(childRowEnumerator);
                                state = 5;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(childEnumerator);
                                break;
                            case 2:
                                state = 5;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(childEnumerator);
                                break;
                        }
                        state = 5;
                        current = null;
                    }
                    catch (Exception ex2)
                    {
                        object obj = ex2;
                        // Exceptions that do not derive from Exception are unwrapped to their
                        // wrapped object so that they can be rethrown as themselves.
                        if (obj is RuntimeWrappedException)
                        {
                            obj = ((RuntimeWrappedException)obj).WrappedException;
                        }
                        ex = (Exception)obj;
                    }
                }
                // Only the last captured exception is rethrown, and only after every enumerator
                // has had its dispose attempt.
                if (ex != null)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Reports whether Close has anything to release. This is true in states 2 through 4,
            /// while enumerators may be held.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return state switch
                    {
                        2 or 3 or 4 => true,
                        _ => false,
                    };
                }
            }

            [DebuggerNonUserCode]
            public override TimelineNode LastGenerated
            {
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Every new enumeration starts in state 0 with no enumerators, so one instance can be
            /// enumerated repeatedly without sharing cursors.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<TimelineNode> GetFreshEnumerator()
            {
                return new VisibleChildrenSequence(listBox, node, null, null, 0, null);
            }
        }

        /// <summary>
        /// A lazy sequence of all rows that follow a node in display order. It yields the node's
        /// later siblings, and optionally the node itself, then continues with the siblings that
        /// follow each ancestor up the tree. A node with no parent is treated as a period root, and
        /// the sequence yields the roots from its index onward in timeline.periodRoots.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FollowingSiblingsSequence : GeneratedSequenceBase<TimelineNode>
        {
            public Timeline timeline;

            public Controls.SuperListBoxController listBox;

            /// <summary>
            /// When true, the range starts at the node's own siblingIndex instead of the next one.
            /// It applies only at this level, because the recursive step for the parent always
            /// passes false.
            /// </summary>
            public bool includeSelf;

            public TimelineNode node;

            /// <summary>
            /// Set from node.parentNode in state 0, and cleared in state 4 after the hand-off to
            /// the parent level.
            /// </summary>
            public TimelineNode parent;

            /// <summary>
            /// Enumerator over sibling indexes under the parent. It is live in states 1 through 3.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<int> siblingIndexEnumerator;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<TimelineNode> siblingRowEnumerator;

            /// <summary>
            /// Enumerator over period-root indexes, used only when the node has no parent. It is
            /// live in states 5 through 7.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<int> rootIndexEnumerator;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<TimelineNode> rootRowEnumerator;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TimelineNode current;

            public FollowingSiblingsSequence(Timeline timeline, Controls.SuperListBoxController listBox, bool includeSelf, TimelineNode node, TimelineNode parent, IEnumerator<int> siblingIndexEnumerator, IEnumerator<TimelineNode> siblingRowEnumerator, IEnumerator<int> rootIndexEnumerator, IEnumerator<TimelineNode> rootRowEnumerator, int state, TimelineNode current)
            {
                this.timeline = timeline;
                this.listBox = listBox;
                this.includeSelf = includeSelf;
                this.node = node;
                this.parent = parent;
                this.siblingIndexEnumerator = siblingIndexEnumerator;
                this.siblingRowEnumerator = siblingRowEnumerator;
                this.rootIndexEnumerator = rootIndexEnumerator;
                this.rootRowEnumerator = rootRowEnumerator;
                this.state = state;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 to yield current and 0 when finished. It returns 2 after putting the
            /// parent-level FollowingSiblings sequence into next, which hands the rest of the
            /// enumeration over to it.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<TimelineNode> next)
            {
                while (true)
                {
                    switch (state)
                    {
                        case 0:
                            {
                                var parentOption = node.parentNode;
                                if (parentOption.IsSome)
                                {
                                    parent = parentOption.Value;
                                    // When some ancestor is collapsed, the node's siblings are
                                    // hidden, so they are skipped and the walk goes straight to
                                    // whatever follows the parent.
                                    if (listBox.HasCollapsedAncestor(node.id))
                                    {
                                        state = 4;
                                        next = FollowingSiblings(timeline, listBox, false, parent);
                                        return 2;
                                    }
                                    // Indexes run from the start index up to the last child, in
                                    // steps of 1. For example, with siblingIndex 2 among 5
                                    // children, includeSelf false gives 3 and 4, and true gives 2,
                                    // 3 and 4. With siblingIndex 4 and includeSelf false, the
                                    // range 5..4 is empty, so the walk moves straight to the
                                    // parent level.
                                    siblingIndexEnumerator = Operators.OperatorIntrinsics.RangeInt32(includeSelf ? node.siblingIndex : (node.siblingIndex + 1), 1, parent.childNodes.Count - 1).GetEnumerator();
                                    state = 1;
                                }
                                else
                                {
                                    // A root-level node indexes into timeline.periodRoots using
                                    // its own siblingIndex. After the last root nothing further is
                                    // yielded, because roots have no parent to continue from.
                                    rootIndexEnumerator = Operators.OperatorIntrinsics.RangeInt32(includeSelf ? node.siblingIndex : (node.siblingIndex + 1), 1, timeline.periodRoots.rawArrayUnsafe.Length - 1).GetEnumerator();
                                    state = 5;
                                }
                                break;
                            }
                        case 1:
                            if (siblingIndexEnumerator.MoveNext())
                            {
                                int siblingIndex = siblingIndexEnumerator.Current;
                                siblingRowEnumerator = ThisAndPartitionSameYearSiblings(listBox, parent.childNodes[siblingIndex]).GetEnumerator();
                                state = 2;
                                break;
                            }
                            state = 8;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(siblingIndexEnumerator);
                            siblingIndexEnumerator = null;
                            // Once the siblings run out, the walk continues with the rows after
                            // the parent, excluding the parent itself. This repeats level by level
                            // up to the root.
                            state = 4;
                            next = FollowingSiblings(timeline, listBox, false, parent);
                            return 2;
                        case 2:
                        case 3:
                            if (siblingRowEnumerator.MoveNext())
                            {
                                TimelineNode sibling = siblingRowEnumerator.Current;
                                state = 3;
                                current = sibling;
                                return 1;
                            }
                            state = 1;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(siblingRowEnumerator);
                            siblingRowEnumerator = null;
                            break;
                        // Resumed after the parent-level sequence has finished. The parent is
                        // dropped and the sequence ends.
                        case 4:
                            parent = null;
                            state = 8;
                            break;
                        case 5:
                            if (rootIndexEnumerator.MoveNext())
                            {
                                int rootIndex = rootIndexEnumerator.Current;
                                // Each following root adds all the rows produced by
                                // ThisAndPartitionSameYearSiblings for it.
                                rootRowEnumerator = ThisAndPartitionSameYearSiblings(listBox, timeline.periodRoots.rawArrayUnsafe[rootIndex]).GetEnumerator();
                                state = 6;
                                break;
                            }
                            state = 8;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(rootIndexEnumerator);
                            rootIndexEnumerator = null;
                            break;
                        case 6:
                        case 7:
                            if (rootRowEnumerator.MoveNext())
                            {
                                TimelineNode root = rootRowEnumerator.Current;
                                state = 7;
                                current = root;
                                return 1;
                            }
                            state = 5;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(rootRowEnumerator);
                            rootRowEnumerator = null;
                            break;
                        default:
                            current = null;
                            return 0;
                    }
                }
            }

            /// <summary>
            /// Disposes any open enumerators, the row enumerator before the index enumerator, for
            /// either the sibling branch or the root branch. Exceptions are collected and the last
            /// one is rethrown after state 8 is reached.
            /// </summary>
            public override void Close()
            {
                Exception ex = null;
                while (state != 8)
                {
                    try
                    {
                        switch (state)
                        {
                            case 2:
                            case 3:
                                // The state is advanced before each dispose, so a dispose that
                                // throws moves the loop forward instead of repeating the same
                                // dispose.
                                state = 1;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(siblingRowEnumerator);
                                state = 8;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(siblingIndexEnumerator);
                                break;
                            case 1:
                                state = 8;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(siblingIndexEnumerator);
                                break;
                            case 6:
                            case 7:
                                state = 5;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(rootRowEnumerator);
                                state = 8;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(rootIndexEnumerator);
                                break;
                            case 5:
                                state = 8;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(rootIndexEnumerator);
                                break;
                        }
                        state = 8;
                        current = null;
                    }
                    catch (Exception ex2)
                    {
                        object obj = ex2;
                        if (obj is RuntimeWrappedException)
                        {
                            obj = ((RuntimeWrappedException)obj).WrappedException;
                        }
                        ex = (Exception)obj;
                    }
                }
                if (ex != null)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// True in the states that may hold open enumerators: 1 through 3 on the sibling branch
            /// and 5 through 7 on the root branch.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return state switch
                    {
                        1 or 2 or 3 or 5 or 6 or 7 => true,
                        _ => false,
                    };
                }
            }

            [DebuggerNonUserCode]
            public override TimelineNode LastGenerated
            {
                get
                {
                    return current;
                }
            }

            /// <summary>
            /// Fresh enumerators restart at state 0, and the parent and all cursors are cleared so
            /// that state 0 sets them again.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<TimelineNode> GetFreshEnumerator()
            {
                return new FollowingSiblingsSequence(timeline, listBox, includeSelf, node, null, null, null, null, null, 0, null);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class TimelineNodesSequence : GeneratedSequenceBase<TimelineNode>
        {
            /// <summary>
            /// Timeline and listBox are the inputs captured when the sequence was created.
            /// </summary>
            public Timeline timeline;

            public TimelineNode current;

            public Controls.SuperListBoxController listBox;

            /// <summary>
            /// The state and current0 fields are hidden from the debugger, like the cursor fields
            /// of the sequences above.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TimelineNode current0;
        }
    }
}
