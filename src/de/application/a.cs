using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Annotations;
using Controls;
using Da.Shared;
using Primavera;
using Primavera.Scheduling;

namespace Da;

public static partial class Program
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static AnnotationPage emptyAnnotationPage => global::Da.Startup.Program.emptyAnnotationPage;

    internal static global::Da.Program.Msg setCurrentInstant(object param, global::Annotations.AppModel model, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        global::Da.Shared.SetCurrentInstantParameter parameter = (global::Da.Shared.SetCurrentInstantParameter)param;
        TimelineNode item1;
        int item2;
        FSharpValueOption<TimelineNodePtr> selectedNode = model.Timeline.SelectedNode;
        if (parameter.restrictedToCurrentInterval && selectedNode.Tag != 0)
        {
            TimelineNodePtr value = selectedNode.Item;
            TimelineNode node = value.Node;
            int startInstant = TimelineModule.getStartInstant(node);
            int instant = parameter.instant;
            int i = instant < startInstant ? startInstant : instant;
            int finishInstant = TimelineModule.getFinishInstant(node);
            item1 = value.Node;
            item2 = i < finishInstant ? i : finishInstant;
        }
        else
        {
            item1 = getNodeFromCurrentInstant(model, parameter.instant);
            item2 = parameter.instant;
        }
        TimelineNode node1 = item1;
        int instant1 = item2;
        FSharpValueOption<TimelineNodePtr> selectedNode1 = model.Timeline.SelectedNode;
        if (selectedNode1.Tag == 1)
        {
            TimelineNodePtr timelineNodePtr = selectedNode1.Item;
            if (timelineNodePtr.Level == node1.Level && timelineNodePtr.Instant == instant1)
                return global::Da.Program.Msg.NoOp;
        }
        return global::Da.Program.Msg.NewSelectTimelineNode(
            FSharpValueOption<StructTriple<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                new StructTriple<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(
                    FSharpValueOption<int>.NewValueSome(instant1),
                    node1.Level,
                    SuperListBoxSelectionOffsetMode.Center)));
    }


    internal static global::Da.Program.Msg moveCurrentInstant(object param, global::Annotations.AppModel model, global::Microsoft.FSharp.Core.Unit unitVar)
    {
        global::Da.Shared.MoveCurrentInstantParameter parameter = (global::Da.Shared.MoveCurrentInstantParameter) param;
        bool goBackward = parameter.goBackward;
        bool usePrimaryUnit = parameter.usePrimaryUnit;
        DateTime dateTime = goBackward 
            ? (usePrimaryUnit ? model.Timeline.CurrentDate.AddDays(-1.0) : model.Timeline.CurrentDate.AddHours(-1.0)) 
            : (usePrimaryUnit ? model.Timeline.CurrentDate.AddDays(1.0) : model.Timeline.CurrentDate.AddHours(1.0));
        int num1 = Primavera.Scheduling.Calendars.dateTimeToMin(model.Schedule.Calendar, dateTime);
        CoordinateInterval currentInstantBounds = model.View.Viewport.CurrentInstantBounds;
        int start1 = (int)currentInstantBounds.Start;
        currentInstantBounds = model.View.Viewport.CurrentInstantBounds;
        int finish = (int)currentInstantBounds.Finish;
        int num2 = finish < num1 ? finish : num1;
        int num4 = start1 < num2 ? num2 : start1;
        FSharpValueOption<TimelineNodePtr> selectedNode = model.Timeline.SelectedNode;
        TimelineNode node4;
        int instant2;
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
        FSharpValueOption<TimelineNodePtr> timelineNodePtr1 = model.Timeline.SelectedNode;
        if (timelineNodePtr1.Tag == 1)
        {
            TimelineNodePtr timelineNodePtr2 = timelineNodePtr1.Item;
            if (timelineNodePtr2.Level == node4.Level && timelineNodePtr2.Instant == instant2)
                return global::Da.Program.Msg.NoOp;
        }
        return global::Da.Program.Msg.NewSelectTimelineNode(
            FSharpValueOption<StructTriple<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>>.NewValueSome(
                new StructTriple<FSharpValueOption<int>, int, SuperListBoxSelectionOffsetMode>(
                    FSharpValueOption<int>.NewValueSome(instant2),
                    node4.Level,
                    SuperListBoxSelectionOffsetMode.Center)));
    }
}
