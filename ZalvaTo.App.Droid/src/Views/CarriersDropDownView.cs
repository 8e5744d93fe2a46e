/*
 * Declares a drop-down with a hint label whose items are strings. It adds no behaviour beyond two
 * Android view constructors that forward to DropDownWithHintLabelView.
 */
using ZalvaTo.App.Droid.CustomViews;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive.Disposables;
using Android.Content;
using Android.Content.Res;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Container;
using SupportFragmentManager = AndroidX.Fragment.App.FragmentManager;

namespace ZalvaTo.App.Droid.Views
{
    public class CarriersDropDownView : DropDownWithHintLabelView<string>
    {
        /// <summary>
        /// Construction from code passes null attributes to the base class.
        /// </summary>
        public CarriersDropDownView(Context context) : base(context, null) { }

        public CarriersDropDownView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
