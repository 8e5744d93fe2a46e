/*
 * Shows one product row whose title, cost, texts and images come from a
 * ProductDetailsExpandableViewModel through one-way ReactiveUI bindings. For device products,
 * tapping the row asks the view model to toggle expansion. The view model then calls
 * OnExpansionToggled, which fills or empties the content container with line-item views. The
 * expanded state is also kept here in a field, so it can be pushed back into the view model when
 * controls are set up again.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using ReactiveUI;

using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Extensions;


namespace ZalvaTo.App.Droid.Views
	{
	public class ProductDetailsExpandableView : BaseLinearLayout<ProductDetailsExpandableViewModel>
		{
		/// <summary>
		/// Written only by OnExpansionToggled and read by SetupControls, so a later setup restores
		/// the last state reported by the view model.
		/// </summary>
		private bool _isExpanded;
		private ImageView _productDetailsImage;
		private LinearLayout _tapContainer;
		private LinearLayout _titleContainer;
		private BodyTextView _primaryTextLabel;
		private Caption2TextView _secondaryTextLabel;
		private BodyTextView _costLabel;
		private ImageView _expandedImageView;
		private ImageView _collapsedImageView;
		private LinearLayout _expandableImageContainer;
		private Caption2TextView _tertiaryTextLabel;
		private LinearLayout _contentContainer;
		private View _expandableDividerView;
		private View _bottomSpaceContainer;
		/// <summary>
		/// Kept so the previous handler is handed back to AddTapHandler on each setup, and the
		/// stored result replaces it.
		/// </summary>
		private EventHandler _tapContainerTapHandler;

		public ProductDetailsExpandableView (Context context)
			: this (context, null)
			{
			}

		public ProductDetailsExpandableView (Context context, IAttributeSet attrs)
			: base (context, attrs)
			{
			// Inflates into this layout itself, so FindViews can look the children up directly
			// under this view.
			LayoutInflater.From (context).Inflate (Resource.Layout.view_product_details_expandable_item, this);
			}

		protected override void FindViews (View view)
			{
			base.FindViews (view);
			view.FindView (ref _productDetailsImage, Resource.Id.Orders_Expandable_Item_Image);
			view.FindView (ref _tapContainer, Resource.Id.Order_Expandable_TapContainer);
			view.FindView (ref _titleContainer, Resource.Id.Orders_Expandable_TitleContainer);
			view.FindView (ref _primaryTextLabel, Resource.Id.Orders_Expandable_PrimaryText);
			view.FindView (ref _costLabel, Resource.Id.Orders_Expandable_Cost);
			view.FindView (ref _expandableImageContainer, Resource.Id.Orders_Expandable_ImageContainer);
			view.FindView (ref _secondaryTextLabel, Resource.Id.Orders_Expandable_SecondaryText);
			view.FindView (ref _tertiaryTextLabel, Resource.Id.Orders_Expandable_TertiaryText);
			view.FindView (ref _expandedImageView, Resource.Id.Orders_Expandable_Expanded);
			view.FindView (ref _collapsedImageView, Resource.Id.Orders_Expandable_Collapsed);
			view.FindView (ref _contentContainer, Resource.Id.Orders_Expandable_ContentContainer);
			view.FindView (ref _expandableDividerView, Resource.Id.Orders_Expandable_DividerView);
			view.FindView (ref _bottomSpaceContainer, Resource.Id.Orders_Expandable_BottomSpaceContainer);
			}

		protected override void SetupBindings ()
			{
			base.SetupBindings ();
			this.OneWayBind (ViewModel, vm => vm.PrimaryText, v => v._primaryTextLabel.Text);
			this.OneWayBind (ViewModel, vm => vm.CostText, v => v._costLabel.Text);
			this.OneWayBind (ViewModel, vm => vm.SecondaryText, v => v._secondaryTextLabel.Text);
			// The converter is built with the field's current value, so FindViews must already
			// have filled it or the converter gets null.
			this.OneWayBind (ViewModel, vm => vm.CollapsedImageName, v => v._collapsedImageView, Context, new StringToImageConverter (_collapsedImageView, false));
			this.OneWayBind (ViewModel, vm => vm.ExpandedImageName, v => v._expandedImageView, Context, new StringToImageConverter (_expandedImageView, false));
			// These two bindings are opposites: expanded shows the expanded image and hides the
			// collapsed one.
			this.OneWayBind (ViewModel, vm => vm.IsExpanded, v => v._collapsedImageView.Visibility, null, new IsGoneConverter ());
			this.OneWayBind (ViewModel, vm => vm.IsExpanded, v => v._expandedImageView.Visibility, null, new IsVisibleConverter ());
			this.OneWayBind (ViewModel, vm => vm.TertiaryText, v => v._tertiaryTextLabel.Text);
			// Only device rows show the chevron container and tertiary text; the bottom spacer is
			// shown only for non-device rows.
			this.OneWayBind (ViewModel, vm => vm.IsDevice, v => v._expandableImageContainer.Visibility, null, new IsVisibleConverter ());
			this.OneWayBind (ViewModel, vm => vm.IsDevice, v => v._bottomSpaceContainer.Visibility, null, new IsGoneConverter ());
			this.OneWayBind (ViewModel, vm => vm.IsDevice, v => v._tertiaryTextLabel.Visibility, null, new IsVisibleConverter ());
			this.OneWayBind (ViewModel, vm => vm.AccessibilityLabel, v => v._tapContainer.ContentDescription);
			// ViewModel.ImageManager is read once, when the binding is created, so a view model
			// must already be set at that point.
			this.OneWayBind (ViewModel, vm => vm.ProductImageName, v => v._productDetailsImage, null, new UrlToImageConverter (_productDetailsImage, ViewModel.ImageManager));
			}

		protected override void SetupControls ()
			{
			base.SetupControls ();
			// Pushes the locally remembered state, false on first setup, into the view model
			// before any tap can toggle it.
			ViewModel.SetExpanded (_isExpanded);
			// Non-device rows get no tap handler, so they can never expand.
			if (ViewModel.IsDevice)
				_tapContainerTapHandler = _tapContainer.AddTapHandler (ViewModel.ToggleExpansion, _tapContainerTapHandler);
			}

		protected override void SetupActions ()
			{
			base.SetupActions ();
			ViewModel.OnExpansionToggled = OnExpansionToggled;
			}

		protected override void SetupAccessibility ()
			{
			base.SetupAccessibility ();
			_tapContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
			}

		public void ClearElements ()
			{
			_contentContainer.ClearSubViews ();
			}

		public void AddElement (View view)
			{
			_contentContainer.AddView (view);
			}

		public void CaptureAccessibilityFocus ()
			{
			AccessibilityUtil.Focus (_titleContainer, true, 2000);
			}

		public void OnExpansionToggled (bool isExpanded)
			{
			ClearElements ();
			_isExpanded = isExpanded;
			// Collapsing, or a non-device row, leaves the container empty after the clear above.
			// Expanding adds one ProductOrderLineItemsView per line-item view model, in list
			// order.
			if (isExpanded && ViewModel.IsDevice)
				{
				ViewModel.LineItemViewModels.ForEach ((ProductOrderLineItemsViewModel lineItemViewModel) =>
					{
					AddElement (new ProductOrderLineItemsView (Context) { ViewModel = lineItemViewModel });
					});
				}
			}
		}
	}
