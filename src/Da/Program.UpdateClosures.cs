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
    internal sealed partial class fe : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            FSharpValueOption<TimelineNodePtr> bqv = dataset.timelineState.selectedNode;
            if (bqv.Tag != 0)
                return Program.nextAnnotationPage(this.model, dataset, bqv, null);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(this.model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
        }
    }

    internal sealed class ff : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        public FSharpValueOption<int> actId;

        [DebuggerNonUserCode]
        internal ff(Program.Model model, FSharpValueOption<int> actId)
        {
            this.model = model;
            this.actId = actId;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            if (!this.model.isNetworkScreenEnabled)
            {
                System.Windows.MessageBox.Show("The Network screen is currently unavailable for schedules of this size.");
                return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(this.model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            }
            Da.Shared.ElementHandle elementHandle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(this.actId);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, this.model.dataset, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, Da.Shared.Screen.Network, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewSetActivityToFind(FSharpValueOption<Da.Shared.ElementHandle>.NewValueSome(elementHandle))));
        }
    }

    internal sealed class fg : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        public FSharpValueOption<int> actId;

        [DebuggerNonUserCode]
        internal fg(Program.Model model, FSharpValueOption<int> actId)
        {
            this.model = model;
            this.actId = actId;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            Da.Shared.ElementHandle elementHandle = dataset.scheduleElementViews.activityViews.GetActivityElementHandle(this.actId);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, this.model.dataset, this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, Da.Shared.Screen.Gantt, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), Cmd.OfFunc.result<Program.Msg>(Program.Msg.NewSetActivityToFind(FSharpValueOption<Da.Shared.ElementHandle>.NewValueSome(elementHandle))));
        }
    }

    internal sealed class fh : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        public SyntheticEventKind kind;

        public int keyNum;

        public Da.Shared.RevisionKey key;

        [DebuggerNonUserCode]
        internal fh(Program.Model model, SyntheticEventKind kind, int keyNum, Da.Shared.RevisionKey key)
        {
            this.model = model;
            this.kind = kind;
            this.keyNum = keyNum;
            this.key = key;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            TimelineModule.RevisionSortKeys keys = TimelineModule.updateRevisionKey(this.kind, this.keyNum, this.key, dataset.timelineState.revisionSortKeys);
            Guid brm = dataset.id;
            string brn = dataset.name;
            Annotations.SimulationSettings bro = dataset.simulationSettings;
            Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> brp = dataset.unifiedSchedule;
            DelayCalculation.PartitionedDataset brq = dataset.partitioned;
            Annotations.TimelineState brr1 = dataset.timelineState;
            FSharpValueOption<TimelineNodePtr> bqv = brr1.selectedNode;
            DateTime bqw = brr1.instant;
            DateTime bqx = brr1.targetFinish;
            Da.Shared.ITimelineNodeDetails bqz = brr1.nodeDetails;
            Annotations.TimelineState brr2 = new Annotations.TimelineState(bqv, bqw, bqx, keys, bqz);
            Annotations.DatasetModel dataset1 = new Annotations.DatasetModel(brm, brn, bro, brp, brq, brr2, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            TimelineModule.sortRevisionKind(this.model.timelineListBox, this.kind, keys, dataset.partitioned.timeline);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset1), this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
        }
    }

    internal sealed class fi : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>>
    {
        public Program.Model model;

        public SyntheticEventKind kind;

        public int keyNum;

        public Da.Shared.RevisionKeyDirection keyDir;

        [DebuggerNonUserCode]
        internal fi(Program.Model model, SyntheticEventKind kind, int keyNum, Da.Shared.RevisionKeyDirection keyDir)
        {
            this.model = model;
            this.kind = kind;
            this.keyNum = keyNum;
            this.keyDir = keyDir;
        }

        public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>> Invoke(
          Annotations.DatasetModel dataset)
        {
            TimelineModule.RevisionSortKeys keys = TimelineModule.updateRevisionKeyDirection(this.kind, this.keyNum, this.keyDir, dataset.timelineState.revisionSortKeys);
            Guid brm = dataset.id;
            string brn = dataset.name;
            Annotations.SimulationSettings bro = dataset.simulationSettings;
            Types.UnifiedSchedule<Primavera.Scheduling.Calendars.ProcessedCalendar> brp = dataset.unifiedSchedule;
            DelayCalculation.PartitionedDataset brq = dataset.partitioned;
            Annotations.TimelineState brr1 = dataset.timelineState;
            FSharpValueOption<TimelineNodePtr> bqv = brr1.selectedNode;
            DateTime bqw = brr1.instant;
            DateTime bqx = brr1.targetFinish;
            Da.Shared.ITimelineNodeDetails bqz = brr1.nodeDetails;
            Annotations.TimelineState brr2 = new Annotations.TimelineState(bqv, bqw, bqx, keys, bqz);
            Annotations.DatasetModel dataset1 = new Annotations.DatasetModel(brm, brn, bro, brp, brq, brr2, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            TimelineModule.sortRevisionKind(this.model.timelineListBox, this.kind, keys, dataset.partitioned.timeline);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>(new Program.Model(this.model.title, this.model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset1), this.model.timelineListBox, this.model.reportTableOfContentsListBox, this.model.ganttGridListBox, this.model.screen, this.model.isNetworkScreenEnabled, this.model.openProjectModel, this.model.isShuttingDown, this.model.cancellationSessionManager, this.model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
        }
    }

    internal sealed class fj : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<int>>
    {
        public Types.ApplicationContext appCtx;

        [DebuggerNonUserCode]
        internal fj(Types.ApplicationContext appCtx) => this.appCtx = appCtx;

        public override FSharpAsync<int> Invoke(Microsoft.FSharp.Core.Unit x) => FSharpAsync.AwaitTask<int>(Program.flushLogsAsync(this.appCtx, x));
    }

    internal sealed class fk : FSharpFunc<int, Program.Msg>
    {
        internal static readonly Program.fk ate = new Program.fk();

        [DebuggerNonUserCode]
        internal fk()
        {
        }

        public override Program.Msg Invoke(int _arg3) => Program.Msg.FlushLogsCompleted;
    }

    internal sealed class fl : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Types.ApplicationContext appCtx;

        [DebuggerNonUserCode]
        internal fl(Types.ApplicationContext appCtx) => this.appCtx = appCtx;

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit x) => FSharpAsync.AwaitTask<Microsoft.FSharp.Core.Unit>(Program.awaitPendingSavesAsync(this.appCtx, x));
    }

    internal sealed class fm : FSharpFunc<Microsoft.FSharp.Core.Unit, Program.Msg>
    {
        internal static readonly Program.fm atf = new Program.fm();

        [DebuggerNonUserCode]
        internal fm()
        {
        }

        public override Program.Msg Invoke(Microsoft.FSharp.Core.Unit _arg4) => Program.Msg.ShutDown;
    }

    internal sealed class fn : FSharpFunc<string, bool>
    {
        internal static readonly Program.fn atg = new Program.fn();

        [DebuggerNonUserCode]
        internal fn()
        {
        }

        public override bool Invoke(string x) => !string.IsNullOrEmpty(x);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class RunInitialPipeline
    {
        public Types.ApplicationContext appCtx;
        public Program.Model model;
        public DelayCalculation.LoadedDataset loadedDataset;
        public Guid datasetId;
        public DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache;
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

    internal sealed class fp : FSharpFunc<IEnumerable<Types.CalendarView>, int>
    {
        internal static readonly Program.fp ath = new Program.fp();

        [DebuggerNonUserCode]
        internal fp()
        {
        }

        public override int Invoke(
          IEnumerable<Types.CalendarView> versions)
        {
            return SeqModule.Head<Types.CalendarView>(versions).calendar.firstProject;
        }
    }

    internal sealed class fq : FSharpFunc<Types.CalendarView, int>
    {
        internal static readonly Program.fq ati = new Program.fq();

        [DebuggerNonUserCode]
        internal fq()
        {
        }

        public override int Invoke(Types.CalendarView view) => view.calendar.firstProject;
    }

    internal sealed class fr : FSharpFunc<Tuple<string, IEnumerable<Types.CalendarView>>, IEnumerable<Types.CalendarView>>
    {
        internal static readonly Program.fr atj = new Program.fr();

        [DebuggerNonUserCode]
        internal fr()
        {
        }

        public override IEnumerable<Types.CalendarView> Invoke(
          Tuple<string, IEnumerable<Types.CalendarView>> tupledArg)
        {
            string name = tupledArg.Item1;
            IEnumerable<Types.CalendarView> source = tupledArg.Item2;
            return SeqModule.SortBy<Types.CalendarView, int>(Program.fq.ati, source);
        }
    }

    internal sealed class fs : FSharpFunc<Types.CalendarView, string>
    {
        internal static readonly Program.fs atk = new Program.fs();

        [DebuggerNonUserCode]
        internal fs()
        {
        }

        public override string Invoke(Types.CalendarView view) => view.calendar.calName;
    }

    internal sealed class ft : FSharpFunc<Simulation.DiffSimulation, int>
    {
        internal static readonly Program.ft atl = new Program.ft();

        [DebuggerNonUserCode]
        internal ft()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxProjectFinish;
    }

    internal sealed class fu : FSharpFunc<Simulation.DiffSimulation, int>
    {
        internal static readonly Program.fu atm = new Program.fu();

        [DebuggerNonUserCode]
        internal fu()
        {
        }

        public override int Invoke(Simulation.DiffSimulation s) => s.maxActivityFloat;
    }

    internal sealed class fv : FSharpFunc<ScheduleStructure.ScheduleStructureInfo, bool>
    {
        internal static readonly Program.fv atn = new Program.fv();

        [DebuggerNonUserCode]
        internal fv()
        {
        }

        public override bool Invoke(ScheduleStructure.ScheduleStructureInfo structure) => structure.visual.Tag == 1;
    }

    internal sealed class fw : FSharpFunc<Controls.SuperListBoxItem, int>
    {
        internal static readonly Program.fw ato = new Program.fw();

        [DebuggerNonUserCode]
        internal fw()
        {
        }

        public override int Invoke(Controls.SuperListBoxItem item) => item.ParentId * 1;
    }

    internal sealed class fx : FSharpFunc<TimelineNodePtr, int>
    {
        internal static readonly Program.fx atp = new Program.fx();

        [DebuggerNonUserCode]
        internal fx()
        {
        }

        public override int Invoke(TimelineNodePtr nodePtr) => nodePtr.nodeId;
    }

    internal sealed class fy : FSharpFunc<ScheduleStructure.VisualStructure, Da.Shared.NetworkRenderInputs>
    {
        internal static readonly Program.fy atq = new Program.fy();

        [DebuggerNonUserCode]
        internal fy()
        {
        }

        public override Da.Shared.NetworkRenderInputs Invoke(
          VisualStructure visual)
        {
            return visual.rendering;
        }
    }

    internal sealed class fz : FSharpFunc<Trees.ActivityGeometry, int>
    {
        internal static readonly Program.fz atr = new Program.fz();

        [DebuggerNonUserCode]
        internal fz()
        {
        }

        public override int Invoke(Trees.ActivityGeometry geom) => geom.nodeId;
    }

    internal sealed class ga : FSharpFunc<Annotations.ActivityOrWbsNode, bool>
    {
        public int id;
        public int currentWbsNode;

        [DebuggerNonUserCode]
        internal ga(int id, int currentWbsNode)
        {
            this.id = id;
            this.currentWbsNode = currentWbsNode;
        }

        public override bool Invoke(Annotations.ActivityOrWbsNode wbsNodeOrAct)
        {
            if (wbsNodeOrAct.activityId != int.MinValue && wbsNodeOrAct.activityId == this.id)
                return wbsNodeOrAct.wbsNodeId == this.currentWbsNode;
            return false;
        }
    }

    internal sealed class gb : FSharpFunc<Annotations.ActivityOrWbsNode, bool>
    {
        public int id;

        [DebuggerNonUserCode]
        internal gb(int id) => this.id = id;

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
    internal sealed class gc
    {
        public Program.Model model;
        public Annotations.DatasetModel dataset;
        public ScheduleStructure.ScheduleStructureInfo structure;
        public FSharpValueOption<int> vertexId;
        public FSharpValueOption<int> barId;

        public gc(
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

        internal void Invoke()
        {
            switch (this.model.screen.Tag)
            {
                case 2:
                    FSharpValueOption<int> vertexId = this.vertexId;
                    if (vertexId.Tag == 0)
                        break;
                    int num1 = vertexId.Item;
                    if (this.structure.visual.Tag != 1)
                        break;
                    this.dataset.networkView.renderInputs.FocusOnVertex(num1);
                    break;
                case 3:
                    FSharpValueOption<int> barId = this.barId;
                    if (barId.Tag == 0)
                        break;
                    int num2 = barId.Item;
                    this.dataset.ganttView.renderInputs.FocusOnBar(num2);
                    break;
            }
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class gd
    {
        public Program.Model model;

        public gd(Program.Model model) => this.model = model;

        internal void Invoke(DelayCalculation.CalculationProgress progress) => this.model.calculationProgressVM.UpdateProperties(progress);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class RunResimulationWithTarget
    {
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
    internal sealed class gf
    {
        public Program.Model model;

        public gf(Program.Model model) => this.model = model;

        internal void Invoke(DelayCalculation.CalculationProgress progress) => this.model.calculationProgressVM.UpdateProperties(progress);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class RunResimulationWithNearCriticalMax
    {
        public Types.ApplicationContext appCtx;
        public Program.Model model;
        public Annotations.DatasetModel dataset;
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
    internal sealed class gh
    {
        public Types.ApplicationContext appCtx;

        public gh(Types.ApplicationContext appCtx) => this.appCtx = appCtx;

        internal int Invoke()
        {
            this.appCtx.appManager.FlushLogs();
            return 0;
        }
    }

    internal sealed class gi : FSharpFunc<Microsoft.FSharp.Core.Unit, TaskBuilder.Step<Microsoft.FSharp.Core.Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TaskAwaiter awt;

        [DebuggerNonUserCode]
        internal gi(TaskAwaiter awt) => this.awt = awt;

        public override TaskBuilder.Step<Microsoft.FSharp.Core.Unit> Invoke(
          Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.awt.GetResult();
            return TaskBuilder.Step<Microsoft.FSharp.Core.Unit>.NewReturn(null);
        }
    }

    internal sealed partial class AwaitPendingSaves : FSharpFunc<Microsoft.FSharp.Core.Unit, TaskBuilder.Step<Microsoft.FSharp.Core.Unit>>
    {
        public Types.ApplicationContext appCtx;

        [DebuggerNonUserCode]
        internal AwaitPendingSaves(Types.ApplicationContext appCtx) => this.appCtx = appCtx;
    }
}
