/*
 * Holds small function objects that each read one piece of the application state or turn a user
 * action into a message, covering the annotation legend, near-critical settings, schedule element
 * lists, activity find, the main window and the open-project window. Each object is an FSharpFunc
 * subclass with one static Instance and no instance fields. Most take a tuple of the top-level
 * Model and the loaded DatasetModel. The one-argument getters return one field from that tuple.
 * The two-argument OptimizedClosures setters take a new value plus the tuple and return a Msg.
 * Some setters check Model.screen or Model.processingDisplay first and return Msg.NoOp when the
 * check fails, so no state-changing message is produced. The rest take only a Model, a
 * DatasetModel, a child message or unit, and the two unit thunks produce Elmish.WPF binding lists
 * for WBS nodes and for the open-project window.
 */
namespace Da
{
    public static partial class Program
    {
        internal sealed partial class IsDateColors : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            /// <summary>
            /// Answers whether the network view colors activities by a date. It is true for
            /// StartDateColors or FinishDateColors and false for any other ColorsMode. Only the
            /// DatasetModel half of the tuple is read.
            /// </summary>
            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                // The tuple is split into its two halves here, as in the other pair-taking
                // functions below. Model comes first and DatasetModel second, and both halves must
                // be present for the field reads to succeed.
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                global::Da.Shared.ColorsMode mode = data.networkView.colorsMode;
                global::Da.Shared.ColorsMode expected = global::Da.Shared.ColorsMode.StartDateColors;
                // GenericEqualityComparer gives F# structural equality, so union cases compare by
                // case and contents rather than by reference. A match on the start-date case
                // returns at once without testing the second case.
                if (mode.Equals(expected, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    return true;
                }
                // The same field is now compared with FinishDateColors, and that comparison is the
                // whole answer. For example, FinishDateColors gives true and any third mode gives
                // false.
                mode = data.networkView.colorsMode;
                expected = global::Da.Shared.ColorsMode.FinishDateColors;
                return mode.Equals(expected, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// One instance is shared by every caller. Invoke reads nothing but its argument, so
            /// the same object gives the same answer wherever it is used.
            /// </summary>
            internal static readonly global::Da.Program.IsDateColors Instance = new global::Da.Program.IsDateColors();
        }

        [global::System.Serializable]
        internal sealed class AreDelayAnnotationsShown : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            /// <summary>
            /// The constructor is internal, so code outside the assembly can reach this function
            /// only through Instance. The same pattern repeats for every type below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AreDelayAnnotationsShown()
            {
            }

            /// <summary>
            /// Reads whether delay annotations are shown, directly from the dataset's network view.
            /// Unlike the setters below, this read does not depend on which screen is active.
            /// </summary>
            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.networkView.annotations.show;
            }

            internal static readonly global::Da.Program.AreDelayAnnotationsShown Instance = new global::Da.Program.AreDelayAnnotationsShown();
        }

        [global::System.Serializable]
        internal sealed class SetShowDelayAnnotationsIfNetwork : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SetShowDelayAnnotationsIfNetwork()
            {
            }

            /// <summary>
            /// This is the setter that pairs with AreDelayAnnotationsShown. The first argument is
            /// the requested flag and the tuple is the current state. The request becomes a message
            /// only while the Network screen is active.
            /// </summary>
            public override global::Da.Program.Msg Invoke(bool show, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                // The screen lives on Model, not on DatasetModel, which is why the Model half of
                // the tuple is needed here.
                global::Da.Shared.Screen screen = model.screen;
                global::Da.Shared.Screen networkScreen = global::Da.Shared.Screen.Network;
                // On any screen other than Screen.Network the request is turned into NoOp, so the
                // flag cannot change from here while another screen is showing.
                if (screen.Equals(networkScreen, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    return global::Da.Program.Msg.NewSetShowDelayAnnotations(show);
                }

                // NoOp is returned instead of throwing or ignoring the call, so the caller always
                // gets a Msg value back.
                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.SetShowDelayAnnotationsIfNetwork Instance = new global::Da.Program.SetShowDelayAnnotationsIfNetwork();
        }

        [global::System.Serializable]
        internal sealed class ToggleDelayAnnotationsIfNetwork : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToggleDelayAnnotationsIfNetwork()
            {
            }

            /// <summary>
            /// Instead of taking a requested value, this flips the flag as it stands in the given
            /// dataset. For example, show = true yields SetShowDelayAnnotations(false).
            /// </summary>
            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                global::Da.Shared.Screen screen = model.screen;
                global::Da.Shared.Screen networkScreen = global::Da.Shared.Screen.Network;
                // The screen guard is the same as in SetShowDelayAnnotationsIfNetwork, so toggling
                // also does nothing outside Screen.Network.
                if (screen.Equals(networkScreen, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    return global::Da.Program.Msg.NewSetShowDelayAnnotations(!data.networkView.annotations.show);
                }

                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.ToggleDelayAnnotationsIfNetwork Instance = new global::Da.Program.ToggleDelayAnnotationsIfNetwork();
        }

        [global::System.Serializable]
        internal sealed class GetAnnotationPages : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetAnnotationPages()
            {
            }

            /// <summary>
            /// Returns the page array of the annotation legend, always wrapped in ValueSome.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]> Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                var pages = data.networkView.annotations.pages;
                // Because the result is never ValueNone, a value from this getter always takes the
                // message branch of SetAnnotationPagesIfAny. A null array would also be wrapped
                // rather than turned into ValueNone.
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]>.NewValueSome(pages);
            }

            internal static readonly global::Da.Program.GetAnnotationPages Instance = new global::Da.Program.GetAnnotationPages();
        }

        [global::System.Serializable]
        internal sealed class SetAnnotationPagesIfAny : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]>, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SetAnnotationPagesIfAny()
            {
            }

            /// <summary>
            /// Turns an optional page array into a SetAnnotationPages message. The context tuple
            /// plays no part.
            /// </summary>
            public override global::Da.Program.Msg Invoke(global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.AnnotationPage[]> pages, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                // For FSharpValueOption, tag 0 is ValueNone and tag 1 is ValueSome. The empty
                // branch therefore falls through to NoOp, and only a present array reaches the
                // message.
                if (pages.Tag == 0)
                {
                }
                else
                {
                    // Item is read only in the ValueSome branch, which is the only place it holds
                    // a payload.
                    return global::Da.Program.Msg.NewSetAnnotationPages(pages.Item);                    
                }

                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.SetAnnotationPagesIfAny Instance = new global::Da.Program.SetAnnotationPagesIfAny();
        }

        [global::System.Serializable]
        internal sealed class GetSelectedAnnotationPageIdx : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, int>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetSelectedAnnotationPageIdx()
            {
            }

            /// <summary>
            /// Returns the zero-based index of the selected legend page exactly as stored. No range
            /// check is done here, unlike in GetCurrentAnnotationPage.
            /// </summary>
            public override int Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.networkView.annotations.selectedPageIdx;
            }

            internal static readonly global::Da.Program.GetSelectedAnnotationPageIdx Instance = new global::Da.Program.GetSelectedAnnotationPageIdx();
        }

        [global::System.Serializable]
        internal sealed class GetAnnotationPageNumber : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, int>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetAnnotationPageNumber()
            {
            }

            /// <summary>
            /// Gives the one-based page number for display as selectedPageIdx + 1. For example,
            /// index 0 shows as 1 and the last of three pages (index 2) shows as 3. There is no
            /// clamp, so an index of -1 shows as 0.
            /// </summary>
            public override int Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return ((data.networkView.annotations.selectedPageIdx + 1));
            }

            internal static readonly global::Da.Program.GetAnnotationPageNumber Instance = new global::Da.Program.GetAnnotationPageNumber();
        }

        [global::System.Serializable]
        internal sealed class GetCurrentAnnotationPage : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Shared.AnnotationPage>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetCurrentAnnotationPage()
            {
            }

            /// <summary>
            /// Returns the page at the selected index, or emptyAnnotationPage when the index falls
            /// outside the array. Callers therefore get a page object rather than an
            /// IndexOutOfRangeException.
            /// </summary>
            public override global::Da.Shared.AnnotationPage Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;

                // The annotation state is read once, so the index and the array tested below come
                // from the same object.
                var annotationState = data.networkView.annotations;
                var index = annotationState.selectedPageIdx;
                var pages = annotationState.pages;
                // The index is tested on both sides. With 3 pages, index 0 to 2 picks
                // pages[index], while index 3 or -1 picks emptyAnnotationPage. With an empty array
                // every index falls back. The array itself must be non-null because its Length is
                // read.
                return 
                    0 <= index && index < pages.Length ?
                    pages[index]
                    : emptyAnnotationPage;
             }

            internal static readonly global::Da.Program.GetCurrentAnnotationPage Instance = new global::Da.Program.GetCurrentAnnotationPage();
        }

        [global::System.Serializable]
        internal sealed class PrevAnnotationPageMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal PrevAnnotationPageMsg()
            {
            }

            /// <summary>
            /// Always emits PrevAnnotationPage, whatever the state. No first-page check happens
            /// here.
            /// </summary>
            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.PrevAnnotationPage;
            }

            internal static readonly global::Da.Program.PrevAnnotationPageMsg Instance = new global::Da.Program.PrevAnnotationPageMsg();
        }

        [global::System.Serializable]
        internal sealed class NextAnnotationPageMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal NextAnnotationPageMsg()
            {
            }

            /// <summary>
            /// Always emits NextAnnotationPage, whatever the state. As with PrevAnnotationPageMsg,
            /// no last-page check happens here.
            /// </summary>
            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.NextAnnotationPage;
            }

            internal static readonly global::Da.Program.NextAnnotationPageMsg Instance = new global::Da.Program.NextAnnotationPageMsg();
        }

        [global::System.Serializable]
        internal sealed class GetTargetActivityHandle : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Shared.ElementHandle>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetTargetActivityHandle()
            {
            }

            /// <summary>
            /// Reads the target activity handle from the dataset's simulation settings and returns
            /// it unchanged.
            /// </summary>
            public override global::Da.Shared.ElementHandle Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.simulationSettings.targetHandle;
            }

            internal static readonly global::Da.Program.GetTargetActivityHandle Instance = new global::Da.Program.GetTargetActivityHandle();
        }

        [global::System.Serializable]
        internal sealed class SetTargetActivityHandle : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Da.Shared.ElementHandle, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SetTargetActivityHandle()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Da.Shared.ElementHandle handle, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                // The chosen handle goes into SetTargetActivityView with no screen or processing
                // check, so the message is produced on any screen.
                return global::Da.Program.Msg.NewSetTargetActivityView(handle);
            }

            internal static readonly global::Da.Program.SetTargetActivityHandle Instance = new global::Da.Program.SetTargetActivityHandle();
        }

        [global::System.Serializable]
        internal sealed class IsEditingNearCritical : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal IsEditingNearCritical()
            {
            }

            /// <summary>
            /// Reads from the simulation settings whether the near-critical threshold is currently
            /// being edited.
            /// </summary>
            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.simulationSettings.isEditingNearCritical;
            }

            internal static readonly global::Da.Program.IsEditingNearCritical Instance = new global::Da.Program.IsEditingNearCritical();
        }

        [global::System.Serializable]
        internal sealed class GetNearCriticalMaxDays : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, double>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetNearCriticalMaxDays()
            {
            }

            /// <summary>
            /// Returns the near-critical threshold in days as a double, as stored in the simulation
            /// settings.
            /// </summary>
            public override double Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.simulationSettings.nearCriticalMaxDays;
            }

            internal static readonly global::Da.Program.GetNearCriticalMaxDays Instance = new global::Da.Program.GetNearCriticalMaxDays();
        }

        [global::System.Serializable]
        internal sealed class EditNearCriticalMaxDays : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Double, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal EditNearCriticalMaxDays()
            {
            }

            /// <summary>
            /// Passes the entered number straight into EditNearCritical.
            /// </summary>
            public override global::Da.Program.Msg Invoke(double num, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                // No rounding, sign or NaN check happens here, so values such as -1.5 or NaN reach
                // the message as they were entered.
                return global::Da.Program.Msg.NewEditNearCritical(num);
            }

            internal static readonly global::Da.Program.EditNearCriticalMaxDays Instance = new global::Da.Program.EditNearCriticalMaxDays();
        }

        [global::System.Serializable]
        internal sealed class StartNearCriticalEditMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal StartNearCriticalEditMsg()
            {
            }

            /// <summary>
            /// Start, cancel, submit and clear of the near-critical edit are fixed messages. The
            /// tuple is ignored, so each one is produced the same way in any state.
            /// </summary>
            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                return global::Da.Program.Msg.StartNearCriticalEdit;
            }

            internal static readonly global::Da.Program.StartNearCriticalEditMsg Instance = new global::Da.Program.StartNearCriticalEditMsg();
        }

        [global::System.Serializable]
        internal sealed class CancelNearCriticalEditMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CancelNearCriticalEditMsg()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                // The cancel message carries no value, so whatever threshold was entered is not
                // included with it.
                return global::Da.Program.Msg.CancelNearCriticalEdit;
            }

            internal static readonly global::Da.Program.CancelNearCriticalEditMsg Instance = new global::Da.Program.CancelNearCriticalEditMsg();
        }

        [global::System.Serializable]
        internal sealed class SubmitNearCriticalEditMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SubmitNearCriticalEditMsg()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                // The submit message also carries no number; only EditNearCriticalMaxDays sends
                // the entered value.
                return global::Da.Program.Msg.SubmitNearCriticalEdit;
            }

            internal static readonly global::Da.Program.SubmitNearCriticalEditMsg Instance = new global::Da.Program.SubmitNearCriticalEditMsg();
        }

        [global::System.Serializable]
        internal sealed class ClearNearCriticalMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ClearNearCriticalMsg()
            {
            }

            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                // A fixed ClearNearCritical message, produced regardless of the current threshold.
                return global::Da.Program.Msg.ClearNearCritical;
            }

            internal static readonly global::Da.Program.ClearNearCriticalMsg Instance = new global::Da.Program.ClearNearCriticalMsg();
        }

        [global::System.Serializable]
        internal sealed class GetWbsRootNodes : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.WbsTrees.WbsNodeView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetWbsRootNodes()
            {
            }

            /// <summary>
            /// Puts the single root WBS node view into a one-element array. A consumer that expects
            /// a sequence of roots therefore sees exactly one top-level entry.
            /// </summary>
            public override global::Da.WbsTrees.WbsNodeView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                // A new array is allocated on every call, so two calls never return the same array
                // object.
                return new global::Da.WbsTrees.WbsNodeView[] { data.scheduleElementViews.rootWbsNodeView };
            }

            internal static readonly global::Da.Program.GetWbsRootNodes Instance = new global::Da.Program.GetWbsRootNodes();
        }

        [global::System.Serializable]
        internal sealed class GetWbsNodeId : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.WbsTrees.WbsNodeView, int>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetWbsNodeId()
            {
            }

            /// <summary>
            /// Projects a WBS node view to its integer id field, without any lookup.
            /// </summary>
            public override int Invoke(global::Da.WbsTrees.WbsNodeView node)
            {
                return node.id;
            }

            internal static readonly global::Da.Program.GetWbsNodeId Instance = new global::Da.Program.GetWbsNodeId();
        }

        [global::System.Serializable]
        internal sealed class WbsNodeBindingsThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.WbsTrees.WbsNodeView>, global::Da.Program.Msg>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal WbsNodeBindingsThunk()
            {
            }

            /// <summary>
            /// Calls wbsNodeBindings instantiated with the (Model, DatasetModel) tuple as the outer
            /// context. Each node binding therefore works on that pair together with its own
            /// WbsNodeView and dispatches the top-level Msg. The call happens only when the thunk
            /// is invoked with unit.
            /// </summary>
            public override global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.WbsTrees.WbsNodeView>, global::Da.Program.Msg>> Invoke(global::Microsoft.FSharp.Core.Unit unit)
            {
                return wbsNodeBindings<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>>();
            }

            internal static readonly global::Da.Program.WbsNodeBindingsThunk Instance = new global::Da.Program.WbsNodeBindingsThunk();
        }

        [global::System.Serializable]
        internal sealed class GetConstraintViews : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Annotations.ActivityConstraintView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetConstraintViews()
            {
            }

            /// <summary>
            /// Returns the dataset's activity constraint views as stored, without filtering.
            /// </summary>
            public override global::Da.Annotations.ActivityConstraintView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.constraintViews;
            }

            internal static readonly global::Da.Program.GetConstraintViews Instance = new global::Da.Program.GetConstraintViews();
        }

        [global::System.Serializable]
        internal sealed class GetCalendarViews : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Types.CalendarView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetCalendarViews()
            {
            }

            /// <summary>
            /// Returns sortedCalendarViews as stored. Any ordering it has is fixed where that array
            /// is built, since nothing is sorted here.
            /// </summary>
            public override global::Da.Types.CalendarView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.sortedCalendarViews;
            }

            internal static readonly global::Da.Program.GetCalendarViews Instance = new global::Da.Program.GetCalendarViews();
        }

        [global::System.Serializable]
        internal sealed class GetYearViews : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Annotations.TimeRangeView[]>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetYearViews()
            {
            }

            /// <summary>
            /// The year views are held by the time colorer inside scheduleElementViews, not
            /// directly on scheduleElementViews.
            /// </summary>
            public override global::Da.Annotations.TimeRangeView[] Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.timeColorer.yearViews;
            }

            internal static readonly global::Da.Program.GetYearViews Instance = new global::Da.Program.GetYearViews();
        }

        [global::System.Serializable]
        internal sealed class GetActivityViews : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Annotations.GlobalActivityViews>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetActivityViews()
            {
            }

            /// <summary>
            /// Returns the whole GlobalActivityViews object rather than an array, so a consumer
            /// works through its members.
            /// </summary>
            public override global::Da.Annotations.GlobalActivityViews Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.scheduleElementViews.activityViews;
            }

            internal static readonly global::Da.Program.GetActivityViews Instance = new global::Da.Program.GetActivityViews();
        }

        [global::System.Serializable]
        internal sealed class GetOpenFindSearchAutomatically : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetOpenFindSearchAutomatically()
            {
            }

            /// <summary>
            /// Reads from the activity-find state whether the search should open by itself.
            /// </summary>
            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.activityFind.openFindSearchAutomatically;
            }

            internal static readonly global::Da.Program.GetOpenFindSearchAutomatically Instance = new global::Da.Program.GetOpenFindSearchAutomatically();
        }

        [global::System.Serializable]
        internal sealed class IsFindActive : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal IsFindActive()
            {
            }

            /// <summary>
            /// Reads whether activity find is currently active.
            /// </summary>
            public override bool Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                return data.activityFind.isActive;
            }

            internal static readonly global::Da.Program.IsFindActive Instance = new global::Da.Program.IsFindActive();
        }

        [global::System.Serializable]
        internal sealed class SetFindActive : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SetFindActive()
            {
            }

            /// <summary>
            /// Sends the requested value into SetIsFindActive with false as the second argument.
            /// </summary>
            public override global::Da.Program.Msg Invoke(bool isActive, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                // The false here is the only difference from ToggleFindIfIdle, which passes true.
                // No processing check applies on this path.
                return global::Da.Program.Msg.NewSetIsFindActive(isActive, false);
            }

            internal static readonly global::Da.Program.SetFindActive Instance = new global::Da.Program.SetFindActive();
        }

        [global::System.Serializable]
        internal sealed class ToggleFindIfIdle : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToggleFindIfIdle()
            {
            }

            /// <summary>
            /// Flips whether find is active, but only while ProcessingDisplay is NoProcessing.
            /// During any other processing state it returns NoOp.
            /// </summary>
            public override global::Da.Program.Msg Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                // The processing state comes from Model, not from the dataset, so both halves of
                // the tuple are used.
                global::Da.Program.ProcessingDisplay processing = model.processingDisplay;
                global::Da.Program.ProcessingDisplay noProcessing = global::Da.Program.ProcessingDisplay.NoProcessing;
                if (processing.Equals(noProcessing, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    // The new value is the negation of the current isActive, and the second
                    // argument is true, unlike SetFindActive's false.
                    return global::Da.Program.Msg.NewSetIsFindActive(!data.activityFind.isActive, true);
                }

                return global::Da.Program.Msg.NoOp;
            }

            internal static readonly global::Da.Program.ToggleFindIfIdle Instance = new global::Da.Program.ToggleFindIfIdle();
        }

        [global::System.Serializable]
        internal sealed class HandleOfActivityToFind : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Annotations.ActivityToFind, global::Da.Shared.ElementHandle>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal HandleOfActivityToFind()
            {
            }

            /// <summary>
            /// Extracts the element handle from an ActivityToFind. GetActivityToFindHandle uses it
            /// as its mapping function.
            /// </summary>
            public override global::Da.Shared.ElementHandle Invoke(global::Da.Annotations.ActivityToFind activity)
            {
                return activity.handle;
            }

            internal static readonly global::Da.Program.HandleOfActivityToFind Instance = new global::Da.Program.HandleOfActivityToFind();
        }

        [global::System.Serializable]
        internal sealed class GetActivityToFindHandle : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetActivityToFindHandle()
            {
            }

            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle> Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                // ValueOption.Map keeps ValueNone as ValueNone and turns ValueSome a into
                // ValueSome a.handle. With no activity chosen, the result is therefore ValueNone
                // rather than an error.
                return global::Microsoft.FSharp.Core.ValueOption.Map<global::Da.Annotations.ActivityToFind, global::Da.Shared.ElementHandle>(global::Da.Program.HandleOfActivityToFind.Instance, data.activityFind.activity);
            }

            internal static readonly global::Da.Program.GetActivityToFindHandle Instance = new global::Da.Program.GetActivityToFindHandle();
        }

        [global::System.Serializable]
        internal sealed class SetActivityToFindHandle : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle>, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SetActivityToFindHandle()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Shared.ElementHandle> handle, global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> context)
            {
                // The handle option is passed on unchanged, including ValueNone, so
                // SetActivityToFind receives the absent case as well.
                return global::Da.Program.Msg.NewSetActivityToFind(handle);
            }

            internal static readonly global::Da.Program.SetActivityToFindHandle Instance = new global::Da.Program.SetActivityToFindHandle();
        }

        [global::System.Serializable]
        internal sealed class GetDatasetScreen : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel>, global::Da.Shared.Screen>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetDatasetScreen()
            {
            }

            public override global::Da.Shared.Screen Invoke(global::System.Tuple<global::Da.Program.Model, global::Da.Annotations.DatasetModel> tupledArg)
            {
                global::Da.Program.Model model = tupledArg.Item1;
                global::Da.Annotations.DatasetModel data = tupledArg.Item2;
                // Reads the screen from the Model half of the tuple, giving the same value
                // GetScreen gives for a bare Model.
                return model.screen;
            }

            internal static readonly global::Da.Program.GetDatasetScreen Instance = new global::Da.Program.GetDatasetScreen();
        }

        [global::System.Serializable]
        internal sealed class GetWindowTitle : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetWindowTitle()
            {
            }

            /// <summary>
            /// Returns the window title stored on Model, unchanged.
            /// </summary>
            public override string Invoke(global::Da.Program.Model m)
            {
                return m.title;
            }

            internal static readonly global::Da.Program.GetWindowTitle Instance = new global::Da.Program.GetWindowTitle();
        }

        [global::System.Serializable]
        internal sealed class GetScreen : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, global::Da.Shared.Screen>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetScreen()
            {
            }

            /// <summary>
            /// Returns the current screen directly from Model.
            /// </summary>
            public override global::Da.Shared.Screen Invoke(global::Da.Program.Model m)
            {
                return m.screen;
            }

            internal static readonly global::Da.Program.GetScreen Instance = new global::Da.Program.GetScreen();
        }

        [global::System.Serializable]
        internal sealed class SetSelectedScreen : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Da.Shared.Screen, global::Da.Program.Model, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SetSelectedScreen()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Da.Shared.Screen screen, global::Da.Program.Model model)
            {
                // Turns the selected Screen into SelectScreen. The model is not consulted, so
                // there is no guard here, unlike the delay-annotation setters.
                return global::Da.Program.Msg.NewSelectScreen(screen);
            }

            internal static readonly global::Da.Program.SetSelectedScreen Instance = new global::Da.Program.SetSelectedScreen();
        }

        [global::System.Serializable]
        internal sealed class IsNetworkScreenEnabled : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal IsNetworkScreenEnabled()
            {
            }

            public override bool Invoke(global::Da.Program.Model m)
            {
                // Reads whether the network screen is enabled, directly from Model.
                return m.isNetworkScreenEnabled;
            }

            internal static readonly global::Da.Program.IsNetworkScreenEnabled Instance = new global::Da.Program.IsNetworkScreenEnabled();
        }

        [global::System.Serializable]
        internal sealed class GetDatasetName : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Annotations.DatasetModel, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetDatasetName()
            {
            }

            public override string Invoke(global::Da.Annotations.DatasetModel data)
            {
                // Returns the dataset's name field. GetOpenDatasetName uses this as its mapping
                // function.
                return data.name;
            }

            internal static readonly global::Da.Program.GetDatasetName Instance = new global::Da.Program.GetDatasetName();
        }

        [global::System.Serializable]
        internal sealed class GetOpenDatasetName : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetOpenDatasetName()
            {
            }

            public override string Invoke(global::Da.Program.Model m)
            {
                // Maps the optional dataset to its name with GetDatasetName, then hands that
                // option, with "[open]" as the alternative value, to UtilFs.ValueOption.getOrElse.
                // With no dataset loaded, the map yields ValueNone.
                return global::UtilFs.ValueOption.getOrElse<string>("[open]", global::Microsoft.FSharp.Core.ValueOption.Map<global::Da.Annotations.DatasetModel, string>(global::Da.Program.GetDatasetName.Instance, m.dataset));
            }

            internal static readonly global::Da.Program.GetOpenDatasetName Instance = new global::Da.Program.GetOpenDatasetName();
        }

        [global::System.Serializable]
        internal sealed class ToOpenProjectWindowState : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel>, global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToOpenProjectWindowState()
            {
            }

            public override global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel> Invoke(global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel> model)
            {
                // Elmish.WPF's WindowState.ofVOption turns ValueSome model into Visible model and
                // ValueNone into Closed. The open-project window is therefore shown exactly when a
                // model value is present.
                return global::Elmish.WPF.WindowState.ofVOption<global::Da.DatasetManagement.OpenProjectModel>(model);
            }

            internal static readonly global::Da.Program.ToOpenProjectWindowState Instance = new global::Da.Program.ToOpenProjectWindowState();
        }

        [global::System.Serializable]
        internal sealed class GetOpenProjectWindowState : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GetOpenProjectWindowState()
            {
            }

            public override global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel> Invoke(global::Da.Program.Model m)
            {
                // The open-project sub-model is optional on Model. ValueNone here means that
                // dialog has no state.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel> openProject = m.openProjectModel;
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel>, global::Elmish.WPF.WindowState<global::Da.DatasetManagement.OpenProjectModel>> toWindowState = global::Da.Program.ToOpenProjectWindowState.Instance;
                // Converts the same way as ToOpenProjectWindowState: ValueSome gives Visible with
                // that model and ValueNone gives Closed.
                return global::Elmish.WPF.WindowState.ofVOption<global::Da.DatasetManagement.OpenProjectModel>(openProject);
            }

            internal static readonly global::Da.Program.GetOpenProjectWindowState Instance = new global::Da.Program.GetOpenProjectWindowState();
        }

        [global::System.Serializable]
        internal sealed class WrapDatasetManagementMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.DatasetManagement.Msg, global::Da.Program.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal WrapDatasetManagementMsg()
            {
            }

            public override global::Da.Program.Msg Invoke(global::Da.DatasetManagement.Msg msg)
            {
                // Wraps a DatasetManagement.Msg in the top-level DatasetManagement case. Messages
                // from the open-project bindings can then go through the main dispatch, which only
                // accepts Program.Msg.
                return global::Da.Program.Msg.NewDatasetManagement(msg);
            }

            internal static readonly global::Da.Program.WrapDatasetManagementMsg Instance = new global::Da.Program.WrapDatasetManagementMsg();
        }

        [global::System.Serializable]
        internal sealed class OpenProjectBindingsThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::Da.Program.Model, global::Da.DatasetManagement.OpenProjectModel>, global::Da.DatasetManagement.Msg>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal OpenProjectBindingsThunk()
            {
            }

            public override global::Microsoft.FSharp.Collections.FSharpList<global::Elmish.WPF.Binding<global::System.Tuple<global::Da.Program.Model, global::Da.DatasetManagement.OpenProjectModel>, global::Da.DatasetManagement.Msg>> Invoke(global::Microsoft.FSharp.Core.Unit unit)
            {
                // Calls DatasetManagement.bindings instantiated with Model. This yields bindings
                // over (Model, OpenProjectModel) pairs that dispatch DatasetManagement.Msg, and
                // WrapDatasetManagementMsg maps those messages to the top-level Msg.
                return global::Da.DatasetManagement.bindings<global::Da.Program.Model>();
            }

            internal static readonly global::Da.Program.OpenProjectBindingsThunk Instance = new global::Da.Program.OpenProjectBindingsThunk();
        }

        [global::System.Serializable]
        internal sealed partial class CreateOpenProjectWindow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Da.Views.OpenProjectWindow>
        {
            /// <summary>
            /// Through its FSharpFunc base, invoking this object with unit yields an
            /// OpenProjectWindow. Its constructor is internal like the others, so only code inside
            /// the assembly creates it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CreateOpenProjectWindow()
            {
            }
        }
    }
}
