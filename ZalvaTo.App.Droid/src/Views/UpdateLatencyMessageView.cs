/*
 * Shows a toast-like row with an image and a message taken from a latency view model. After
 * inflation, FindViews locates the image and the caption. SetupBindings then binds the message
 * text directly, and binds the image name through a converter built around the image view.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;
using System.Reactive.Disposables;

namespace ZalvaTo.App.Droid.Views
{
    public class UpdateLatencyMessageView : BaseLinearLayout<LatencyMessageViewModel>
    {
        public UpdateLatencyMessageView(Context context) : this(context, null)
        {
        }

        public UpdateLatencyMessageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.UpdateLatencyMessageView, this);
        }

        private ImageView _toastImage;

        private Caption2TextView _toastMessage;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _toastImage, Resource.Id.ToastImage);
            view.FindView(ref _toastMessage, Resource.Id.ToastMessage);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The converter is created with the current _toastImage, so FindViews must have filled
            // that field before this runs. Context goes in as the conversion hint.
            this.OneWayBind(ViewModel, vm => vm.CheckmarkImageName, v => v._toastImage, Context,
                new StringToImageConverter(_toastImage, false));

            this.OneWayBind(ViewModel, vm => vm.Message, v => v._toastMessage.Text);

        }
    }
}
