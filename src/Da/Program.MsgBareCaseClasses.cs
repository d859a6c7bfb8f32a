/*
 * Defines the message kinds as sealed subclasses of the nested Msg class. Each one carries its
 * payload in init-only properties, so a message is filled in once with an object initializer and
 * only read after that. Code that receives a Msg tells the kinds apart by runtime type and then
 * reads the matching fields. Optional payloads use FSharpValueOption, so a missing value is an
 * explicit case rather than null.
 */
using Da.Shared;
using Framework;
using Controls;
using Da.Views;
using Microsoft.FSharp.Collections;
using DelayCalculation;
using Elmish.WPF;
using HashDepot;
using Serilog;
using Serilog.Events;
using Microsoft.Experimental.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;



namespace Da;

public static partial class Program
{
    public partial class Msg
    {
        public sealed partial class DatasetInitialized : Msg
        {
            /// <summary>
            /// These three values travel together in one message, so a receiver gets the string,
            /// the cache and the dataset in a single step.
            /// </summary>
            public string Item3 { get; init; }
            public ScheduleInputsOutputsCache Item4 { get; init; }
            public PartitionedDataset Item5 { get; init; }
        }

        public sealed class CancelDatasetProcessing : Msg
        {
            public RestorationStep Item { get; init; }
        }

        public sealed class SelectTimelineNode : Msg
        {
            /// <summary>
            /// The outer value option lets the message carry either a timeline selection or none.
            /// Inside the selection, the first type argument is optional too.
            /// </summary>
            public FSharpValueOption<TimelineSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>> Item { get; init; }
        }

        public sealed class SelectScreen : Msg
        {
            public Screen Item { get; init; }
        }

        public sealed class GoToReportSection : Msg
        {
            public int sectionId { get; init; }
        }

        public sealed class SetLabelsMode : Msg
        {
            public LabelsMode Item { get; init; }
        }

        public sealed class SetColorsMode : Msg
        {
            public ColorsMode Item { get; init; }
        }

        public sealed class SetIsLegendPaneExpanded : Msg
        {
            public bool Item { get; init; }
        }

        public sealed class SetPartitionScheme : Msg
        {
            public TimelinePartitionScheme Item { get; init; }
        }

        public sealed class SetShowDelayAnnotations : Msg
        {
            public bool Item { get; init; }
        }

        public sealed class SetShowNearCritical : Msg
        {
            public bool Item { get; init; }
        }

        public sealed class SetNearCriticalThreshold : Msg
        {
            public int Item { get; init; }
        }

        public sealed class SetNodeExpansion : Msg
        {
            /// <summary>
            /// Pairs an integer node value with a flag for its expansion state.
            /// </summary>
            public int Item1 { get; init; }
            public bool Item2 { get; init; }
        }

        public sealed class SetIsFindActive : Msg
        {
            /// <summary>
            /// The two flags are set separately, so one message can turn find on without opening
            /// search automatically.
            /// </summary>
            public bool isActive { get; init; }
            public bool openSearchAutomatically { get; init; }
        }

        public sealed class SetActivityToFind : Msg
        {
            /// <summary>
            /// May carry no handle, unlike SetTargetActivityView below, which always carries one.
            /// </summary>
            public FSharpValueOption<ElementHandle> Item { get; init; }
        }

        public sealed class SetTargetActivityView : Msg
        {
            public ElementHandle Item { get; init; }
        }

        public sealed class EditNearCritical : Msg
        {
            /// <summary>
            /// Carries a double, while SetNearCriticalThreshold carries an int.
            /// </summary>
            public double Item { get; init; }
        }

        public sealed class ReanalysisCompletedAfterTargetChanged : Msg
        {
            public PartitionedDataset Item { get; init; }
        }

        public sealed class ReanalysisCompletedAfterNearCriticalEdit : Msg
        {
            /// <summary>
            /// Has the same payload type as the message above, so only the class tells a receiver
            /// which change the reanalysis followed.
            /// </summary>
            public PartitionedDataset Item { get; init; }
        }

        public sealed class SelectNetworkNode : Msg
        {
            public int Item { get; init; }
        }

        public sealed class SetAnnotationPages : Msg
        {
            public AnnotationPage[] Item { get; init; }
        }

        public sealed class GoToNetworkActivity : Msg
        {
            /// <summary>
            /// An empty option carries no activity index.
            /// </summary>
            public FSharpValueOption<int> Item { get; init; }
        }

        public sealed class GoToGanttActivity : Msg
        {
            public FSharpValueOption<int> Item { get; init; }
        }

        public sealed class ChangeRevisionSortKey : Msg
        {
            public SyntheticEventKind Item1 { get; init; }
            /// <summary>
            /// The only named field among the three positional Item fields.
            /// </summary>
            public int keyNumber { get; init; }
            public RevisionKey Item3 { get; init; }
        }

        public sealed class ChangeRevisionSortKeyDirection : Msg
        {
            /// <summary>
            /// Holds only the event kind and no direction value.
            /// </summary>
            public SyntheticEventKind Item1 { get; init; }
        }
    }
}
