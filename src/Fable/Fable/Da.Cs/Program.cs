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
        public static FSharpList<Binding<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>> revisionSortKeyBindings<a, b>()
        {
            var bindings = new Binding<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, Msg>[]
            {
                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(NetworkRevisedKeysGet<a, b>.Instance).Invoke("NetworkRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(NetworkRevised1IndexGet<a, b>.Instance, NetworkRevised1IndexSet<a, b>.Instance, null).Invoke("NetworkRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(NetworkRevised1IsAscendingGet<a, b>.Instance, NetworkRevised1IsAscendingSet<a, b>.Instance, null).Invoke("NetworkRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(NetworkRevised2IndexGet<a, b>.Instance, NetworkRevised2IndexSet<a, b>.Instance, null).Invoke("NetworkRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(NetworkRevised2IsAscendingGet<a, b>.Instance, NetworkRevised2IsAscendingSet<a, b>.Instance, null).Invoke("NetworkRevised2IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(NetworkRevised3IndexGet<a, b>.Instance, NetworkRevised3IndexSet<a, b>.Instance, null).Invoke("NetworkRevised3Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(NetworkRevised3IsAscendingGet<a, b>.Instance, NetworkRevised3IsAscendingSet<a, b>.Instance, null).Invoke("NetworkRevised3IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(CalendarDefinitionRevisedKeysGet<a, b>.Instance).Invoke("CalendarDefinitionRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(CalendarDefinitionRevised1IndexGet<a, b>.Instance, CalendarDefinitionRevised1IndexSet<a, b>.Instance, null).Invoke("CalendarDefinitionRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(CalendarDefinitionRevised1IsAscendingGet<a, b>.Instance, CalendarDefinitionRevised1IsAscendingSet<a, b>.Instance, null).Invoke("CalendarDefinitionRevised1IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(CalendarAssignmentRevisedKeysGet<a, b>.Instance).Invoke("CalendarAssignmentRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(CalendarAssignmentRevised1IndexGet<a, b>.Instance, CalendarAssignmentRevised1IndexSet<a, b>.Instance, null).Invoke("CalendarAssignmentRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(CalendarAssignmentRevised1IsAscendingGet<a, b>.Instance, CalendarAssignmentRevised1IsAscendingSet<a, b>.Instance, null).Invoke("CalendarAssignmentRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(CalendarAssignmentRevised2IndexGet<a, b>.Instance, CalendarAssignmentRevised2IndexSet<a, b>.Instance, null).Invoke("CalendarAssignmentRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(CalendarAssignmentRevised2IsAscendingGet<a, b>.Instance, CalendarAssignmentRevised2IsAscendingSet<a, b>.Instance, null).Invoke("CalendarAssignmentRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ActivityTypeRevisedKeysGet<a, b>.Instance).Invoke("ActivityTypeRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActivityTypeRevised1IndexGet<a, b>.Instance, ActivityTypeRevised1IndexSet<a, b>.Instance, null).Invoke("ActivityTypeRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActivityTypeRevised1IsAscendingGet<a, b>.Instance, ActivityTypeRevised1IsAscendingSet<a, b>.Instance, null).Invoke("ActivityTypeRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActivityTypeRevised2IndexGet<a, b>.Instance, ActivityTypeRevised2IndexSet<a, b>.Instance, null).Invoke("ActivityTypeRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActivityTypeRevised2IsAscendingGet<a, b>.Instance, ActivityTypeRevised2IsAscendingSet<a, b>.Instance, null).Invoke("ActivityTypeRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ConstraintRevisedKeysGet<a, b>.Instance).Invoke("ConstraintRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ConstraintRevised1IndexGet<a, b>.Instance, ConstraintRevised1IndexSet<a, b>.Instance, null).Invoke("ConstraintRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ConstraintRevised1IsAscendingGet<a, b>.Instance, ConstraintRevised1IsAscendingSet<a, b>.Instance, null).Invoke("ConstraintRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ConstraintRevised2IndexGet<a, b>.Instance, ConstraintRevised2IndexSet<a, b>.Instance, null).Invoke("ConstraintRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ConstraintRevised2IsAscendingGet<a, b>.Instance, ConstraintRevised2IsAscendingSet<a, b>.Instance, null).Invoke("ConstraintRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ActualStartRevisedKeysGet<a, b>.Instance).Invoke("ActualStartRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualStartRevised1IndexGet<a, b>.Instance, ActualStartRevised1IndexSet<a, b>.Instance, null).Invoke("ActualStartRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualStartRevised1IsAscendingGet<a, b>.Instance, ActualStartRevised1IsAscendingSet<a, b>.Instance, null).Invoke("ActualStartRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualStartRevised2IndexGet<a, b>.Instance, ActualStartRevised2IndexSet<a, b>.Instance, null).Invoke("ActualStartRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualStartRevised2IsAscendingGet<a, b>.Instance, ActualStartRevised2IsAscendingSet<a, b>.Instance, null).Invoke("ActualStartRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ActualFinishRevisedKeysGet<a, b>.Instance).Invoke("ActualFinishRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualFinishRevised1IndexGet<a, b>.Instance, ActualFinishRevised1IndexSet<a, b>.Instance, null).Invoke("ActualFinishRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualFinishRevised1IsAscendingGet<a, b>.Instance, ActualFinishRevised1IsAscendingSet<a, b>.Instance, null).Invoke("ActualFinishRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActualFinishRevised2IndexGet<a, b>.Instance, ActualFinishRevised2IndexSet<a, b>.Instance, null).Invoke("ActualFinishRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActualFinishRevised2IsAscendingGet<a, b>.Instance, ActualFinishRevised2IsAscendingSet<a, b>.Instance, null).Invoke("ActualFinishRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ForecastDurationChangedKeysGet<a, b>.Instance).Invoke("ForecastDurationChangedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ForecastDurationChanged1IndexGet<a, b>.Instance, ForecastDurationChanged1IndexSet<a, b>.Instance, null).Invoke("ForecastDurationChanged1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ForecastDurationChanged1IsAscendingGet<a, b>.Instance, ForecastDurationChanged1IsAscendingSet<a, b>.Instance, null).Invoke("ForecastDurationChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ForecastDurationChanged2IndexGet<a, b>.Instance, ForecastDurationChanged2IndexSet<a, b>.Instance, null).Invoke("ForecastDurationChanged2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ForecastDurationChanged2IsAscendingGet<a, b>.Instance, ForecastDurationChanged2IsAscendingSet<a, b>.Instance, null).Invoke("ForecastDurationChanged2IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ForecastDurationChanged3IndexGet<a, b>.Instance, ForecastDurationChanged3IndexSet<a, b>.Instance, null).Invoke("ForecastDurationChanged3Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ForecastDurationChanged3IsAscendingGet<a, b>.Instance, ForecastDurationChanged3IsAscendingSet<a, b>.Instance, null).Invoke("ForecastDurationChanged3IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(SuspedResumeRevisedKeysGet<a, b>.Instance).Invoke("SuspedResumeRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SuspedResumeRevised1IndexGet<a, b>.Instance, SuspedResumeRevised1IndexSet<a, b>.Instance, null).Invoke("SuspedResumeRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SuspedResumeRevised1IsAscendingGet<a, b>.Instance, SuspedResumeRevised1IsAscendingSet<a, b>.Instance, null).Invoke("SuspedResumeRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(SuspedResumeRevised2IndexGet<a, b>.Instance, SuspedResumeRevised2IndexSet<a, b>.Instance, null).Invoke("SuspedResumeRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(SuspedResumeRevised2IsAscendingGet<a, b>.Instance, SuspedResumeRevised2IsAscendingSet<a, b>.Instance, null).Invoke("SuspedResumeRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(WbsAssignmentRevisedKeysGet<a, b>.Instance).Invoke("WbsAssignmentRevisedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(WbsAssignmentRevised1IndexGet<a, b>.Instance, WbsAssignmentRevised1IndexSet<a, b>.Instance, null).Invoke("WbsAssignmentRevised1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(WbsAssignmentRevised1IsAscendingGet<a, b>.Instance, WbsAssignmentRevised1IsAscendingSet<a, b>.Instance, null).Invoke("WbsAssignmentRevised1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(WbsAssignmentRevised2IndexGet<a, b>.Instance, WbsAssignmentRevised2IndexSet<a, b>.Instance, null).Invoke("WbsAssignmentRevised2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(WbsAssignmentRevised2IsAscendingGet<a, b>.Instance, WbsAssignmentRevised2IsAscendingSet<a, b>.Instance, null).Invoke("WbsAssignmentRevised2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(ActivityNameChangedKeysGet<a, b>.Instance).Invoke("ActivityNameChangedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActivityNameChanged1IndexGet<a, b>.Instance, ActivityNameChanged1IndexSet<a, b>.Instance, null).Invoke("ActivityNameChanged1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActivityNameChanged1IsAscendingGet<a, b>.Instance, ActivityNameChanged1IsAscendingSet<a, b>.Instance, null).Invoke("ActivityNameChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(ActivityNameChanged2IndexGet<a, b>.Instance, ActivityNameChanged2IndexSet<a, b>.Instance, null).Invoke("ActivityNameChanged2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(ActivityNameChanged2IsAscendingGet<a, b>.Instance, ActivityNameChanged2IsAscendingSet<a, b>.Instance, null).Invoke("ActivityNameChanged2IsAscending"),

                Binding.oneWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, string[], Msg>(LagChangedKeysGet<a, b>.Instance).Invoke("LagChangedKeys"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(LagChanged1IndexGet<a, b>.Instance, LagChanged1IndexSet<a, b>.Instance, null).Invoke("LagChanged1Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(LagChanged1IsAscendingGet<a, b>.Instance, LagChanged1IsAscendingSet<a, b>.Instance, null).Invoke("LagChanged1IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(LagChanged2IndexGet<a, b>.Instance, LagChanged2IndexSet<a, b>.Instance, null).Invoke("LagChanged2Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(LagChanged2IsAscendingGet<a, b>.Instance, LagChanged2IsAscendingSet<a, b>.Instance, null).Invoke("LagChanged2IsAscending"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, int, Msg>(LagChanged3IndexGet<a, b>.Instance, LagChanged3IndexSet<a, b>.Instance, null).Invoke("LagChanged3Index"),
                Binding.twoWay<Tuple<Tuple<a, b>, TimelineModule.RevisionSortKeys>, bool, Msg>(LagChanged3IsAscendingGet<a, b>.Instance, LagChanged3IsAscendingSet<a, b>.Instance, null).Invoke("LagChanged3IsAscending"),
            };
            return ListModule.OfArray(bindings);
        }
    }
}
