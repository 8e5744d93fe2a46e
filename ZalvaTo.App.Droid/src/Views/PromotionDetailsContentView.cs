/*
 * Shows a promotion's title and fine-print details from a details sub-section view model. The
 * constructor inflates the layout directly under this layout. FindViews gets the title and details
 * text views by id, and SetupBindings copies Title and FineContent to them in one direction, so
 * their text follows the view model.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Util;
using Android.Text.Method;
using Java.Lang;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.App.Droid.Extensions;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Views
{
    public class PromotionDetailsContentView : BaseLinearLayout<DetailsSubSectionViewModel>
    {
        private Title1TextView _promotionTitle;
        private BodyTextView _promotionDetails;

        /// <summary>
        /// Passing null attributes sends views created in code through the same inflation as those
        /// created from XML.
        /// </summary>
        public PromotionDetailsContentView(Android.Content.Context context) : this(context, null) { }

        public PromotionDetailsContentView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(ZalvaTo.App.Droid.Resource.Layout.merge_promotion_detail_content, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _promotionTitle, ZalvaTo.App.Droid.Resource.Id.promotion_content_title);
            view.FindView(ref _promotionDetails, ZalvaTo.App.Droid.Resource.Id.promotion_content_detail);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._promotionTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.FineContent, v => v._promotionDetails.Text);
        }
    }
}
