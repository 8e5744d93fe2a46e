/*
 * Displays one contact method as an Android linear layout: its title, its value, a verified badge
 * and a verify button. The constructor inflates the layout, FindViews stores the children in
 * fields, and SetupBindings connects them to the view model's text, colours, icon, visibility
 * flags and verify command. SetupAccessibility reads those same fields, so FindViews must have
 * filled them first.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class ContactInfoDescriptionView : BaseLinearLayout<ContactInfoDescriptionViewModel>
    {
        private BodyTextView _contactMethodTitle;
        private LinearLayout _viewcontainer;
        private LinearLayout _verifyButtonLayout;
        private LinearLayout _varifiedBadgeLayout;
        private LinearLayout _verifyContactInfoFeatureContainer;
        private ImageView _contactMethodVerifiedIcon;
        private Components.Buttons.SMABorderlessButton _contactMethodVerifyButton;
        private ButtonTextView _contactMethodVerifiedText;
        private Caption2TextView _contactMethodValue;

        /// <summary>
        /// This constructor defers to the attribute constructor, which inflates the layout so
        /// FindViews has children to locate.
        /// </summary>
        public ContactInfoDescriptionView(Context context) : this(context, null)
        {
        }

        /// <summary>
        /// Inflates with this view as the root, so the layout's children become direct content of
        /// this LinearLayout.
        /// </summary>
        public ContactInfoDescriptionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.ContactInfoDescriptionView, this);
        }

        /// <summary>
        /// Each FindView call stores the child with the given id in the referenced field; the
        /// binding and accessibility setup dereference these fields.
        /// </summary>
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _viewcontainer, Resource.Id.contact_info_section_view);
            view.FindView(ref _contactMethodTitle, Resource.Id.contact_method_title);
            view.FindView(ref _verifyButtonLayout, Resource.Id.contact_method_verify_contact_info_button_container);
            view.FindView(ref _contactMethodVerifyButton, Resource.Id.contact_method_verify_now_button);
            view.FindView(ref _varifiedBadgeLayout, Resource.Id.contact_method_verify_contact_info_icon_container);
            view.FindView(ref _contactMethodVerifiedIcon, Resource.Id.contact_method_verify_contact_info_icon);
            view.FindView(ref _contactMethodVerifiedText, Resource.Id.contact_method_verify_contact_info_text);
            view.FindView(ref _contactMethodValue, Resource.Id.contact_method_value);
            view.FindView(ref _verifyContactInfoFeatureContainer, Resource.Id.verify_contact_info_feature_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Only this command binding is tied to the view model's LocalDisposables, so it is
            // released together with them.
            this.BindCommand(ViewModel, vm => vm.VerifyButtonTappedCommand, v => v._contactMethodVerifyButton)
                .DisposeWith(ViewModel?.LocalDisposables);
            // The container's ContentDescription comes from AccessibilityDescription, which screen
            // readers announce for the whole row.
            this.OneWayBind(ViewModel, vm => vm.AccessibilityDescription, v => v._viewcontainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.ContactMethodText, v => v._contactMethodTitle.Text);
            // HasFeature shows or hides the entire verification area, including both the badge and
            // the button layouts.
            this.OneWayBind(ViewModel, vm => vm.HasFeature, v => v._verifyContactInfoFeatureContainer.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.ShouldShowVerifiedBadge, v => v._varifiedBadgeLayout.Visibility, null, new IsVisibleConverter());
            // The target is the ImageView itself rather than one of its properties; the converter
            // is built with that same view and receives Context as the conversion hint.
            this.OneWayBind(ViewModel, vm => vm.IconImageString, v => v._contactMethodVerifiedIcon, Context, new StringToImageConverter(_contactMethodVerifiedIcon, false));
            this.OneWayBind(ViewModel, vm => vm.VerifiedText, v => v._contactMethodVerifiedText.Text);
            // Same pattern as the icon: the binding targets the whole text view, and the converter
            // holds a reference to it.
            this.OneWayBind(ViewModel, vm => vm.VerifiedTextColorType, v => v._contactMethodVerifiedText, null, new TextColorTypeConverter(_contactMethodVerifiedText));
            this.OneWayBind(ViewModel, vm => vm.ShouldShowVerifyButton, v => v._verifyButtonLayout.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.ButtonText, v => v._contactMethodVerifyButton.Text);
            this.OneWayBind(ViewModel, vm => vm.VerifyButtonTextColorType, v => v._contactMethodVerifyButton, null, new TextColorTypeConverter(_contactMethodVerifyButton));
            this.OneWayBind(ViewModel, vm => vm.ContactMethodValue, v => v._contactMethodValue.Text);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The container is the single accessible element, so its bound ContentDescription is
            // read.
            _viewcontainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            // Title and value are excluded so their text is not announced a second time after the
            // container's description.
            _contactMethodTitle.ImportantForAccessibility = ImportantForAccessibility.No;
            _contactMethodValue.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
