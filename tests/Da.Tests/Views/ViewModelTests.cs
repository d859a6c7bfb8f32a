using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Da;
using Da.Shared;
using Microsoft.FSharp.Core;
using Primavera;
using UtilFs.Collections;
using Xunit;
using static Da.DelayCalculation;

namespace Da.Tests.Views;

public class ViewModelTests
{
    /// The pipeline's two weekly updates (see Pipeline/PipelineTests): two days of progress delay, then a day of revisions.
    static PartitionedDataset Partitioned() => Pipeline.PipelineTests.TwoUpdates().Item2;

    [Fact]
    public void ReportChartsEachPeriodsDelayAndListsTheActivitiesThatCausedIt()
    {
        var partitioned = Partitioned();
        var report = Report.createReportData(partitioned, "set", FSharpValueOption<string>.ValueNone, FSharpValueOption<string>.ValueNone);

        Assert.Equal(2, report.sections.rawArrayUnsafe.Length); // the overview, then the one period
        Assert.Equal(0, report.loadedSection);
        var interval = Assert.Single(report.overview.overallCurCumChartData.intervals);
        // two days of progress delay and a day of revisions; the calculated finish agrees with the second XER
        Assert.Equal((0, 4320, 4320), (interval.cumStart, interval.cumFinish, interval.netImpact));
        // 1440 + 2880 = 4320, so the logic and other parts add up to the net impact.
        Assert.Equal(new CurDeltaBreakdown(1440, 2880), interval.logicOther);
        // Removed plus added must account for the same 4320 total.
        Assert.Equal(4320, interval.removedAdded.first + interval.removedAdded.second);
        Assert.Null(interval.error);

        var period = Assert.Single(report.periods.rawArrayUnsafe);
        Assert.Equal(1, period.periodNumber);
        var codes = partitioned.unified.schedule.network.activityCodes.rawArrayUnsafe;
        var summaries = period.activitySummaries;
        // Summary ids index straight into the network's activity codes.
        Assert.All(summaries, s => Assert.Equal(codes[s.id], s.code));
        // Procure finished late and Build stalled: the two activities whose delays pushed the finish in the period
        Assert.Equal(new[] { "B110", "B120" }, summaries.Select(s => s.code).OrderBy(c => c));
        // This is compared to three decimal places.
        Assert.Equal(1.0, summaries.Single(s => s.code == "B110").stats.delayImpactDays, 3);
        // each with its delay intervals, cut to the period
        var (start, finish) = (partitioned.customized.diffs.rawArrayUnsafe[0].before.dataDate, partitioned.customized.diffs.rawArrayUnsafe[0].after.dataDate);
        Assert.All(summaries, s => Assert.NotEmpty(s.timelineData.intervals));
        // Every interval start must fall inside that period.
        Assert.All(summaries.SelectMany(s => s.timelineData.intervals), i => Assert.InRange(i.Start, start, finish));
    }

    [Fact]
    public void TimeColorerGivesEachMonthOfEachYearItsColour()
    {
        var colorer = new Annotations.TimeColorer(new DateTime(2023, 11, 3), new DateTime(2024, 2, 1));

        // The range runs from November 2023 to February 2024, so it crosses a year boundary and
        // gets one view per year.
        Assert.Equal(new[] { "2023", "2024" }, colorer.YearViews.Select(v => v.year));
        // One colour covers a whole month, up to its last hour.
        Assert.Equal(colorer.GetColor(new DateTime(2024, 1, 1)), colorer.GetColor(new DateTime(2024, 1, 31, 23, 0, 0)));
        Assert.NotEqual(colorer.GetColor(new DateTime(2024, 1, 1)), colorer.GetColor(new DateTime(2024, 2, 1)));
        Assert.NotEqual(colorer.GetColor(new DateTime(2023, 1, 1)), colorer.GetColor(new DateTime(2024, 1, 1))); // years differ in hue
        // January is the first month of 2024 in range, so it takes that year's start colour.
        Assert.Equal(colorer.YearViews[1].startColor, colorer.GetColor(new DateTime(2024, 1, 15)));
        // December is the last month of 2023 in range, so it takes that year's finish colour.
        Assert.Equal(colorer.YearViews[0].finishColor, colorer.GetColor(new DateTime(2023, 12, 15)));
        Assert.Equal("March 2024", colorer.GetLabel(new DateTime(2024, 3, 2)));
        Assert.Equal(Helpers.Colors.gray, colorer.GetColor(new DateTime(2025, 1, 1))); // past the range
    }

    static Types.UnifiedWbs Wbs()
    {
        // root 0 with children 1 (child 2) and 3
        var children = new[] { new List<Types.UnifiedWbsNode>(), new List<Types.UnifiedWbsNode>(), new List<Types.UnifiedWbsNode>(), new List<Types.UnifiedWbsNode>() };
        var root = new Types.UnifiedWbsNode(0, "P", "P", 0, 0, FSharpValueOption<Types.UnifiedWbsNode>.ValueNone, children[0]);
        Types.UnifiedWbsNode Child(int id, Types.UnifiedWbsNode parent)
        {
            var node = new Types.UnifiedWbsNode(id, $"W{id}", $"{parent.fullCode}.W{id}", id, parent.depth + 1, FSharpValueOption<Types.UnifiedWbsNode>.NewValueSome(parent), children[id]);
            // Each node holds its own list from children, indexed by id. Adding to
            // children[parent.id] therefore fills the parent that already exists.
            children[parent.id].Add(node);
            return node;
        }
        var a = Child(1, root);
        var nodes = new[] { root, a, Child(2, a), Child(3, root) };
        return new Types.UnifiedWbs(new TypedIndexArray<Types.UnifiedWbsNode>(nodes), new[] { 2, 1, 3, 0 }, root,
            new TypedIndexArray<string>(new[] { "Project", "A", "A1", "B" }));
    }

    [Fact]
    public void CollapsedWbsNodesLendTheirColourToTheirSubtree()
    {
        var (root, lookup) = WbsTrees.buildWbsViewTree(Wbs());
        Color Shown(int id) => lookup.rawArrayUnsafe[id].mutableVm.Color;

        Assert.All(new[] { 1, 2, 3 }, id => Assert.Equal(Shown(0), Shown(id))); // all collapsed: the root's colour
        // The tree is returned anew, but the view models in lookup are updated in place, so Shown
        // reads the current state.
        var expanded = WbsTrees.setIsExpanded(0, true, root);
        Assert.True(expanded.isExpanded);
        Assert.NotEqual(Shown(1), Shown(3)); // the root's children show their own colours
        Assert.Equal(Shown(1), Shown(2));    // node 1 is still collapsed: its child shows its colour
        // Node 2's nearest visible ancestor is its collapsed parent 1.
        Assert.Equal(1, lookup.rawArrayUnsafe[2].mutableVm.LowestVisibleAncestorId);

        var colour1 = Shown(1);
        var expanded1 = WbsTrees.setIsExpanded(1, true, expanded);
        Assert.NotEqual(colour1, Shown(2));
        Assert.True(expanded1.children.Head.isExpanded);
        Assert.Same(expanded.children.Tail.Head, expanded1.children.Tail.Head); // the untouched sibling is shared

        // The returned tree is discarded. Colours still change because lookup's view models are
        // mutated.
        WbsTrees.setIsExpanded(0, false, expanded1); // collapsing the root hides its subtree under its colour again
        Assert.All(new[] { 1, 2, 3 }, id => Assert.Equal(Shown(0), Shown(id)));

        // Only ids 0 and 3 are passed, so node 1 is hidden even though its parent is visible.
        var visible = WbsTrees.updateIsVisible(new HashSet<int> { 0, 3 }, expanded1);
        Assert.Equal(new[] { true, false, true }, new[] { visible.isVisible, visible.children.Head.isVisible, visible.children.Tail.Head.isVisible });
    }

    [Fact]
    public void ActivitySearchMatchesCodeOrNameAndFlagsTheProjectFinishRow()
    {
        var partitioned = Partitioned();
        var network = partitioned.unified.schedule.network;
        ISearchableListSource views = new Annotations.GlobalActivityViews(network, partitioned.unified.snapshots.rawArrayUnsafe.Last());
        var section = Assert.Single(views.Sections);
        Assert.Equal(network.numActivities + 1, section.Elements.Count); // the project finish, then every activity

        // Matching ignores case.
        var found = Assert.Single(views.Query("bUiLd"));
        int build = network.activityCodeToId["B120"];
        // Element indexes are activity id + 1 because row 0 is the project finish.
        Assert.Equal(new[] { 0, build + 1 }, found.SortedVisibleElementIdxs);
        Assert.True(found.IsFirstElementPhantom); // the project finish row is kept, but as a phantom
        Assert.Equal(new[] { 0, network.activityCodeToId["B140"] + 1 }, views.Query("b140").Single().SortedVisibleElementIdxs);
        // When the query itself matches the project finish row, that row is a real match rather
        // than a phantom.
        Assert.False(views.Query("finish").Single().IsFirstElementPhantom);
    }
}
