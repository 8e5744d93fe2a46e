/*
 * Shows a title bound from the view model and, below it, builds one SingleElementView for each
 * entry in the view model's ContactMethods, in list order, appending each to a container layout.
 * Each row moves accessibility focus back to itself when its element is dismissed, and the last
 * row gets the black link trait.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class SupportContactUsView : BaseLinearLayout<SupportContactUsViewModel>
    {
        #region Fields
        private Title2TextView _supportHelpTitle;
        private LinearLayout _contactMethodsLayout;
        #endregion

        #region Constructor
        public SupportContactUsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.Support_Contact_Us_View, this);
        }
        #endregion

        #region Lifecycle methods
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _supportHelpTitle, Resource.Id.supportHelpTitle);
            view.FindView(ref _contactMethodsLayout, Resource.Id.contactMethodsLayout);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.SupportHelpTitle, v => v._supportHelpTitle.Text);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // ViewModel must already be set here; an empty ContactMethods list adds no rows.
            int count = ViewModel.ContactMethods.Count;
            for (int index = 0; index < count; index++)
            {
                var singleElementViewModel = ViewModel.ContactMethods[index];

                var singleElementView = new SingleElementView(Context)
                {
                    ViewModel = singleElementViewModel
                };
                
                // singleElementView is declared inside the loop, so each callback captures its own
                // row, not the last one created.
                singleElementViewModel.OnElementDismissed = () =>
                {
                    AccessibilityUtil.Focus(singleElementView, true, 2000);
                };

                // Only the final row gets the black link trait on its primary label; with three
                // contact methods, that is the row at index 2.
                if (index == ViewModel.ContactMethods.Count - 1)
                    ThemeUtil.SetBlackLinkTrait(singleElementView.PrimaryLabel);

                _contactMethodsLayout.AddView(singleElementView);
            }
        }
        #endregion
    }
}
