/*
 * Presents a screen for turning off biometric sign-in, driven by a
 * DisableSignInWithBiometricsViewModel. FindViews caches the layout's views in fields.
 * SetupBindings then pushes the view model's text, image and enrollment state into those views and
 * ties the two buttons to commands. SetupActions gives the view model callbacks into the fragment.
 * When the view model reports that biometrics are off, the fragment drops its up arrow and moves
 * accessibility focus to the title.
 */
using System.Reactive;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Components.Buttons;
using Android.Views;
using Android.Widget;

namespace ZalvaTo.App.Droid.Fragments
{
    public class DisableSignInWithBiometricsFragment : BaseFragment<DisableSignInWithBiometricsViewModel>
    {
        [AppInject]
        public ILocalAuthenticationManager _localAuthentiacationManager;

        ImageView _heroImageView;
        Title1TextView _disableBiometricsTitle;
        BodyTextView _disableBiometricsMessage;
        SMAPrimaryButton _disableBiometricsButton;
        SMAPrimaryButton _dismissModalButton;

        protected override int FragmentLayout => Resource.Layout.fragment_disable_sign_in_with_biometrics;
        
        protected override bool DisplaysUpArrow => true;

        public static DisableSignInWithBiometricsFragment NewInstance() => new DisableSignInWithBiometricsFragment();

        protected override DisableSignInWithBiometricsViewModel CreateViewModel() =>
            DisableSignInWithBiometricsViewModel.NewInstance(null);

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _heroImageView, Resource.Id.fragment_disable_sign_in_with_faceid_hero_img);
            view.FindView(ref _disableBiometricsTitle, Resource.Id.fragment_disable_sign_in_with_faceid_title_txt);
            view.FindView(ref _disableBiometricsMessage, Resource.Id.fragment_disable_sign_in_with_faceid_message_txt);
            view.FindView(ref _disableBiometricsButton, Resource.Id.fragment_disable_sign_in_with_faceid_btn);
            view.FindView(ref _dismissModalButton, Resource.Id.dismiss_modal_button);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The converter is built around the hero view itself, so the field's value is captured
            // at this point and FindViews must already have filled it in.
            this.OneWayBind(ViewModel, vm => vm.HeroImageString, v => v._heroImageView, Context,
               new StringToImageConverter(_heroImageView, false));

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._disableBiometricsTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Message, v => v._disableBiometricsMessage.Text);
            this.OneWayBind(ViewModel, vm => vm.TurnOffBiometricsButtonCallToAction, v => v._disableBiometricsButton.Text);
            this.OneWayBind(ViewModel, vm => vm.DismissModalButtonCallToAction, v => v._dismissModalButton.Text);

            // One enrollment flag drives both buttons through different converters, so the
            // turn-off and dismiss buttons change visibility together whenever
            // EnrolledInBiometrics changes.
            this.OneWayBind(ViewModel, vm => vm.EnrolledInBiometrics, v => v._disableBiometricsButton.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.EnrolledInBiometrics, v => v._dismissModalButton.Visibility, vmToViewConverterOverride: new IsGoneConverter());

            this.BindCommand(ViewModel, vm => vm.DismissViewCommand, v => v._dismissModalButton);
            this.BindCommand(ViewModel, vm => vm.TurnOffBiometricsCommand, v => v._disableBiometricsButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            ViewModel.OnBiometricsDisabled = OnBiometricsDisabled;
            // Activity is read at this moment, so dismissal finishes whichever activity hosts the
            // fragment when SetupActions runs, closing that whole activity rather than only this
            // fragment.
            ViewModel.OnDismiss = Activity.Finish;
        }

        void OnBiometricsDisabled()
        {
            // The up arrow enabled through DisplaysUpArrow is switched off once biometrics are
            // disabled, so the action bar no longer offers back navigation from this screen.
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            AccessibilityUtil.Focus(_disableBiometricsTitle, true, 2000);
        }
    }
}
