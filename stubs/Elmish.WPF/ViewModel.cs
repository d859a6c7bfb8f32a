// Stand-in for the Elmish.WPF package (view-model part), which the package registry does not serve.
// Written from Da's call sites: a dynamic view model with one property per named binding, updated on the
// WPF dispatcher each time the Elmish loop produces a new model.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// <summary>One property of a view model.</summary>
    internal abstract class Entry<TModel>
    {
        public abstract object Value { get; }
        /// <summary>Takes the new model; true when Value changed (PropertyChanged is then raised).</summary>
        public abstract bool Update(TModel model);
        public virtual bool TrySet(object value, TModel model) => false;
    }

    /// <summary>
    /// Unlike Elmish.WPF's view model, this one does not implement INotifyDataErrorInfo, so no
    /// binding reports validation errors.
    /// </summary>
    internal sealed class ViewModel<TModel, TMsg> : DynamicObject, INotifyPropertyChanged
    {
        readonly Dictionary<string, Entry<TModel>> entries = new Dictionary<string, Entry<TModel>>();
        TModel model;

        public event PropertyChangedEventHandler PropertyChanged;

        internal ViewModel(TModel model, FSharpList<Binding<TModel, TMsg>> bindings, Action<TMsg> dispatch)
        {
            this.model = model;
            foreach (var binding in bindings)
            {
                var entry = binding.Create(dispatch);
                entry.Update(model);
                entries[binding.Name] = entry;
            }
        }

        internal void UpdateModel(TModel newModel)
        {
            model = newModel;
            foreach (var kv in entries)
                if (kv.Value.Update(newModel)) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(kv.Key));
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var found = entries.TryGetValue(binder.Name, out var entry);
            result = found ? entry.Value : null;
            return found;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value) =>
            entries.TryGetValue(binder.Name, out var entry) && entry.TrySet(value, model);

        public override IEnumerable<string> GetDynamicMemberNames() => entries.Keys;
    }

    /// <summary>oneWay / oneWayOpt (set == null) and twoWay (convert turns the target's value into the binding's type).</summary>
    internal sealed class ValueEntry<TModel> : Entry<TModel>
    {
        readonly Func<TModel, object> get;
        readonly Func<object, object> convert;
        readonly Action<object, TModel> set;
        object value;

        public ValueEntry(Func<TModel, object> get, Func<object, object> convert, Action<object, TModel> set) { this.get = get; this.convert = convert; this.set = set; }

        public override object Value => value;

        public override bool Update(TModel model)
        {
            var next = get(model);
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(value, next)) return false;
            value = next;
            return true;
        }

        // The converted value is kept, so that a model that refuses it raises PropertyChanged and the view reverts;
        // a value that fails to convert throws before it is kept (WPF reports it and leaves the source as it was).
        public override bool TrySet(object newValue, TModel model)
        {
            if (set == null) return false;
            value = convert(newValue);
            set(value, model);
            return true;
        }
    }

    /// <summary>cmd, cmdParamIf, cmdMsg, cmdMsgIf, cmdIf: the entry is itself the ICommand.</summary>
    internal sealed class CommandEntry<TModel, TMsg> : Entry<TModel>, ICommand
    {
        readonly Func<object, TModel, bool> canExecute;
        readonly Func<object, TModel, FSharpOption<TMsg>> execute;
        readonly bool dependsOnParam;
        readonly Action<TMsg> dispatch;
        TModel model;
        bool? lastCanExecute;

        public CommandEntry(Func<object, TModel, bool> canExecute, Func<object, TModel, FSharpOption<TMsg>> execute, bool dependsOnParam, Action<TMsg> dispatch)
        {
            this.canExecute = canExecute;
            this.execute = execute;
            this.dependsOnParam = dependsOnParam;
            this.dispatch = dispatch;
        }

        public event EventHandler CanExecuteChanged;

        public override object Value => this;

        public override bool Update(TModel newModel)
        {
            model = newModel;
            if (!dependsOnParam)
            {
                var can = canExecute(null, newModel);
                if (lastCanExecute == can) return false;
                lastCanExecute = can;
            }
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            return false;
        }

        public bool CanExecute(object parameter) => canExecute(parameter, model);

        public void Execute(object parameter)
        {
            if (!canExecute(parameter, model)) return;
            var msg = execute(parameter, model);
            if (msg != null) dispatch(msg.Value);
        }
    }

    internal sealed class SubModelOptEntry<TModel, TSub, TMsg> : Entry<TModel>
    {
        readonly Func<TModel, FSharpValueOption<TSub>> get;
        readonly FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSub>, TMsg>>> bindings;
        readonly Action<TMsg> dispatch;
        ViewModel<Tuple<TModel, TSub>, TMsg> vm;

        public SubModelOptEntry(Func<TModel, FSharpValueOption<TSub>> get, FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSub>, TMsg>>> bindings,
            Action<TMsg> dispatch)
        {
            this.get = get; this.bindings = bindings; this.dispatch = dispatch;
        }

        public override object Value => vm;

        public override bool Update(TModel model)
        {
            var sub = get(model);
            if (sub.IsSome)
            {
                var childModel = Tuple.Create(model, sub.Value);
                if (vm != null) { vm.UpdateModel(childModel); return false; }
                vm = new ViewModel<Tuple<TModel, TSub>, TMsg>(childModel, bindings.Invoke(null), dispatch);
                return true;
            }
            if (vm == null) return false;
            vm = null;
            return true;
        }
    }

    /// <summary>subModelSeq: an ObservableCollection of child view models, one per id, in the model's order.</summary>
    internal sealed class SubModelSeqEntry<TModel, TSub, TBind, TId, TSubMsg, TMsg> : Entry<TModel>
    {
        readonly Func<TModel, IEnumerable<TSub>> getSubModels;
        readonly Func<Tuple<TModel, TSub>, TBind> toBindModel;
        readonly Func<TBind, TId> getId;
        readonly Func<Tuple<TId, TSubMsg>, TMsg> toMsg;
        readonly FSharpFunc<Unit, FSharpList<Binding<TBind, TSubMsg>>> bindings;
        readonly Action<TMsg> dispatch;
        readonly ObservableCollection<ViewModel<TBind, TSubMsg>> items = new ObservableCollection<ViewModel<TBind, TSubMsg>>();
        Dictionary<TId, ViewModel<TBind, TSubMsg>> byId = new Dictionary<TId, ViewModel<TBind, TSubMsg>>();
        FSharpList<Binding<TBind, TSubMsg>> childBindings;

        public SubModelSeqEntry(Func<TModel, IEnumerable<TSub>> getSubModels, Func<Tuple<TModel, TSub>, TBind> toBindModel, Func<TBind, TId> getId,
            Func<Tuple<TId, TSubMsg>, TMsg> toMsg, FSharpFunc<Unit, FSharpList<Binding<TBind, TSubMsg>>> bindings, Action<TMsg> dispatch)
        {
            this.getSubModels = getSubModels; this.toBindModel = toBindModel; this.getId = getId; this.toMsg = toMsg;
            this.bindings = bindings; this.dispatch = dispatch;
        }

        public override object Value => items;

        public override bool Update(TModel model)
        {
            var next = new Dictionary<TId, ViewModel<TBind, TSubMsg>>();
            var wanted = new List<ViewModel<TBind, TSubMsg>>();
            foreach (var sub in getSubModels(model))
            {
                var bindModel = toBindModel(Tuple.Create(model, sub));
                var id = getId(bindModel);
                if (next.ContainsKey(id)) continue; // the first item of a repeated id wins
                if (byId.TryGetValue(id, out var vm)) vm.UpdateModel(bindModel);
                else vm = new ViewModel<TBind, TSubMsg>(bindModel, childBindings ??= bindings.Invoke(null), msg => dispatch(toMsg(Tuple.Create(id, msg))));
                next[id] = vm;
                wanted.Add(vm);
            }
            byId = next;
            // View models compare by reference: drop the gone ones, then move or insert until items = wanted.
            var keep = new HashSet<ViewModel<TBind, TSubMsg>>(wanted);
            for (int i = items.Count - 1; i >= 0; i--)
                if (!keep.Contains(items[i])) items.RemoveAt(i);
            for (int i = 0; i < wanted.Count; i++)
            {
                if (i < items.Count && items[i] == wanted[i]) continue;
                int j = items.IndexOf(wanted[i]);
                if (j >= 0) items.Move(j, i); else items.Insert(i, wanted[i]);
            }
            return false;
        }
    }

    /// <summary>subModelWin: the window follows the WindowState; the value is the window's view model (or null).</summary>
    internal sealed class SubModelWinEntry<TModel, TSub, TSubMsg, TMsg> : Entry<TModel>
    {
        readonly Func<TModel, WindowState<TSub>> getState;
        readonly Action<TSubMsg> childDispatch;
        readonly FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSub>, TSubMsg>>> bindings;
        readonly Func<Window> getWindow;
        readonly FSharpOption<TMsg> onCloseRequested;
        readonly bool isModal;
        readonly Action<TMsg> dispatch;
        Window window;
        ViewModel<Tuple<TModel, TSub>, TSubMsg> vm;

        public SubModelWinEntry(Func<TModel, WindowState<TSub>> getState, Action<TSubMsg> childDispatch,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSub>, TSubMsg>>> bindings, Func<Window> getWindow,
            FSharpOption<TMsg> onCloseRequested, bool isModal, Action<TMsg> dispatch)
        {
            this.getState = getState; this.childDispatch = childDispatch; this.bindings = bindings; this.getWindow = getWindow;
            this.onCloseRequested = onCloseRequested; this.isModal = isModal; this.dispatch = dispatch;
        }

        public override object Value => vm;

        public override bool Update(TModel model)
        {
            var state = getState(model);
            if (state.IsClosed)
            {
                if (window == null) return false;
                var closing = window;
                window = null;
                vm = null;
                closing.Closing -= OnClosing;
                EnableOwner(closing, true); // before closing, so that the owner gets the activation back
                closing.Close();
                return true;
            }
            var childModel = Tuple.Create(model, state.ItemOrDefault);
            bool created = window == null;
            if (created)
            {
                vm = new ViewModel<Tuple<TModel, TSub>, TSubMsg>(childModel, bindings.Invoke(null), childDispatch);
                window = getWindow();
                window.DataContext = vm;
                window.Closing += OnClosing;
            }
            else vm.UpdateModel(childModel);
            if (!window.IsVisible)
            {
                EnableOwner(window, false); // modal without a nested message loop: the Elmish loop keeps running
                // The window is shown with Show even when isModal is set, whereas Elmish.WPF shows
                // a modal window with ShowDialog.
                window.Show();
            }
            return created;
        }

        // A close by the user: the model decides, so cancel it and ask the model (after this handler returns).
        void OnClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            if (onCloseRequested != null) ((Window)sender).Dispatcher.InvokeAsync(() => dispatch(onCloseRequested.Value));
        }

        void EnableOwner(Window w, bool enable)
        {
            if (!isModal || w.Owner == null) return;
            var handle = new WindowInteropHelper(w.Owner).Handle;
            if (handle != IntPtr.Zero) NativeMethods.EnableWindow(handle, enable);
        }
    }

    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern bool EnableWindow(IntPtr hWnd, bool enable);
    }
}
