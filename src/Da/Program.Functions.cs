/*
 * Supports the application's update loop: a session manager that allows only one cancellation
 * token source at a time, field-by-field equality for the model, and the colouring and labelling
 * of network graph vertices according to the current view modes. Colour work goes from
 * updateVertexColors, which picks one per-activity colour lookup for the active mode, into
 * assignVertexColors, which writes a colour-set id into every vertex. Vertices and tree nodes are
 * matched by position, so both arrays must describe the same graph in the same order. When a
 * dataset is recalculated, getCorrespondingNodeInNewTimeline carries the timeline selection across
 * by node type, with fallbacks down to pickProgressNodeAtInstant. startCalculation runs the
 * initial pipeline on the thread pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs;
using UtilFs.Collections;
using PartitionedDataset = Da.DelayCalculation.PartitionedDataset;
using Timeline = Da.Timeline;
using TimelineNode = Da.TimelineNode;
using TimelineNodePtr = Da.TimelineNodePtr;
using TimelineNodeType = Da.TimelineNodeType;
using UnifiedCalendarVersion = Da.Types.UnifiedCalendarVersion;
using UnifiedSchedule = Da.Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar>;
using ValueOption = Microsoft.FSharp.Core.ValueOption;

namespace Da;

public static partial class Program {
	/// <summary>
	/// Only one session may exist at a time: a non-null source means the last session was never
	/// ended, so this throws rather than overwrite it. The returned session gets this source's
	/// token and a callback built over this manager.
	/// </summary>
	internal static Program.CancellationSession beginSession(Program.CancellationSessionManager @this, Unit unitVar0) {
		if (@this.cts != null) {
			throw new InvalidOperationException("a session is still in progress");
		}
		// The source is stored on the manager so that cancelSession and endSession act on the same
		// source whose token was handed out.
		@this.cts = new CancellationTokenSource();
		FSharpFunc<Unit, Unit> endSession = new Program.EndSessionOnDispose(@this);
		return new Program.CancellationSession(@this.cts.Token, endSession);
	}

	/// <summary>
	/// Throws when no session is open, so a second endSession after the first also throws. The
	/// source is disposed and then cleared, which is what lets the next beginSession succeed.
	/// </summary>
	internal static void endSession(Program.CancellationSessionManager @this, Unit unitVar0) {
		if (@this.cts == null) {
			throw new InvalidOperationException("cannot end a nonexistent session");
		}
		@this.cts.Dispose();
		@this.cts = null;
	}

	/// <summary>
	/// A no-op when no session is open. Cancelling does not clear the source, so endSession is
	/// still needed before beginSession can run again.
	/// </summary>
	internal static void cancelSession(Program.CancellationSessionManager @this, Unit unitVar0) {
		if (@this.cts != null) {
			@this.cts.Cancel();
		}
	}

	/// <summary>
	/// Compares the fields in a fixed order and returns false at the first mismatch. Listboxes,
	/// screen, open project, session manager and progress view model go through the supplied
	/// comparer; the two flags are compared directly.
	/// </summary>
	internal static bool modelEqualsFromReportListBox(Program.Model @this, Program.Model that, IEqualityComparer comp, Unit unitVar) {
		if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._reportTableOfContentsListBox, that._reportTableOfContentsListBox)) {
			if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this._ganttGridListBox, that._ganttGridListBox)) {
				Da.Shared.Screen thisScreen = @this.screen;
				Da.Shared.Screen thatScreen = that.screen;
				if (thisScreen.Equals(thatScreen, comp)) {
					if (@this.isNetworkScreenEnabled == that.isNetworkScreenEnabled) {
						FSharpValueOption<DatasetManagement.OpenProjectModel> thisOpenProject = @this.openProjectModel;
						FSharpValueOption<DatasetManagement.OpenProjectModel> thatOpenProject = that.openProjectModel;
						if (thisOpenProject.Equals(thatOpenProject, comp)) {
							if (@this.isShuttingDown == that.isShuttingDown) {
								if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.cancellationSessionManager, that.cancellationSessionManager)) {
									return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.calculationProgressVM, that.calculationProgressVM);
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Vertex i is coloured from tree node i, so treeNodesLookup must have at least as many entries
	/// as the vertex array. Besides setting each vertex's colour-set id, this also writes each
	/// activity's colour into its activity view as a side effect.
	/// </summary>
	internal static void assignVertexColors(NetworkRenderInputs rendering, TypedIndexArray<Trees.TreeNode> treeNodesLookup, Annotations.GlobalActivityViews activityViews, FSharpFunc<int, Da.Shared.Color> colorSetIdLookup) {
		// Registered colours are cleared first so that ids from an earlier pass do not pile up.
		// Every id assigned below is fresh.
		rendering.ClearRegisteredColors();
		Da.Shared.VertexData[] vertices = rendering.VertexData;
		for (int index = 0; index < vertices.Length; index++) {
			Da.Shared.VertexData vertex = vertices[index];
			Trees.TreeNode node = treeNodesLookup.rawArrayUnsafe[index];
			int colorSetId;
			switch (node.nodeType) {
				case Trees.NodeType.Activity activity: {
					Da.Shared.Color color = colorSetIdLookup.Invoke(activity.item);
					activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(activity.item)).Color = color;
					colorSetId = rendering.RegisterColor(color);
					break;
				}
				// Each activity in the chain gets its own colour in its view, while the vertex
				// gets one colour set. The first and last links are read directly, so a chain must
				// have at least one link.
				case Trees.NodeType.SimpleChain chain: {
					Trees.ChainLink[] links = chain.item;
					foreach (Trees.ChainLink link in links) {
						activityViews.GetActivityView(FSharpValueOption<int>.NewValueSome(link.activityId)).Color = colorSetIdLookup.Invoke(link.activityId);
					}
					Da.Shared.Color first = colorSetIdLookup.Invoke(links[0].activityId);
					Da.Shared.Color last = colorSetIdLookup.Invoke(links[links.Length - 1].activityId);
					// Example: link colours red, blue, red make first equal last, so the search
					// skips the first link and finds blue, giving the set (red, blue, red). Red,
					// red, red finds nothing and registers plain red. Red, …, green registers the
					// pair (red, green).
					if (!first.Equals(last, LanguagePrimitives.GenericEqualityComparer)) {
						colorSetId = rendering.RegisterColorSet(first, last);
					} else {
						FSharpOption<Da.Shared.Color> middle = SeqModule.TryFind(DiffersFromColor(first), SeqModule.Map(ChainLinkColoration(colorSetIdLookup), SeqModule.Skip<Trees.ChainLink>(1, links)));
						if (middle != null) {
							colorSetId = rendering.RegisterColorSet(first, middle.Value, last);
						} else {
							colorSetId = rendering.RegisterColor(first);
						}
					}
					break;
				}
				// Vertices that are neither an activity nor a chain, such as the start and finish
				// nodes, are always gray.
				default: {
					colorSetId = rendering.RegisterColor(Helpers.Colors.gray);
					break;
				}
			}
			vertex.colorSetId = colorSetId;
		}
	}

	/// <summary>
	/// Chooses one activity-to-colour function for the active colour mode and hands it to
	/// assignVertexColors. WBS and calendar modes read schedule inputs plus view state. Start and
	/// finish modes read the forward pass's remaining dates against the schedule's base date. Any
	/// other mode falls back to uniform gray.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, })]
	public static void updateVertexColors<TData>(Types.UnifiedSchedule<TData> unifiedSchedule, Annotations.NetworkViewState networkState, Annotations.ScheduleElementViews views, ScheduleStructure.VisualStructure visualStructure, DelayCalculation.CachedScheduleInputsAndOutputs inputsOutputs) {
		DateTime dataDate = unifiedSchedule.baseDate;
		NetworkRenderInputs rendering = visualStructure.rendering;
		TypedIndexArray<Trees.TreeNode> treeNodes = visualStructure.tree.nodesById;
		Annotations.GlobalActivityViews activityViews = views.activityViews;
		var colorMode = networkState.colorsMode;
		if (colorMode.IsWbsColors) {
			TypedIndexArray<int> activityWbsNodes = inputsOutputs.inputs.activityWbsNodes;
			TypedIndexArray<WbsTrees.WbsNodeView> wbsNodes = views.wbsNodeViews;
			assignVertexColors(rendering, treeNodes, activityViews, WbsColoration(activityWbsNodes, wbsNodes));
		} else if (colorMode.IsCalendarColors) {
			TypedIndexArray<Primavera.Scheduling.ActivityInputs> activities = inputsOutputs.inputs.activities;
			TypedIndexArray<UnifiedCalendarVersion> calendarVersions = inputsOutputs.inputs.calendarVersions;
			TypedIndexArray<Types.CalendarView> calendars = views.calendarViews;
			assignVertexColors(rendering, treeNodes, activityViews, CalendarColoration(activities, calendarVersions, calendars));
		} else if (colorMode.IsConstraintColors) {
			TypedIndexArray<Primavera.ActivityConstraint> constraints = inputsOutputs.inputs.activityConstraints;
			assignVertexColors(rendering, treeNodes, activityViews, ConstraintColoration(constraints));
		} else if (colorMode.IsStartDateColors) {
			Annotations.TimeColorer timeColorer = views.timeColorer;
			TypedIndexArray<int> remainingStarts = inputsOutputs.outputs.forwardPass.actRemStarts;
			TypedIndexArray<Primavera.Scheduling.ActivityInputs> activities = inputsOutputs.inputs.activities;
			assignVertexColors(rendering, treeNodes, activityViews, StartDateColoration(dataDate, timeColorer, remainingStarts, activities));
		} else if (colorMode.IsFinishDateColors) {
			Annotations.TimeColorer timeColorer = views.timeColorer;
			TypedIndexArray<int> remainingFinishes = inputsOutputs.outputs.forwardPass.actRemFinishes;
			TypedIndexArray<Primavera.Scheduling.ActivityInputs> activities = inputsOutputs.inputs.activities;
			assignVertexColors(rendering, treeNodes, activityViews, FinishDateColoration(dataDate, timeColorer, remainingFinishes, activities));
		} else {
			assignVertexColors(rendering, treeNodes, activityViews, UniformGrayColoration);
		}
	}

	/// <summary>
	/// Sets every vertex label for the current labels mode. Ids shows codes, IdsAndNames shows
	/// codes with names, and any other mode leaves the label empty. activityNames maps an activity
	/// to an index into the names table, not to the name itself. Chain labels are cached in
	/// dictionaries held on the network state, so they persist between calls.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, 1, 1, })]
	public static void updateVertexLabels<TData>(Types.UnifiedSchedule<TData> unifiedSchedule, Annotations.NetworkViewState networkState, ScheduleStructure.VisualStructure visualStructure, DelayCalculation.CachedScheduleInputsAndOutputs inputsOutputs) {
		NetworkRenderInputs rendering = visualStructure.rendering;
		TypedIndexArray<Trees.TreeNode> treeNodes = visualStructure.tree.nodesById;
		Da.Shared.VertexData[] vertices = rendering.VertexData;
		LabelsMode labelsMode = networkState.labelsMode;
		TypedIndexArray<string> activityIds = unifiedSchedule.network.activityCodes;
		TypedIndexArray<string> names = unifiedSchedule.network.activityNames;
		TypedIndexArray<int> activityNames = inputsOutputs.inputs.activityNames;
		Dictionary<(int, int), string> chainLabels = networkState.chainCodeOnlyLabelCache;
		Dictionary<(int, int, int, int, int), string> detailedChainLabels = networkState.chainCodeAndNameLabelCache;
		for (int index = 0; index < vertices.Length; index++) {
			Da.Shared.VertexData vertex = vertices[index];
			Trees.TreeNode node = treeNodes.rawArrayUnsafe[index];
			Trees.NodeType nodeType = node.nodeType;
			string label;
			switch (nodeType) {
				case Trees.NodeType.Activity activity: {
					// Example: code A100 whose name index points at "Dig" gives "A100" in Ids mode
					// and "A100: Dig" in IdsAndNames mode.
					label = labelsMode.IsIds ? activityIds.rawArrayUnsafe[activity.item] : labelsMode.IsIdsAndNames ? $"{activityIds.rawArrayUnsafe[activity.item]}: {names.rawArrayUnsafe[activityNames.rawArrayUnsafe[activity.item]]}" : "";
					break;
				}
				case Trees.NodeType.SimpleChain chain: {
					Trees.ChainLink[] links = chain.item;
					int first = links[0].activityId;
					int last = links[links.Length - 1].activityId;
					// The ids-only cache is keyed by the first and last activity alone. Two links
					// give "A100 and A105", while five links give "A100 ... 3 ... A105", where 3
					// is the count of hidden middle links.
					if (labelsMode.IsIds) {
						if (!chainLabels.TryGetValue((first, last), out label)) {
							string middle = links.Length == 2 ? " and " : $" ... {links.Length - 2} ... ";
							label = $"{activityIds.rawArrayUnsafe[first]}{middle}{activityIds.rawArrayUnsafe[last]}";
							chainLabels[(first, last)] = label;
						}
					} else if (labelsMode.IsIdsAndNames) {
						int firstName = activityNames.rawArrayUnsafe[first];
						int lastName = activityNames.rawArrayUnsafe[last];
						// This key also holds both name indices and the chain length, so a change
						// to any of them yields a different cache entry.
						if (!detailedChainLabels.TryGetValue((first, firstName, links.Length, last, lastName), out label)) {
							string middle = links.Length == 2 ? " and " : $" ... {links.Length - 2} ... ";
							label = $"{activityIds.rawArrayUnsafe[first]}: {names.rawArrayUnsafe[firstName]}{middle}{activityIds.rawArrayUnsafe[last]}: {names.rawArrayUnsafe[lastName]}";
							detailedChainLabels[(first, firstName, links.Length, last, lastName)] = label;
						}
					} else {
						label = "";
					}
					break;
				}
				default: {
					// Only the master sink is labelled FIN; every other remaining node type is
					// labelled STA.
					if (nodeType.IsMasterSink) {
						label = labelsMode.IsIds ? "FIN" : labelsMode.IsIdsAndNames ? "FIN: [Project Finish]" : "";
					} else {
						label = labelsMode.IsIds ? "STA" : labelsMode.IsIdsAndNames ? "STA: [Project Start]" : "";
					}
					break;
				}
			}
			vertex.label = label;
		}
	}

	/// <summary>
	/// Resolves an instant that may lie on interval boundaries. With three hits the middle one is
	/// taken. With two hits the first is taken only if it has zero length, otherwise the second.
	/// One hit is returned as is. An empty result would throw on the index.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, })]
	internal static TimelineNode pickProgressNodeAtInstant(Timeline timeline, int instant) {
		TimelineNode[] intersectingNodes = TimelineModule.getProgressIntervalNodesIntersectingInstant(instant, timeline);
		if (intersectingNodes.Length == 3) {
			return intersectingNodes[1];
		}
		if (intersectingNodes.Length == 2) {
			if (TimelineModule.getLength(intersectingNodes[0]) == 0) {
				return intersectingNodes[0];
			} else {
				return intersectingNodes[1];
			}
		} else {
			return intersectingNodes[0];
		}
	}

	/// <summary>
	/// Tries three lookups in order and takes the first that succeeds: the revised-event node with
	/// this synthetic batch id in the period, then the first revised-event node at the data date,
	/// then a progress node at the data date. It therefore always returns a value. Every pointer
	/// carries the given data date.
	/// </summary>
	internal static FSharpValueOption<TimelineNodePtr> findRevisedEventNode(PartitionedDataset nextPartitionedDataset, int periodId, int dataDate, int batchId) {
		FSharpValueOption<TimelineNode> byBatch = TimelineModule.getScheduleRevisedEventNodeWithSyntheticBatchId(periodId, batchId, nextPartitionedDataset.timeline);
		TimelineNode node;
		if (byBatch.IsSome) {
			node = byBatch.Item;
			return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, dataDate));
		}
		FSharpValueOption<TimelineNode> atInstant = TimelineModule.getFirstScheduleRevisedEventNodeAtInstant(dataDate, nextPartitionedDataset.timeline);
		if (atInstant.IsSome) {
			node = atInstant.Item;
			return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, dataDate));
		}
		node = pickProgressNodeAtInstant(nextPartitionedDataset.timeline, dataDate);
		return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextPartitionedDataset.timeline, node.id, dataDate));
	}

	/// <summary>
	/// Finds the revised-event node for the batch, then a revision-group node of the requested kind
	/// under it. If either step fails, it falls back to findRevisedEventNode.
	/// </summary>
	internal static FSharpValueOption<TimelineNodePtr> findRevisionNode(PartitionedDataset nextPartitionedDataset, int periodId, int dataDate, int batchId, SyntheticEventKind revisionKind) {
		FSharpValueOption<TimelineNodePtr> byRevisionGroup = ValueOption.Map(NodePtrAtDataDate(nextPartitionedDataset, dataDate), ValueOption.Bind(RevisionGroupNodeOfKind(revisionKind), TimelineModule.getScheduleRevisedEventNodeWithSyntheticBatchId(periodId, batchId, nextPartitionedDataset.timeline)));
		if (byRevisionGroup.IsSome) {
			return byRevisionGroup;
		}
		return findRevisedEventNode(nextPartitionedDataset, periodId, dataDate, batchId);
	}

	/// <summary>
	/// Expects selectedNode to hold a value, since Item is read without a check. The period id
	/// comes from the old node and is reused to index the new timeline's per-period tables, so that
	/// period must still exist.
	/// </summary>
	internal static FSharpValueOption<TimelineNodePtr> findCorrespondingNode(Annotations.DatasetModel prevDatasetModel, PartitionedDataset nextPartitionedDataset, FSharpValueOption<TimelineNodePtr> selectedNode, Unit unitVar) {
		TimelineNodePtr current = selectedNode.Item;
		TimelineNode node = current.Node;
		int periodId = TimelineModule.getPeriodId(node);
		Timeline nextTimeline = nextPartitionedDataset.timeline;
		TimelineNode found;
		switch (node.nodeType) {
			// Instants are matched by equal instant within the same period. With no match, the
			// progress node at the selection's data date is used.
			case TimelineNodeType.TimelineInstant instant: {
				TypedIndexArray<PeriodTimelineEventNodes> eventNodes = nextTimeline.timelineEventNodesByPeriod;
				FSharpValueOption<TimelineNode> match = UtilFs.Collections.Array.tryFindv(IsSameInstant(instant.item), eventNodes.rawArrayUnsafe[periodId].instants);
				found = match.IsSome ? match.Item : pickProgressNodeAtInstant(nextTimeline, current.dataDate);
				break;
			}
			// Progress intervals are matched by their simulation event partition within the
			// period, with the same progress-node fallback.
			case TimelineNodeType.ProgressInterval interval: {
				TypedIndexArray<PeriodTimelineEventNodes> eventNodes = nextTimeline.timelineEventNodesByPeriod;
				TimelineNode[] intervalNodes = eventNodes.rawArrayUnsafe[periodId].progress;
				SimulationEventPartition partition = interval.item.simulationPartition;
				FSharpValueOption<TimelineNode> match = UtilFs.Collections.Array.tryFindv(IsSamePartition(partition), intervalNodes);
				found = match.IsSome ? match.Item : pickProgressNodeAtInstant(nextTimeline, current.dataDate);
				break;
			}
			case TimelineNodeType.ScheduleRevisedEvent revisedEvent: {
				return findRevisedEventNode(nextPartitionedDataset, periodId, current.dataDate, revisedEvent.item.batchId);
			}
			// The old event's detail is read at the first index of its partition in the previous
			// simulation, and only a forward-pass mode change is accepted. ArrayModule.Find throws
			// if the next period has no matching engine node.
			case TimelineNodeType.EngineEvent engineEvent: {
				TypedIndexArray<Simulation.DiffSimulation> diffs = prevDatasetModel.partitioned.simulated.simulations;
				TypedIndexArray<Simulation.SimulationEvent> prevEvents = diffs.rawArrayUnsafe[periodId].events;
				Simulation.SimulationEventDetail detail = prevEvents.rawArrayUnsafe[engineEvent.item.simulationPartition.firstIdx].detail;
				if (!detail.IsForwardPassModeChangedTo) {
					throw new Exception("impossible");
				}
				diffs = nextPartitionedDataset.simulated.simulations;
				TypedIndexArray<Simulation.SimulationEvent> nextEvents = diffs.rawArrayUnsafe[periodId].events;
				TypedIndexArray<PeriodTimelineEventNodes> eventNodes = nextTimeline.timelineEventNodesByPeriod;
				found = ArrayModule.Find(IsSameSimulationEvent(detail, nextEvents), eventNodes.rawArrayUnsafe[periodId].engine);
				break;
			}
			// Reads the group's batch id with .Value, so a group node without a batch id throws
			// here.
			case TimelineNodeType.ScheduleRevisionGroup group: {
				FSharpValueOption<int> batchId = TimelineModule.tryGetBatchId(node);
				return findRevisionNode(nextPartitionedDataset, periodId, current.dataDate, batchId.Value, group.item.revisionKind);
			}
			// First looks under the new period root for a revision with the same kind and target.
			// The batch id and kind are read before that check, so a node without a batch id
			// throws even when the target match would succeed.
			case TimelineNodeType.ScheduleRevision revision: {
				ScheduleRevisionProps props = revision.item;
				AnnotatedSyntheticEvent annotatedEvent = props.revision;
				TypedIndexArray<TimelineNode> periodRoots = nextTimeline.periodRoots;
				FSharpValueOption<TimelineNodePtr> byTarget = ValueOption.Map(NodePtrLikePrevious(nextPartitionedDataset, current), TimelineModule.getScheduleRevisionNodeWithKindAndTarget(annotatedEvent, periodRoots.rawArrayUnsafe[periodId]));
				int batchId = TimelineModule.tryGetBatchId(node).Value;
				SyntheticEventKind kind = AnnotatedSyntheticEventModule.getKind(props.revision);
				if (byTarget.IsSome) {
					return byTarget;
				}
				return findRevisionNode(nextPartitionedDataset, periodId, current.dataDate, batchId, kind);
			}
			// Any other node type maps to the root node of the same period.
			default: {
				TypedIndexArray<TimelineNode> periodRoots = nextTimeline.periodRoots;
				found = periodRoots.rawArrayUnsafe[periodId];
				break;
			}
		}
		// The new pointer keeps the original selection's data date.
		return FSharpValueOption<TimelineNodePtr>.NewValueSome(new TimelineNodePtr(nextTimeline, found.id, current.dataDate));
	}

	/// <summary>
	/// Returns no node when nothing was selected in the previous dataset; otherwise it maps the
	/// selection into the new timeline.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, })]
	public static FSharpValueOption<TimelineNodePtr> getCorrespondingNodeInNewTimeline(Annotations.DatasetModel prevDatasetModel, PartitionedDataset nextPartitionedDataset) {
		FSharpValueOption<TimelineNodePtr> selectedNode = prevDatasetModel.timelineState.selectedNode;
		if (selectedNode.IsSome) {
			return findCorrespondingNode(prevDatasetModel, nextPartitionedDataset, selectedNode, null);
		}
		return FSharpValueOption<TimelineNodePtr>.ValueNone;
	}

	/// <summary>
	/// Keeps the current selection when the instant falls inside it (exclusive test). An instant
	/// equal to the first snapshot's data date maps to the first node of period 0, so the snapshots
	/// must not be empty. Otherwise the last revised event at the instant is used, or else a
	/// progress node. The result is always passed through bubbleUpCollapsed.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, })]
	public static TimelineNode getNodeFromCurrentInstant(Annotations.DatasetModel datasetModel, int instant) {
		FSharpValueOption<TimelineNodePtr> selected = datasetModel.timelineState.selectedNode;
		Timeline timeline = datasetModel.partitioned.timeline;
		TimelineNode node;
		if (selected.IsSome && TimelineModule.containsInstantExclusive(instant, selected.Item.Node)) {
			node = selected.Item.Node;
		} else {
			TypedIndexArray<Types.ScheduleSnapshot> snapshots = datasetModel.partitioned.customized.snapshots;
			if (instant == snapshots.rawArrayUnsafe[0].dataDate) {
				TypedIndexArray<PeriodTimelineEventNodes> eventNodes = timeline.timelineEventNodesByPeriod;
				TypedIndexArray<TimelineNode> firstPeriodNodes = eventNodes.rawArrayUnsafe[0].all;
				node = firstPeriodNodes.rawArrayUnsafe[0];
			} else {
				FSharpValueOption<TimelineNode> revised = TimelineModule.getLastScheduleRevisedEventNodeAtInstant(instant, timeline);
				node = revised.IsSome ? revised.Item : pickProgressNodeAtInstant(timeline, instant);
			}
		}
		return TimelineModule.bubbleUpCollapsed(timeline, node);
	}

	[CompilationMapping(SourceConstructFlags.Value)]
	public static Da.Shared.AnnotationPage emptyPage => Da.Startup.Program.emptyAnnotationPage;

	/// <summary>
	/// Applies f to the dataset when one is loaded. Otherwise it returns the model unchanged with
	/// an empty command list, so callers need not check for a missing dataset.
	/// </summary>
	[CompilationArgumentCounts(new int[] { 1, 1, })]
	public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>> ifDatasetExists<TMsg>(FSharpFunc<Annotations.DatasetModel, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>> f, Model model) {
		FSharpValueOption<Annotations.DatasetModel> dataset = model.dataset;
		if (dataset.IsSome) {
			return f.Invoke(dataset.Item);
		}
		return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>.Empty);
	}

	/// <summary>
	/// Runs the initial pipeline on a thread-pool thread through Task.Run and returns its task at
	/// once. The result is wrapped in Cancellable, and progress reports go through the supplied
	/// Progress instance.
	/// </summary>
	internal static System.Threading.Tasks.Task<Types.Cancellable<PartitionedDataset>> startCalculation(Types.ApplicationContext appCtx, Model model, DelayCalculation.LoadedDataset loadedDataset, Guid datasetId, DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache, Progress<DelayCalculation.CalculationProgress> progress, Unit unitVar0) {
		return System.Threading.Tasks.Task.Run<Types.Cancellable<PartitionedDataset>>(new Func<Types.Cancellable<PartitionedDataset>>(new Program.RunInitialPipeline(appCtx, model, loadedDataset, datasetId, inputsOutputsCache, progress).Invoke));
	}
}
