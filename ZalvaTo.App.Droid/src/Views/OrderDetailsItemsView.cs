/*
 * Shows an order's products as a vertical list of expandable views. The constructor inflates the
 * layout, FindViews locates the container, and SetupControls fills it with one
 * ProductDetailsExpandableView per product view model, in the view model's order.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class OrderDetailsItemsView : BaseLinearLayout<OrderDetailsItemsViewModel>
    {
        List<ProductDetailsExpandableView> _productDetailsExpandableViews = new List<ProductDetailsExpandableView>();

        LinearLayout _productDetailsContainer;

        public OrderDetailsItemsView(Context context) : this(context, null)
        {
        }

        public OrderDetailsItemsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // This view is the inflation root, so product_details becomes a descendant that
            // FindViews can look up.
            LayoutInflater.From(context).Inflate(Resource.Layout.order_details_items_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _productDetailsContainer, Resource.Id.product_details);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Removes earlier children first, so running setup again does not stack duplicate
            // product views.
            _productDetailsContainer.ClearSubViews();

            foreach (var productDetailsVM in ViewModel?.ProductsExpandableViewmodels)
            {
                var productDetailsView = new ProductDetailsExpandableView(Context) { ViewModel = productDetailsVM };
                _productDetailsExpandableViews.Add(productDetailsView);
                _productDetailsContainer.AddView(productDetailsView);
            }
        }
    }
}
