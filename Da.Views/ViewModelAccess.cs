// Part of the stand-in Da.Views views: reads and sets a named binding of the Elmish.WPF dynamic view model from code-behind.
using System.Dynamic;
using System.Windows.Input;

namespace Da.Views
{
    internal static class ViewModelAccess
    {
        sealed class MemberName : GetMemberBinder
        {
            public MemberName(string name) : base(name, false) { }
            public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion) => errorSuggestion;
        }

        sealed class SetName : SetMemberBinder
        {
            public SetName(string name) : base(name, false) { }
            public override DynamicMetaObject FallbackSetMember(DynamicMetaObject target, DynamicMetaObject value, DynamicMetaObject errorSuggestion) => errorSuggestion;
        }

        /// <summary>The value of the binding (null when the view model is not there or has no such binding).</summary>
        public static object Get(object viewModel, string name) =>
            viewModel is DynamicObject vm && vm.TryGetMember(new MemberName(name), out var value) ? value : null;

        /// <summary>Sets a two-way binding (the view model dispatches its message).</summary>
        public static void Set(object viewModel, string name, object value)
        {
            if (viewModel is DynamicObject vm) vm.TrySetMember(new SetName(name), value);
        }

        /// <summary>Runs the named command with the parameter if it can execute.</summary>
        public static void Execute(object viewModel, string name, object parameter)
        {
            if (Get(viewModel, name) is ICommand command && command.CanExecute(parameter)) command.Execute(parameter);
        }
    }
}
