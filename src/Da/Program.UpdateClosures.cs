/*
 * Holds the small function objects that the main program's Elmish update loop uses. Several take
 * the current dataset and return a new model plus a command list. They switch the screen and
 * dispatch a message to find an activity, or they replace revision sort keys and re-sort the
 * timeline list box. Others wrap log flushing and pending-save waits as F# async work and map the
 * results to the FlushLogsCompleted or ShutDown messages, while many are stateless projections or
 * predicates shared through one static instance. Classes with only captured fields carry state for
 * the initial pipeline and resimulation runs, and updates build a fresh Model by copying every
 * field and changing only the screen or dataset.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows;
using Elmish;
using FSharp.Control.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Primavera.Scheduling.Engine;
using static Da.ScheduleStructure;
using Serilog;
using TaskBuilder = FSharp.Control.Tasks.TaskBuilder;

namespace Da;

public static partial class Program
{
    internal sealed partial class NextAnnotationPageUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        /// <summary>
        /// Advances the annotation page only when the timeline has a selected node, delegating to
        /// Program.nextAnnotationPage with the captured model. Without a selection it returns that
        /// model unchanged with an empty command list, so nothing is dispatched.
        /// </summary>
        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            FSharpValueOption<TimelineNodePtr> selectedNode = dataset.timelineState.selectedNode;
            // Tag 0 is ValueNone, so a non-zero tag means a timeline node is selected and can be
            // passed on as the value option it already is.
            if (selectedNode.Tag != 0)
                return Program.nextAnnotationPage(this.model, dataset, selectedNode, null);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(this.model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
        }
    }

    /// <summary>
    /// Switches the application to the Network screen and queues a message asking that screen to
    /// locate the given activity, unless the network screen is turned off for the current model.
    /// </summary>
    internal sealed class GoToNetworkActivityUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        /// <summary>
        /// Passed to GetActivityElementHandle as is; a ValueNone id is not filtered here and
        /// reaches that lookup unchanged.
        /// </summary>
        public FSharpValueOption<int> actId;

        [DebuggerNonUserCode]
        internal GoToNetworkActivityUpdate(Program.Model model, FSharpValueOption<int> actId)
        {
            this.model = model;
            this.actId = actId;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            // This guard comes first, so when the screen is disabled no handle lookup happens and
            // the screen does not change.
            if (!this.model.isNetworkScreenEnabled)
            {
                // MessageBox.Show is modal and blocks the UI thread until dismissed; the update
                // then returns the original model with no commands.
                System.Windows.MessageBox.Show("The Network screen is currently unavailable for schedules of this size.");
                return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(this.model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
            // Resolves the activity against the dataset's activity views, so the handle reflects
            // the dataset passed in rather than anything captured earlier.
            Da.Shared.ElementHandle elementHandle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(this.actId);
            // Every Model field is copied except the screen, which becomes Network.
            // Cmd.OfFunc.result wraps SetActivityToFind(ValueSome handle) as a command that
            // dispatches that message, so the search happens in a later update step after the
            // screen change.
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, this.model.dataset, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, Da.Shared.Screen.Network, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewSetActivityToFind(FSharpValueOption<Da.Shared.ElementHandle>.NewValueSome(elementHandle))));
        }
    }

    /// <summary>
    /// Same flow as the network variant but targets the Gantt screen, and there is no availability
    /// check, so it always switches screens and dispatches the find message.
    /// </summary>
    internal sealed class GoToGanttActivityUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        public FSharpValueOption<int> actId;

        [DebuggerNonUserCode]
        internal GoToGanttActivityUpdate(Program.Model model, FSharpValueOption<int> actId)
        {
            this.model = model;
            this.actId = actId;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            // The lookup uses the dataset argument; a ValueNone actId is forwarded unchanged to
            // GetActivityElementHandle.
            Da.Shared.ElementHandle elementHandle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(this.actId);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, this.model.dataset, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, Da.Shared.Screen.Gantt, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewSetActivityToFind(FSharpValueOption<Da.Shared.ElementHandle>.NewValueSome(elementHandle))));
        }
    }

    /// <summary>
    /// Replaces one revision sort key and immediately re-sorts the timeline list box to match,
    /// returning a model whose dataset carries the new keys.
    /// </summary>
    internal sealed class ChangeRevisionSortKeyUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        /// <summary>
        /// kind and keyNum are handed unchanged to updateRevisionKey and sortRevisionKind, so they
        /// must mean the same thing to both calls.
        /// </summary>
        public SyntheticEventKind kind;

        public int keyNum;

        public Da.Shared.RevisionKey key;

        [DebuggerNonUserCode]
        internal ChangeRevisionSortKeyUpdate(Program.Model model, SyntheticEventKind kind, int keyNum, Da.Shared.RevisionKey key)
        {
            this.model = model;
            this.kind = kind;
            this.keyNum = keyNum;
            this.key = key;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            // Builds the new key set from the dataset's current keys; the old TimelineState is
            // left untouched and only read below.
            TimelineModule.RevisionSortKeys keys = TimelineModule.updateRevisionKey(this.kind, this.keyNum, this.key, dataset.timelineState.revisionSortKeys);
            Guid id = dataset.id;
            string name = dataset.name;
            Annotations.SimulationSettings simulationSettings = dataset.simulationSettings;
            Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule = dataset.unifiedSchedule;
            DelayCalculation.PartitionedDataset partitioned = dataset.partitioned;
            Annotations.TimelineState timelineState = dataset.timelineState;
            FSharpValueOption<TimelineNodePtr> selectedNode = timelineState.selectedNode;
            DateTime instant = timelineState.instant;
            DateTime targetFinish = timelineState.targetFinish;
            Da.Shared.ITimelineNodeDetails nodeDetails = timelineState.nodeDetails;
            // Copies the selected node, instant, target finish and node details, so the sort key
            // set is the only timeline field that changes.
            Annotations.TimelineState newTimelineState = new Annotations.TimelineState(selectedNode, instant, targetFinish, keys, nodeDetails);
            // All other dataset parts, caches and views included, are reused by reference in the
            // rebuilt dataset.
            Annotations.DatasetModel dataset1 = new Annotations.DatasetModel(id, name, simulationSettings, unifiedSchedule, partitioned, newTimelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            // Mutates the list box in place during update, using the new keys. The partitioned
            // timeline read here is the same object the new dataset holds, so the list order and
            // the stored keys stay consistent.
            TimelineModule.sortRevisionKind(this.model.timelineListBox, this.kind, keys, dataset.partitioned.timeline);
            // Only the dataset changes; the current screen and all other fields are kept, and no
            // command is issued because the re-sort has already happened.
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset1), this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
        }
    }

    /// <summary>
    /// Mirror of ChangeRevisionSortKeyUpdate that changes the direction of one sort key instead of
    /// the key itself, then re-sorts the list box the same way.
    /// </summary>
    internal sealed class ChangeRevisionSortKeyDirectionUpdate : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        public SyntheticEventKind kind;

        public int keyNum;

        public Da.Shared.RevisionKeyDirection keyDir;

        [DebuggerNonUserCode]
        internal ChangeRevisionSortKeyDirectionUpdate(Program.Model model, SyntheticEventKind kind, int keyNum, Da.Shared.RevisionKeyDirection keyDir)
        {
            this.model = model;
            this.kind = kind;
            this.keyNum = keyNum;
            this.keyDir = keyDir;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            // updateRevisionKeyDirection receives the same kind and keyNum pair the sort call
            // uses, followed by the new direction and the current keys.
            TimelineModule.RevisionSortKeys keys = TimelineModule.updateRevisionKeyDirection(this.kind, this.keyNum, this.keyDir, dataset.timelineState.revisionSortKeys);
            Guid id = dataset.id;
            string name = dataset.name;
            Annotations.SimulationSettings simulationSettings = dataset.simulationSettings;
            Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> unifiedSchedule = dataset.unifiedSchedule;
            DelayCalculation.PartitionedDataset partitioned = dataset.partitioned;
            Annotations.TimelineState timelineState = dataset.timelineState;
            FSharpValueOption<TimelineNodePtr> selectedNode = timelineState.selectedNode;
            DateTime instant = timelineState.instant;
            DateTime targetFinish = timelineState.targetFinish;
            Da.Shared.ITimelineNodeDetails nodeDetails = timelineState.nodeDetails;
            Annotations.TimelineState newTimelineState = new Annotations.TimelineState(selectedNode, instant, targetFinish, keys, nodeDetails);
            Annotations.DatasetModel dataset1 = new Annotations.DatasetModel(id, name, simulationSettings, unifiedSchedule, partitioned, newTimelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            // The list box is re-sorted before the new model is returned, so the on-screen order
            // already matches when the view next renders.
            TimelineModule.sortRevisionKind(this.model.timelineListBox, this.kind, keys, dataset.partitioned.timeline);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset1), this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
        }
    }

    /// <summary>
    /// Adapts Program.flushLogsAsync, which returns a Task, into an FSharpAsync so F# async code
    /// can await it.
    /// </summary>
    internal sealed class FlushLogsAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<int>>
    {
        public Types.ApplicationContext appCtx;

        [DebuggerNonUserCode]
        internal FlushLogsAsync(Types.ApplicationContext appCtx) => this.appCtx = appCtx;

        /// <summary>
        /// AwaitTask surfaces any exception from the task when the async runs, rather than when
        /// this Invoke call is made.
        /// </summary>
        public override FSharpAsync<int> Invoke(Microsoft.FSharp.Core.Unit x) => FSharpAsync.AwaitTask<int>(Program.flushLogsAsync(this.appCtx, x));
    }

    /// <summary>
    /// Maps the flush result to the FlushLogsCompleted message, ignoring the integer itself, so
    /// every flush outcome produces the same message.
    /// </summary>
    internal sealed class FlushLogsCompletedMsg : FSharpFunc<int, Program.Msg>
    {
        internal static readonly Program.FlushLogsCompletedMsg Instance = new Program.FlushLogsCompletedMsg();

        [DebuggerNonUserCode]
        internal FlushLogsCompletedMsg()
        {
        }

        public override Program.Msg Invoke(int flushResult) => Program.Msg.FlushLogsCompleted;
    }

    /// <summary>
    /// Wraps Program.awaitPendingSavesAsync as an FSharpAsync of unit so pending saves can be
    /// awaited from F# async code.
    /// </summary>
    internal sealed class AwaitPendingSavesAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Types.ApplicationContext appCtx;

        [DebuggerNonUserCode]
        internal AwaitPendingSavesAsync(Types.ApplicationContext appCtx) => this.appCtx = appCtx;

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit x) => FSharpAsync.AwaitTask<Microsoft.FSharp.Core.Unit>(Program.awaitPendingSavesAsync(this.appCtx, x));
    }

    /// <summary>
    /// Turns a unit result into the ShutDown message; one shared instance is enough because it
    /// captures nothing.
    /// </summary>
    internal sealed class ShutDownMsg : FSharpFunc<Microsoft.FSharp.Core.Unit, Program.Msg>
    {
        internal static readonly Program.ShutDownMsg Instance = new Program.ShutDownMsg();

        [DebuggerNonUserCode]
        internal ShutDownMsg()
        {
        }

        public override Program.Msg Invoke(Microsoft.FSharp.Core.Unit unitVar) => Program.Msg.ShutDown;
    }

    /// <summary>
    /// Predicate that rejects null and the empty string; whitespace-only text such as a single
    /// space still passes.
    /// </summary>
    internal sealed class IsNotNullOrEmpty : FSharpFunc<string, bool>
    {
        internal static readonly Program.IsNotNullOrEmpty Instance = new Program.IsNotNullOrEmpty();

        [DebuggerNonUserCode]
        internal IsNotNullOrEmpty()
        {
        }

        public override bool Invoke(string x) => !string.IsNullOrEmpty(x);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class RunInitialPipeline
    {
        /// <summary>
        /// Captured state for running the initial pipeline: application context, current model, the
        /// loaded dataset with its id, the input/output cache and the progress reporter.
        /// </summary>
        public Types.ApplicationContext appCtx;
        public Program.Model model;
        public DelayCalculation.LoadedDataset loadedDataset;
        public Guid datasetId;
        public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;
        /// <summary>
        /// A Progress&lt;T&gt; raises its handler on the synchronization context captured when it
        /// was created, so reports can reach the UI from the calculation.
        /// </summary>
        public Progress<DelayCalculation.CalculationProgress> progress;

        public RunInitialPipeline(
          Types.ApplicationContext appCtx,
          Program.Model model,
          DelayCalculation.LoadedDataset loadedDataset,
          Guid datasetId,
          DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache,
          Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.loadedDataset = loadedDataset;
            this.datasetId = datasetId;
            this.inputsOutputsCache = inputsOutputsCache;
            this.progress = progress;
        }
    }

    /// <summary>
    /// Reads firstProject from the calendar of the first view in a group. Seq.head throws on an
    /// empty sequence, so every group passed in needs at least one view.
    /// </summary>
    internal sealed class FirstProjectOfGroup : FSharpFunc<IEnumerable<Types.CalendarView>, int>
    {
        internal static readonly Program.FirstProjectOfGroup Instance = new Program.FirstProjectOfGroup();

        [DebuggerNonUserCode]
        internal FirstProjectOfGroup()
        {
        }

        public override int Invoke(
          IEnumerable<Types.CalendarView> versions)
        {
            return SeqModule.Head<Types.CalendarView>(versions).calendar.firstProject;
        }
    }

    /// <summary>
    /// Sort key used by SortCalendarGroupByFirstProject.
    /// </summary>
    internal sealed class CalendarFirstProject : FSharpFunc<Types.CalendarView, int>
    {
        internal static readonly Program.CalendarFirstProject Instance = new Program.CalendarFirstProject();

        [DebuggerNonUserCode]
        internal CalendarFirstProject()
        {
        }

        public override int Invoke(Types.CalendarView view) => view.calendar.firstProject;
    }

    /// <summary>
    /// Orders the views inside one named group by their calendar's firstProject, ascending; for
    /// example first projects 3, 1 and 2 come out as 1, 2, 3.
    /// </summary>
    internal sealed class SortCalendarGroupByFirstProject : FSharpFunc<Tuple<string, IEnumerable<Types.CalendarView>>, IEnumerable<Types.CalendarView>>
    {
        internal static readonly Program.SortCalendarGroupByFirstProject Instance = new Program.SortCalendarGroupByFirstProject();

        [DebuggerNonUserCode]
        internal SortCalendarGroupByFirstProject()
        {
        }

        public override IEnumerable<Types.CalendarView> Invoke(
          Tuple<string, IEnumerable<Types.CalendarView>> tupledArg)
        {
            string name = tupledArg.Item1;
            IEnumerable<Types.CalendarView> source = tupledArg.Item2;
            // The group name is ignored. Seq.sortBy is stable, so views with equal firstProject
            // keep their original relative order.
            return SeqModule.SortBy<Types.CalendarView, int>(Program.CalendarFirstProject.Instance, source);
        }
    }

    /// <summary>
    /// Projects a view to its calendar's name.
    /// </summary>
    internal sealed class CalendarName : FSharpFunc<Types.CalendarView, string>
    {
        internal static readonly Program.CalendarName Instance = new Program.CalendarName();

        [DebuggerNonUserCode]
        internal CalendarName()
        {
        }

        public override string Invoke(Types.CalendarView view) => view.calendar.calName;
    }

    /// <summary>
    /// Projects a simulation to its maxProjectFinish value, for use wherever a function from
    /// DiffSimulation to int is required.
    /// </summary>
    internal sealed class SimulationMaxProjectFinish : FSharpFunc<Simulation.DiffSimulation, int>
    {
        internal static readonly Program.SimulationMaxProjectFinish Instance = new Program.SimulationMaxProjectFinish();

        [DebuggerNonUserCode]
        internal SimulationMaxProjectFinish()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxProjectFinish;
    }

    /// <summary>
    /// Projects a simulation to its maxActivityFloat value.
    /// </summary>
    internal sealed class SimulationMaxActivityFloat : FSharpFunc<Simulation.DiffSimulation, int>
    {
        internal static readonly Program.SimulationMaxActivityFloat Instance = new Program.SimulationMaxActivityFloat();

        [DebuggerNonUserCode]
        internal SimulationMaxActivityFloat()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxActivityFloat;
    }

    /// <summary>
    /// True only when the structure's visual case has tag 1; FocusFoundActivity requires the same
    /// tag before focusing a network vertex.
    /// </summary>
    internal sealed class HasVisualStructure : FSharpFunc<ScheduleStructure.ScheduleStructureInfo, bool>
    {
        internal static readonly Program.HasVisualStructure Instance = new Program.HasVisualStructure();

        [DebuggerNonUserCode]
        internal HasVisualStructure()
        {
        }

        public override bool Invoke(ScheduleStructure.ScheduleStructureInfo structure) => structure.visual.Tag == 1;
    }

    /// <summary>
    /// Projects a list box item to its ParentId.
    /// </summary>
    internal sealed class ItemParentId : FSharpFunc<Controls.SuperListBoxItem, int>
    {
        internal static readonly Program.ItemParentId Instance = new Program.ItemParentId();

        [DebuggerNonUserCode]
        internal ItemParentId()
        {
        }

        public override int Invoke(Controls.SuperListBoxItem item) => item.ParentId;
    }

    /// <summary>
    /// Projects a timeline node pointer to its nodeId.
    /// </summary>
    internal sealed class TimelineNodeId : FSharpFunc<TimelineNodePtr, int>
    {
        internal static readonly Program.TimelineNodeId Instance = new Program.TimelineNodeId();

        [DebuggerNonUserCode]
        internal TimelineNodeId()
        {
        }

        public override int Invoke(TimelineNodePtr nodePtr) => nodePtr.nodeId;
    }

    /// <summary>
    /// Returns the rendering inputs stored on a visual structure, without copying them.
    /// </summary>
    internal sealed class VisualRenderInputs : FSharpFunc<ScheduleStructure.VisualStructure, Da.Shared.NetworkRenderInputs>
    {
        internal static readonly Program.VisualRenderInputs Instance = new Program.VisualRenderInputs();

        [DebuggerNonUserCode]
        internal VisualRenderInputs()
        {
        }

        public override Da.Shared.NetworkRenderInputs Invoke(
          VisualStructure visual)
        {
            return visual.rendering;
        }
    }

    /// <summary>
    /// Projects an activity geometry to its nodeId.
    /// </summary>
    internal sealed class ActivityGeometryNodeId : FSharpFunc<Trees.ActivityGeometry, int>
    {
        internal static readonly Program.ActivityGeometryNodeId Instance = new Program.ActivityGeometryNodeId();

        [DebuggerNonUserCode]
        internal ActivityGeometryNodeId()
        {
        }

        public override int Invoke(Trees.ActivityGeometry geom) => geom.nodeId;
    }

    /// <summary>
    /// Matches the entry for a given activity that sits under a specific WBS node, so an activity
    /// listed under several nodes matches only once.
    /// </summary>
    internal sealed class IsActivityBarInWbsNode : FSharpFunc<Annotations.ActivityOrWbsNode, bool>
    {
        public int id;
        public int currentWbsNode;

        [DebuggerNonUserCode]
        internal IsActivityBarInWbsNode(int id, int currentWbsNode)
        {
            this.id = id;
            this.currentWbsNode = currentWbsNode;
        }

        public override bool Invoke(Annotations.ActivityOrWbsNode wbsNodeOrAct)
        {
            // int.MinValue marks an entry with no activity, so such entries never match. For id 42
            // and currentWbsNode 7, an entry with activityId 42 and wbsNodeId 7 matches, while
            // wbsNodeId 8 does not.
            if (wbsNodeOrAct.activityId != int.MinValue && wbsNodeOrAct.activityId == this.id)
                return wbsNodeOrAct.wbsNodeId == this.currentWbsNode;
            return false;
        }
    }

    /// <summary>
    /// Matches any entry for the given activity, whatever its WBS node, skipping entries whose
    /// activityId is int.MinValue.
    /// </summary>
    internal sealed class IsActivityBar : FSharpFunc<Annotations.ActivityOrWbsNode, bool>
    {
        public int id;

        [DebuggerNonUserCode]
        internal IsActivityBar(int id) => this.id = id;

        public override bool Invoke(Annotations.ActivityOrWbsNode wbsNodeOrAct)
        {
            if (wbsNodeOrAct.activityId != int.MinValue)
                return wbsNodeOrAct.activityId == this.id;
            return false;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class FocusFoundActivity
    {
        /// <summary>
        /// Captured values for focusing a found activity: the model gives the current screen, the
        /// dataset gives the views, and the structure gates network focusing.
        /// </summary>
        public Program.Model model;
        public Annotations.DatasetModel dataset;
        public ScheduleStructure.ScheduleStructureInfo structure;
        /// <summary>
        /// Either id may be ValueNone, and Invoke then does nothing for the screen that would use
        /// it.
        /// </summary>
        public FSharpValueOption<int> vertexId;
        public FSharpValueOption<int> barId;

        public FocusFoundActivity(
          Program.Model model,
          Annotations.DatasetModel dataset,
          ScheduleStructure.ScheduleStructureInfo structure,
          FSharpValueOption<int> vertexId,
          FSharpValueOption<int> barId)
        {
            this.model = model;
            this.dataset = dataset;
            this.structure = structure;
            this.vertexId = vertexId;
            this.barId = barId;
        }

        /// <summary>
        /// Scrolls or centres the view for the active screen on the found activity. Screens other
        /// than the two handled cases are left alone.
        /// </summary>
        internal void Invoke()
        {
            switch (this.model.screen.Tag)
            {
                // This branch drives the network view and needs both a vertex id and a visual
                // structure.
                case 2:
                    FSharpValueOption<int> vertexId = this.vertexId;
                    // ValueNone has tag 0, so with no vertex id there is nothing to focus.
                    if (vertexId.Tag == 0)
                        break;
                    int vertex = vertexId.Item;
                    // Same tag-1 test as HasVisualStructure; without a visual structure the
                    // network view is not touched.
                    if (this.structure.visual.Tag != 1)
                        break;
                    this.dataset.networkView.renderInputs.FocusOnVertex(vertex);
                    break;
                // This branch drives the Gantt view and needs only a bar id, with no structure
                // check.
                case 3:
                    FSharpValueOption<int> barId = this.barId;
                    if (barId.Tag == 0)
                        break;
                    int bar = barId.Item;
                    this.dataset.ganttView.renderInputs.FocusOnBar(bar);
                    break;
            }
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ShowTargetReanalysisProgress
    {
        /// <summary>
        /// Pushes each calculation progress report into the model's progress view model while the
        /// target reanalysis runs.
        /// </summary>
        public Program.Model model;

        public ShowTargetReanalysisProgress(Program.Model model) => this.model = model;

        /// <summary>
        /// The view model is read from the captured model, so reports go to the instance that
        /// existed when this handler was built.
        /// </summary>
        internal void Invoke(DelayCalculation.CalculationProgress progress) => this.model.calculationProgressVM.UpdateProperties(progress);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class RunResimulationWithTarget
    {
        /// <summary>
        /// Captured state for re-running the simulation with a new backward-pass target, including
        /// the progress reporter used during the run.
        /// </summary>
        public Types.ApplicationContext appCtx;
        public Program.Model model;
        public Annotations.DatasetModel dataset;
        public Primavera.Scheduling.Engine.BackwardPassTarget newTarget;
        public Progress<DelayCalculation.CalculationProgress> progress;

        public RunResimulationWithTarget(
          Types.ApplicationContext appCtx,
          Program.Model model,
          Annotations.DatasetModel dataset,
          Primavera.Scheduling.Engine.BackwardPassTarget newTarget,
          Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.dataset = dataset;
            this.newTarget = newTarget;
            this.progress = progress;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ShowNearCriticalReanalysisProgress
    {
        /// <summary>
        /// Same forwarding as ShowTargetReanalysisProgress, used for the near-critical reanalysis.
        /// </summary>
        public Program.Model model;

        public ShowNearCriticalReanalysisProgress(Program.Model model) => this.model = model;

        internal void Invoke(DelayCalculation.CalculationProgress progress) => this.model.calculationProgressVM.UpdateProperties(progress);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class RunResimulationWithNearCriticalMax
    {
        /// <summary>
        /// Captured state for re-running the simulation with a new near-critical maximum.
        /// </summary>
        public Types.ApplicationContext appCtx;
        public Program.Model model;
        public Annotations.DatasetModel dataset;
        /// <summary>
        /// The new limit, stored as given with no range check here.
        /// </summary>
        public int nearCriticalMaxMinutes;
        public Progress<DelayCalculation.CalculationProgress> progress;

        public RunResimulationWithNearCriticalMax(
          Types.ApplicationContext appCtx,
          Program.Model model,
          Annotations.DatasetModel dataset,
          int nearCriticalMaxMinutes,
          Progress<DelayCalculation.CalculationProgress> progress)
        {
            this.appCtx = appCtx;
            this.model = model;
            this.dataset = dataset;
            this.nearCriticalMaxMinutes = nearCriticalMaxMinutes;
            this.progress = progress;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class FlushLogsJob
    {
        /// <summary>
        /// Captures the application context so the log flush can run as a separate job.
        /// </summary>
        public Types.ApplicationContext appCtx;

        public FlushLogsJob(Types.ApplicationContext appCtx) => this.appCtx = appCtx;

        /// <summary>
        /// Flushes synchronously through the application manager and returns the constant 0, so the
        /// job fits an int-producing signature.
        /// </summary>
        internal int Invoke()
        {
            this.appCtx.appManager.FlushLogs();
            return 0;
        }
    }

    /// <summary>
    /// Step of a task-builder flow that runs once the pending-save task has finished.
    /// </summary>
    internal sealed class AfterPendingSavesAwaited : FSharpFunc<Microsoft.FSharp.Core.Unit, TaskBuilder.Step<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TaskAwaiter awaiter;

        [DebuggerNonUserCode]
        internal AfterPendingSavesAwaited(TaskAwaiter awt) => this.awaiter = awt;

        public override TaskBuilder.Step<Microsoft.FSharp.Core.Unit> Invoke(
          Microsoft.FSharp.Core.Unit unitVar0)
        {
            // GetResult rethrows any exception from the awaited saves, so a failed save ends this
            // flow instead of being silently dropped.
            this.awaiter.GetResult();
            // null is the F# unit value, so this finishes the task with unit.
            return TaskBuilder.Step<Microsoft.FSharp.Core.Unit>.NewReturn(null);
        }
    }

    internal sealed partial class AwaitPendingSaves : FSharpFunc<Microsoft.FSharp.Core.Unit, TaskBuilder.Step<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Application context whose pending saves this step waits for.
        /// </summary>
        public Types.ApplicationContext appCtx;

        [DebuggerNonUserCode]
        internal AwaitPendingSaves(Types.ApplicationContext appCtx) => this.appCtx = appCtx;
    }
}
