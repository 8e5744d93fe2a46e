/*
 * A compound Android LinearLayout that shows an international rates card: a title, a description,
 * and three rows (talk, text messages, data), each with a label, a dollar sign, a rate value and a
 * unit. The constructor inflates the layout into the view itself. FindViews then stores the child
 * views in fields, SetupBindings pushes view-model properties onto them one way, and
 * SetupAccessibility makes each row read as one node. Both SetupBindings and SetupAccessibility
 * read the fields, so FindViews must have filled them before either runs.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Views
{
    /// <summary>
    /// The generic argument fixes the type of ViewModel, so every binding lambda below reads
    /// properties of InternationalRatesDetailsViewModel.
    /// </summary>
    public class InternationalRatesDetailsView : BaseLinearLayout<InternationalRatesDetailsViewModel>
    {
        //title
        private Title2TextView _title;
        
        //description
        private BodyTextView _description;
        
        //rates details layout
        private LinearLayout _ratesDetailsLayout;
        
        //talk
        private LinearLayout _talkContainer;
        /// <summary>
        /// Each row keeps the same four text views. The dollar sign and unit are shown or hidden
        /// together, while the value label has no visibility binding.
        /// </summary>
        private BodyTextView _talkLabel;
        private Title2TextView _talkDollarSignLabel;
        private DisplayTextView _talkRateValueLabel;
        private Title2TextView _talkRateUnitLabel;
        
        //text
        private LinearLayout _textContainer;
        private BodyTextView _textLabel;
        private Title2TextView _textDollarSignLabel;
        private DisplayTextView _textRateValueLabel;
        private Title2TextView _textRateUnitLabel;
        
        //data
        private LinearLayout _dataContainer;
        private BodyTextView _dataLabel;
        private Title2TextView _dataDollarSignLabel;
        private DisplayTextView _dataRateValueLabel;
        private Title2TextView _dataRateUnitLabel;

        /// <summary>
        /// Used when the view is built in code: it passes null attributes to the full constructor
        /// so the inflation there runs for both construction paths.
        /// </summary>
        public InternationalRatesDetailsView(Context context) : this(context, null)
        {
        }


        public InternationalRatesDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly under this
            // LinearLayout instead of returning a detached tree.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_international_rates_details, this);
        }

        /// <summary>
        /// Resolves every child view by id into its field. The talk, text and data rows each follow
        /// the same container, label, sign, value and unit order.
        /// </summary>
        protected override void FindViews(View view)
        {
            // The base lookups run before this class's own lookups.
            base.FindViews(view);
            
            //title
            view.FindView(ref _title, Resource.Id.international_rates_details_title_textview);
            
            //description
            view.FindView(ref _description, Resource.Id.international_rates_details_description_textview);
            
            //rates details layout
            view.FindView(ref _ratesDetailsLayout,  Resource.Id.rates_details_layout);
            
            //talk
            view.FindView(ref _talkContainer, Resource.Id.international_rates_details_talk_container);
            // The ref argument lets the extension assign the resolved view straight into the
            // field.
            view.FindView(ref _talkLabel, Resource.Id.international_rates_details_talk_textview);
            view.FindView(ref _talkDollarSignLabel, Resource.Id.international_rates_details_talk_dollar_sign_textview);
            view.FindView(ref _talkRateValueLabel, Resource.Id.international_rates_details_talk_rate_value_textview);
            view.FindView(ref _talkRateUnitLabel, Resource.Id.international_rates_details_talk_rate_unit_textview);
            
            //text
            view.FindView(ref _textContainer, Resource.Id.international_rates_details_text_messages_container);
            view.FindView(ref _textLabel, Resource.Id.international_rates_details_text_messages_textview);
            view.FindView(ref _textDollarSignLabel, Resource.Id.international_rates_details_text_messages_dollar_sign_textview);
            view.FindView(ref _textRateValueLabel, Resource.Id.international_rates_details_text_messages_rate_value_textview);
            view.FindView(ref _textRateUnitLabel, Resource.Id.international_rates_details_text_messages_rate_unit_textview);
            
            //data
            view.FindView(ref _dataContainer, Resource.Id.international_rates_details_data_container);
            view.FindView(ref _dataLabel, Resource.Id.international_rates_details_data_plan_textview);
            view.FindView(ref _dataDollarSignLabel, Resource.Id.international_rates_details_data_plan_dollar_sign_textview);
            view.FindView(ref _dataRateValueLabel, Resource.Id.international_rates_details_data_plan_rate_value_textview);
            view.FindView(ref _dataRateUnitLabel, Resource.Id.international_rates_details_data_plan_rate_unit_textview);
        }

        /// <summary>
        /// All bindings are one-way from view model to view, so edits to these widgets never flow
        /// back into the view model.
        /// </summary>
        protected override void SetupBindings()
        {
            base.SetupBindings();
            
            //title
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._title.Text);
            
            //description
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._description.Text);

            //rates details layout
            this.OneWayBind(ViewModel, vm => vm.ShowOrHideRatesDetails, v => v._ratesDetailsLayout.Visibility, new IsVisibleConverter());

            #region Talk
            
            //talk label            
            this.OneWayBind(ViewModel, vm => vm.Talk, v => v._talkLabel.Text);
            // DollarSign is shared: the same view-model property feeds the sign label in all three
            // rows.
            this.OneWayBind(ViewModel, vm => vm.DollarSign, v => v._talkDollarSignLabel.Text);            
            // Sign and unit visibility follow TalkRatesAvailable, but the value label stays shown,
            // so it is the only part of the row left when rates are unavailable.
            this.OneWayBind(ViewModel, vm => vm.TalkRatesAvailable, v => v._talkDollarSignLabel.Visibility, new IsVisibleConverter());

            //talk rate value label
            this.OneWayBind(ViewModel, vm => vm.TalkRateValueText, v => v._talkRateValueLabel.Text);
            // PerMinText is the unit for talk; the text and data rows use PerText and PerMb
            // instead.
            this.OneWayBind(ViewModel, vm => vm.PerMinText, v => v._talkRateUnitLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.TalkRatesAvailable, v => v._talkRateUnitLabel.Visibility, new IsVisibleConverter());
                       
            //talk accessibility
            this.OneWayBind(ViewModel, vm => vm.TalkAccessibilityText, v => v._talkContainer.ContentDescription);

            #endregion
            
            #region Text
            
            //text label
            this.OneWayBind(ViewModel, vm => vm.Text, v => v._textLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.DollarSign, v => v._textDollarSignLabel.Text);            
            // Same pattern as talk: TextRatesAvailable drives both sign and unit visibility
            // through one converter.
            this.OneWayBind(ViewModel, vm => vm.TextRatesAvailable, v => v._textDollarSignLabel.Visibility, new IsVisibleConverter());
            
            //text rate value label
            this.OneWayBind(ViewModel, vm => vm.TextRateValueText, v => v._textRateValueLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PerText, v => v._textRateUnitLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.TextRatesAvailable, v => v._textRateUnitLabel.Visibility, new IsVisibleConverter());
            
            //text accessibility
            this.OneWayBind(ViewModel, vm => vm.MessagesAccessibilityText, v => v._textContainer.ContentDescription);

            #endregion
            
            #region Data

            //data label            
            this.OneWayBind(ViewModel, vm => vm.IsILD, v => v._dataContainer.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.Data, v => v._dataLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.DollarSign, v => v._dataDollarSignLabel.Text);            
            // DataRatesAvailable then controls the sign and unit inside the data row, on top of
            // the row-level IsILD binding.
            this.OneWayBind(ViewModel, vm => vm.DataRatesAvailable, v => v._dataDollarSignLabel.Visibility, new IsVisibleConverter());

            //data rate value label
            this.OneWayBind(ViewModel, vm => vm.DataRateValueText, v => v._dataRateValueLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PerMb, v => v._dataRateUnitLabel.Text);                       
            this.OneWayBind(ViewModel, vm => vm.DataRatesAvailable, v => v._dataRateUnitLabel.Visibility, new IsVisibleConverter());
            
            //data accessibility
            this.OneWayBind(ViewModel, vm => vm.DataAccessibilityText, v => v._dataContainer.ContentDescription);

            #endregion
        }

        /// <summary>
        /// Uses the fields filled in FindViews, so it must run after that lookup.
        /// </summary>
        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            
            //talk
            _talkContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _talkLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _talkDollarSignLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _talkRateValueLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _talkRateUnitLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            
            //messages
            _textContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            // Same grouping for the text row: only its container is exposed.
            _textLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _textDollarSignLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _textRateValueLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _textRateUnitLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            
            //data
            _dataContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            // The data row gets the same treatment. When IsILD hides the container, its children
            // are not reached either.
            _dataLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _dataDollarSignLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _dataRateValueLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _dataRateUnitLabel.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
