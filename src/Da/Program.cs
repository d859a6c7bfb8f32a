/*
 * Static helpers for one part of Program. They find the timeline nodes on either side of the
 * selected node, build the Elmish.WPF bindings for a tree of WbsNodeView values, and provide
 * revision key and label arrays. Each public revised-key property reads the matching member of
 * Da.Startup.Program on every access. Each internal key array is paired with a label array that
 * lists the same names at the same index.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Elmish.WPF;
using Da.Shared;
using static Da.WbsTrees;
using Controls;
using static Da.Annotations;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// Returns ValueNone when timelineState.selectedNode is ValueNone. Otherwise it returns the
        /// result of visibleNeighbours for that node with offset -1.
        /// </summary>
        public static FSharpValueOption<TimelineNode[]> getTwoPrevNodes(SuperListBoxController listBox, DatasetModel datasetModel)
        {
            return ValueOption.Map(
                FuncConvert.FromFunc<TimelineNodePtr, TimelineNode[]>(nodePtr =>
                {
                    // The offset -1 is what sets this method apart from getTwoNextNodes, which
                    // passes 1 for the same list box and node.
                    return visibleNeighbours(listBox, nodePtr, -1);
                }),
                datasetModel.timelineState.selectedNode);
        }

        public static FSharpValueOption<TimelineNode[]> getTwoNextNodes(SuperListBoxController listBox, DatasetModel datasetModel)
        {
            return ValueOption.Map(
                FuncConvert.FromFunc<TimelineNodePtr, TimelineNode[]>(nodePtr =>
                {
                    return visibleNeighbours(listBox, nodePtr, 1);
                }),
                datasetModel.timelineState.selectedNode);
        }

        /// <summary>
        /// Every binding reads from a tuple of the caller's value of type a and the node. Children
        /// is a subModelSeq: it takes the child list from the node, pairs each child with the same
        /// kind of tuple, keys the children by an int id, maps child messages through
        /// wbsNodeChildMsg and gives the children their own binding list. The string passed to each
        /// Invoke is the name that views bind to.
        /// </summary>
        public static FSharpList<Binding<Tuple<a, WbsNodeView>, Msg>> wbsNodeBindings<a>()
        {
            return ListModule.OfArray(new[]
            {
                Binding.oneWay<Tuple<a, WbsNodeView>, string, Msg>(wbsNodeCode<a>()).Invoke("Code"),
                Binding.twoWay<Tuple<a, WbsNodeView>, bool, Msg>(wbsNodeIsExpanded<a>(), wbsNodeSetIsExpanded<a>(), null).Invoke("IsExpanded"),
                Binding.cmd<Tuple<a, WbsNodeView>, Msg>(wbsNodeToggleExpansion<a>(), null).Invoke("ToggleExpansionCommand"),
                Binding.oneWay<Tuple<a, WbsNodeView>, WbsNodeViewModel, Msg>(wbsNodeViewModel<a>()).Invoke("VM"),
                Binding.subModelSeq<Tuple<a, WbsNodeView>, FSharpList<WbsNodeView>, WbsNodeView, Tuple<a, WbsNodeView>, int, Msg, Msg>(
                    wbsNodeChildren<a>(),
                    wbsNodeChildModel<a>(),
                    wbsNodeChildId<a>(),
                    wbsNodeChildMsg,
                    wbsNodeChildBindings<a>()).Invoke("Children"),
                Binding.oneWay<Tuple<a, WbsNodeView>, int, Msg>(wbsNodeDepth<a>()).Invoke("Depth"),
            });
        }

        /// <summary>
        /// Reads Da.Startup.Program on each access, so every read reflects that class's current
        /// value.
        /// </summary>
        public static RevisionKey[] networkRevisedKeys => Da.Startup.Program.networkRevisedKeys;

        public static string[] networkRevisedKeyLabels => Da.Startup.Program.networkRevisedKeyLabels;

        /// <summary>
        /// Title is built with NewName and the other four entries with NewShort. Each entry's label
        /// sits at the same index in networkKeyLabels.
        /// </summary>
        internal static RevisionKey[] networkKeys { get; } = new[]
        {
            RevisionKey.NewShort("Start"),
            RevisionKey.NewShort("Finish"),
            RevisionKey.NewShort("Days"),
            RevisionKey.NewShort("Percent"),
            RevisionKey.NewName("Title"),
        };

        /// <summary>
        /// Index-aligned with networkKeys, and must keep the same order and count of five.
        /// </summary>
        internal static string[] networkKeyLabels { get; } = new[] { "Start", "Finish", "Days", "Percent", "Title" };

        public static RevisionKey[] calendarDefinitionRevisedKeys => Da.Startup.Program.calendarDefinitionRevisedKeys;

        public static string[] calendarDefinitionRevisedKeyLabels => Da.Startup.Program.calendarDefinitionRevisedKeyLabels;

        /// <summary>
        /// Three keys, each paired by index with calendarDefinitionKeyLabels.
        /// </summary>
        internal static RevisionKey[] calendarDefinitionKeys { get; } = new[]
        {
            RevisionKey.NewShort("Definition"),
            RevisionKey.NewShort("UserId"),
            RevisionKey.NewShort("TimeStamp"),
        };

        internal static string[] calendarDefinitionKeyLabels { get; } = new[] { "Definition", "UserId", "TimeStamp" };

        public static RevisionKey[] forecastDurationChangedKeys => Da.Startup.Program.forecastDurationChangedKeys;

        public static string[] forecastDurationChangedKeyLabels => Da.Startup.Program.forecastDurationChangedKeyLabels;

        /// <summary>
        /// Two keys, paired by index with forecastDurationKeyLabels.
        /// </summary>
        internal static RevisionKey[] forecastDurationKeys { get; } = new[]
        {
            RevisionKey.NewShort("NewDuration"),
            RevisionKey.NewShort("Reason"),
        };

        internal static string[] forecastDurationKeyLabels { get; } = new[] { "NewDuration", "Reason" };

        public static RevisionKey[] activityBeforeAfterFloatKeys => Da.Startup.Program.activityBeforeAfterFloatKeys;

        public static string[] activityBeforeAfterFloatLabels => Da.Startup.Program.activityBeforeAfterFloatKeyLabels;

        /// <summary>
        /// Four keys, paired by index with activityFloatLabels.
        /// </summary>
        internal static RevisionKey[] activityFloatKeys { get; } = new[]
        {
            RevisionKey.NewShort("Activity"),
            RevisionKey.NewShort("NumberOfRelatedActivities"),
            RevisionKey.NewShort("Available"),
            RevisionKey.NewShort("Remaining"),
        };

        internal static string[] activityFloatLabels { get; } = new[] { "Activity", "NumberOfRelatedActivities", "Available", "Remaining" };

        public static RevisionKey[] lagChangedKeys => Da.Startup.Program.lagChangedKeys;

        public static string[] lagChangedKeyLabels => Da.Startup.Program.lagChangedKeyLabels;

        /// <summary>
        /// Five keys, paired by index with lagKeyLabels, so reordering one array means reordering
        /// the other.
        /// </summary>
        internal static RevisionKey[] lagKeys { get; } = new[]
        {
            RevisionKey.NewShort("Network"),
            RevisionKey.NewShort("Activity"),
            RevisionKey.NewShort("OldLag"),
            RevisionKey.NewShort("NewLag"),
            RevisionKey.NewShort("Reason"),
        };

        internal static string[] lagKeyLabels { get; } = new[] { "Network", "Activity", "OldLag", "NewLag", "Reason" };
    }
}
