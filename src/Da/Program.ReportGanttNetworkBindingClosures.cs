/*
 * Adapts a (Model, DatasetModel) pair for the report, Gantt and network views, using a set of
 * small function objects. Most classes do one of two jobs: they read one value out of the
 * dataset's report, Gantt or network state, or they turn an untyped event parameter into a
 * Program.Msg. Event handlers type-test the boxed parameter first, and many also require
 * model.processingDisplay to be NoProcessing. Any mismatch gives NoOp, ValueNone or null instead
 * of a message. The stateless classes expose one shared Instance each. IsDatasetLabelsMode and
 * IsDatasetColorsMode capture a dataset, so a new one is built on every lookup.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using D = Da.Shared;

namespace Da;

public static partial class Program
{
    internal sealed partial class ShowActivity : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        /// <summary>
        /// Maps a boxed ValueOption&lt;int&gt; activity id to a navigation message that depends on
        /// the current screen. A non-matching parameter or ValueNone gives NoOp. Unlike the other
        /// handlers, it does not check processingDisplay.
        /// </summary>
        public override Program.Msg Invoke(object param, Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<FSharpValueOption<int>>(param))
                return Program.Msg.NoOp;
            FSharpValueOption<int> activityOpt = (FSharpValueOption<int>) param;
            // Tag 0 is ValueNone, so an absent id yields NoOp rather than a message with an empty
            // target.
            if (activityOpt.Tag == 0)
                return Program.Msg.NoOp;
            int activityId = activityOpt.Item;
            // Screen tags 0 and 1, and any tag outside 0–3, give GoToGanttActivity. Tags 2 and 3
            // instead resolve the id to an element handle through activityViews and ask for that
            // element to be found. For example, activity 42 on screen tag 3 becomes
            // SetActivityToFind(ValueSome handle-of-42).
            switch (model.screen.Tag)
            {
                case 0:
                case 1:
                    return Program.Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(activityId));
                case 2:
                case 3:
                    return Program.Msg.NewSetActivityToFind(FSharpValueOption<D.ElementHandle>.NewValueSome(state.scheduleElementViews.activityViews.GetActivityElementHandle(FSharpValueOption<int>.NewValueSome(activityId))));
                default:
                    return Program.Msg.NewGoToGanttActivity(FSharpValueOption<int>.NewValueSome(activityId));
            }
        }

        /// <summary>
        /// The class has no fields, so one shared instance serves every call.
        /// </summary>
        internal static readonly Program.ShowActivity Instance = new Program.ShowActivity();
    }

    [Serializable]
    internal sealed class DatasetReportData : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, Report.ReportData>
    {
        [DebuggerNonUserCode]
        internal DatasetReportData()
        {
        }

        /// <summary>
        /// Returns the whole reportView record and ignores the Model half of the pair.
        /// </summary>
        public override Report.ReportData Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return state.reportView;
        }

        internal static readonly Program.DatasetReportData Instance = new Program.DatasetReportData();
    }

    [Serializable]
    internal sealed class LoadedReportSectionType : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.ReportSectionType>
    {
        [DebuggerNonUserCode]
        internal LoadedReportSectionType()
        {
        }

        /// <summary>
        /// Reports whether the currently loaded report section is a period section or something
        /// else. It reads the same entry as LoadedReportSectionData, so the two always agree on the
        /// section's case.
        /// </summary>
        public override D.ReportSectionType Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            UtilFs.Collections.TypedIndexArray<Report.LoadedReportSection> sections = state.reportView.sections;
            int index = state.reportView.loadedSection;
            // Only the Period case maps to Period, and every other section case maps to Summary.
            // loadedSection must be a valid index into the raw sections array.
            if (sections.rawArrayUnsafe[index] is Report.LoadedReportSection.Period)
                return D.ReportSectionType.Period;
            else
                return D.ReportSectionType.Summary;
        }

        internal static readonly Program.LoadedReportSectionType Instance = new Program.LoadedReportSectionType();
    }

    [Serializable]
    internal sealed class LoadedReportSectionData : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, object>
    {
        [DebuggerNonUserCode]
        internal LoadedReportSectionData()
        {
        }

        /// <summary>
        /// Returns the data for the loaded section as an untyped object: a PeriodData entry for a
        /// period section, otherwise the report overview. A caller can use LoadedReportSectionType
        /// to know which of the two it will receive.
        /// </summary>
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
                // The period case carries an index into reportView.periods, not into sections.
                // Sections entry 3 holding Period 1 therefore returns periods[1].
                int periodIndex = period.item;
                UtilFs.Collections.TypedIndexArray<Report.PeriodData> periods = state.reportView.periods;
                return periods.rawArrayUnsafe[periodIndex];
            }
            return state.reportView.overview;
        }

        internal static readonly Program.LoadedReportSectionData Instance = new Program.LoadedReportSectionData();
    }

    [Serializable]
    internal sealed class GoToReportSectionIfIdle : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal GoToReportSectionIfIdle()
        {
        }

        /// <summary>
        /// Turns a boxed int section index into GoToReportSection, but only while nothing is
        /// processing. A non-int parameter or a busy model gives ValueNone, so no message is sent.
        /// </summary>
        public override FSharpValueOption<Program.Msg> Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            if (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<int>(param))
            {
                int index = (int) param;
                // Compares using structural union equality through the generic comparer. Any
                // processing state other than NoProcessing blocks navigation.
                if (model.processingDisplay.Equals(Program.ProcessingDisplay.NoProcessing, LanguagePrimitives.GenericEqualityComparer))
                    return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewGoToReportSection(index));
            }
            return FSharpValueOption<Program.Msg>.ValueNone;
        }

        internal static readonly Program.GoToReportSectionIfIdle Instance = new Program.GoToReportSectionIfIdle();
    }

    [Serializable]
    internal sealed class DatasetGanttRenderInputs : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.GanttRenderInputs>
    {
        [DebuggerNonUserCode]
        internal DatasetGanttRenderInputs()
        {
        }

        public override D.GanttRenderInputs Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Hands the precomputed Gantt render inputs straight through without rebuilding them.
            return state.ganttView.renderInputs;
        }

        internal static readonly Program.DatasetGanttRenderInputs Instance = new Program.DatasetGanttRenderInputs();
    }

    [Serializable]
    internal sealed class GanttBarClicked : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal GanttBarClicked()
        {
        }

        /// <summary>
        /// Converts a clicked Gantt bar index into a network navigation message. The last bar and
        /// ordinary bars are handled differently, and nothing happens while processing or for a
        /// non-int parameter.
        /// </summary>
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
                    // The final bar index leads to GoToNetworkActivity with no activity. With 10
                    // bars, index 9 takes this path and never reaches barLookup; index 3 is looked
                    // up below.
                    if (index == state.ganttView.renderInputs.BarData.Length - 1)
                        return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewGoToNetworkActivity(FSharpValueOption<int>.ValueNone));
                    // barLookup is indexed by the same bar index as BarData, so entry i describes
                    // bar i.
                    Annotations.ActivityOrWbsNode activityOrWbsNode = state.ganttView.wbsActivityUnificationTree.barLookup.rawArrayUnsafe[index];
                    // int.MinValue in activityId is the sentinel the code tests for. Such bars
                    // produce ValueNone, and only bars carrying a real activity id navigate.
                    if (activityOrWbsNode.activityId != int.MinValue)
                        return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewGoToNetworkActivity(FSharpValueOption<int>.NewValueSome(activityOrWbsNode.activityId)));
                }
            }
            return FSharpValueOption<Program.Msg>.ValueNone;
        }

        internal static readonly Program.GanttBarClicked Instance = new Program.GanttBarClicked();
    }

    [Serializable]
    internal sealed class GoToGanttActivityByCodeIfIdle : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal GoToGanttActivityByCodeIfIdle()
        {
        }

        /// <summary>
        /// Accepts a string activity code and, while idle, resolves it to an id through the unified
        /// schedule network's activityCodeToId. It then asks the Gantt view to go to that activity;
        /// non-string parameters or a busy model give ValueNone.
        /// </summary>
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

        internal static readonly Program.GoToGanttActivityByCodeIfIdle Instance = new Program.GoToGanttActivityByCodeIfIdle();
    }

    [Serializable]
    internal sealed class SetCurrentInstant : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal SetCurrentInstant()
        {
        }

        /// <summary>
        /// Checks that the parameter is a SetCurrentInstantParameter and hands it, still boxed, to
        /// Program.setCurrentInstant together with the dataset and a null third argument. Any other
        /// parameter type gives NoOp.
        /// </summary>
        public override Program.Msg Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<D.SetCurrentInstantParameter>(param) ? Program.setCurrentInstant(param, state, null) : Program.Msg.NoOp;
        }

        internal static readonly Program.SetCurrentInstant Instance = new Program.SetCurrentInstant();
    }

    [Serializable]
    internal sealed class MoveCurrentInstant : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal MoveCurrentInstant()
        {
        }

        /// <summary>
        /// Follows the same pattern as SetCurrentInstant for MoveCurrentInstantParameter,
        /// delegating to Program.moveCurrentInstant. A non-matching parameter gives NoOp.
        /// </summary>
        public override Program.Msg Invoke(
          object param,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<D.MoveCurrentInstantParameter>(param) ? Program.moveCurrentInstant(param, state, null) : Program.Msg.NoOp;
        }

        internal static readonly Program.MoveCurrentInstant Instance = new Program.MoveCurrentInstant();
    }

    [Serializable]
    internal sealed class DatasetNetworkRenderInputs : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.NetworkRenderInputs>
    {
        [DebuggerNonUserCode]
        internal DatasetNetworkRenderInputs()
        {
        }

        public override D.NetworkRenderInputs Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Returns the network view's stored render inputs unchanged.
            return state.networkView.renderInputs;
        }

        internal static readonly Program.DatasetNetworkRenderInputs Instance = new Program.DatasetNetworkRenderInputs();
    }

    [Serializable]
    internal sealed class AllLabelsModes : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.LabelsMode[]>
    {
        [DebuggerNonUserCode]
        internal AllLabelsModes()
        {
        }

        public override D.LabelsMode[] Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            // Returns the static labelModes array itself. Its order defines the indices that
            // SelectedLabelsModeIndex produces and LabelsModeIndexSelected consumes.
            return Program.labelModes;
        }

        internal static readonly Program.AllLabelsModes Instance = new Program.AllLabelsModes();
    }

    [Serializable]
    internal sealed class IsDatasetLabelsMode : Microsoft.FSharp.Core.FSharpFunc<D.LabelsMode, bool>
    {
        /// <summary>
        /// The dataset whose current labels mode is compared against. It is set once by the
        /// constructor for a single FindIndex search.
        /// </summary>
        public Annotations.DatasetModel dataset;

        [DebuggerNonUserCode]
        internal IsDatasetLabelsMode(Annotations.DatasetModel dataset) => this.dataset = dataset;

        /// <summary>
        /// True when the candidate mode structurally equals the dataset's current network labels
        /// mode.
        /// </summary>
        public override bool Invoke(D.LabelsMode mode)
        {
            D.LabelsMode current = this.dataset.networkView.labelsMode;
            return mode.Equals(current, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class SelectedLabelsModeIndex : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, int>
    {
        [DebuggerNonUserCode]
        internal SelectedLabelsModeIndex()
        {
        }

        /// <summary>
        /// Finds the position of the current labels mode in labelModes; if the current mode is
        /// labelModes[2], the result is 2. Array.findIndex raises KeyNotFoundException when nothing
        /// matches, so this never returns -1.
        /// </summary>
        public override int Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            return ArrayModule.FindIndex<D.LabelsMode>(new Program.IsDatasetLabelsMode(state), Program.labelModes);
        }

        internal static readonly Program.SelectedLabelsModeIndex Instance = new Program.SelectedLabelsModeIndex();
    }

    [Serializable]
    internal sealed class LabelsModeIndexSelected : OptimizedClosures.FSharpFunc<int, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal LabelsModeIndexSelected()
        {
        }

        public override Program.Msg Invoke(
          int idx,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            // An index of -1 produces NoOp. Any other index is looked up directly in labelModes,
            // so it must lie within that array; index 1 sends SetLabelsMode(labelModes[1]).
            return idx == -1 ? Program.Msg.NoOp : Program.Msg.NewSetLabelsMode(Program.labelModes[idx]);
        }

        internal static readonly Program.LabelsModeIndexSelected Instance = new Program.LabelsModeIndexSelected();
    }

    [Serializable]
    internal sealed class IsLegendPaneExpanded : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal IsLegendPaneExpanded()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Reads the legend pane's expanded flag from the network view state.
            return state.networkView.isLegendPaneExpanded;
        }

        internal static readonly Program.IsLegendPaneExpanded Instance = new Program.IsLegendPaneExpanded();
    }

    [Serializable]
    internal sealed class LegendPaneExpandedChanged : 
      OptimizedClosures.FSharpFunc<bool, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal LegendPaneExpandedChanged()
        {
        }

        public override Program.Msg Invoke(
          bool isExpanded,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            // Forwards the new expanded value as a message without consulting the model or
            // dataset.
            return Program.Msg.NewSetIsLegendPaneExpanded(isExpanded);
        }

        internal static readonly Program.LegendPaneExpandedChanged Instance = new Program.LegendPaneExpandedChanged();
    }

    [Serializable]
    internal sealed class HasColors : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal HasColors()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // True for every colors mode except NoColors.
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.NoColors;
            return !current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.HasColors Instance = new Program.HasColors();
    }

    [Serializable]
    internal sealed class AllColorsModes : 
      Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, D.ColorsMode[]>
    {
        [DebuggerNonUserCode]
        internal AllColorsModes()
        {
        }

        public override D.ColorsMode[] Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            // Returns the shared colorModes array itself. Its order is the index mapping used by
            // SelectedColorsModeIndex and ColorsModeIndexSelected.
            return Program.colorModes;
        }

        internal static readonly Program.AllColorsModes Instance = new Program.AllColorsModes();
    }

    [Serializable]
    internal sealed class IsDatasetColorsMode : Microsoft.FSharp.Core.FSharpFunc<D.ColorsMode, bool>
    {
        /// <summary>
        /// The captured dataset, read afresh on each Invoke, so the comparison uses its colors mode
        /// at that moment.
        /// </summary>
        public Annotations.DatasetModel dataset;

        [DebuggerNonUserCode]
        internal IsDatasetColorsMode(Annotations.DatasetModel dataset) => this.dataset = dataset;

        /// <summary>
        /// Structural equality between a candidate mode and the dataset's current network colors
        /// mode.
        /// </summary>
        public override bool Invoke(D.ColorsMode mode)
        {
            D.ColorsMode current = this.dataset.networkView.colorsMode;
            return mode.Equals(current, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class SelectedColorsModeIndex : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, int>
    {
        [DebuggerNonUserCode]
        internal SelectedColorsModeIndex()
        {
        }

        public override int Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Returns the position of the current colors mode in colorModes. As with labels, no
            // match raises KeyNotFoundException rather than returning -1.
            return ArrayModule.FindIndex<D.ColorsMode>(new Program.IsDatasetColorsMode(state), Program.colorModes);
        }

        internal static readonly Program.SelectedColorsModeIndex Instance = new Program.SelectedColorsModeIndex();
    }

    [Serializable]
    internal sealed class ColorsModeIndexSelected : OptimizedClosures.FSharpFunc<int, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal ColorsModeIndexSelected()
        {
        }

        public override Program.Msg Invoke(
          int idx,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            // -1 produces NoOp, and other values index colorModes directly. For example, idx 0
            // sends SetColorsMode(colorModes[0]).
            return idx == -1 ? Program.Msg.NoOp : Program.Msg.NewSetColorsMode(Program.colorModes[idx]);
        }

        internal static readonly Program.ColorsModeIndexSelected Instance = new Program.ColorsModeIndexSelected();
    }

    [Serializable]
    internal sealed class DatasetAsVertexHoverLookup : 
      Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, Annotations.DatasetModel>
    {
        [DebuggerNonUserCode]
        internal DatasetAsVertexHoverLookup()
        {
        }

        public override Annotations.DatasetModel Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Identity on the dataset half of the pair: the whole DatasetModel is passed on
            // unchanged.
            return state;
        }

        internal static readonly Program.DatasetAsVertexHoverLookup Instance = new Program.DatasetAsVertexHoverLookup();
    }

    [Serializable]
    internal sealed class NetworkNodeClicked : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpValueOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal NetworkNodeClicked()
        {
        }

        /// <summary>
        /// Handles a network node click while idle. Clicks whose clickType tag is not 1 select the
        /// node by its nodeId. Tag 1 clicks go to networkNodeDoubleClicked, but only when a
        /// timeline node is selected.
        /// </summary>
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
                    // Every click type except tag 1 takes this path, so any clickType case other
                    // than tag 1 selects the node.
                    if (nodeClickParameters.clickType.Tag != 1)
                        return FSharpValueOption<Program.Msg>.NewValueSome(Program.Msg.NewSelectNetworkNode(nodeClickParameters.nodeId));
                    FSharpValueOption<TimelineNodePtr> timelineNode = state.timelineState.selectedNode;
                    // Tag 0 is ValueNone. A tag-1 click with no selected timeline node falls
                    // through to ValueNone and produces no message.
                    if (timelineNode.Tag != 0)
                        return Program.networkNodeDoubleClicked(state, nodeClickParameters, timelineNode);
                }
            }
            return FSharpValueOption<Program.Msg>.ValueNone;
        }

        internal static readonly Program.NetworkNodeClicked Instance = new Program.NetworkNodeClicked();
    }

    [Serializable]
    internal sealed class AsActivityId : Microsoft.FSharp.Core.FSharpFunc<int, int>
    {
        [DebuggerNonUserCode]
        internal AsActivityId()
        {
        }

        /// <summary>
        /// Identity mapping on an int, used as the mapper for ValueOption.Map below: ValueSome 7
        /// stays ValueSome 7 and ValueNone stays ValueNone.
        /// </summary>
        public override int Invoke(int id)
        {
            return id;
        }

        internal static readonly Program.AsActivityId Instance = new Program.AsActivityId();
    }

    [Serializable]
    internal sealed class GoToGanttActivityIfIdle : OptimizedClosures.FSharpFunc<object, Tuple<Program.Model, Annotations.DatasetModel>, FSharpOption<Program.Msg>>
    {
        [DebuggerNonUserCode]
        internal GoToGanttActivityIfIdle()
        {
        }

        /// <summary>
        /// Returns an FSharpOption rather than a ValueOption, with null standing for None. A
        /// ValueNone parameter is still accepted and gives GoToGanttActivity(ValueNone), whereas
        /// ShowActivity drops ValueNone.
        /// </summary>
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
                    return FSharpOption<Program.Msg>.Some(Program.Msg.NewGoToGanttActivity(ValueOption.Map<int, int>(Program.AsActivityId.Instance, idOpt)));
            }
            // null is the runtime representation of the F# option None here. It covers a wrong
            // parameter type and a busy model alike.
            return null;
        }

        internal static readonly Program.GoToGanttActivityIfIdle Instance = new Program.GoToGanttActivityIfIdle();
    }

    [Serializable]
    internal sealed class ShowsNearCritical : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal ShowsNearCritical()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Reads whether near-critical activities are shown in the network view.
            return state.networkView.showNearCritical;
        }

        internal static readonly Program.ShowsNearCritical Instance = new Program.ShowsNearCritical();
    }

    [Serializable]
    internal sealed class ShowNearCriticalChanged : 
      OptimizedClosures.FSharpFunc<bool, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal ShowNearCriticalChanged()
        {
        }

        public override Program.Msg Invoke(
          bool show,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            // Passes the toggled flag straight into a SetShowNearCritical message.
            return Program.Msg.NewSetShowNearCritical(show);
        }

        internal static readonly Program.ShowNearCriticalChanged Instance = new Program.ShowNearCriticalChanged();
    }

    [Serializable]
    internal sealed class NearCriticalThresholdDays : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, double>
    {
        [DebuggerNonUserCode]
        internal NearCriticalThresholdDays()
        {
        }

        public override double Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Converts the stored threshold to days by dividing by 1440.0, so 2880 gives 2.0 and
            // 720 gives 0.5. While showNearCritical is off, the result is 0.0 regardless of the
            // stored value.
            return !state.networkView.showNearCritical ? 0.0 : state.networkView.nearCriticalThreshold / 1440.0;
        }

        internal static readonly Program.NearCriticalThresholdDays Instance = new Program.NearCriticalThresholdDays();
    }

    [Serializable]
    internal sealed class NearCriticalThresholdDaysChanged : 
      OptimizedClosures.FSharpFunc<double, Tuple<Program.Model, Annotations.DatasetModel>, Program.Msg>
    {
        [DebuggerNonUserCode]
        internal NearCriticalThresholdDaysChanged()
        {
        }

        public override Program.Msg Invoke(
          double thresholdDays,
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            // The reverse of NearCriticalThresholdDays: days times 1440, truncated toward zero by
            // the int cast. For example, 1.5 gives 2160, and 0.0007 gives 1.008, which truncates
            // to 1.
            return Program.Msg.NewSetNearCriticalThreshold((int) (thresholdDays * 1440.0));
        }

        internal static readonly Program.NearCriticalThresholdDaysChanged Instance = new Program.NearCriticalThresholdDaysChanged();
    }

    [Serializable]
    internal sealed class NearCriticalThresholdMaxDays : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, double>
    {
        [DebuggerNonUserCode]
        internal NearCriticalThresholdMaxDays()
        {
        }

        public override double Invoke(
          Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // Rounds up to whole days, so the returned day value is never below the stored
            // maximum. For example, 2000 divided by 1440 is about 1.39, which gives 2.0.
            return Math.Ceiling(state.networkView.nearCriticalThresholdMax / 1440.0);
        }

        internal static readonly Program.NearCriticalThresholdMaxDays Instance = new Program.NearCriticalThresholdMaxDays();
    }

    [Serializable]
    internal sealed class IsWbsColors : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal IsWbsColors()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // True only when the current colors mode equals WbsColors.
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.WbsColors;
            return current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.IsWbsColors Instance = new Program.IsWbsColors();
    }

    [Serializable]
    internal sealed class IsCalendarColors : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal IsCalendarColors()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // True only when the current colors mode equals CalendarColors.
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.CalendarColors;
            return current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.IsCalendarColors Instance = new Program.IsCalendarColors();
    }

    [Serializable]
    internal sealed class IsConstraintColors : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        [DebuggerNonUserCode]
        internal IsConstraintColors()
        {
        }

        public override bool Invoke(Tuple<Program.Model, Annotations.DatasetModel> tupledArg)
        {
            Program.Model model = tupledArg.Item1;
            Annotations.DatasetModel state = tupledArg.Item2;
            // True only when the current colors mode equals ConstraintColors.
            D.ColorsMode current = state.networkView.colorsMode;
            D.ColorsMode expected = D.ColorsMode.ConstraintColors;
            return current.Equals(expected, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static readonly Program.IsConstraintColors Instance = new Program.IsConstraintColors();
    }

    [Serializable]
    internal sealed partial class IsDateColors : Microsoft.FSharp.Core.FSharpFunc<Tuple<Program.Model, Annotations.DatasetModel>, bool>
    {
        /// <summary>
        /// The class holds no fields, so this constructor has nothing to initialize.
        /// </summary>
        [DebuggerNonUserCode]
        internal IsDateColors()
        {
        }
    }
}
