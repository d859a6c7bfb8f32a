using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using D = Da.Shared;

namespace Da;

public static partial class Program
{
    internal sealed partial class na : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        public override Program.Msg Invoke(object param, Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<FSharpValueOption<int>>(param))
                return Program.Msg.NoOp;
            FSharpValueOption<int> activityOpt = (FSharpValueOption<int>) param;
            if (activityOpt.Tag == 0)
                return Program.Msg.NoOp;
            int activityId = activityOpt.Item;
            switch (model.screen.Tag)
            {
                case 0:
                case 1:
                    return Program.Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(activityId * 1));
                case 2:
                case 3:
                    return Program.Msg.NewSetActivityToFind(FSharpValueOption<D.ElementHandle>.NewValueSome(state.scheduleElementViews.activityViews.GetActivityElementHandle(FSharpValueOption<int>.NewValueSome(activityId * 1))));
                default:
                    return Program.Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(activityId * 1));
            }
        }

        internal static readonly Program.na azc = new Program.na();
    }

    [Serializable]
    internal sealed class nb : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, Report.ReportData>
    {
        [DebuggerNonUserCode]
        internal nb()
        {
        }

        public override Report.ReportData Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return state.reportView;
        }

        internal static readonly Program.nb azd = new Program.nb();
    }

    [Serializable]
    internal sealed class nc : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.ReportSectionType>
    {
        [DebuggerNonUserCode]
        internal nc()
        {
        }

        public override D.ReportSectionType Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            UtilFs.Collections.TypedIndexArray<Report.LoadedReportSection> sections = state.reportView.sections;
            int index = state.reportView.loadedSection;
            if (sections.rawArrayUnsafe[index] is Report.LoadedReportSection.Period)
                return D.ReportSectionType.Period;
            else
                return D.ReportSectionType.Summary;
        }

        internal static readonly Program.nc aze = new Program.nc();
    }

    [Serializable]
    internal sealed class nd : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, object>
    {
        [DebuggerNonUserCode]
        internal nd()
        {
        }

        public override object Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            UtilFs.Collections.TypedIndexArray<Report.LoadedReportSection> sections = state.reportView.sections;
            int index = state.reportView.loadedSection;
            Report.LoadedReportSection section = sections.rawArrayUnsafe[index];
            if (section is Report.LoadedReportSection.Period period)
            {
                int periodIndex = period.item;
                UtilFs.Collections.TypedIndexArray<Report.PeriodData> periods = state.reportView.periods;
                return periods.rawArrayUnsafe[periodIndex];
            }
            return state.reportView.overview;
        }

        internal static readonly Program.nd azf = new Program.nd();
    }

    [Serializable]
    internal sealed class ne : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal ne()
        {
        }

        public override FSharpValueOption<Program.Msg> Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<int>(param))
            {
                int index = (int) param;
                if (model.processingDisplay.Equals(Program.ProcessingDisplay.NoProcessing, LanguagePrimitives.GenericEqualityComparer))
                    return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewGoToReportSection(index));
            }
            return FSharpValueOption<Program.Msg>.ValueNone;
        }

        internal static readonly Program.ne azg = new Program.ne();
    }

    [Serializable]
    internal sealed class nf : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.GanttRenderInputs>
    {
        [DebuggerNonUserCode]
        internal nf()
        {
        }

        public override D.GanttRenderInputs Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return state.ganttView.renderInputs;
        }

        internal static readonly Program.nf azh = new Program.nf();
    }

    [Serializable]
    internal sealed class ng : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal ng()
        {
        }

        public override FSharpValueOption<Program.Msg> Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<int>(param))
            {
                int index = (int) param;
                if (model.processingDisplay.Equals(Program.ProcessingDisplay.NoProcessing, LanguagePrimitives.GenericEqualityComparer))
                {
                    if (index == state.ganttView.renderInputs.BarData.Length - 1)
                        return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewGoToNetworkActivity(FSharpValueOption<int>.ValueNone));
                    Annotations.ActivityOrWbsNode activityOrWbsNode = state.ganttView.wbsActivityUnificationTree.barLookup.rawArrayUnsafe[index * 1];
                    if (activityOrWbsNode.activityId != int.MinValue)
                        return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewGoToNetworkActivity(FSharpValueOption<int>.NewValueSome(activityOrWbsNode.activityId)));
                }
            }
            return FSharpValueOption<Program.Msg>.ValueNone;
        }

        internal static readonly Program.ng azi = new Program.ng();
    }

    [Serializable]
    internal sealed class nh : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal nh()
        {
        }

        public override FSharpValueOption<Program.Msg> Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (param is string key)
            {
                if (model.processingDisplay.Equals(Program.ProcessingDisplay.NoProcessing, LanguagePrimitives.GenericEqualityComparer))
                    return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(state.partitioned.unified.schedule.network.activityCodeToId[key])));
            }
            return FSharpValueOption<Program.Msg>.ValueNone;
        }

        internal static readonly Program.nh azj = new Program.nh();
    }

    [Serializable]
    internal sealed class ni : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal ni()
        {
        }

        public override Program.Msg Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<D.SetCurrentInstantParameter>(param) ? Program.setCurrentInstant(param, state, null) : Program.Msg.NoOp;
        }

        internal static readonly Program.ni azk = new Program.ni();
    }

    [Serializable]
    internal sealed class nj : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal nj()
        {
        }

        public override Program.Msg Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<D.MoveCurrentInstantParameter>(param) ? Program.moveCurrentInstant(param, state, null) : Program.Msg.NoOp;
        }

        internal static readonly Program.nj azl = new Program.nj();
    }

    [Serializable]
    internal sealed class nk : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.NetworkRenderInputs>
    {
        [DebuggerNonUserCode]
        internal nk()
        {
        }

        public override D.NetworkRenderInputs Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return state.networkView.renderInputs;
        }

        internal static readonly Program.nk azm = new Program.nk();
    }

    [Serializable]
    internal sealed class nl : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.LabelsMode[]>
    {
        [DebuggerNonUserCode]
        internal nl()
        {
        }

        public override D.LabelsMode[] Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            return Program.labelModes;
        }

        internal static readonly Program.nl azn = new Program.nl();
    }

    [Serializable]
    internal sealed class nm : Microsoft.FSharp.Core.FSharpFunc<D.LabelsMode, bool>
    {
        public Annotations.DatasetModel d;

        [DebuggerNonUserCode]
        internal nm(Annotations.DatasetModel d) => this.d = d;

        public override bool Invoke(D.LabelsMode mode)
        {
            D.LabelsMode current = this.d.networkView.labelsMode;
            return mode.Equals(current, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class nn : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, int>
    {
        [DebuggerNonUserCode]
        internal nn()
        {
        }

        public override int Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return ArrayModule.FindIndex<D.LabelsMode>(new Program.nm(state), Program.labelModes);
        }

        internal static readonly Program.nn azo = new Program.nn();
    }

    [Serializable]
    internal sealed class no : OptimizedClosures.FSharpFunc<int, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal no()
        {
        }

        public override Program.Msg Invoke(
          int idx,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            return idx == -1 ? Program.Msg.NoOp : Program.Msg.NewSetLabelsMode(Program.labelModes[idx]);
        }

        internal static readonly Program.no azp = new Program.no();
    }

    [Serializable]
    internal sealed class np : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal np()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return state.networkView.isLegendPaneExpanded;
        }

        internal static readonly Program.np azq = new Program.np();
    }

    [Serializable]
    internal sealed class nq : 
      OptimizedClosures.FSharpFunc<bool, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal nq()
        {
        }

        public override Program.Msg Invoke(
          bool isExpanded,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            return Program.Msg.NewSetIsLegendPaneExpanded(isExpanded);
        }

        internal static readonly Program.nq azr = new Program.nq();
    }

    [Serializable]
    internal sealed class nr : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal nr()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.NoColors;
            return !current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.nr azs = new Program.nr();
    }

    [Serializable]
    internal sealed class ns : 
      Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.ColorsMode[]>
    {
        [DebuggerNonUserCode]
        internal ns()
        {
        }

        public override D.ColorsMode[] Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            return Program.colorModes;
        }

        internal static readonly Program.ns azt = new Program.ns();
    }

    [Serializable]
    internal sealed class nt : Microsoft.FSharp.Core.FSharpFunc<D.ColorsMode, bool>
    {
        public Annotations.DatasetModel d;

        [DebuggerNonUserCode]
        internal nt(Annotations.DatasetModel d) => this.d = d;

        public override bool Invoke(D.ColorsMode mode)
        {
            D.ColorsMode current = this.d.networkView.colorsMode;
            return mode.Equals(current, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class nu : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, int>
    {
        [DebuggerNonUserCode]
        internal nu()
        {
        }

        public override int Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return ArrayModule.FindIndex<D.ColorsMode>(new Program.nt(state), Program.colorModes);
        }

        internal static readonly Program.nu azu = new Program.nu();
    }

    [Serializable]
    internal sealed class nv : OptimizedClosures.FSharpFunc<int, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal nv()
        {
        }

        public override Program.Msg Invoke(
          int idx,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            return idx == -1 ? Program.Msg.NoOp : Program.Msg.NewSetColorsMode(Program.colorModes[idx]);
        }

        internal static readonly Program.nv azv = new Program.nv();
    }

    [Serializable]
    internal sealed class nw : 
      Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, Annotations.DatasetModel>
    {
        [DebuggerNonUserCode]
        internal nw()
        {
        }

        public override Annotations.DatasetModel Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return state;
        }

        internal static readonly Program.nw azw = new Program.nw();
    }

    [Serializable]
    internal sealed class nx : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal nx()
        {
        }

        public override FSharpValueOption<Program.Msg> Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (param is D.NodeClickParameters nodeClickParameters)
            {
                if (model.processingDisplay.Equals(Program.ProcessingDisplay.NoProcessing, LanguagePrimitives.GenericEqualityComparer))
                {
                    if (nodeClickParameters.clickType.Tag != 1)
                        return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewSelectNetworkNode(nodeClickParameters.nodeId));
                    FSharpValueOption<TimelineNodePtr> timelineNode = state.timelineState.selectedNode;
                    if (timelineNode.Tag != 0)
                        return Program.networkNodeDoubleClicked(state, nodeClickParameters, timelineNode);
                }
            }
            return FSharpValueOption<Program.Msg>.ValueNone;
        }

        internal static readonly Program.nx azx = new Program.nx();
    }

    [Serializable]
    internal sealed class ny : Microsoft.FSharp.Core.FSharpFunc<int, int>
    {
        [DebuggerNonUserCode]
        internal ny()
        {
        }

        public override int Invoke(int id)
        {
            return id * 1;
        }

        internal static readonly Program.ny azy = new Program.ny();
    }

    [Serializable]
    internal sealed class nz : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal nz()
        {
        }

        public override FSharpOption<Program.Msg> Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<FSharpValueOption<int>>(param))
            {
                FSharpValueOption<int> idOpt = (FSharpValueOption<int>) param;
                if (model.processingDisplay.Equals(Program.ProcessingDisplay.NoProcessing, LanguagePrimitives.GenericEqualityComparer))
                    return FSharpOption<Program.Msg>.Some(Program.Msg.NewGoToGanttActivity(ValueOption.Map<int, int>(Program.ny.azy, idOpt)));
            }
            return null;
        }

        internal static readonly Program.nz azz = new Program.nz();
    }

    [Serializable]
    internal sealed class oa : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal oa()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return state.networkView.showNearCritical;
        }

        internal static readonly Program.oa baa = new Program.oa();
    }

    [Serializable]
    internal sealed class ob : 
      OptimizedClosures.FSharpFunc<bool, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal ob()
        {
        }

        public override Program.Msg Invoke(
          bool show,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            return Program.Msg.NewSetShowNearCritical(show);
        }

        internal static readonly Program.ob bab = new Program.ob();
    }

    [Serializable]
    internal sealed class oc : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, double>
    {
        [DebuggerNonUserCode]
        internal oc()
        {
        }

        public override double Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return !state.networkView.showNearCritical ? 0.0 : (double) state.networkView.nearCriticalThreshold / 1440.0;
        }

        internal static readonly Program.oc bac = new Program.oc();
    }

    [Serializable]
    internal sealed class od : 
      OptimizedClosures.FSharpFunc<double, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal od()
        {
        }

        public override Program.Msg Invoke(
          double thresh,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            return Program.Msg.NewSetNearCriticalThreshold((int) (thresh * 1440.0));
        }

        internal static readonly Program.od bad = new Program.od();
    }

    [Serializable]
    internal sealed class oe : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, double>
    {
        [DebuggerNonUserCode]
        internal oe()
        {
        }

        public override double Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return Math.Ceiling((double) state.networkView.nearCriticalThresholdMax / 1440.0);
        }

        internal static readonly Program.oe bae = new Program.oe();
    }

    [Serializable]
    internal sealed class of : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal of()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.WbsColors;
            return current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.of baf = new Program.of();
    }

    [Serializable]
    internal sealed class og : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal og()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.CalendarColors;
            return current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.og bag = new Program.og();
    }

    [Serializable]
    internal sealed class oh : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal oh()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.ConstraintColors;
            return current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.oh bah = new Program.oh();
    }

    [Serializable]
    internal sealed partial class IsDateColors : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal IsDateColors()
        {
        }
    }
}
