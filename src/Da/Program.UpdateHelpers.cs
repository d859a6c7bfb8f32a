/*
 * Builds the small F# function values that the program's message-driven update loop passes around,
 * wrapping C# lambdas with FuncConvert so they can be handed to F# code. The coloration builders
 * return lookups from an activity index to a color; each one reads from arrays it captures when it
 * is built. The timeline-node helpers build node pointers and predicates for locating an
 * equivalent node in a recomputed dataset. The dataset-processing helpers wrap the initial
 * calculation as an async step and map its cancellable result to a Msg. The timeline-list
 * subscription turns user selection changes into SelectTimelineNode messages through the dispatch
 * function it receives.
 */
using System;
using System.Collections.Generic;
using Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using UtilFs.Collections;

namespace Da
{
    public static partial class Program
    {
        // a user-driven selection change in the timeline list selects the corresponding timeline node
        static void OnTimelineSelectionChanged(
            SuperListBoxController timelineController,
            FSharpFunc<Msg, Unit> dispatch,
            SuperListBoxInteractionSource source)
        {
            // Selection changes not started by the user are ignored, so setting the selection from
            // code does not dispatch the message again.
            if (source != SuperListBoxInteractionSource.User)
                return;

            int? selectedId = timelineController.SelectedId;
            if (!selectedId.HasValue)
                return;

            selectedId = timelineController.SelectedId;
            // The first slot stays ValueNone and the offset mode is None; only the selected list
            // id is carried into the message.
            var selectionProps = new TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(
                FSharpValueOption<int>.ValueNone,
                selectedId.Value,
                SuperListBoxSelectionOffsetMode.None);
            dispatch.Invoke(Msg.NewSelectTimelineNode(
                FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(selectionProps)));
        }

        /// <summary>
        /// The returned subscription takes the dispatch function, and each time it is invoked it
        /// attaches one more SelectionChanged handler that holds that dispatch.
        /// </summary>
        static FSharpFunc<FSharpFunc<Msg, Unit>, Unit> TimelineSelectionSubscription(SuperListBoxController timelineController)
        {
            return FuncConvert.FromAction<FSharpFunc<Msg, Unit>>(dispatch =>
            {
                timelineController.SelectionChanged +=
                    source => OnTimelineSelectionChanged(timelineController, dispatch, source);
            });
        }

        // ACTIVITY COLORATION

        static readonly FSharpFunc<int, Da.Shared.Color> UniformGrayColoration =
            FuncConvert.FromFunc<int, Da.Shared.Color>(_ => Helpers.Colors.gray);

        /// <summary>
        /// Two-step lookup: the activity index selects a WBS node id, and that id indexes the node
        /// views, whose view-model color is read on every call. Color changes made to that view
        /// model after the function is built show up in later calls.
        /// </summary>
        static FSharpFunc<int, Da.Shared.Color> WbsColoration(
            TypedIndexArray<int> wbsNodeIds,
            TypedIndexArray<WbsTrees.WbsNodeView> wbsNodeViews)
        {
            return FuncConvert.FromFunc<int, Da.Shared.Color>(actId =>
            {
                int wbsNodeId = wbsNodeIds.rawArrayUnsafe[actId];
                return wbsNodeViews.rawArrayUnsafe[wbsNodeId].mutableVm.color;
            });
        }

        /// <summary>
        /// Three-step lookup: activity index to calendar id, calendar id to a calendar version, and
        /// that version's id field is used as the index into the calendar views.
        /// </summary>
        static FSharpFunc<int, Da.Shared.Color> CalendarColoration(
            TypedIndexArray<Primavera.Scheduling.ActivityInputs> activities,
            TypedIndexArray<Types.UnifiedCalendarVersion> calendarVersions,
            TypedIndexArray<Types.CalendarView> calendarVersionViews)
        {
            return FuncConvert.FromFunc<int, Da.Shared.Color>(actId =>
            {
                int calendarId = activities.rawArrayUnsafe[actId].calendarId;
                int calendarViewIndex = calendarVersions.rawArrayUnsafe[calendarId].id;
                return calendarVersionViews.rawArrayUnsafe[calendarViewIndex].color;
            });
        }

        static FSharpFunc<int, Da.Shared.Color> ConstraintColoration(
            TypedIndexArray<Primavera.ActivityConstraint> activityConstraints)
        {
            return FuncConvert.FromFunc<int, Da.Shared.Color>(actId =>
                ConstraintColor(activityConstraints.rawArrayUnsafe[actId]));
        }

        /// <summary>
        /// Known union cases are matched by type first; any constraint not handled there falls
        /// through to the numeric Tag switch. For example, a LateDate whose optional early part is
        /// ValueNone and whose late part is FinishOnOrBefore gets the finishOnOrBefore color.
        /// </summary>
        static Da.Shared.Color ConstraintColor(Primavera.ActivityConstraint constraint)
        {
            switch (constraint)
            {
                case Primavera.ActivityConstraint.MandatoryStart _:
                    return Annotations.ActivityConstraintColors.mandatoryStartOn;
                case Primavera.ActivityConstraint.MandatoryFinish _:
                    return Annotations.ActivityConstraintColors.mandatoryFinishOn;
                case Primavera.ActivityConstraint.EarlyDate earlyDate:
                    return earlyDate.Item.Item1 is Primavera.EarlyDateConstraint.FinishOnOrAfter
                        ? Annotations.ActivityConstraintColors.finishOnOrAfter
                        : Annotations.ActivityConstraintColors.startOnOrAfter;
                case Primavera.ActivityConstraint.LateDate lateDate:
                    // A LateDate constraint may carry an early-date part as well; when that part
                    // is present it alone picks the color, and the late-date kind is ignored.
                    FSharpValueOption<Primavera.EarlyDateConstraint> earlyPart = lateDate.Item.Item2;
                    if (earlyPart.IsNone)
                    {
                        return lateDate.Item.Item1 is Primavera.LateDateConstraint.FinishOnOrBefore
                            ? Annotations.ActivityConstraintColors.finishOnOrBefore
                            : Annotations.ActivityConstraintColors.startOnOrBefore;
                    }
                    return earlyPart.Item is Primavera.EarlyDateConstraint.FinishOnOrAfter
                        ? Annotations.ActivityConstraintColors.finishOnOrAfter
                        : Annotations.ActivityConstraintColors.startOnOrAfter;
            }

            // Only tags 1, 2 and 7 have colors of their own; every other tag that reaches this
            // point gets the asap color.
            switch (constraint.Tag)
            {
                case 1:
                    return Annotations.ActivityConstraintColors.startOn;
                case 2:
                    return Annotations.ActivityConstraintColors.finishOn;
                case 7:
                    return Annotations.ActivityConstraintColors.alap;
                default:
                    return Annotations.ActivityConstraintColors.asap;
            }
        }

        static FSharpFunc<int, Da.Shared.Color> StartDateColoration(
            DateTime baseDate,
            Annotations.TimeColorer timeColorer,
            TypedIndexArray<int> actRemStarts,
            TypedIndexArray<Primavera.Scheduling.ActivityInputs> activities)
        {
            return FuncConvert.FromFunc<int, Da.Shared.Color>(actId =>
            {
                Primavera.Scheduling.ActivityInputs activity = activities.rawArrayUnsafe[actId];
                // An actual start equal to int.MaxValue counts as absent, and the remaining start
                // from actRemStarts is used instead.
                int start = activity.actualStart < int.MaxValue
                    ? activity.actualStart
                    : actRemStarts.rawArrayUnsafe[actId];
                // A negative start gets gray and is never passed to the time colorer.
                if (start < 0)
                    return Helpers.Colors.gray;
                // Start values are minutes from baseDate, so a start of 90 is colored by baseDate
                // plus one hour thirty.
                return timeColorer.GetColor(baseDate.AddMinutes(start));
            });
        }

        static FSharpFunc<int, Da.Shared.Color> FinishDateColoration(
            DateTime baseDate,
            Annotations.TimeColorer timeColorer,
            TypedIndexArray<int> actRemFinishes,
            TypedIndexArray<Primavera.Scheduling.ActivityInputs> activities)
        {
            return FuncConvert.FromFunc<int, Da.Shared.Color>(actId =>
            {
                Primavera.Scheduling.ActivityInputs activity = activities.rawArrayUnsafe[actId];
                // Follows the same rules as the start coloration: int.MaxValue means there is no
                // actual finish, a negative value gives gray, and any other value counts minutes
                // from baseDate.
                int finish = activity.actualFinish < int.MaxValue
                    ? activity.actualFinish
                    : actRemFinishes.rawArrayUnsafe[actId];
                if (finish < 0)
                    return Helpers.Colors.gray;
                return timeColorer.GetColor(baseDate.AddMinutes(finish));
            });
        }

        /// <summary>
        /// Colors are compared with F# generic structural equality, so the predicate is false only
        /// for a color equal in value to firstColor.
        /// </summary>
        static FSharpFunc<Da.Shared.Color, bool> DiffersFromColor(Da.Shared.Color firstColor)
        {
            return FuncConvert.FromFunc<Da.Shared.Color, bool>(color =>
                !color.Equals(firstColor, LanguagePrimitives.GenericEqualityComparer));
        }

        /// <summary>
        /// Makes an activity coloration usable for chain links by looking up the link's activityId.
        /// </summary>
        static FSharpFunc<Trees.ChainLink, Da.Shared.Color> ChainLinkColoration(
            FSharpFunc<int, Da.Shared.Color> colorSetIdLookup)
        {
            return FuncConvert.FromFunc<Trees.ChainLink, Da.Shared.Color>(chainLink =>
                colorSetIdLookup.Invoke(chainLink.activityId));
        }

        // GEOMETRY

        static FSharpFunc<ScheduleStructure.StructureChangeBatch, Unit> ApplyBatchGeometry(
            Da.Shared.VertexData[] vertices,
            Da.Shared.EdgeStyle[] edgeStyles,
            bool[] edgeVisibility,
            Dictionary<int, Trees.ActivityGeometry> actGeoLookup,
            Dictionary<int, Trees.RelationshipGeometry> relGeoLookup)
        {
            // Every batch passed to the returned function is handed to setBatchEdgeVisibility with
            // the same captured arrays and geometry lookups.
            return FuncConvert.FromAction<ScheduleStructure.StructureChangeBatch>(batch =>
                setBatchEdgeVisibility(vertices, edgeStyles, edgeVisibility, actGeoLookup, relGeoLookup, batch));
        }

        // TIMELINE NODES

        static FSharpFunc<TimelineNode, TimelineNodePtr> NodePtrAtDataDate(
            DelayCalculation.PartitionedDataset nextPartitionedDataset,
            int dataDate)
        {
            // The pointer targets the next dataset's timeline and the given data date, while the
            // node id comes from the node passed in.
            return FuncConvert.FromFunc<TimelineNode, TimelineNodePtr>(newNode =>
                new TimelineNodePtr(nextPartitionedDataset.timeline, newNode.id, dataDate));
        }

        static FSharpFunc<TimelineNode, FSharpValueOption<TimelineNode>> RevisionGroupNodeOfKind(
            SyntheticEventKind revisionKind)
        {
            // Fixes the revision kind so that only the revision root node has to be supplied
            // later.
            return FuncConvert.FromFunc<TimelineNode, FSharpValueOption<TimelineNode>>(revisionRootNode =>
                TimelineModule.getScheduleRevisionGroupNodeOfKind(revisionKind, revisionRootNode));
        }

        static FSharpFunc<TimelineNode, bool> IsSameInstant(TimelineInstantProps props)
        {
            // Any node that is not a TimelineInstant gives false; instant nodes match when their
            // instant equals the one in props.
            return FuncConvert.FromFunc<TimelineNode, bool>(node =>
                node.nodeType is TimelineNodeType.TimelineInstant instant
                && props.instant == instant.Item.instant);
        }

        static FSharpFunc<TimelineNode, bool> IsSamePartition(SimulationEventPartition prevPartition)
        {
            // A node matches when both its start instant and its finish instant equal the previous
            // partition's bounds.
            return FuncConvert.FromFunc<TimelineNode, bool>(node =>
                prevPartition.start == TimelineModule.getStartInstant(node)
                && prevPartition.finish == TimelineModule.getFinishInstant(node));
        }

        static FSharpFunc<TimelineNode, bool> IsSameSimulationEvent(
            Simulation.SimulationEventDetail detail,
            TypedIndexArray<Simulation.SimulationEvent> nextSimEvts)
        {
            // Callers may only apply this predicate to EngineEvent nodes; any other node type
            // throws. The partition's firstIdx indexes the next simulation events, and that
            // event's detail is compared structurally with the wanted detail.
            return FuncConvert.FromFunc<TimelineNode, bool>(node =>
            {
                if (node.nodeType is TimelineNodeType.EngineEvent engineEvent)
                {
                    int simEventIndex = engineEvent.Item.simulationPartition.firstIdx;
                    return nextSimEvts.rawArrayUnsafe[simEventIndex].detail.Equals(detail, LanguagePrimitives.GenericEqualityComparer);
                }
                throw new Exception("impossible");
            });
        }

        static FSharpFunc<TimelineNode, TimelineNodePtr> NodePtrLikePrevious(
            DelayCalculation.PartitionedDataset nextPartitionedDataset,
            TimelineNodePtr prevSelectedNodePtr)
        {
            // Keeps the previous selection's data date but points at the new node id in the next
            // dataset's timeline, so the selection survives recomputation.
            return FuncConvert.FromFunc<TimelineNode, TimelineNodePtr>(newNode =>
                new TimelineNodePtr(nextPartitionedDataset.timeline, newNode.id, prevSelectedNodePtr.dataDate));
        }

        // FOCUS AND PROGRESS

        static Action FocusMainView(Types.ApplicationContext appCtx)
        {
            return () => appCtx.mainWindow.Focus();
        }

        static Action<DelayCalculation.CalculationProgress> ReportCalculationProgress(Model model)
        {
            // Each progress report updates the model's calculation-progress view model directly
            // rather than going through a message.
            return progress => model.calculationProgressVM.UpdateProperties(progress);
        }

        // DATASET PROCESSING

        static FSharpFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>> PartitionDataset(
            Types.ApplicationContext appCtx,
            Model model,
            DelayCalculation.LoadedDataset loadedDataset,
            Guid datasetId,
            DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache,
            Progress<DelayCalculation.CalculationProgress> progress)
        {
            // The calculation starts only when the returned function is invoked; its task is then
            // wrapped with AwaitTask so it can run as an F# async.
            return FuncConvert.FromFunc<Unit, FSharpAsync<Types.Cancellable<DelayCalculation.PartitionedDataset>>>(x =>
                FSharpAsync.AwaitTask(initialCalculationAsync(appCtx, model, loadedDataset, datasetId, inputsOutputsCache, progress, x)));
        }

        static FSharpFunc<Types.Cancellable<DelayCalculation.PartitionedDataset>, Msg> DatasetPartitioned(
            Model model,
            DelayCalculation.LoadedDataset loadedDataset,
            string datasetName,
            Guid datasetId,
            DelayCalculation.ScheduleInputsOutputsCache inputsOutputsCache)
        {
            // Maps the async result to a Msg: a canceled run asks to cancel processing and restore
            // the model's previous title, and a finished run initializes the dataset.
            return FuncConvert.FromFunc<Types.Cancellable<DelayCalculation.PartitionedDataset>, Msg>(partitioned =>
            {
                if (partitioned.IsCanceled)
                    return Msg.NewCancelDatasetProcessing(RestorationStep.NewRestorePrevTitle(model.title));

                // The code assumes Complete is the only other case; any other case would throw at
                // this cast.
                var complete = (Types.Cancellable<DelayCalculation.PartitionedDataset>.Complete)partitioned;
                return Msg.NewDatasetInitialized(loadedDataset.time, datasetId, datasetName, inputsOutputsCache, complete.Item);
            });
        }

        /// <summary>
        /// Cached wrappers that turn an exception or a dataset-management message into a top-level
        /// Msg.
        /// </summary>
        static readonly FSharpFunc<Exception, Msg> ErrorOccurredMsg =
            FuncConvert.FromFunc<Exception, Msg>(Msg.NewErrorOccurred);

        static readonly FSharpFunc<DatasetManagement.Msg, Msg> DatasetManagementMsg =
            FuncConvert.FromFunc<DatasetManagement.Msg, Msg>(Msg.NewDatasetManagement);

        internal sealed partial class SelectTimelineNodeUpdate
            : FSharpFunc<Annotations.DatasetModel, Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>>
        {
            /// <summary>
            /// The constructor sets both fields and nothing in this class changes them afterward;
            /// props is the optional selection carried by the SelectTimelineNode message.
            /// </summary>
            public Model model;
            public FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>> props;

            internal SelectTimelineNodeUpdate(
                Model model,
                FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>> props)
            {
                this.model = model;
                this.props = props;
            }
        }
    }
}
