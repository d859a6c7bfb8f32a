/*
 * Builds the Elmish.WPF bindings behind a sort-order editor for revision events, where each event
 * category exposes a list of sortable key labels and one or more ranked sort slots, each slot
 * holding a selected key index and an ascending flag. The single method assembles every binding
 * into one array and hands it back as an F# list for the view. Reading a slot projects its value
 * from the model. Editing a slot in the view produces a Msg through the paired setter, so the
 * model changes only through the update loop and not through the binding itself.
 */
using UtilFs;
using Da;
using Da.Shared;
using Da.Cs;
using Shared = Da.Shared;
using System;
using Elmish.WPF;
using Microsoft.FSharp.Collections;

namespace Da
{
    public static partial class Program
    {
        /// <summary>
        /// The model type pairs an opaque `Tuple&lt;a, b&gt;` with
        /// `TimelineModule.RevisionSortKeys`. Because `a` and `b` are unconstrained, no getter or
        /// setter used here can rely on what those types are, so the sort settings themselves can
        /// only come from the `RevisionSortKeys` half or from the tuple as a whole. Each call
        /// builds a fresh list, and it takes no arguments, so every call returns bindings with the
        /// same names and the same getter and setter pairs.
        /// </summary>
        public static FSharpList<Binding<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>> revisionSortKeyBindings<a, b>()
        {
            var bindings = new Binding<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>[]
            {
                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(revisionKeyLabelsGet<a, b>(networkRevisedKeyLabels)).Invoke("NetworkRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(revisionKeyIndexGet<a, b>(SyntheticEventKind.StructureChangedKind, 1, networkRevisedKeys), revisionKeyIndexSet<a, b>(SyntheticEventKind.StructureChangedKind, 1, networkRevisedKeys), null).Invoke("NetworkRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(revisionKeyIsAscendingGet<a, b>(SyntheticEventKind.StructureChangedKind, 1), revisionKeyIsAscendingSet<a, b>(SyntheticEventKind.StructureChangedKind, 1), null).Invoke("NetworkRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(revisionKeyIndexGet<a, b>(SyntheticEventKind.StructureChangedKind, 2, networkRevisedKeys), revisionKeyIndexSet<a, b>(SyntheticEventKind.StructureChangedKind, 2, networkRevisedKeys), null).Invoke("NetworkRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(revisionKeyIsAscendingGet<a, b>(SyntheticEventKind.StructureChangedKind, 2), revisionKeyIsAscendingSet<a, b>(SyntheticEventKind.StructureChangedKind, 2), null).Invoke("NetworkRevised2IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(revisionKeyIndexGet<a, b>(SyntheticEventKind.StructureChangedKind, 3, networkRevisedKeys), revisionKeyIndexSet<a, b>(SyntheticEventKind.StructureChangedKind, 3, networkRevisedKeys), null).Invoke("NetworkRevised3Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(revisionKeyIsAscendingGet<a, b>(SyntheticEventKind.StructureChangedKind, 3), revisionKeyIsAscendingSet<a, b>(SyntheticEventKind.StructureChangedKind, 3), null).Invoke("NetworkRevised3IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(revisionKeyLabelsGet<a, b>(calendarDefinitionRevisedKeyLabels)).Invoke("CalendarDefinitionRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(revisionKeyIndexGet<a, b>(SyntheticEventKind.CalendarEditedKind, 1, calendarDefinitionRevisedKeys), revisionKeyIndexSet<a, b>(SyntheticEventKind.CalendarEditedKind, 1, calendarDefinitionRevisedKeys), null).Invoke("CalendarDefinitionRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(revisionKeyIsAscendingGet<a, b>(SyntheticEventKind.CalendarEditedKind, 1), revisionKeyIsAscendingSet<a, b>(SyntheticEventKind.CalendarEditedKind, 1), null).Invoke("CalendarDefinitionRevised1IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(SortKeyLabels1<a, b>.Instance).Invoke("CalendarAssignmentRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SortKeyIndex1<a, b>.Instance, ChangeSortKey1<a, b>.Instance, null).Invoke("CalendarAssignmentRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SortKeyAscending1<a, b>.Instance, ChangeSortDirection1<a, b>.Instance, null).Invoke("CalendarAssignmentRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SortKeyIndex2<a, b>.Instance, ChangeSortKey2<a, b>.Instance, null).Invoke("CalendarAssignmentRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SortKeyAscending2<a, b>.Instance, ChangeSortDirection2<a, b>.Instance, null).Invoke("CalendarAssignmentRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(SortKeyLabels2<a, b>.Instance).Invoke("ActivityTypeRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SortKeyIndex3<a, b>.Instance, ChangeSortKey3<a, b>.Instance, null).Invoke("ActivityTypeRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SortKeyAscending3<a, b>.Instance, ChangeSortDirection3<a, b>.Instance, null).Invoke("ActivityTypeRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SortKeyIndex4<a, b>.Instance, ChangeSortKey4<a, b>.Instance, null).Invoke("ActivityTypeRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SortKeyAscending4<a, b>.Instance, ChangeSortDirection4<a, b>.Instance, null).Invoke("ActivityTypeRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(SortKeyLabels3<a, b>.Instance).Invoke("ConstraintRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SortKeyIndex5<a, b>.Instance, ChangeSortKey5<a, b>.Instance, null).Invoke("ConstraintRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SortKeyAscending5<a, b>.Instance, ChangeSortDirection5<a, b>.Instance, null).Invoke("ConstraintRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SortKeyIndex6<a, b>.Instance, ChangeSortKey6<a, b>.Instance, null).Invoke("ConstraintRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SortKeyAscending6<a, b>.Instance, ChangeSortDirection6<a, b>.Instance, null).Invoke("ConstraintRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(SortKeyLabels4<a, b>.Instance).Invoke("ActualStartRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualStartKey1Index<a, b>.Instance, ActualStartKey1Selected<a, b>.Instance, null).Invoke("ActualStartRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualStartKey1IsAscending<a, b>.Instance, ActualStartKey1DirectionSelected<a, b>.Instance, null).Invoke("ActualStartRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualStartKey2Index<a, b>.Instance, ActualStartKey2Selected<a, b>.Instance, null).Invoke("ActualStartRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualStartKey2IsAscending<a, b>.Instance, ActualStartKey2DirectionSelected<a, b>.Instance, null).Invoke("ActualStartRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ActualFinishKeyLabels<a, b>.Instance).Invoke("ActualFinishRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualFinishKey1Index<a, b>.Instance, ActualFinishKey1Selected<a, b>.Instance, null).Invoke("ActualFinishRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualFinishKey1IsAscending<a, b>.Instance, ActualFinishKey1DirectionSelected<a, b>.Instance, null).Invoke("ActualFinishRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualFinishKey2Index<a, b>.Instance, ActualFinishKey2Selected<a, b>.Instance, null).Invoke("ActualFinishRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualFinishKey2IsAscending<a, b>.Instance, ActualFinishKey2DirectionSelected<a, b>.Instance, null).Invoke("ActualFinishRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ForecastDurationKeyLabels<a, b>.Instance).Invoke("ForecastDurationChangedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ForecastDurationKey1Index<a, b>.Instance, ForecastDurationKey1Selected<a, b>.Instance, null).Invoke("ForecastDurationChanged1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ForecastDurationKey1IsAscending<a, b>.Instance, ForecastDurationKey1DirectionSelected<a, b>.Instance, null).Invoke("ForecastDurationChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ForecastDurationKey2Index<a, b>.Instance, ForecastDurationKey2Selected<a, b>.Instance, null).Invoke("ForecastDurationChanged2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ForecastDurationKey2IsAscending<a, b>.Instance, ForecastDurationKey2DirectionSelected<a, b>.Instance, null).Invoke("ForecastDurationChanged2IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(sortKeyGet<a, b, int>(ForecastDurationSortKeyIndex<a, b>), sortKeySet<a, b, int>(SetForecastDurationSortKey<a, b>), null).Invoke("ForecastDurationChanged3Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(sortKeyGet<a, b, bool>(ForecastDurationSortAscending<a, b>), sortKeySet<a, b, bool>(SetForecastDurationSortDirection<a, b>), null).Invoke("ForecastDurationChanged3IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(sortKeyGet<a, b, string[]>(ForecastDurationSortLabels<a, b>)).Invoke("SuspedResumeRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(sortKeyGet<a, b, int>(SuspendResumeSortKeyIndex1<a, b>), sortKeySet<a, b, int>(SetSuspendResumeSortKey1<a, b>), null).Invoke("SuspedResumeRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(sortKeyGet<a, b, bool>(SuspendResumeSortAscending1<a, b>), sortKeySet<a, b, bool>(SetSuspendResumeSortDirection1<a, b>), null).Invoke("SuspedResumeRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(sortKeyGet<a, b, int>(SuspendResumeSortKeyIndex2<a, b>), sortKeySet<a, b, int>(SetSuspendResumeSortKey2<a, b>), null).Invoke("SuspedResumeRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(sortKeyGet<a, b, bool>(SuspendResumeSortAscending2<a, b>), sortKeySet<a, b, bool>(SetSuspendResumeSortDirection2<a, b>), null).Invoke("SuspedResumeRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(sortKeyGet<a, b, string[]>(SuspendResumeSortLabels<a, b>)).Invoke("WbsAssignmentRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(sortKeyGet<a, b, int>(WbsNodeSortKeyIndex1<a, b>), sortKeySet<a, b, int>(SetWbsNodeSortKey1<a, b>), null).Invoke("WbsAssignmentRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(sortKeyGet<a, b, bool>(WbsNodeSortAscending1<a, b>), sortKeySet<a, b, bool>(SetWbsNodeSortDirection1<a, b>), null).Invoke("WbsAssignmentRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(sortKeyGet<a, b, int>(WbsNodeSortKeyIndex2<a, b>), sortKeySet<a, b, int>(SetWbsNodeSortKey2<a, b>), null).Invoke("WbsAssignmentRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(sortKeyGet<a, b, bool>(WbsNodeSortAscending2<a, b>), sortKeySet<a, b, bool>(SetWbsNodeSortDirection2<a, b>), null).Invoke("WbsAssignmentRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(sortKeyGet<a, b, string[]>(WbsNodeSortLabels<a, b>)).Invoke("ActivityNameChangedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(sortKeyGet<a, b, int>(ActivityNameSortKeyIndex1<a, b>), sortKeySet<a, b, int>(SetActivityNameSortKey1<a, b>), null).Invoke("ActivityNameChanged1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(sortKeyGet<a, b, bool>(ActivityNameSortAscending1<a, b>), sortKeySet<a, b, bool>(SetActivityNameSortDirection1<a, b>), null).Invoke("ActivityNameChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActivityNameKey2Index<a, b>.Instance, ActivityNameKey2Selected<a, b>.Instance, null).Invoke("ActivityNameChanged2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActivityNameKey2IsAscending<a, b>.Instance, ActivityNameKey2DirectionSelected<a, b>.Instance, null).Invoke("ActivityNameChanged2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(LagKeyLabels<a, b>.Instance).Invoke("LagChangedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(LagKey1Index<a, b>.Instance, LagKey1Selected<a, b>.Instance, null).Invoke("LagChanged1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(LagKey1IsAscending<a, b>.Instance, LagKey1DirectionSelected<a, b>.Instance, null).Invoke("LagChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(LagKey2Index<a, b>.Instance, LagKey2Selected<a, b>.Instance, null).Invoke("LagChanged2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(LagKey2IsAscending<a, b>.Instance, LagKey2DirectionSelected<a, b>.Instance, null).Invoke("LagChanged2IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(LagKey3Index<a, b>.Instance, LagKey3Selected<a, b>.Instance, null).Invoke("LagChanged3Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(LagKey3IsAscending<a, b>.Instance, LagKey3DirectionSelected<a, b>.Instance, null).Invoke("LagChanged3IsAscending"),
            };
            // Elmish.WPF takes bindings as an F# list, so the array is converted with
            // `ListModule.OfArray`, which keeps the entries in array order. Each binding is found
            // by its name and not by its position.
            return ListModule.OfArray(bindings);
        }
    }
}
