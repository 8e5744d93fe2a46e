/*
 * Shows a titled section listing paired devices and routes a chosen device to the matching screen.
 * The title is bound one way from the view model, while the device rows are built into a container
 * from the view model's item view models during SetupControls. The view hands the view model a
 * selection callback. Depending on its flag, the callback either finishes the hosting activity or
 * opens a smartwatch or general line detail screen for the chosen line.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class PairedDevicesSectionView : BaseLinearLayout<PairedDevicesSectionViewModel>
    {
        Title2TextView _pairedDevicesTitle;
        LinearLayout _pairedDevicesLayout;

        public PairedDevicesSectionView(Context context) : this(context, null)
        {
        }
            
        public PairedDevicesSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.paired_devices_section_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _pairedDevicesTitle, Resource.Id.paired_devices_title);
            view.FindView(ref _pairedDevicesLayout, Resource.Id.paired_devices_layout);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._pairedDevicesTitle.Text);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // The rows are built in one call from PairedDevicesItemViewModels, so ViewModel and
            // the layout field must both be set when SetupControls runs.
            _pairedDevicesLayout.BuildPairedDevicesList(Context, ViewModel.PairedDevicesItemViewModels);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Assigning replaces any earlier callback, so selections are routed only to this
            // view's handler.
            ViewModel.DeviceItemSelected = OnDeviceItemSelected;
        }

        private void OnDeviceItemSelected(string lineId, Lib.Core.Enums.PhysicalDeviceType physicalDeviceType, bool shouldNotNavigateForward)
        {
            if (shouldNotNavigateForward)
            {
                // A view's Context is not always an Activity; when it is not, the method returns
                // without doing anything.
                if (Context is Activity deviceAddressActivity)
                {
                    deviceAddressActivity.Finish();
                    return;
                }
            }
            else
            {
                switch (physicalDeviceType)
                {
                    // Smartwatch lines open their own watch info screen. Every other device type
                    // falls to the default branch, which opens the general account line screen and
                    // passes the type along.
                    case Lib.Core.Enums.PhysicalDeviceType.Smartwatch:
                    {
                        var intent = WatchLineInfoActivity.NewIntent(Context, lineId, true);
                        Context.StartActivity(intent);
                    }
                        break;
                    default:
                    {
                        var intent = AccountLineActivity.NewIntent(Context, lineId, physicalDeviceType, true);
                        Context.StartActivity(intent);
                    }
                        break;
                }
            }
        }
    }
}
