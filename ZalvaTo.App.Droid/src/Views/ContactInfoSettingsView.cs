/*
 * Settings panel for contact details: it inflates its layout into itself, finds its child views,
 * and one-way binds from a ContactInfoSettingsViewModel the title, the description text, three
 * child view models and the latency container's visibility. It also gives the view model two
 * callbacks. When the view model invokes one, the panel builds an intent for the edit or verify
 * activity and starts it from its own Context. The view model decides when to navigate, and this
 * class does the Android-side navigation.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Collections.Generic;

namespace ZalvaTo.App.Droid.Views
{
    public class ContactInfoSettingsView : BaseLinearLayout<ContactInfoSettingsViewModel>
    {
        Title2TextView _contactInfoTitle;
        BodyTextView _howToContactText;
        SingleElementView _editContactInfoSingleElementView;
        UpdateLatencyMessageView _contactInfoLatencyMessageView;
        LinearLayout _contactInfoLatencyContainer;
        ContactInfoDescriptionView _mobileNumberDescriptionView;
        ContactInfoDescriptionView _emailDescriptionView;

        public ContactInfoSettingsView(Context context) :
            this(context, null)
        { }
        public ContactInfoSettingsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = LayoutInflater.From(context);
            // Because this is passed as the root, the inflated children are attached directly
            // under this LinearLayout.
            inflater.Inflate(Resource.Layout.contact_info_settings_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each FindView call writes the child found by its id into the field by reference, and
            // the bindings below refer to these fields.
            view.FindView(ref _contactInfoTitle, Resource.Id.contact_info_title);
            view.FindView(ref _howToContactText, Resource.Id.how_to_contact_text);
            view.FindView(ref _editContactInfoSingleElementView, Resource.Id.edit_contact_info_single_element_view);
            view.FindView(ref _mobileNumberDescriptionView, Resource.Id.mobile_number_description_view);
            view.FindView(ref _emailDescriptionView, Resource.Id.email_description_view);
            view.FindView(ref _contactInfoLatencyMessageView, Resource.Id.contact_info_latency_message_view);
            view.FindView(ref _contactInfoLatencyContainer, Resource.Id.contact_info_latency_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ContactInfoTitleText, v => v._contactInfoTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.ContactInfoDescriptionText, v => v._howToContactText.Text);
            // These bindings hand each child view its view model from this one, so each child view
            // shows whatever instance the parent view model currently exposes.
            this.OneWayBind(ViewModel, vm => vm.EditContactInfoSingleElementViewModel, v => v._editContactInfoSingleElementView.ViewModel);
            this.OneWayBind(ViewModel, vm=>vm.LatencyMessageViewModel, v=>v._contactInfoLatencyMessageView.ViewModel);
            // IsVisibleConverter turns the boolean flag into an Android Visibility for the
            // container around the latency message, not for the message view alone.
            this.OneWayBind(ViewModel, vm => vm.ShowContactInfoLatencyView, v => v._contactInfoLatencyContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.EmailDescriptionViewModel, v => v._emailDescriptionView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.MobileNumberDescriptionViewModel, v => v._mobileNumberDescriptionView.ViewModel);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Plain assignment replaces any handler set before, so the view model holds exactly
            // these two methods. It calls them without referencing any activity itself.
            ViewModel.OnEditContactInfo = DisplayEditContactInfo;
            ViewModel.OnVerifyContactInfo = VerifyContactInfo;
        }

        private void DisplayEditContactInfo(List<EditFieldOptions> editOptions, AccountSettings accountSettings)
        {
            // The edit options and account settings go to EditContactInfoActivity only through the
            // intent that NewIntent builds.
            var intent = EditContactInfoActivity.NewIntent(Context, editOptions, accountSettings);
            Context.StartActivity(intent);
        }

        private void VerifyContactInfo(ContactInfoVerificationMethod verificationMethod, string contactGuid, string contactValue)
        {
            // The method, contact guid and value are passed through as received, and
            // VerifyContactInfoActivity.NewIntent packs them into the intent.
            var intent = VerifyContactInfoActivity.NewIntent(Context, verificationMethod, contactGuid, contactValue);
            Context.StartActivity(intent);
        }
    }
}
