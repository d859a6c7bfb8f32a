/*
 * Builds the model of one analysed dataset from a partitioned dataset. The element views include
 * calendars with seeded random colors, the WBS view tree, the constraint list and a time colorer.
 * The report and a Gantt chart of the last snapshot are built next. createDatasetModel calls these
 * builders and sets network, timeline and find states to their starting values. createReport and
 * createGanttView also fill the model's report table-of-contents and Gantt grid list boxes as a
 * side effect, so they must run on the same model the dataset is shown in. GanttGridRowViewModel
 * is one Gantt grid row with a change-notifying IsEnabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Controls;
using Da.Shared;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using UtilFs.Collections;
using static Da.Annotations;
using static Primavera.Scheduling.Engine;

namespace Da;

// DatasetInitialized: the dataset model built from an analysed (partitioned) dataset: the element views of the legend
// and find box, the report, the network and Gantt view states, the timeline and find states.
public static partial class Program
{
    /// <summary>
    /// Shared by every dataset: one entry per constraint kind with its color, in this fixed order.
    /// </summary>
    static readonly ActivityConstraintView[] constraintViews =
    {
        new("As Soon As Possible", ActivityConstraintColors.asap), new("Start On", ActivityConstraintColors.startOn),
        new("Finish On", ActivityConstraintColors.finishOn), new("Mandatory Start", ActivityConstraintColors.mandatoryStartOn),
        new("Mandatory Finish", ActivityConstraintColors.mandatoryFinishOn), new("Start On Or After", ActivityConstraintColors.startOnOrAfter),
        new("Finish On Or After", ActivityConstraintColors.finishOnOrAfter), new("Start On Or Before", ActivityConstraintColors.startOnOrBefore),
        new("Finish On Or Before", ActivityConstraintColors.finishOnOrBefore), new("As Late As Possible", ActivityConstraintColors.alap),
    };

    /// <summary>
    /// The largest activity float over all simulations, or 0 when there are none; it becomes the
    /// network view's float range.
    /// </summary>
    static int maxActivityFloat(DelayCalculation.PartitionedDataset p) =>
        p.simulated.simulations.rawArrayUnsafe.Select(SimulationMaxActivityFloat.Instance.Invoke).DefaultIfEmpty(0).Max();

    /// The report of the analysis (its target and near-critical maximum named), listed in the table of contents.
    static Report.ReportData createReport(Model model, string name, DelayCalculation.PartitionedDataset p)
    {
        var parameters = p.simulated.simulationParameters;
        // Only an activity target gives a code, looked up by its activity index; any other target
        // leaves the report without one.
        var targetCode = parameters.target is BackwardPassTarget.Activity activity
            ? FSharpValueOption<string>.NewValueSome(p.unified.schedule.network.activityCodes.rawArrayUnsafe[activity.Item]) : FSharpValueOption<string>.ValueNone;
        // nearCriticalMax is in minutes, so dividing by 1440 gives days: 4320 shows as "3 days"
        // and 2160 as "1.5 days". Zero or less names nothing.
        var nearCritical = parameters.nearCriticalMax > 0
            ? FSharpValueOption<string>.NewValueSome($"{parameters.nearCriticalMax / 1440.0:0.##} days") : FSharpValueOption<string>.ValueNone;
        var report = Report.createReportData(p, name, targetCode, nearCritical);
        // Item 0 shows the overview and item i shows period i - 1. The loaded section's item gets
        // 1 in the fourth argument, all others 0.
        model.reportTableOfContentsListBox.SetItems(report.sections.rawArrayUnsafe.Select((_, i) => new SuperListBoxItem(i,
            i == 0 ? report.overview : report.periods.rawArrayUnsafe[i - 1], -1, i == report.loadedSection ? 1 : 0, false, false, false, false, false)).ToArray());
        return report;
    }

    static ScheduleElementViews createElementViews(DelayCalculation.PartitionedDataset p)
    {
        var schedule = p.unified.schedule;
        var snapshots = p.unified.snapshots.rawArrayUnsafe;
        // A fixed seed makes each load draw the same sequence of calendar colors.
        var rand = new Random(117);
        var calendarViews = schedule.calendars.versions.rawArrayUnsafe.Select(v => new Types.CalendarView(v, WbsTrees.getRandomColor(rand))).ToArray();
        // grouped by name, each group by project, the groups by their first project
        var sortedCalendarViews = SeqModule.ToArray(SeqModule.Concat<IEnumerable<Types.CalendarView>, Types.CalendarView>(
            SeqModule.SortBy(FirstProjectOfGroup.Instance, SeqModule.Map(SortCalendarGroupByFirstProject.Instance, SeqModule.GroupBy(CalendarName.Instance, calendarViews)))));
        var (rootWbs, wbsViews) = WbsTrees.buildWbsViewTree(schedule.wbs);
        // Defaults to 0 with no simulations, so the colorer still spans up to the last data date.
        int maxFinish = p.simulated.simulations.rawArrayUnsafe.Select(SimulationMaxProjectFinish.Instance.Invoke).DefaultIfEmpty(0).Max();
        // Reads the last snapshot, so at least one snapshot is required here.
        return new ScheduleElementViews(new GlobalActivityViews(schedule.network, snapshots[snapshots.Length - 1]),
            new TypedIndexArray<Types.CalendarView>(calendarViews), constraintViews, sortedCalendarViews, wbsViews, rootWbs,
            new TimeColorer(schedule.baseDate, schedule.baseDate.AddMinutes(Math.Max(maxFinish, snapshots[snapshots.Length - 1].dataDate))));
    }

    /// The Gantt chart of the last snapshot: a row per existing WBS node (spanning its activities) followed by its activities
    /// and child nodes, then the project finish; bars in minutes from the base date as the analysis ends.
    static GanttViewState createGanttView(Model model, DelayCalculation.ScheduleInputsOutputsCache cache, DelayCalculation.PartitionedDataset p)
    {
        var schedule = p.unified.schedule;
        var last = p.unified.snapshots.rawArrayUnsafe[p.unified.snapshots.rawArrayUnsafe.Length - 1];
        var roots = p.timeline.periodRoots.rawArrayUnsafe;
        // With no period roots, a single zero-length bar at the last data date is returned with
        // empty trees, and the Gantt list box is left as it was.
        if (roots.Length == 0)
            return new GanttViewState(new GanttRenderInputs(new[] { new GanttBarData(last.dataDate, last.dataDate) }, schedule.baseDate),
                new GanttWbsActivityUnificationTree(new TypedIndexArray<ActivityOrWbsNode>(new ActivityOrWbsNode[0])), new TypedIndexArray<GanttGridRowViewModel>(new GanttGridRowViewModel[0]));
        var root = roots[roots.Length - 1];
        // Checks out inputs and outputs at the finish instant of the last period root. The using
        // declaration releases the checkout on return, so its arrays are read only inside this
        // method.
        using var io = DelayCalculation.checkOutWithOutputs(cache, TimelineDetails.getEventPtr(new TimelineNodePtr(p.timeline, root.id, TimelineModule.getFinishInstant(root))),
            p, p.simulated.simulationParameters.target, null);
        var acts = io.inputs.activities.rawArrayUnsafe;
        var forward = io.outputs.forwardPass;
        // Only activities existing in the last snapshot are kept, grouped by their WBS node; a
        // node with none gets an empty group.
        var activitiesByWbs = Enumerable.Range(0, schedule.network.numActivities).Where(a => last.activityExists.rawArrayUnsafe[a])
            .ToLookup(a => last.activityWbsNode.rawArrayUnsafe[a]);
        var bars = new List<GanttBarData>();
        var lookup = new List<ActivityOrWbsNode>();
        var rows = new List<GanttGridRowViewModel>();
        var items = new List<SuperListBoxItem>();
        // Appends to four parallel lists, so a returned row index addresses bars, lookup, rows and
        // items alike. parentRow -1 marks a top row. The fourth item argument is 0 when the
        // element's activityId is int.MinValue and 1 otherwise.
        int add(GanttBarData bar, ActivityOrWbsNode element, string code, string name, int parentRow)
        {
            bars.Add(bar);
            lookup.Add(element);
            rows.Add(new GanttGridRowViewModel(code, name, true, false));
            items.Add(new SuperListBoxItem(rows.Count - 1, rows[rows.Count - 1], parentRow, element.activityId == int.MinValue ? 0 : 1, false, false, false, false, false));
            return rows.Count - 1;
        }
        // returns the span of the node's bars (start > finish: none)
        (int, int) addWbsNode(Types.UnifiedWbsNode node, int parentRow)
        {
            // A node missing from the last snapshot is skipped with its whole subtree. It returns
            // the empty span, which leaves the parent's Min and Max unchanged.
            if (!last.wbsNodeExists.rawArrayUnsafe[node.id]) return (int.MaxValue, int.MinValue);
            // The default bar is a placeholder, replaced once the span is known. The code shown is
            // fullCode, or code when fullCode is empty.
            int row = add(default, ActivityOrWbsNode.CreateWbsNode(node.id), node.fullCode == "" ? node.code : node.fullCode,
                schedule.wbs.nodeNames.rawArrayUnsafe[last.wbsNodeName.rawArrayUnsafe[node.id]], parentRow);
            int start = int.MaxValue, finish = int.MinValue;
            foreach (int a in activitiesByWbs[node.id])
            {
                // int.MaxValue marks no actual date, so the forward pass's remaining start or
                // finish is used instead.
                int s = acts[a].actualStart != int.MaxValue ? acts[a].actualStart : forward.actRemStarts.rawArrayUnsafe[a];
                int f = acts[a].actualFinish != int.MaxValue ? acts[a].actualFinish : forward.actRemFinishes.rawArrayUnsafe[a];
                add(new GanttBarData(s, f), ActivityOrWbsNode.CreateActivity(node.id, a), schedule.network.activityCodes.rawArrayUnsafe[a],
                    schedule.network.activityNames.rawArrayUnsafe[last.activityName.rawArrayUnsafe[a]], row);
                (start, finish) = (Math.Min(start, s), Math.Max(finish, f));
            }
            foreach (var child in node.children)
            {
                // Children come after the node's own activities, giving a pre-order row layout.
                var (s, f) = addWbsNode(child, row);
                (start, finish) = (Math.Min(start, s), Math.Max(finish, f));
            }
            // Activities at 100–300 and a child spanning 50–200 give a node bar of 50–300. An
            // empty span becomes a zero-length bar at the last data date.
            bars[row] = start <= finish ? new GanttBarData(start, finish) : new GanttBarData(last.dataDate, last.dataDate);
            return (start, finish);
        }
        addWbsNode(schedule.wbs.rootNode, -1);
        // A phantom row with a zero-length bar at the forward pass's project finish.
        var finishRow = new GanttGridRowViewModel("FIN", "[Project Finish]", true, true);
        rows.Add(finishRow);
        items.Add(new SuperListBoxItem(rows.Count - 1, finishRow, -1, 1, false, false, false, false, false));
        bars.Add(new GanttBarData(forward.projectFinish, forward.projectFinish));
        // Set only once all rows exist, so item ids match indices into bars, lookup and rows.
        model.ganttGridListBox.SetItems(items);
        return new GanttViewState(new GanttRenderInputs(bars.ToArray(), schedule.baseDate), new GanttWbsActivityUnificationTree(new TypedIndexArray<ActivityOrWbsNode>(lookup.ToArray())),
            new TypedIndexArray<GanttGridRowViewModel>(rows.ToArray()));
    }

    static DatasetModel createDatasetModel(Model model, Guid id, string name, DelayCalculation.ScheduleInputsOutputsCache cache, DelayCalculation.PartitionedDataset p)
    {
        var views = createElementViews(p);
        var parameters = p.simulated.simulationParameters;
        // The handle comes from the activity views and is ValueNone when the target is not an
        // activity.
        var targetHandle = views.activityViews.GetActivityElementHandle(parameters.target is BackwardPassTarget.Activity activity
            ? FSharpValueOption<int>.NewValueSome(activity.Item) : FSharpValueOption<int>.ValueNone);
        var network = new NetworkViewState(false, ColorsMode.NoColors, LabelsMode.Ids, false, 0, maxActivityFloat(p),
            new AnnotationState(false, id, new AnnotationPage[0], 0, new Dictionary<int, int>()), null,
            new Dictionary<(int, int), string>(), new Dictionary<(int, int, int, int, int), string>());
        // Near-critical maximum is converted from minutes to days for the settings.
        return new DatasetModel(id, name, new SimulationSettings(parameters.target, targetHandle, false, parameters.nearCriticalMax / 1440.0), p.unified.schedule, p,
            new TimelineState(FSharpValueOption<TimelineNodePtr>.ValueNone, DateTime.MinValue, DateTime.MinValue, defaultRevisionSortKeys, TimelineNodeDetailsModule.emptyNodeDetails),
            cache, createReport(model, name, p), network, createGanttView(model, cache, p), views,
            new ActivityFindState(false, false, FSharpValueOption<ActivityToFind>.ValueNone));
    }
}

public static partial class Annotations
{
    public partial class GanttGridRowViewModel
    {
        public GanttGridRowViewModel(string code, string name, bool isEnabled, bool isPhantom)
        {
            this.code = code;
            this.name = name;
            this.isEnabled = isEnabled;
            this.isPhantom = isPhantom;
        }

        public object Code => code;
        public object Name => name;
        public bool IsPhantom => isPhantom;

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                // Assigning the current value does nothing, so PropertyChanged fires only on a
                // real change.
                if (isEnabled == value) return;
                isEnabled = value;
                propertyChangedEvent.Trigger(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
            }
        }
    }
}
