/*
 * Defines the cases of the partial Msg record hierarchy, each a positional record nested in Msg
 * and deriving from it. A handler can tell the cases apart by runtime type and deconstruct their
 * payloads. Records compare by value over their properties.
 */
using Controls;
using DelayCalculation;
using Elmish;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using System;
using System.Windows;
using Da.DatasetManagement;
using static UtilFs.ConcurrentOps;
using Da.Shared;

namespace Da;

public static partial class Program
{
    public partial record Msg
    {
        /// <summary>
        /// Wraps a message of the separate Da.DatasetManagement.Msg type, so those messages travel
        /// inside this hierarchy.
        /// </summary>
        public record DatasetManagement(Da.DatasetManagement.Msg item)
            : Msg;
        /// <summary>
        /// Its five payload values are positional, so constructing and deconstructing depend on
        /// this exact order.
        /// </summary>
        public record DatasetInitialized(TimeSpan item1, Guid item2, string item3, ScheduleInputsOutputsCache item4, PartitionedDataset item5)
            : Msg;
        public record CancelDatasetProcessing(RestorationStep item)
            : Msg;
        /// <summary>
        /// ValueNone carries no tuple at all; ValueSome carries an optional int, an int and an
        /// offset mode.
        /// </summary>
        public record SelectTimelineNode(FSharpValueOption<(FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode)> item)
            : Msg;
        public record SelectScreen(Screen item)
            : Msg;
        public record GoToReportSection(int sectionId)
            : Msg;
        public record SetLabelsMode(LabelsMode item)
            : Msg;
        public record SetColorsMode(ColorsMode item)
            : Msg;
        public record SetIsLegendPaneExpanded(bool item)
            : Msg;
        public record SetPartitionScheme(TimelinePartitionScheme item)
            : Msg;
        public record SetShowDelayAnnotations(bool item)
            : Msg;
        public record SetShowNearCritical(bool item)
            : Msg;
        public record SetNearCriticalThreshold(int item)
            : Msg;
        /// <summary>
        /// The int and the bool are unnamed, so callers must keep to this order.
        /// </summary>
        public record SetNodeExpansion(int item1, bool item2)
            : Msg;
        public record SetIsFindActive(bool isActive, bool openSearchAutomatically)
            : Msg;
        public record SetActivityToFind(FSharpValueOption<ElementHandle> item)
            : Msg;
        public record SetTargetActivityView(ElementHandle item)
            : Msg;
        public record EditNearCritical(double item)
            : Msg;
        public record ReanalysisCompletedAfterTargetChanged(PartitionedDataset item)
            : Msg;
        public record ReanalysisCompletedAfterNearCriticalEdit(PartitionedDataset item)
            : Msg;
        public record SelectNetworkNode(int item)
            : Msg;
        /// <summary>
        /// Equality compares the array by reference, so two messages holding different arrays with
        /// the same elements are not equal.
        /// </summary>
        public record SetAnnotationPages(AnnotationPage[] item)
            : Msg;
        public record GoToNetworkActivity(FSharpValueOption<int> item)
            : Msg;
        public record GoToGanttActivity(FSharpValueOption<int> item)
            : Msg;
        /// <summary>
        /// The first and third values are positional, and keyNumber picks which sort key changes.
        /// </summary>
        public record ChangeRevisionSortKey(SyntheticEventKind item1, int keyNumber, RevisionKey item3)
            : Msg;
        public record ChangeRevisionSortKeyDirection(SyntheticEventKind item1, int keyNumber, RevisionKeyDirection item3)
            : Msg;
        /// <summary>
        /// Carries the caught Exception object itself rather than only its message text.
        /// </summary>
        public record ErrorOccurred(Exception item)
            : Msg;
    }
}
