using System;
using System.Linq.Expressions;
using ReactiveUI;

namespace ZalvaTo.App.Droid
{
    /// <summary>
    /// The bindings pass their converter right after the view property; ReactiveUI takes it as the
    /// converter override. Declared in the app's root namespace so every view and fragment sees it.
    /// </summary>
    public static class BindingExtensions
    {
        public static IReactiveBinding<TView, TVProp> OneWayBind<TViewModel, TView, TVMProp, TVProp>(this TView view,
            TViewModel viewModel, Expression<Func<TViewModel, TVMProp>> vmProperty, Expression<Func<TView, TVProp>> viewProperty,
            IBindingTypeConverter converter)
            where TViewModel : class
            where TView : class, IViewFor
            => PropertyBindingMixins.OneWayBind(view, viewModel, vmProperty, viewProperty, null, converter);
    }
}
