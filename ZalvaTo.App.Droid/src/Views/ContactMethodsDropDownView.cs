/*
 * Specializes the shared drop-down for ContactMethod items. Both constructors pass straight
 * through, so all inflation, binding and selection handling comes from BaseDropDownView.
 */
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive.Linq;
using static Android.Resource;

namespace ZalvaTo.App.Droid.Views
{
    public class ContactMethodsDropDownView : BaseDropDownView<ContactMethod>
    {
        public ContactMethodsDropDownView(Android.Content.Context context) : base(context) { }

        public ContactMethodsDropDownView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
