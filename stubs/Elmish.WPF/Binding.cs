// Stand-in for the Elmish.WPF package (bindings part), which the package registry does not serve.
// Written from Da's call sites: only the binding functions Da calls. A Binding is a named recipe that the
// view model (ViewModel.cs) turns into one dynamic property.
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// <summary>A named binding; the view model makes one property of it.</summary>
    public sealed class Binding<TModel, TMsg>
    {
        internal readonly string Name;
        internal readonly Func<Action<TMsg>, Entry<TModel>> Create;

        internal Binding(string name, Func<Action<TMsg>, Entry<TModel>> create)
        {
            Name = name;
            Create = create;
        }
    }

    /// <summary>F# union WindowState: Closed | Visible of 'T (the program never hides a window).</summary>
    public abstract class WindowState<T>
    {
        public static class Tags
        {
            public const int Closed = 0;
            public const int Visible = 1;
        }

        internal WindowState() { }
        public abstract int Tag { get; }
        public bool IsClosed => Tag == Tags.Closed;
        public bool IsVisible => Tag == Tags.Visible;
        public static WindowState<T> Closed { get; } = new _Closed();
        public static WindowState<T> NewVisible(T item) => new Visible(item);
        internal T ItemOrDefault => this is Visible v ? v.Item : default;

        public override bool Equals(object obj) =>
            obj is WindowState<T> o && o.Tag == Tag && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ItemOrDefault, o.ItemOrDefault);
        public override int GetHashCode() => Tag ^ LanguagePrimitives.HashCompare.GenericHashIntrinsic(ItemOrDefault);

        internal sealed class _Closed : WindowState<T> { public override int Tag => Tags.Closed; }

        public sealed class Visible : WindowState<T>
        {
            internal Visible(T item) { Item = item; }
            public T Item { get; }
            public override int Tag => Tags.Visible;
        }
    }

    public static class WindowState
    {
        /// <summary>ValueSome x -> Visible x, ValueNone -> Closed.</summary>
        public static WindowState<T> ofVOption<T>(FSharpValueOption<T> value) =>
            value.IsSome ? WindowState<T>.NewVisible(value.Value) : WindowState<T>.Closed;
    }

    public static class Binding
    {
        internal static FSharpFunc<string, Binding<TModel, TMsg>> Named<TModel, TMsg>(Func<Action<TMsg>, Entry<TModel>> create) =>
            FuncConvert.FromFunc<string, Binding<TModel, TMsg>>(name => new Binding<TModel, TMsg>(name, create));

        // The wrapDispatch parameters below are kept for the call sites, which pass null: no dispatch wrapper is applied.

        // Converts a value coming from a WPF target (a text box's text, shown by WPF in en-US) to the binding's type.
        static A Convert<A>(object value) =>
            value is A a ? a : value == null ? default : (A)System.Convert.ChangeType(value, typeof(A), System.Globalization.CultureInfo.InvariantCulture);

        public static FSharpFunc<string, Binding<TModel, TMsg>> oneWay<TModel, A, TMsg>(FSharpFunc<TModel, A> get) =>
            Named<TModel, TMsg>(_ => new ValueEntry<TModel>(m => get.Invoke(m), null, null));

        public static FSharpFunc<string, Binding<TModel, TMsg>> oneWayOpt<TModel, A, TMsg>(FSharpFunc<TModel, FSharpOption<A>> get) =>
            Named<TModel, TMsg>(_ => new ValueEntry<TModel>(m => get.Invoke(m) is { } some ? (object)some.Value : null, null, null));

        public static FSharpFunc<string, Binding<TModel, TMsg>> oneWayOpt<TModel, A, TMsg>(FSharpFunc<TModel, FSharpValueOption<A>> get) =>
            Named<TModel, TMsg>(_ => new ValueEntry<TModel>(m => get.Invoke(m) is { IsSome: true } some ? (object)some.Value : null, null, null));

        public static FSharpFunc<string, Binding<TModel, TMsg>> twoWay<TModel, A, TMsg>(
            FSharpFunc<TModel, A> get, FSharpFunc<A, FSharpFunc<TModel, TMsg>> set,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch = null) =>
            Named<TModel, TMsg>(dispatch =>
                new ValueEntry<TModel>(m => get.Invoke(m), v => Convert<A>(v), (v, m) => dispatch(set.Invoke((A)v).Invoke(m))));

        internal static FSharpFunc<string, Binding<TModel, TMsg>> Command<TModel, TMsg>(
            Func<object, TModel, bool> canExecute, Func<object, TModel, FSharpOption<TMsg>> execute, bool dependsOnParam) =>
            Named<TModel, TMsg>(dispatch => new CommandEntry<TModel, TMsg>(canExecute, execute, dependsOnParam, dispatch));

        /// <summary>A command that can always execute and dispatches exec(model).</summary>
        public static FSharpFunc<string, Binding<TModel, TMsg>> cmd<TModel, TMsg>(
            FSharpFunc<TModel, TMsg> exec, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch = null) =>
            Command<TModel, TMsg>((_, _) => true, (_, m) => FSharpOption<TMsg>.Some(exec.Invoke(m)), false);

        /// <summary>A command over the command parameter: it can execute when exec(param)(model) is Some.</summary>
        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdParamIf<TModel, TMsg>(
            FSharpFunc<object, FSharpFunc<TModel, FSharpOption<TMsg>>> exec, FSharpOption<bool> uiBoundCmdParam = null,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch = null) =>
            Command<TModel, TMsg>((p, m) => exec.Invoke(p).Invoke(m) != null, (p, m) => exec.Invoke(p).Invoke(m), true);

        /// <summary>A child view model over (model, sub-model), or null while get returns ValueNone
        /// (sticky is kept for the call sites, which pass null).</summary>
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelOpt<TModel, TSub, TMsg>(
            FSharpFunc<TModel, FSharpValueOption<TSub>> get, FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSub>, TMsg>>> bindings,
            FSharpOption<bool> sticky = null) =>
            Named<TModel, TMsg>(dispatch => new SubModelOptEntry<TModel, TSub, TMsg>(m => get.Invoke(m), bindings, dispatch));

        /// <summary>A collection of child view models over (model, item), kept in step by getId.</summary>
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelSeq<TModel, TColl, TSub, TId, TMsg>(
            FSharpFunc<TModel, TColl> getSubModels, FSharpFunc<TSub, TId> getId,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSub>, TMsg>>> bindings) where TColl : IEnumerable<TSub> =>
            Named<TModel, TMsg>(dispatch => new SubModelSeqEntry<TModel, TSub, Tuple<TModel, TSub>, TId, TMsg, TMsg>(
                m => getSubModels.Invoke(m), t => t, t => getId.Invoke(t.Item2), t => t.Item2, bindings, dispatch));

        /// <summary>As above, with the child model made by toBindingModel and the child messages mapped by toMsg(id, msg).</summary>
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelSeq<TModel, TColl, TSub, TBindModel, TId, TSubMsg, TMsg>(
            FSharpFunc<TModel, TColl> getSubModels, FSharpFunc<Tuple<TModel, TSub>, TBindModel> toBindingModel,
            FSharpFunc<TBindModel, TId> getId, FSharpFunc<Tuple<TId, TSubMsg>, TMsg> toMsg,
            FSharpFunc<Unit, FSharpList<Binding<TBindModel, TSubMsg>>> bindings) where TColl : IEnumerable<TSub> =>
            Named<TModel, TMsg>(dispatch => new SubModelSeqEntry<TModel, TSub, TBindModel, TId, TSubMsg, TMsg>(
                m => getSubModels.Invoke(m), toBindingModel.Invoke, getId.Invoke, toMsg.Invoke, bindings, dispatch));

        /// <summary>A window made by getWindow (which sets its Owner), shown and closed as getState says; its DataContext is the
        /// child view model over (model, sub-model). A close by the user dispatches onCloseRequested.</summary>
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelWin<TModel, TSub, TSubMsg, TMsg, TWindow>(
            FSharpFunc<TModel, WindowState<TSub>> getState, FSharpFunc<TSubMsg, TMsg> toMsg,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSub>, TSubMsg>>> bindings, FSharpFunc<Unit, TWindow> getWindow,
            FSharpOption<TMsg> onCloseRequested = null, FSharpOption<bool> isModal = null) where TWindow : Window =>
            Named<TModel, TMsg>(dispatch => new SubModelWinEntry<TModel, TSub, TSubMsg, TMsg>(
                getState.Invoke, msg => dispatch(toMsg.Invoke(msg)), bindings, () => getWindow.Invoke(null),
                onCloseRequested, isModal != null && isModal.Value, dispatch));
    }

    /// <summary>The message-command overloads (Binding.cmd(msg) / Binding.cmdIf(msg, canExec)) as named static functions.</summary>
    public static class Extensions
    {
        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdMsg<TMsg, TModel>(
            TMsg msg, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch = null) =>
            Binding.Command<TModel, TMsg>((_, _) => true, (_, _) => FSharpOption<TMsg>.Some(msg), false);

        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdMsgIf<TMsg, TModel>(
            TMsg msg, FSharpFunc<TModel, bool> canExec, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch = null) =>
            Binding.Command<TModel, TMsg>((_, m) => canExec.Invoke(m), (_, _) => FSharpOption<TMsg>.Some(msg), false);

        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdIf<TMsg, TModel>(
            TMsg msg, FSharpFunc<TModel, bool> canExec, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch = null) =>
            cmdMsgIf(msg, canExec, wrapDispatch);
    }
}
