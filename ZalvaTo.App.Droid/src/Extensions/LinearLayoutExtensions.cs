/*
 * Fills a LinearLayout with child views built from lists of view models, one view per item, and
 * adds styled dividers and stacks of centred or bulleted text. Most builders first remove every
 * existing child, so calling them again replaces the content. BuildCountriesList,
 * CreateStackOfTextviews and AddDivider only append. Some builders flag the last item, or pad it
 * differently, and all paddings are given in dp and converted to pixels. Dark mode, read from the
 * registered IApplicationManager, picks the divider colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.CustomViews;
using AndroidX.Core.Content;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.App.Droid.Helpers;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class LinearLayoutExtensions
    {
        public static void ClearSubViews(this LinearLayout linearLayout)
        {
            // Invalidate asks for a redraw after all children are removed.
            linearLayout.RemoveAllViews();
            linearLayout.Invalidate();
        }

        public static void BuildCategoriesList(this LinearLayout linearLayout, Context context, List<SupportCategoryViewModel> categoryViewModels)
        {
            // Clearing happens before the null check, so a null list leaves the layout empty.
            linearLayout.ClearSubViews();

            if (categoryViewModels == null)
            {
                return;
            }

            categoryViewModels.ForEach(viewModel =>
            {
                var view = new SingleElementView(context) { ViewModel = viewModel };
                linearLayout.AddView(view);
            });
        }

        public static void BuildSingleElementList<T>(this LinearLayout linearLayout, Context context, IList<T> singleElementViewModels) where T : SingleElementViewModel
        {
            linearLayout.ClearSubViews();

            if (singleElementViewModels == null || singleElementViewModels.Count == 0)
            {
                return;
            }

            // Only the item that matches the last element gets IsLastElement set to true. The flag
            // is set here and never cleared, so a view model reused from an earlier build keeps
            // its old value.
            T lastViewModel = singleElementViewModels[singleElementViewModels.Count - 1];
            foreach (var viewModel in singleElementViewModels)
            {
                SingleElementViewModel baseViewModel = viewModel;
                if (baseViewModel == lastViewModel)
                {
                    baseViewModel.IsLastElement = true;
                }

                var view = new SingleElementView(context) { ViewModel = baseViewModel };
                linearLayout.AddView(view);
            }
        }

        public static void BuildArticleList(this LinearLayout linearLayout, Context context, List<SupportArticleViewModel> viewModels, IWebHandler webHandler, IAlertHandler alertHandler)
        {
            linearLayout.ClearSubViews();

            if (viewModels == null)
            {
                return;
            }

            foreach (var viewModel in viewModels)
            {
                // Both handlers are assigned to each view model before its view is built from it.
                viewModel.WebHandler = webHandler;
                viewModel.AlertHandler = alertHandler;
                var view = new SupportArticleView(context) { ViewModel = viewModel };
                // SetBlackLinkTrait is applied to the article text after the view model has been
                // assigned.
                ThemeUtil.SetBlackLinkTrait(view.ArticleText);
                linearLayout.AddView(view);
            }
        }

        public static void BuildPairedDevicesList(this LinearLayout linearLayout, Context context, List<PairedDevicesItemViewModel> viewModels)
        {
            linearLayout.ClearSubViews();

            if (viewModels == null || viewModels.Count == 0)
            {
                return;
            }

            // As in BuildSingleElementList, only the last item is flagged, and the flag is never
            // cleared on the others.
            var lastViewModel = viewModels[viewModels.Count - 1];

            foreach (var viewModel in viewModels)
            {
                if (viewModel == lastViewModel)
                {
                    viewModel.IsLastElement = true;
                }
                var view = new PairedDevicesItemView(context) { ViewModel = viewModel };
                linearLayout.AddView(view);
            }
        }

        public static void BuildCountriesList(this LinearLayout linearLayout, Context context, List<CountryCellViewModel> viewModels)
        {
            // This builder does not clear the layout, so repeated calls add rows after the
            // existing ones. A null list adds nothing.
            if (viewModels == null)
            {
                return;
            }

            viewModels.ForEach(viewModel =>
            {
                var view = new CountryCellView(context) { ViewModel = viewModel };
                linearLayout.AddView(view);
            });
        }

        /// <summary>
        /// Appends a 1dp divider inside a container whose padding sets the indent. For example,
        /// LeftIndented on a density-2 screen gives 32 pixels of left padding, where the
        /// container's view_background shows instead of the divider colour.
        /// </summary>
        public static void AddDivider(this LinearLayout linearLayout, Context context, DividerType dividerType)
        {
            int paddingMargin = PixelsUtil.DpToPx(16);
            int dividerHeight = PixelsUtil.DpToPx(1);

            IApplicationManager appManager = DependencyContainer.Get<IApplicationManager>();
            // A missing IApplicationManager counts as light mode.
            var isDarkModeOn = appManager != null && appManager.IsDarkModeTurnedOn;

            int dividerColor = isDarkModeOn ? Resource.Color.divider : Resource.Color.secondary_divider;

            LinearLayout containerLayout = new LinearLayout(context)
            {
                Background = ContextCompat.GetDrawable(context, Resource.Color.view_background),
            };

            // The container and the divider get the same minimum height, so the row is at least
            // one divider line tall.
            containerLayout.SetMinimumHeight(dividerHeight);

            View dividerView = new View(context)
            {
                Background = ContextCompat.GetDrawable(context, dividerColor)
            };

            dividerView.SetMinimumHeight(dividerHeight);

            switch (dividerType)
            {
                case DividerType.FullDivider:
                    containerLayout.SetPadding(0, 0, 0, 0);
                    break;
                case DividerType.LeftIndented:
                    containerLayout.SetPadding(paddingMargin, 0, 0, 0);
                    break;
                case DividerType.RightIndented:
                    containerLayout.SetPadding(0, 0, paddingMargin, 0);
                    break;
                case DividerType.BothIndented:
                    containerLayout.SetPadding(paddingMargin, 0, paddingMargin, 0);
                    break;
                // NoDivider returns before anything is added, so the layout is left untouched. A
                // type not listed here falls through with no padding change and is added like
                // FullDivider.
                case DividerType.NoDivider:
                    return;
            }

            containerLayout.AddView(dividerView);
            linearLayout.AddView(containerLayout);
        }

        /// <summary>
        /// Appends without clearing. The descriptions list must not be null.
        /// </summary>
        public static void CreateStackOfTextviews(this LinearLayout linearLayout, Context context, List<SingleElementCellViewModel> descriptions)
        {
            foreach (var viewModel in descriptions)
            {
                var view = new SimpleTextView(context) { ViewModel = viewModel };
                linearLayout.AddView(view);
            }
        }

        public static void BuildStackOfBodyTextViews(this LinearLayout linearLayout, List<string> labelTexts, Tuple<int, int, int, int> margin = null)
        {
            // The layout is cleared first, and labelTexts must not be null.
            linearLayout.ClearSubViews();

            // One LayoutParams instance is shared by every label created below, so all of them get
            // the same margins.
            LinearLayout.LayoutParams linearLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            if (margin != null)
            {
                // The tuple items are the left, top, right and bottom margins in pixels, in the
                // order SetMargins takes them.
                linearLayoutParams.SetMargins(margin.Item1, margin.Item2, margin.Item3, margin.Item4);
            }

            foreach (string labelText in labelTexts)
            {
                BodyTextView view = new BodyTextView(linearLayout.Context)
                {
                    Text = labelText,
                    TextAlignment = TextAlignment.Center,
                    Gravity = GravityFlags.CenterHorizontal,
                    LayoutParameters = linearLayoutParams
                };

                linearLayout.AddView(view);
            }
        }

        public static void BuildStackOfBulletPoints(this LinearLayout linearLayout, List<string> labelTexts, GravityFlags gravity = GravityFlags.Left, TextAlignment alignment = TextAlignment.ViewStart)
        {
            linearLayout.ClearSubViews();

            foreach (string labelText in labelTexts)
            {
                var view = new BodyTextView(linearLayout.Context)
                {
                    Text = labelText,
                    TextAlignment = alignment,
                    Gravity = gravity
                };

                if (view != null)
                {
                    int bulletPointGap = PixelsUtil.DpToPx(16);
                    var text = new SpannableStringBuilder();
                    var paragraph1 = new SpannableString(view.Text);
                    // Each label becomes one bullet paragraph. The BulletSpan covers the whole
                    // text, with a 16dp gap between the bullet and the text.
                    paragraph1.SetSpan(new BulletSpan(bulletPointGap), 0, view.Text.Length, SpanTypes.ExclusiveExclusive);
                    text.Append(paragraph1);
                    view.TextFormatted = paragraph1;
                }

                linearLayout.AddView(view);
            }
        }

        public static void GenerateStackOfPaymentInformationViews(this LinearLayout linearLayout, Context context, List<PaymentInformationViewModel> paymentInformationViewModels)
        {
            // A null list returns before clearing, so the layout keeps what it showed before.
            if (paymentInformationViewModels == null)
            {
                return;
            }

            linearLayout.ClearSubViews();

            paymentInformationViewModels.ForEach(viewModel =>
            {
                int paddingHuge = PixelsUtil.DpToPx(24);
                int paddingRegular = PixelsUtil.DpToPx(16);

                PaymentInformationView view = new PaymentInformationView(context) { ViewModel = viewModel };
                // Every item gets 16dp side padding and 24dp top padding. Only the last item also
                // gets 24dp bottom padding, so consecutive items are separated only by the next
                // item's top padding.
                if (viewModel == paymentInformationViewModels.Last())
                {
                    view.SetPadding(paddingRegular, paddingHuge, paddingRegular, paddingHuge);
                }
                else
                {
                    view.SetPadding(paddingRegular, paddingHuge, paddingRegular, 0);
                }

                linearLayout.AddView(view);
            });
        }

        public static void GenerateStackOfDevicesListViews(this LinearLayout linearLayout, Context context, List<ActivationDashboardSectionViewModel> activationDashboardSectionViewModels)
        {
            // As in the payment builder, a null list returns before clearing and keeps the
            // previous children.
            if (activationDashboardSectionViewModels == null)
            {
                return;
            }

            linearLayout.ClearSubViews();

            activationDashboardSectionViewModels.ForEach(viewModel =>
            {
                ActivationDashboardSectionView view = new ActivationDashboardSectionView(context) { ViewModel = viewModel };
                linearLayout.AddView(view);
            });
        }
    }
}
