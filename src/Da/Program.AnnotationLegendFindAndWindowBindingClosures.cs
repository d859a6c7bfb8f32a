namespace Da
{
    public static partial class Program
    {
        internal sealed partial class oi : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                global::Da.Shared.ColorsMode mode = data.networkView.colorsMode;
                global::Da.Shared.ColorsMode expected = global::Da.Shared.ColorsMode.StartDateColors;
                if (mode.Equals((object)expected, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    return true;
                }
                mode = data.networkView.colorsMode;
                expected = global::Da.Shared.ColorsMode.FinishDateColors;
                return mode.Equals((object)expected, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            internal static readonly global::Da.Program.oi bai = new global::Da.Program.oi();
        }

        [global::System.Serializable]
        internal sealed class oj : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal oj()
            {
            }

            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.networkView.annotations.show;
            }

            internal static readonly global::Da.Program.oj baj = new global::Da.Program.oj();
        }

        [global::System.Serializable]
        internal sealed class ok : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ok()
            {
            }

            public override global::Da.Program.Msg Invoke(bool show, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                global::Da.Shared.Screen screen = model.screen;
                global::Da.Shared.Screen networkScreen = global::Da.Shared.Screen.Network;
                if (screen.Equals((object)networkScreen, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    return global::Da.Program.Msg.NewSetShowDelayAnnotations(show);
                }

                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.ok bak = new global::Da.Program.ok();
        }

        [global::System.Serializable]
        internal sealed class ol : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ol()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                global::Da.Shared.Screen screen = model.screen;
                global::Da.Shared.Screen networkScreen = global::Da.Shared.Screen.Network;
                if (screen.Equals((object)networkScreen, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    return global::Da.Program.Msg.NewSetShowDelayAnnotations(!data.networkView.annotations.show);
                }

                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.ol bal = new global::Da.Program.ol();
        }

        [global::System.Serializable]
        internal sealed class om : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal om()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]> Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                var pages = data.networkView.annotations.pages;
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]>.NewValueSome(pages);
            }

            internal static readonly global::Da.Program.om bam = new global::Da.Program.om();
        }

        [global::System.Serializable]
        internal sealed class oo : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]>, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal oo()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]> pages, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                if (pages.Tag == 0)
                {
                }
                else
                {
                    return global::Da.Program.Msg.NewSetAnnotationPages(pages.Item);                    
                }

                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.oo ban = new global::Da.Program.oo();
        }

        [global::System.Serializable]
        internal sealed class op : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, int>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal op()
            {
            }

            public override int Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.networkView.annotations.selectedPageIdx;
            }

            internal static readonly global::Da.Program.op bao = new global::Da.Program.op();
        }

        [global::System.Serializable]
        internal sealed class oq : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, int>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal oq()
            {
            }

            public override int Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return ((data.networkView.annotations.selectedPageIdx + 1));
            }

            internal static readonly global::Da.Program.oq bap = new global::Da.Program.oq();
        }

        [global::System.Serializable]
        internal sealed class os : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Shared.AnnotationPage>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal os()
            {
            }

            public override global::Da.Shared.AnnotationPage Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;

                var annotationState = data.networkView.annotations;
                var index = annotationState.selectedPageIdx;
                var pages = annotationState.pages;
                return 
                    0 <= index && index < pages.Length ?
                    pages[index]
                    : emptyAnnotationPage;
             }

            internal static readonly global::Da.Program.os baq = new global::Da.Program.os();
        }

        [global::System.Serializable]
        internal sealed class ot : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ot()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.PrevAnnotationPage;
            }

            internal static readonly global::Da.Program.ot bar = new global::Da.Program.ot();
        }

        [global::System.Serializable]
        internal sealed class ou : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ou()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.NextAnnotationPage;
            }

            internal static readonly global::Da.Program.ou bas = new global::Da.Program.ou();
        }

        [global::System.Serializable]
        internal sealed class ov : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Shared.ElementHandle>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ov()
            {
            }

            public override global::Da.Shared.ElementHandle Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.simulationSettings.targetHandle;
            }

            internal static readonly global::Da.Program.ov bat = new global::Da.Program.ov();
        }

        [global::System.Serializable]
        internal sealed class ow : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Da.Shared.ElementHandle, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ow()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Da.Shared.ElementHandle handle, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.NewSetTargetActivityView(handle);
            }

            internal static readonly global::Da.Program.ow bau = new global::Da.Program.ow();
        }

        [global::System.Serializable]
        internal sealed class ox : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ox()
            {
            }

            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.simulationSettings.isEditingNearCritical;
            }

            internal static readonly global::Da.Program.ox bav = new global::Da.Program.ox();
        }

        [global::System.Serializable]
        internal sealed class oy : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, double>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal oy()
            {
            }

            public override double Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.simulationSettings.nearCriticalMaxDays;
            }

            internal static readonly global::Da.Program.oy baw = new global::Da.Program.oy();
        }

        [global::System.Serializable]
        internal sealed class oz : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Double, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal oz()
            {
            }

            public override global::Da.Program.Msg Invoke(double num, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return global::Da.Program.Msg.NewEditNearCritical(num);
            }

            internal static readonly global::Da.Program.oz bax = new global::Da.Program.oz();
        }

        [global::System.Serializable]
        internal sealed class pa : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pa()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.StartNearCriticalEdit;
            }

            internal static readonly global::Da.Program.pa bay = new global::Da.Program.pa();
        }

        [global::System.Serializable]
        internal sealed class pb : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pb()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.CancelNearCriticalEdit;
            }

            internal static readonly global::Da.Program.pb baz = new global::Da.Program.pb();
        }

        [global::System.Serializable]
        internal sealed class pd : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pd()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.SubmitNearCriticalEdit;
            }

            internal static readonly global::Da.Program.pd bba = new global::Da.Program.pd();
        }

        [global::System.Serializable]
        internal sealed class pe : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pe()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.ClearNearCritical;
            }

            internal static readonly global::Da.Program.pe bbb = new global::Da.Program.pe();
        }

        [global::System.Serializable]
        internal sealed class pf : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.WbsTrees.WbsNodeView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pf()
            {
            }

            public override global::Da.WbsTrees.WbsNodeView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return new global::Da.WbsTrees.WbsNodeView[] { data.scheduleElementViews.rootWbsNodeView };
            }

            internal static readonly global::Da.Program.pf bbc = new global::Da.Program.pf();
        }

        [global::System.Serializable]
        internal sealed class pg : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.WbsTrees.WbsNodeView, int>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pg()
            {
            }

            public override int Invoke(global::Da.WbsTrees.WbsNodeView node)
            {
                return node.id;
            }

            internal static readonly global::Da.Program.pg bbd = new global::Da.Program.pg();
        }

        [global::System.Serializable]
        internal sealed class ph : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.WbsTrees.WbsNodeView>, global::Da.Program.Msg>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ph()
            {
            }

            public override global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.WbsTrees.WbsNodeView>, global::Da.Program.Msg>> Invoke(global::Microsoft.FSharp.Core.Unit unit)
            {
                return wbsNodeBindings<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>>();
            }

            internal static readonly global::Da.Program.ph bbe = new global::Da.Program.ph();
        }

        [global::System.Serializable]
        internal sealed class pi : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Annotations.ActivityConstraintView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pi()
            {
            }

            public override global::Da.Annotations.ActivityConstraintView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.constraintViews;
            }

            internal static readonly global::Da.Program.pi bbf = new global::Da.Program.pi();
        }

        [global::System.Serializable]
        internal sealed class pj : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Types.CalendarView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pj()
            {
            }

            public override global::Da.Types.CalendarView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.sortedCalendarViews;
            }

            internal static readonly global::Da.Program.pj bbg = new global::Da.Program.pj();
        }

        [global::System.Serializable]
        internal sealed class pk : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Annotations.TimeRangeView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pk()
            {
            }

            public override global::Da.Annotations.TimeRangeView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.timeColorer.yearViews;
            }

            internal static readonly global::Da.Program.pk bbh = new global::Da.Program.pk();
        }

        [global::System.Serializable]
        internal sealed class pl : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Annotations.GlobalActivityViews>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pl()
            {
            }

            public override global::Da.Annotations.GlobalActivityViews Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.activityViews;
            }

            internal static readonly global::Da.Program.pl bbi = new global::Da.Program.pl();
        }

        [global::System.Serializable]
        internal sealed class pm : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pm()
            {
            }

            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.activityFind.openFindSearchAutomatically;
            }

            internal static readonly global::Da.Program.pm bbj = new global::Da.Program.pm();
        }

        [global::System.Serializable]
        internal sealed class pn : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pn()
            {
            }

            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.activityFind.isActive;
            }

            internal static readonly global::Da.Program.pn bbk = new global::Da.Program.pn();
        }

        [global::System.Serializable]
        internal sealed class po : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal po()
            {
            }

            public override global::Da.Program.Msg Invoke(bool isActive, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.NewSetIsFindActive(isActive, false);
            }

            internal static readonly global::Da.Program.po bbl = new global::Da.Program.po();
        }

        [global::System.Serializable]
        internal sealed class pp : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pp()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                global::Da.Program.ProcessingDisplay processing = model.processingDisplay;
                global::Da.Program.ProcessingDisplay noProcessing = global::Da.Program.ProcessingDisplay.NoProcessing;
                if (processing.Equals((object)noProcessing, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    return global::Da.Program.Msg.NewSetIsFindActive(!data.activityFind.isActive, true);
                }

                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.pp bbm = new global::Da.Program.pp();
        }

        [global::System.Serializable]
        internal sealed class pq : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Annotations.ActivityToFind, global::Da.Shared.ElementHandle>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pq()
            {
            }

            public override global::Da.Shared.ElementHandle Invoke(global::Da.Annotations.ActivityToFind activity)
            {
                return activity.handle;
            }

            internal static readonly global::Da.Program.pq bbn = new global::Da.Program.pq();
        }

        [global::System.Serializable]
        internal sealed class pr : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pr()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle> Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return global::Microsoft.FSharp.Core.ValueOption.Map<global::Da.Annotations.ActivityToFind, global::Da.Shared.ElementHandle>(global::Da.Program.pq.bbn, data.activityFind.activity);
            }

            internal static readonly global::Da.Program.pr bbo = new global::Da.Program.pr();
        }

        [global::System.Serializable]
        internal sealed class ps : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle>, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ps()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle> handle, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.NewSetActivityToFind(handle);
            }

            internal static readonly global::Da.Program.ps bbp = new global::Da.Program.ps();
        }

        [global::System.Serializable]
        internal sealed class pt : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Shared.Screen>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pt()
            {
            }

            public override global::Da.Shared.Screen Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return model.screen;
            }

            internal static readonly global::Da.Program.pt bbq = new global::Da.Program.pt();
        }

        [global::System.Serializable]
        internal sealed class pu : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pu()
            {
            }

            public override string Invoke(global::Da.Program.Model m)
            {
                return m.title;
            }

            internal static readonly global::Da.Program.pu bbr = new global::Da.Program.pu();
        }

        [global::System.Serializable]
        internal sealed class pv : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, global::Da.Shared.Screen>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pv()
            {
            }

            public override global::Da.Shared.Screen Invoke(global::Da.Program.Model m)
            {
                return m.screen;
            }

            internal static readonly global::Da.Program.pv bbs = new global::Da.Program.pv();
        }

        [global::System.Serializable]
        internal sealed class pw : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Da.Shared.Screen, global::Da.Program.Model, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pw()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Da.Shared.Screen screen, global::Da.Program.Model model)
            {
                return global::Da.Program.Msg.NewSelectScreen(screen);
            }

            internal static readonly global::Da.Program.pw bbt = new global::Da.Program.pw();
        }

        [global::System.Serializable]
        internal sealed class px : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal px()
            {
            }

            public override bool Invoke(global::Da.Program.Model m)
            {
                return m.isNetworkScreenEnabled;
            }

            internal static readonly global::Da.Program.px bbu = new global::Da.Program.px();
        }

        [global::System.Serializable]
        internal sealed class py : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Annotations.DatasetModel, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal py()
            {
            }

            public override string Invoke(global::Da.Annotations.DatasetModel data)
            {
                return data.name;
            }

            internal static readonly global::Da.Program.py bbv = new global::Da.Program.py();
        }

        [global::System.Serializable]
        internal sealed class pz : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal pz()
            {
            }

            public override string Invoke(global::Da.Program.Model m)
            {
                return global::UtilFs.ValueOption.getOrElse<string>("[open]", global::Microsoft.FSharp.Core.ValueOption.Map<global::Da.Annotations.DatasetModel, string>(global::Da.Program.py.bbv, m.dataset));
            }

            internal static readonly global::Da.Program.pz bbw = new global::Da.Program.pz();
        }

        [global::System.Serializable]
        internal sealed class qa : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel>, global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal qa()
            {
            }

            public override global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel> Invoke(global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel> model)
            {
                return global::Elmish.WPF.WindowState.ofVOption<global::Da.DatasetManagement.OpenProjectModel>(model);
            }

            internal static readonly global::Da.Program.qa bbx = new global::Da.Program.qa();
        }

        [global::System.Serializable]
        internal sealed class qb : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal qb()
            {
            }

            public override global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel> Invoke(global::Da.Program.Model m)
            {
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel> openProject = m.openProjectModel;
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel>, global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel>> toWindowState = global::Da.Program.qa.bbx;
                return global::Elmish.WPF.WindowState.ofVOption<global::Da.DatasetManagement.OpenProjectModel>(openProject);
            }

            internal static readonly global::Da.Program.qb bby = new global::Da.Program.qb();
        }

        [global::System.Serializable]
        internal sealed class qc : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.DatasetManagement.Msg, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal qc()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Da.DatasetManagement.Msg msg)
            {
                return global::Da.Program.Msg.NewDatasetManagement(msg);
            }

            internal static readonly global::Da.Program.qc bbz = new global::Da.Program.qc();
        }

        [global::System.Serializable]
        internal sealed class qd : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::Da.Program.Model, global::Da.DatasetManagement.OpenProjectModel>, global::Da.DatasetManagement.Msg>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal qd()
            {
            }

            public override global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::Da.Program.Model, global::Da.DatasetManagement.OpenProjectModel>, global::Da.DatasetManagement.Msg>> Invoke(global::Microsoft.FSharp.Core.Unit unit)
            {
                return global::Da.DatasetManagement.bindings<global::Da.Program.Model>();
            }

            internal static readonly global::Da.Program.qd bca = new global::Da.Program.qd();
        }

        [global::System.Serializable]
        internal sealed partial class qe : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Da.Views.OpenProjectWindow>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal qe()
            {
            }
        }
    }
}
