/*
 * Shows the terms and conditions screen without an action bar. It holds a logo, welcome and prompt
 * texts, a links view and an accept button, each filled from the ViewModel through one-way
 * bindings. Accepting is left to the ViewModel's command, which is bound to the button.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
	public class TermsAndConditionsFragment : BaseFragment<TermsAndConditionsViewModel>
	{
		ImageView _logoImageView;
		Title1TextView _welcomeTextView;
		BodyTextView _pleaseAcceptTextView;
		TermsAndConditionsLinksView _termsAndConditionsLinksView;
		SMAPrimaryButton _acceptButton;

		public static TermsAndConditionsFragment NewInstance()
		{
			return new TermsAndConditionsFragment();
		}

		protected override int FragmentLayout => Resource.Layout.Fragment_TermsAndConditions;
		protected override bool HasActionBar => false;

		protected override void FindViews(View view)
		{
			base.FindViews(view);

			view.FindView(ref _logoImageView, Resource.Id.logo_image_view);
			view.FindView(ref _welcomeTextView, Resource.Id.welcome_text_view);
			view.FindView(ref _pleaseAcceptTextView, Resource.Id.please_accept_text_view);
			view.FindView(ref _acceptButton, Resource.Id.accept_button);
			view.FindView(ref _termsAndConditionsLinksView, Resource.Id.terms_and_conditions_links_view);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			// The converter is built around _logoImageView and turns the logo image name into its
			// image. FindViews must therefore have filled that field before bindings are set up.
			this.OneWayBind(ViewModel, vm => vm.AlbetoLogoImageName, v => v._logoImageView,
				Context, new StringToImageConverter(_logoImageView, false));

			this.OneWayBind(ViewModel, vm => vm.WelcomeText, v => v._welcomeTextView.Text);

			this.OneWayBind(ViewModel, vm => vm.PleaseAcceptText, v => v._pleaseAcceptTextView.Text);

			this.OneWayBind(ViewModel, vm => vm.AcceptText, v => v._acceptButton.Text);

			// The links view takes its ViewModel from this one and is updated whenever that
			// property changes.
			this.OneWayBind(ViewModel, vm => vm.TermsAndConditionsLinksViewModel, v => v._termsAndConditionsLinksView.ViewModel);

			// Tapping the accept button executes AcceptTermsAndConditionsCommand; the fragment
			// does nothing else on acceptance.
			this.BindCommand(ViewModel, vm => vm.AcceptTermsAndConditionsCommand, v => v._acceptButton);
		}
	}
}
