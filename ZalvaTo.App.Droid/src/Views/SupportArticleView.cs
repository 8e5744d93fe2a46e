/*
 * Shows one support article as a tappable row, with its title, details text, divider and link icon
 * filled from the view model through one-way bindings. A click asks the view model to display the
 * article. Touch and accessibility clicks share a flag so that one activation does not open the
 * article twice. Focus returns to the row after the article dialog is dismissed.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.AccessibilityDelegates;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class SupportArticleView : BaseLinearLayout<SupportArticleViewModel>, View.IOnClickListener, IAccessibilityDelegate
    {
        #region Fields
        public BodyTextView ArticleText;
        Caption2TextView _articleSubText;
        ImageView _supportArticleLinkImageview;
        View _dividerLine;

        /// <summary>
        /// Set by OnClick and cleared by the next accessibility click; while set, that
        /// accessibility callback skips DisplayArticle.
        /// </summary>
        private bool _isSupportArticleViewAlreadyClicked;
        #endregion

        #region Constructor
        public SupportArticleView(Context context) : this(context, null)
        {
        }

        public SupportArticleView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflates with this view as root, so the layout's children become children of this
            // LinearLayout for FindViews to look up.
            LayoutInflater.From(context).Inflate(Resource.Layout.Support_Article_View, this);
        }
        #endregion

        #region Lifecycle methods
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref ArticleText, Resource.Id.articleText);
            view.FindView(ref _articleSubText, Resource.Id.articleSubText);
            view.FindView(ref _dividerLine, Resource.Id.divider_line);
            view.FindView(ref _supportArticleLinkImageview, Resource.Id.supportArticleLinkImagebutton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v.ArticleText.Text);

            this.OneWayBind(ViewModel, vm => vm.Details, v => v._articleSubText.Text);

            // IsLastArticle becomes a Visibility through IsGoneConverter, so whether the divider
            // shows depends on whether this is the last article.
            this.OneWayBind(ViewModel, vm => vm.IsLastArticle, v => v._dividerLine.Visibility, null, new IsGoneConverter());

            // The title is announced with AccessibilityLabel; the details text is excluded from
            // accessibility in SetupAccessibility.
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabel, v => v.ArticleText.ContentDescription);

            // The converter receives the image view itself when bindings are set up, so FindViews
            // must already have assigned _supportArticleLinkImageview.
            this.OneWayBind(ViewModel, vm => vm.LinkImageName, v => v._supportArticleLinkImageview, Context, new StringToImageConverter(_supportArticleLinkImageview, false));
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            ThemeUtil.SetThemeBasedBackGroundColor(_dividerLine, ColorResources.DividerColor);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetOnClickListener(this);
            ArticleText?.SetAccessibilityDelegate(new ClickEventAccessibilityDelegate(this));
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Assigning replaces any earlier handler; after the article dialog is dismissed,
            // accessibility focus moves back to this row.
            ViewModel.OnDisplayArticleDialogDismissed = () =>
            {
                AccessibilityUtil.Focus(this, true, 2000);
            };
        }

        protected override void SetupAccessibility()
        {
            _articleSubText.ImportantForAccessibility = ImportantForAccessibility.No;
        }
        #endregion

        #region View.IOnClickListener
        public void OnClick(View v)
        {
            ViewModel?.DisplayArticle();
            _isSupportArticleViewAlreadyClicked = true;
        }
        #endregion
    
        #region ClickEventAccessibilityListener
        /// <summary>
        /// Example: if OnClick ran first (article shown, flag true), this call skips a second
        /// display and resets the flag; an accessibility click alone finds the flag false and shows
        /// the article.
        /// </summary>
        public void OnViewClickedViaAccessibility(View view)
        {
            if(!_isSupportArticleViewAlreadyClicked)
            {
                ViewModel?.DisplayArticle();
            }
            _isSupportArticleViewAlreadyClicked = false;
        }
        #endregion
    }
}
