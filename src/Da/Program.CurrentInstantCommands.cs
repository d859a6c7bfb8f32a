/*
 * Two command handlers turn a requested current instant into a timeline selection message.
 * setCurrentInstant takes an absolute instant in minutes; moveCurrentInstant steps the model's
 * current DateTime by one day or one hour, converts it to minutes from the schedule's base date
 * and clamps it to the timeline bounds. Both then either clamp the instant into the selected
 * node's interval, when restricted and a node is selected, or look up the node holding the
 * instant. They return NoOp when that node and instant already match the selection, and only read
 * the model.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Da.Annotations;
using Controls;
using Da.Shared;
using Primavera;
using Primavera.Scheduling;

namespace Da;

public static partial class Program
{
    /// <summary>
    /// Exposes the empty annotation page held by Da.Startup.Program through this class.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static AnnotationPage emptyAnnotationPage => global::Da.Startup.Program.emptyAnnotationPage;

    /// <summary>
    /// param must be a SetCurrentInstantParameter, or the cast below throws InvalidCastException;
    /// the result is either NoOp or a SelectTimelineNode message.
    /// </summary>
    internal static global::Da.Program.Msg setCurrentInstant(object param, global::Da.Annotations.DatasetModel model, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        global::Da.Shared.SetCurrentInstantParameter parameter = (global::Da.Shared.SetCurrentInstantParameter)param;
        TimelineNode item1;
        int item2;
        FSharpValueOption<TimelineNodePtr> selectedNode = model.timelineState.selectedNode;
        // ValueOption tag 0 is ValueNone, so this branch needs a selected node; an unrestricted
        // request, or no selection, falls through to the lookup by instant.
        if (parameter.restrictedToCurrentInterval && selectedNode.Tag != 0)
        {
            TimelineNodePtr value = selectedNode.Item;
            TimelineNode node = value.Node;
            int startInstant = TimelineModule.getStartInstant(node);
            int instant = parameter.instant;
            // Clamps the instant into the node's [start, finish] range, applying the finish bound
            // last so it wins if start exceeds finish; for a node spanning 100..200, an instant of
            // 250 becomes 200 and 40 becomes 100.
            int i = instant < startInstant ? startInstant : instant;
            int finishInstant = TimelineModule.getFinishInstant(node);
            item1 = value.Node;
            item2 = i < finishInstant ? i : finishInstant;
        }
        else
        {
            // The node is whichever one holds the requested instant, and the instant is kept
            // unclamped.
            item1 = getNodeFromCurrentInstant(model, parameter.instant);
            item2 = parameter.instant;
        }
        TimelineNode node1 = item1;
        int instant1 = item2;
        FSharpValueOption<TimelineNodePtr> selectedNode1 = model.timelineState.selectedNode;
        // Tag 1 is ValueSome, meaning a node is currently selected.
        if (selectedNode1.Tag == 1)
        {
            TimelineNodePtr timelineNodePtr = selectedNode1.Item;
            // Skips a redundant selection when both the node id and the instant equal the current
            // selection.
            if (timelineNodePtr.nodeId == node1.id && timelineNodePtr.dataDate == instant1)
                return global::Da.Program.Msg.NoOp;
        }
        // Requests selection of the node at the instant, centring it in the list.
        return global::Da.Program.Msg.NewSelectTimelineNode(
            FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                new TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(
                    FSharpValueOption<int>.NewValueSome(instant1),
                    node1.id,
                    SuperListBoxSelectionOffsetMode.Center)));
    }


    /// <summary>
    /// param must be a MoveCurrentInstantParameter; usePrimaryUnit steps by one day, otherwise by
    /// one hour, backward or forward from the model's current instant.
    /// </summary>
    internal static global::Da.Program.Msg moveCurrentInstant(object param, global::Da.Annotations.DatasetModel model, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        global::Da.Shared.MoveCurrentInstantParameter parameter = (global::Da.Shared.MoveCurrentInstantParameter) param;
        bool goBackward = parameter.goBackward;
        bool usePrimaryUnit = parameter.usePrimaryUnit;
        DateTime dateTime = goBackward 
            ? (usePrimaryUnit ? model.timelineState.instant.AddDays(-1.0) : model.timelineState.instant.AddHours(-1.0)) 
            : (usePrimaryUnit ? model.timelineState.instant.AddDays(1.0) : model.timelineState.instant.AddHours(1.0));
        // Instants are whole minutes after baseDate, rounded down; a time 3h30m after baseDate
        // stepped forward an hour gives 270.
        int num1 = (int)Math.Floor((dateTime - model.unifiedSchedule.baseDate).TotalMinutes);
        CoordinateInterval currentInstantBounds = timelineInstantBounds(model);
        int start1 = (int)currentInstantBounds.Start;
        currentInstantBounds = timelineInstantBounds(model);
        int finish = (int)currentInstantBounds.Finish;
        int num2 = finish < num1 ? finish : num1;
        // Clamps to the timeline bounds; the start bound is applied last, so it wins if start
        // exceeds finish.
        int num4 = start1 < num2 ? num2 : start1;
        FSharpValueOption<TimelineNodePtr> selectedNode = model.timelineState.selectedNode;
        TimelineNode node4;
        int instant2;
        // Same scoping as in setCurrentInstant, applied to the bounded stepped instant.
        if (parameter.restrictedToCurrentInterval && selectedNode.Tag != 0)
        {
            TimelineNodePtr timelineNodePtr = selectedNode.Item;
            TimelineNode node = timelineNodePtr.Node;
            int startInstant = TimelineModule.getStartInstant(node);
            int num6 = num4 < startInstant ? startInstant : num4;
            int num7 = TimelineModule.getFinishInstant(node);
            node4 = timelineNodePtr.Node;
            instant2 = num6 < num7 ? num6 : num7;
        }
        else
        {
            node4 = getNodeFromCurrentInstant(model, num4);
            instant2 = num4;
        }
        FSharpValueOption<TimelineNodePtr> timelineNodePtr1 = model.timelineState.selectedNode;
        // Returns NoOp when the step leaves node and instant unchanged, for example at a clamped
        // edge.
        if (timelineNodePtr1.Tag == 1)
        {
            TimelineNodePtr timelineNodePtr2 = timelineNodePtr1.Item;
            if (timelineNodePtr2.nodeId == node4.id && timelineNodePtr2.dataDate == instant2)
                return global::Da.Program.Msg.NoOp;
        }
        return global::Da.Program.Msg.NewSelectTimelineNode(
            FSharpValueOption<TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                new TimelineNodeSelection<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(
                    FSharpValueOption<int>.NewValueSome(instant2),
                    node4.id,
                    SuperListBoxSelectionOffsetMode.Center)));
    }
}
