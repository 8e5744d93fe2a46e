/*
 * Android card view that inflates its layout, looks up an image, two text views and a button, then
 * binds them one way to the view model's image name, title, description and button label. The
 * button is bound to the view model's launch command. The converter binding reads `_selraniaIv`
 * when it is set up, so the view lookups must already be done by then.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    /// <summary>
    /// Card view whose picture, title, description and button text come one-way from
    /// SELRANIAChatViewModel; the button runs the view model's launch command.
    /// </summary>
    public class SELRANIAChatView : BaseLinearLayout<SELRANIAChatViewModel>
    {
        /// <summary>
        /// Child views of the inflated layout. They are assigned in FindViews and stay null until
        /// it runs.
        /// </summary>
        private ImageView _selraniaIv;
        private Title2TextView _selraniaTitle;
        private BodyTextView _selraniaDescription;
        private SMAPrimaryButton _selraniaLaunchButton;

        /// <summary>
        /// Passes null attributes so that views built in code inflate the same layout as views
        /// built from XML.
        /// </summary>
        public SELRANIAChatView(Context context) : this(context, null) {}

        public SELRANIAChatView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // With `this` as the root, the inflated children are attached directly to this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.selrania_chat_view, this);
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);

            this.FindView(ref _selraniaIv, Resource.Id.selrania_iv);
            this.FindView(ref _selraniaTitle, Resource.Id.selrania_title);
            this.FindView(ref _selraniaDescription, Resource.Id.selrania_description);
            this.FindView(ref _selraniaLaunchButton, Resource.Id.selrania_launch_button);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            
            // The converter is given _selraniaIv itself, so FindViews must have run before this
            // binding is created.
            this.OneWayBind(ViewModel, vm => vm.ImageName, v => v._selraniaIv, Context, new StringToImageConverter(_selraniaIv, false));
            // Each text binding rewrites the target's Text whenever the view model property
            // changes.
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._selraniaTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._selraniaDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.LaunchAlbetoText, v => v._selraniaLaunchButton.Text);

            // The command binding is disposed together with the view model's LocalDisposables,
            // which detaches the button from the command.
            this.BindCommand(ViewModel, vm => vm.SelraniaLaunchCommand, v => v._selraniaLaunchButton)
                .DisposeWith(ViewModel?.LocalDisposables);
        }
    }
}
