using Da.Shared;
using Da.Views;
using Controls;
using Elmish;
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Primavera.Scheduling;
using Primavera.Scheduling.Engine;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class em : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit> , Unit>>>>
        {
          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
          {
            Types.GlobalActivityView globalActView = dataset.brw.bqo.GetActivityView(handle);
            FSharpValueOption<int> activityId = globalActView.id;
            BackwardPassTarget graphTarget = activityId.IsSome ? BackwardPassTarget.NewActivity(activityId.Item) : BackwardPassTarget.ProjectFinish;
            Annotations.SimulationSettings settings = new Annotations.SimulationSettings(graphTarget, handle, dataset.bro.brk, dataset.bro.brl);
            Annotations.abv dataset2 = new Annotations.abv(dataset.brm, dataset.brn, settings, dataset.brp, dataset.brq, dataset.brr, dataset.brs, dataset.brt, dataset.bru, dataset.brv, dataset.brw, dataset.brx);
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, Program.ProcessingDisplay.CalculationProgress, FSharpValueOption<Annotations.abv>.NewValueSome(dataset2), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(new Program.ej(appCtx, model, dataset, graphTarget), null, new Program.ek(dataset), Program.el.asz));
          }
        }

        internal sealed class en : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal en(Program.Model model)
          {
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, model.ask, FSharpValueOption<Annotations.abv>.NewValueSome(new Annotations.abv(dataset.brm, dataset.brn, new Annotations.SimulationSettings(dataset.bro.bri, dataset.bro.brj, true, dataset.bro.brl), dataset.brp, dataset.brq, dataset.brr, dataset.brs, dataset.brt, dataset.bru, dataset.brv, dataset.brw, dataset.brx)), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        internal sealed class eo : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;
          public double days;

          internal eo(Program.Model model, double days)
          {
            this.model = model;
            this.days = days;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, model.ask, FSharpValueOption<Annotations.abv>.NewValueSome(new Annotations.abv(dataset.brm, dataset.brn, new Annotations.SimulationSettings(dataset.bro.bri, dataset.bro.brj, dataset.bro.brk, days), dataset.brp, dataset.brq, dataset.brr, dataset.brs, dataset.brt, dataset.bru, dataset.brv, dataset.brw, dataset.brx)), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        internal sealed class ep : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal ep(Program.Model model)
          {
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
          {
            double days = (double)dataset.brq.bwt.bwq.cmp / (double)1440;
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, model.ask, FSharpValueOption<Annotations.abv>.NewValueSome(new Annotations.abv(dataset.brm, dataset.brn, new Annotations.SimulationSettings(dataset.bro.bri, dataset.bro.brj, false, days), dataset.brp, dataset.brq, dataset.brr, dataset.brs, dataset.brt, dataset.bru, dataset.brv, dataset.brw, dataset.brx)), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
          }
        }

        internal sealed class eq : FSharpFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>>
        {
          public Types.ApplicationContext appCtx;
          public Program.Model model;
          public Annotations.abv dataset;
          public int nearCriticalMaxMinutes;

          internal eq(Types.ApplicationContext appCtx, Program.Model model, Annotations.abv dataset, int nearCriticalMaxMinutes)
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

        internal sealed class et : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Types.ApplicationContext appCtx;
          public Program.Model model;

          internal et(Types.ApplicationContext appCtx, Program.Model model)
          {
            this.appCtx = appCtx;
            this.model = model;
          }

          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
          {
            int num1 = (int)Math.Ceiling(dataset.bro.brl * 1440.0);
            int num2 = 0 > num1 ? 0 : num1;
            double days = (double)num2 / 1440.0;
            Annotations.abv dataset2 = new Annotations.abv(dataset.brm, dataset.brn, new Annotations.SimulationSettings(dataset.bro.bri, dataset.bro.brj, false, days), dataset.brp, dataset.brq, dataset.brr, dataset.brs, dataset.brt, dataset.bru, dataset.brv, dataset.brw, dataset.brx);
            return num2 == dataset.brq.bwt.bwq.cmp ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, model.ask, FSharpValueOption<Annotations.abv>.NewValueSome(dataset2), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, Program.ProcessingDisplay.CalculationProgress, FSharpValueOption<Annotations.abv>.NewValueSome(dataset2), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), Cmd.OfAsync.either<Unit, Types.Cancellable<DelayCalculation.PartitionedDataset>, Program.Msg>(new Program.eq(appCtx, model, dataset, num2), null, Program.er.ata, Program.es.atb));
          }
        }

        internal sealed class eu : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
          public Program.Model model;

          internal eu(Program.Model model)
          {
            this.model = model;
          }
          
          public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
          {
            return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, model.ask, FSharpValueOption<Annotations.abv>.NewValueSome(new Annotations.abv(dataset.brm, dataset.brn, new Annotations.SimulationSettings(dataset.bro.bri, dataset.bro.brj, dataset.bro.brk, 0.0), dataset.brp, dataset.brq, dataset.brr, dataset.brs, dataset.brt, dataset.bru, dataset.brv, dataset.brw, dataset.brx)), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), Cmd.OfFunc.result<Program.Msg>(Program.Msg.SubmitNearCriticalEdit));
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
                return s.cmm;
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
                return new qy<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(FSharpValueOption<int>.NewValueSome(nodePtr.aqg), nodePtr.aqf, SuperListBoxSelectionOffsetMode.Center);
            }
        }
        
        internal sealed partial class ey : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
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
        
        internal sealed partial class ez : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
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
        
        internal sealed class fa : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            public int nodeId;

            internal fa(Program.Model model, int nodeId)
            {
                this.model = model;
                this.nodeId = nodeId;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
            {
                FSharpValueOption<TimelineNodePtr> positionOpt = dataset.brr.bqv;
                return positionOpt.IsNone ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : Program.arn(model, nodeId, dataset, positionOpt, null);
            }
        }
        
        internal sealed class fb : FSharpFunc<TimelineNodePtr, FSharpValueOption<int>>
        {
            public Annotations.abv dataset;

            internal fb(Annotations.abv dataset)
            {
                this.dataset = dataset;
            }

            public override FSharpValueOption<int> Invoke(TimelineNodePtr nodePtr)
            {
                return UtilFs.General.tryGetValue<int, int>(this.dataset.bru.bpv.bpo, nodePtr.aqf);
            }
        }
        
        internal sealed class fc : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            public AnnotationPage[] annotationPages;

            internal fc(Program.Model model, AnnotationPage[] annotationPages)
            {
                this.model = model;
                this.annotationPages = annotationPages;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
            {
                int index = UtilFs.ValueOption.getOrElse<int>(0, Microsoft.FSharp.Core.ValueOption.Bind<TimelineNodePtr, int>(new Program.fb(dataset), dataset.brr.bqv));
                Annotations.NetworkViewState networkViewState1 = dataset.bru;
                Annotations.AnnotationState annotationState1 = networkViewState1.bpv;
                Annotations.AnnotationState annotationState2 = new Annotations.AnnotationState(annotationState1.bpk, annotationState1.bpl, annotationPages, index, annotationState1.bpo);
                Annotations.NetworkViewState networkViewState2 = new Annotations.NetworkViewState(networkViewState1.bpp, networkViewState1.bpq, networkViewState1.bpr, networkViewState1.bps, networkViewState1.bpt, networkViewState1.bpu, annotationState2, networkViewState1.bpw, networkViewState1.bpx, networkViewState1.bpy);
                Annotations.abv dataset1 = new Annotations.abv(dataset.brm, dataset.brn, dataset.bro, dataset.brp, dataset.brq, dataset.brr, dataset.brs, dataset.brt, networkViewState2, dataset.brv, dataset.brw, dataset.brx);
                return new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(new Program.Model(model.asj, model.ask, FSharpValueOption<Annotations.abv>.NewValueSome(dataset1), model.asm, model.asn, model.aso, model.asp, model.asq, model.asr, model.ass, model.ast, model.asu), FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty);
            }
      }
        
        
        internal sealed class fd : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            internal fd(Program.Model model)
            {
                this.model = model;
            }

            public override Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>> Invoke(Annotations.abv dataset)
            {
                FSharpValueOption<TimelineNodePtr> valueOption = dataset.brr.bqv;
                return valueOption.IsNone ? new Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>.Empty) : Program.aro(model, dataset, valueOption, null);
            }
        }
        
        internal sealed partial class fe : FSharpFunc<Annotations.abv, Tuple<Program.Model, FSharpList<FSharpFunc<FSharpFunc<Program.Msg, Unit>, Unit>>>>
        {
            public Program.Model model;
            internal fe(Model model)
            {
                this.model = model;
            }
        }
    }
}
