using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Da;

/// <summary>{| dataDate; nodeId; offsetMode |}: the timeline node to select (Msg.SelectTimelineNode), the data date
/// to show it at (ValueNone: keep the node's own) and how the list scrolls to it.</summary>
[Serializable]
public sealed class TimelineNodeSelection<TDataDate, TNodeId, TOffsetMode>(TDataDate dataDate, TNodeId nodeId, TOffsetMode offsetMode) : AnonymousRecord {
    public TDataDate dataDate { get; } = dataDate;
    public TNodeId nodeId { get; } = nodeId;
    public TOffsetMode offsetMode { get; } = offsetMode;
    /// <summary>
    /// Lists the fields in declaration order: dataDate, nodeId, offsetMode.
    /// </summary>
    protected override object[] fields => [dataDate, nodeId, offsetMode];
}

public static partial class Program
{
    // The pieces of the Msg and RestorationStep unions that the other parts do not hold: tag constants and hashing.
    public partial class Msg
    {
        public static class Tags
        {
            /// <summary>
            /// These must equal the _tag each case is built with. The values run 0-41 without gaps.
            /// </summary>
            public const int CheckLicense = 0, ManageLicense = 1, ChangeReportingSetting = 2, OpenDataset = 3, DatasetManagement = 4,
                DatasetInitialized = 5, CancelDatasetProcessing = 6, SelectTimelineNode = 7, SelectScreen = 8, GoToReportSection = 9,
                SetLabelsMode = 10, SetColorsMode = 11, SetIsLegendPaneExpanded = 12, SetPartitionScheme = 13, SetShowDelayAnnotations = 14,
                SetShowNearCritical = 15, SetNearCriticalThreshold = 16, SetNodeExpansion = 17, SetIsFindActive = 18, SetActivityToFind = 19,
                SetTargetActivityView = 20, StartNearCriticalEdit = 21, EditNearCritical = 22, CancelNearCriticalEdit = 23,
                SubmitNearCriticalEdit = 24, ClearNearCritical = 25, ReanalysisCompletedAfterTargetChanged = 26,
                ReanalysisCompletedAfterNearCriticalEdit = 27, SelectNetworkNode = 28, SetAnnotationPages = 29, PrevAnnotationPage = 30,
                NextAnnotationPage = 31, GoToNetworkActivity = 32, GoToGanttActivity = 33, ChangeRevisionSortKey = 34,
                ChangeRevisionSortKeyDirection = 35, FlushLogs = 36, FlushLogsCompleted = 37, Exit = 38, ShutDown = 39, ErrorOccurred = 40, NoOp = 41;
        }

        /// <summary>
        /// comp is not consulted; equality is decided by the typed Equals(Msg).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is Msg msg && Equals(msg);

        // Equal messages have equal tags; the payloads (datasets, exceptions) hash by reference, so the tag is the hash.
        public int GetHashCode(IEqualityComparer comp) => _tag;

        /// <summary>
        /// Returns the same value as the comparer overload, so both hashes agree. Every message of
        /// one case lands in the same hash bucket.
        /// </summary>
        public sealed override int GetHashCode() => _tag;
    }

    public partial class RestorationStep
    {
        public static class Tags
        {
            /// <summary>
            /// NoRestoration and RestoreNearCriticalMax must stay 0 and 3, the tags their shared
            /// instances are built with.
            /// </summary>
            public const int NoRestoration = 0, RestorePrevTitle = 1, RestoreBackwardPassTarget = 2, RestoreNearCriticalMax = 3;
        }
    }
}
