/*
 * Calls Program.update directly, with no window or dispatch, on a model initialized from the
 * pipeline's two weekly updates, and checks what each message does to the model. The messages
 * cover the dataset's timeline, report, Gantt and legend views, finding activities, partition
 * schemes, revision sort keys, the exit and log-flush paths, and undoing a cancelled calculation.
 * Update drops the returned commands, so mostly the model transition is tested. The log-flush test
 * is the exception: it runs the commands itself. The CancellationSessionManager test checks on its
 * own that only one session can be open at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Da;
using Da.Shared;
using Microsoft.FSharp.Core;
using Primavera;
using Xunit;
using static Da.DelayCalculation;

namespace Da.Tests.App;

public class ProgramUpdateTests
{
    /// The main model after DatasetInitialized with the pipeline's two weekly updates (see Pipeline/PipelineTests).
    static (Program.Model model, ScheduleInputsOutputsCache cache, PartitionedDataset partitioned) Initialized()
    {
        // Item1 of init is the model. Its timelineListBox is handed to the pipeline, so the list
        // the model holds is the one the pipeline fills.
        var model = Program.init().Item1;
        var cache = new ScheduleInputsOutputsCache();
        var (loaded, partitioned) = Pipeline.PipelineTests.TwoUpdates(cache, model.timelineListBox);
        // DatasetInitialized carries the loaded time, a new id, the name "set", the cache and the
        // partitioned dataset. The model it returns is where every dataset test starts.
        var initialized = Update(Program.Msg.NewDatasetInitialized(loaded.time, Guid.NewGuid(), "set", cache, partitioned), model);
        return (initialized, cache, partitioned);
    }

    /// <summary>
    /// Passes null as update's first argument and keeps only Item1, the new model. The returned
    /// commands are never invoked.
    /// </summary>
    static Program.Model Update(Program.Msg msg, Program.Model model) => Program.update(null, msg, model).Item1;

    [Fact]
    public void DatasetInitializedShowsTheAnalysisAtTheEndOfItsLastPeriod()
    {
        var (model, _, partitioned) = Initialized();

        var dataset = model.dataset.Item;
        Assert.Same(partitioned, dataset.partitioned);
        Assert.Equal("set", dataset.name);
        Assert.True(model.processingDisplay.IsNoProcessing);
        // the last period is selected, in the list too, shown at its end
        var period = dataset.timelineState.selectedNode.Item.Node;
        Assert.True(period.nodeType.IsTimelinePeriod);
        // The selected period's number equals the number of diffs, which makes it the last period.
        Assert.Equal(partitioned.customized.diffs.rawArrayUnsafe.Length, TimelineModule.getPeriodNumber(period));
        Assert.Equal(period.id, model.timelineListBox.SelectedId);
        // dataDate is a minute offset from baseDate. The expected instant adds the first diff's
        // after data date to it.
        Assert.Equal(dataset.partitioned.unified.schedule.baseDate.AddMinutes(partitioned.customized.diffs.rawArrayUnsafe[0].after.dataDate), dataset.timelineState.instant);
        // the report: the overview and the period, listed in the table of contents with the overview loaded
        Assert.Equal(2, dataset.reportView.sections.rawArrayUnsafe.Length);
        Assert.Equal(new[] { 1, 0 }, model.reportTableOfContentsListBox.VisibleItems.Select(i => i.TemplateId));
        // the Gantt chart: the WBS nodes, each followed by its activities and child nodes, then the project finish
        var bars = dataset.ganttView.renderInputs.BarData;
        // One bar for each of the nine grid rows listed below.
        Assert.Equal(9, bars.Length);
        var rows = dataset.ganttView.gridRowViewModels.rawArrayUnsafe.Select(r => (string)r.Code).ToArray();
        Assert.Equal(new[] { "PIPE-U1", "B140", "WRK", "B100", "B110", "B120", "B150", "B130", "FIN" }, rows);
        Assert.All(Enumerable.Range(3, 5), i => Assert.InRange(bars[i].start, bars[2].start, bars[2].finish)); // the Works node spans its activities
        // Rows 3 and 7 are B100 and B130. The Works bar starts with the first and finishes with
        // the last of its activities.
        Assert.Equal((bars[3].start, bars[7].finish), (bars[2].start, bars[2].finish));
        // The last bar, the project finish, ends no earlier than any other bar.
        Assert.Equal(bars.Max(b => b.finish), bars[^1].finish);
        // All nine rows are visible in the grid list, so no row is collapsed.
        Assert.Equal(9, model.ganttGridListBox.VisibleItems.Count);
    }

    [Fact]
    public void ExpandingAWbsNodeOfTheLegendShowsItsChildrensOwnColours()
    {
        var (model, _, _) = Initialized();
        var views = model.dataset.Item.scheduleElementViews;
        // Reads the colour of a WBS node's legend view model by index. 0 is the project node and 1
        // the Works node.
        Color Shown(int wbsNode) => views.wbsNodeViews.rawArrayUnsafe[wbsNode].mutableVm.Color;
        Assert.Equal(Shown(0), Shown(1)); // collapsed, the project node lends its colour to the Works node

        // The inner Update runs first, so WBS colours mode is set before node 0 is expanded.
        var expanded = Update(Program.Msg.NewSetNodeExpansion(0, true), Update(Program.Msg.NewSetColorsMode(ColorsMode.WbsColors), model));
        Assert.True(expanded.dataset.Item.scheduleElementViews.rootWbsNodeView.isExpanded);
        // Once node 0 is expanded, node 1 shows its own colour instead of node 0's.
        Assert.NotEqual(Shown(0), Shown(1));
        Assert.True(expanded.dataset.Item.networkView.colorsMode.IsWbsColors);
        Assert.False(model.dataset.Item.scheduleElementViews.rootWbsNodeView.isExpanded); // the model before is unchanged
    }

    [Fact]
    public void FindingAnActivityLocatesItsVertexAndBar()
    {
        var (model, _, partitioned) = Initialized();
        var dataset = model.dataset.Item;
        // activityCodeToId gives the unified network's id for the code B120.
        int build = partitioned.unified.schedule.network.activityCodeToId["B120"];
        // Turns the activity id into the ElementHandle that SetActivityToFind takes.
        var handle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(FSharpValueOption<int>.NewValueSome(build));

        // activity.Item holds what was found for the activity: its activity id, its Gantt bar id
        // and its vertex id in the network tree.
        var found = Update(Program.Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.NewValueSome(handle)), model).dataset.Item.activityFind.activity.Item;
        Assert.Equal(build, found.activityId.Item);
        Assert.Equal("B120", dataset.ganttView.gridRowViewModels.rawArrayUnsafe[found.barId.Item].Code);
        // Takes the tree of the last structure that has a visual and checks the found vertex id
        // against it.
        var tree = partitioned.analyzed.structures.rawArrayUnsafe.Last(st => st.visual.IsSome).visual.Item.tree;
        Assert.Equal(build, ((Trees.NodeType.Activity)tree.nodesById.rawArrayUnsafe[found.vertexId.Item].nodeType).Item);
        // the project finish: the network's sink and the last bar
        var finish = Update(Program.Msg.NewSetActivityToFind(FSharpValueOption<ElementHandle>.NewValueSome(new ElementHandle(0, 0))), model).dataset.Item.activityFind.activity.Item;
        Assert.True(tree.nodesById.rawArrayUnsafe[finish.vertexId.Item].nodeType.IsMasterSink);
        Assert.Equal(dataset.ganttView.renderInputs.BarData.Length - 1, finish.barId.Item);
    }

    [Fact]
    public void AnotherPartitionSchemeRebuildsTheTimelineAndKeepsTheSelectedPeriod()
    {
        var (model, _, partitioned) = Initialized();
        // The list box is one shared object that update refills. So model.timelineListBox, read
        // after the update below, shows the daily timeline.
        int compressedRows = model.timelineListBox.VisibleItems.Count;
        var daily = Update(Program.Msg.NewSetPartitionScheme(TimelinePartitionScheme.Daily), model).dataset.Item;

        // Only the timeline is rebuilt: the simulation is reused as the same object.
        Assert.Same(partitioned.simulated, daily.partitioned.simulated);
        Assert.NotSame(partitioned.timeline, daily.partitioned.timeline);
        Assert.True(model.timelineListBox.VisibleItems.Count > compressedRows); // the progress split by day
        // The selected node now points into the new timeline, is still a period, and the list box
        // selection follows its node id.
        var node = daily.timelineState.selectedNode.Item;
        Assert.Same(daily.partitioned.timeline, node.timeline);
        Assert.True(node.Node.nodeType.IsTimelinePeriod);
        Assert.Equal(node.nodeId, model.timelineListBox.SelectedId);
    }

    [Fact]
    public void ChangingARevisionSortKeyMovesItFirstInItsGroup()
    {
        var (model, _, _) = Initialized();
        // LagRevised1..3 are the three slots of the lag-changed group, each a key and a direction.
        var keys = model.dataset.Item.timelineState.revisionSortKeys;

        // Putting the key of slot 3 into slot 1 moves it first and shifts the others down one
        // place: the order (1, 2, 3) becomes (3, 1, 2).
        var sorted = Update(Program.Msg.NewChangeRevisionSortKey(SyntheticEventKind.LagChangedKind, 1, keys.LagRevised3.Item1), model).dataset.Item.timelineState.revisionSortKeys;
        Assert.Equal(new[] { keys.LagRevised3, keys.LagRevised1, keys.LagRevised2 }, new[] { sorted.LagRevised1, sorted.LagRevised2, sorted.LagRevised3 });
        // Applied to the original model, flipping slot 2's direction keeps its key, and groups
        // such as ActivityRenamed stay as they were.
        var flipped = Update(Program.Msg.NewChangeRevisionSortKeyDirection(SyntheticEventKind.LagChangedKind, 2, RevisionKeyDirection.Descending), model)
            .dataset.Item.timelineState.revisionSortKeys;
        Assert.Equal((keys.LagRevised2.Item1, RevisionKeyDirection.Descending), flipped.LagRevised2);
        Assert.Equal(keys.ActivityRenamed1, flipped.ActivityRenamed1);
    }

    [Fact]
    public void SelectingAColumnHeaderRowOfTheTimelineKeepsTheSelectedNode()
    {
        var (model, _, _) = Initialized();
        var list = model.timelineListBox;
        // The first visible collapsed row is the revision group. Expanding it makes its children
        // visible.
        int group = list.VisibleItems.First(r => list.GetIsCollapsed(r.Id)).Id;
        list.SetIsCollapsed(group, false);
        int header = list.VisibleItems.First(r => r.ParentId == group).Id; // the group's column headers, a row with no node

        // The selection has no node (ValueNone), points at the header row, and asks for no offset.
        var row = new TimelineNodeSelection<FSharpValueOption<int>, int, Controls.SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.ValueNone, header, Controls.SuperListBoxSelectionOffsetMode.None);
        // Assert.Same shows that update returns the very model it was given for a row without a
        // node.
        Assert.Same(model, Update(Program.Msg.NewSelectTimelineNode(FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, Controls.SuperListBoxSelectionOffsetMode>>.NewValueSome(row)), model));
    }

    [Fact]
    public void AFailedLogFlushIsReportedSoThatTheMessageGoesAway()
    {
        // update returns a model showing "Sending Logs" together with the commands that carry out
        // the flush.
        var (flushing, cmd) = Program.update(null, Program.Msg.FlushLogs, Program.init().Item1); // no app context: the flush fails
        Assert.Equal("Sending Logs", ((Program.ProcessingDisplay.SimpleMessage)flushing.processingDisplay).Item);

        // The flush's command dispatches later. Its messages go into a BlockingCollection, and
        // TryTake waits up to 10,000 ms for one.
        var sent = new System.Collections.Concurrent.BlockingCollection<Program.Msg>();
        // Each command is invoked with a dispatch that adds to the collection.
        foreach (var command in cmd) command.Invoke(FuncConvert.FromAction<Program.Msg>(sent.Add));
        Assert.True(sent.TryTake(out var msg, 10_000));
        Assert.True(msg.IsErrorOccurred); // whose handling shows the error and takes the message down
    }

    [Fact]
    public void ExitShowsSavingAndIgnoresEverythingButTheShutDown()
    {
        var model = Program.init().Item1;
        var exiting = Update(Program.Msg.Exit, model);

        Assert.True(exiting.isShuttingDown);
        Assert.Equal("Saving", ((Program.ProcessingDisplay.SimpleMessage)exiting.processingDisplay).Item);
        // While shutting down, SelectScreen returns the same model object. From the fresh model,
        // the same message does change the screen.
        Assert.Same(exiting, Update(Program.Msg.NewSelectScreen(Screen.Report), exiting));
        Assert.Same(Screen.Report, Update(Program.Msg.NewSelectScreen(Screen.Report), model).screen);
    }

    [Fact]
    public void CancelingACalculationRestoresWhatItChanged()
    {
        var (model, _, partitioned) = Initialized();
        // The inner Update starts the near-critical edit, then the edit sets 2.5 days, which the
        // cancellations below must undo.
        var calculating = Update(Program.Msg.NewEditNearCritical(2.5), Update(Program.Msg.StartNearCriticalEdit, model));
        Assert.Equal(2.5, calculating.dataset.Item.simulationSettings.nearCriticalMaxDays);

        // RestoreNearCriticalMax puts nearCriticalMaxDays back to 0, ends the edit and clears the
        // processing display.
        var restored = Update(Program.Msg.NewCancelDatasetProcessing(Program.RestorationStep.RestoreNearCriticalMax), calculating);
        Assert.Equal(0, restored.dataset.Item.simulationSettings.nearCriticalMaxDays);
        Assert.False(restored.dataset.Item.simulationSettings.isEditingNearCritical);
        Assert.True(restored.processingDisplay.IsNoProcessing);

        // Each restoration step is applied to the same calculating model. One restores a previous
        // title, the other a backward-pass target with its element handle.
        var titled = Update(Program.Msg.NewCancelDatasetProcessing(Program.RestorationStep.NewRestorePrevTitle("before")), calculating);
        Assert.Equal("before", titled.title);
        var target = Program.RestorationStep.NewRestoreBackwardPassTarget(Primavera.Scheduling.Engine.BackwardPassTarget.NewActivity(2), new ElementHandle(0, 3));
        Assert.Equal(new ElementHandle(0, 3), Update(Program.Msg.NewCancelDatasetProcessing(target), calculating).dataset.Item.simulationSettings.targetHandle);
    }

    [Fact]
    public void OneCalculationAtATimeCanBeCanceled()
    {
        var sessions = new Program.CancellationSessionManager();
        // While a session is open, a second BeginSession throws InvalidOperationException.
        var session = sessions.BeginSession();
        Assert.Throws<InvalidOperationException>(() => sessions.BeginSession());
        // Cancelling sets the open session's token. After Dispose, a new session starts with a
        // fresh, uncancelled token.
        sessions.TryCancelCurrentSession();
        Assert.True(session.Token.IsCancellationRequested);
        session.Dispose();
        var next = sessions.BeginSession();
        Assert.False(next.Token.IsCancellationRequested);
        // next is cancelled before it is disposed. The later cancel, with no session open, must
        // not throw.
        sessions.TryCancelCurrentSession();
        next.Dispose();
        sessions.TryCancelCurrentSession(); // no session: nothing to cancel
    }
}
