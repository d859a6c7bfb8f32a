using Da.Shared;
using Da.Views;
using Controls;
using Elmish;
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;
using static Primavera.Scheduling.Engine;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class em : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit> , Unit>>>>
        {
          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            Types.GlobalActivityView globalActView = dataset.scheduleElementViews.activityViews.GetActivityView(handle);
            FSharpValueOption<int> activityId = globalActView.id;
            BackwardPassTarget graphTarget = activityId.IsSome ? BackwardPassTarget.NewActivity(activityId.Item) : BackwardPassTarget.ProjectFinish;
            Annotations.SimulationSettings settings = new Annotations.SimulationSettings(graphTarget, handle, dataset.simulationSettings.isEditingNearCritical, dataset.simulationSettings.nearCriticalMaxDays);
            Annotations.DatasetModel dataset2 = new Annotations.DatasetModel(dataset.id, dataset.name, settings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, Program.ProcessingDisplay.CalculationProgress, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset2), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(new Program.ej(appCtx, model, dataset, graphTarget), null, new Program.ek(dataset), Program.el.asz));
          }
        }

        internal sealed class en : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal en(Program.Model model)
          {
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, true, dataset.simulationSettings.nearCriticalMaxDays), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        internal sealed class eo : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;
          public double days;

          internal eo(Program.Model model, double days)
          {
            this.model = model;
            this.days = days;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, dataset.simulationSettings.isEditingNearCritical, days), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        internal sealed class ep : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal ep(Program.Model model)
          {
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            double days = (double)dataset.partitioned.simulated.simulationParameters.nearCriticalMax / (double)1440;
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, false, days), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        internal sealed class eq : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>>
        {
          public Types.ApplicationContext appCtx;
          public Program.Model model;
          public Annotations.DatasetModel dataset;
          public int nearCriticalMaxMinutes;

          internal eq(Types.ApplicationContext appCtx, Program.Model model, Annotations.DatasetModel dataset, int nearCriticalMaxMinutes)
          {
            this.appCtx = appCtx;
            this.model = model;
            this.dataset = dataset;
            this.nearCriticalMaxMinutes = nearCriticalMaxMinutes;
          }

          public override FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>> Invoke(Unit x)
          {
            return FSharpAsync.AwaitTask<Types.Cancellable<DelayCalculation.PartitionedDataset>>(Program.arm(appCtx, model, dataset, nearCriticalMaxMinutes, x));
          }
        }

        internal sealed class er : FSharpFunc<Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>
        {
          internal static readonly Program.er ata = new Program.er();

          internal er()
          {
          }

          public override Program.Msg Invoke(Types.Cancellable<DelayCalculation.PartitionedDataset> partitioned)
          {
            return partitioned is Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete ? Program.Msg.NewReanalysisCompletedAfterNearCriticalEdit(((Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete)partitioned).item) : Program.Msg.NewCancelDatasetProcessing(Program.RestorationStep.RestoreNearCriticalMax);
          }
        }

        internal sealed class es : FSharpFunc<System.Exception, Program.Msg>
        {
          internal static readonly Program.es atb = new Program.es();

          internal es()
          {
          }

          public override Program.Msg Invoke(System.Exception arg0)
          {
            return Program.Msg.NewErrorOccurred(arg0);
          }
        }

        internal sealed class et : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Types.ApplicationContext appCtx;
          public Program.Model model;

          internal et(Types.ApplicationContext appCtx, Program.Model model)
          {
            this.appCtx = appCtx;
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            int num1 = (int)Math.Ceiling(dataset.simulationSettings.nearCriticalMaxDays * 1440.0);
            int num2 = 0 > num1 ? 0 : num1;
            double days = (double)num2 / 1440.0;
            Annotations.DatasetModel dataset2 = new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, false, days), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
            return num2 == dataset.partitioned.simulated.simulationParameters.nearCriticalMax ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset2), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, Program.ProcessingDisplay.CalculationProgress, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset2), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(new Program.eq(appCtx, model, dataset, num2), null, Program.er.ata, Program.es.atb));
          }
        }

        internal sealed class eu : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal eu(Program.Model model)
          {
            this.model = model;
          }
          
          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(new Annotations.DatasetModel(dataset.id, dataset.name, new Annotations.SimulationSettings(dataset.simulationSettings.target, dataset.simulationSettings.targetHandle, dataset.simulationSettings.isEditingNearCritical, 0.0), dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, dataset.networkView, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind)), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), Cmd.OfFunc.result<Program.Msg>(Program.Msg.SubmitNearCriticalEdit));
          }
        }
        
        internal sealed class ew : FSharpFunc<Simulation.DiffSimulation, int>
        {
            internal static readonly Program.ew atc = new Program.ew();

            internal ew()
            {
            }

            public override int Invoke(Simulation.DiffSimulation s)
            {
                return s.maxActivityFloat;
            }
        }
        
        internal sealed class ex : FSharpFunc<TimelineNodePtr, qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>
        {
            internal static readonly Program.ex atd = new Program.ex();
            

            internal ex()
            {
            }

            public override qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode> Invoke(TimelineNodePtr nodePtr)
            {
                return new qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.NewValueSome(nodePtr.dataDate), nodePtr.nodeId, SuperListBoxSelectionOffsetMode.Center);
            }
        }
        
        internal sealed partial class ey : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DelayCalculation.PartitionedDataset partitioned;

            internal ey(Types.ApplicationContext appCtx, Program.Model model, DelayCalculation.PartitionedDataset partitioned)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.partitioned = partitioned;
            }
        }
        
        internal sealed partial class ez : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Types.ApplicationContext appCtx;
            public Program.Model model;
            public DelayCalculation.PartitionedDataset partitioned;

            internal ez(Types.ApplicationContext appCtx, Program.Model model, DelayCalculation.PartitionedDataset partitioned)
            {
                this.appCtx = appCtx;
                this.model = model;
                this.partitioned = partitioned;
            }
        }
        
        internal sealed class fa : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            public int nodeId;

            internal fa(Program.Model model, int nodeId)
            {
                this.model = model;
                this.nodeId = nodeId;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
            {
                FSharpValueOption<TimelineNodePtr> positionOpt = dataset.timelineState.selectedNode;
                return positionOpt.IsNone ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : Program.arn(model, nodeId, dataset, positionOpt, null);
            }
        }
        
        internal sealed class fb : FSharpFunc<TimelineNodePtr, FSharpValueOption<int>>
        {
            public Annotations.DatasetModel dataset;

            internal fb(Annotations.DatasetModel dataset)
            {
                this.dataset = dataset;
            }

            public override FSharpValueOption<int> Invoke(TimelineNodePtr nodePtr)
            {
                return UtilFs.General.tryGetValue<int, int>(this.dataset.networkView.annotations.cachedSelectedPageByTimelineNode, nodePtr.nodeId);
            }
        }
        
        internal sealed class fc : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            public AnnotationPage[] annotationPages;

            internal fc(Program.Model model, AnnotationPage[] annotationPages)
            {
                this.model = model;
                this.annotationPages = annotationPages;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
            {
                int index = UtilFs.ValueOption.getOrElse<int>(0, Microsoft.FSharp.Core.ValueOption.Bind<TimelineNodePtr, int>(new Program.fb(dataset), dataset.timelineState.selectedNode));
                Annotations.NetworkViewState networkViewState1 = dataset.networkView;
                Annotations.AnnotationState annotationState1 = networkViewState1.annotations;
                Annotations.AnnotationState annotationState2 = new Annotations.AnnotationState(annotationState1.show, annotationState1.setId, annotationPages, index, annotationState1.cachedSelectedPageByTimelineNode);
                Annotations.NetworkViewState networkViewState2 = new Annotations.NetworkViewState(networkViewState1.isLegendPaneExpanded, networkViewState1.colorsMode, networkViewState1.labelsMode, networkViewState1.showNearCritical, networkViewState1.nearCriticalThreshold, networkViewState1.nearCriticalThresholdMax, annotationState2, networkViewState1.renderInputs, networkViewState1.chainCodeOnlyLabelCache, networkViewState1.chainCodeAndNameLabelCache);
                Annotations.DatasetModel dataset1 = new Annotations.DatasetModel(dataset.id, dataset.name, dataset.simulationSettings, dataset.unifiedSchedule, dataset.partitioned, dataset.timelineState, dataset.scheduleCache, dataset.reportView, networkViewState2, dataset.ganttView, dataset.scheduleElementViews, dataset.activityFind);
                return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.title, model.processingDisplay, FSharpValueOption<Annotations.DatasetModel>.NewValueSome(dataset1), model.timelineListBox, model.reportTableOfContentsListBox, model.ganttGridListBox, model.screen, model.isNetworkScreenEnabled, model.openProjectModel, model.isShuttingDown, model.cancellationSessionManager, model.calculationProgressVM), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
            }
      }
        
        
        internal sealed class fd : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            internal fd(Program.Model model)
            {
                this.model = model;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.DatasetModel dataset)
            {
                FSharpValueOption<TimelineNodePtr> valueOption = dataset.timelineState.selectedNode;
                return valueOption.IsNone ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : Program.aro(model, dataset, valueOption, null);
            }
        }
        
        internal sealed partial class fe : FSharpFunc<Annotations.DatasetModel, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            internal fe(Model model)
            {
                this.model = model;
            }
        }
    }
}
