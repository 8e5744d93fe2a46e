/*
 * Turns an order's details into expandable product view models, with devices first and then
 * accessories. Details in any other category become line items, and each device view model is
 * given them. NewInstance is the entry point. It resolves the instance and the image manager from
 * the container and sets the details and handler before building the list, because the build reads
 * all of them. OnExpand keeps the caller as the only expanded item among the others.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class OrderDetailsItemsViewModel : BaseViewModel
    {

        private IProductExpandableHandler _handler;
        private List<OrderDetail> _orderDetails;
        private IImageManager _imageManager;

        /// <summary>
        /// Categories are matched with exact, case-sensitive string equality.
        /// </summary>
        private const string Accessory = "accessory";
        private const string Device = "device";

        public static OrderDetailsItemsViewModel NewInstance(List<OrderDetail> orderDetails, IProductExpandableHandler handler)
        {
            var model = DependencyContainer.Get<OrderDetailsItemsViewModel>();
            model._imageManager = DependencyContainer.Get<IImageManager>();
            model._orderDetails = orderDetails;
            model._handler = handler;
            model.CreateProductDetailsViewModels();
            return model;
        }


        public List<ProductDetailsExpandableViewModel> ProductsExpandableViewmodels { get; private set; }

        private void CreateProductDetailsViewModels()
        {
            ProductsExpandableViewmodels = new List<ProductDetailsExpandableViewModel>();

            // A null detail or a null ProductDetails yields a null category, which matches neither
            // constant, so such entries end up among the line items.
            var deviceOrderDetails = _orderDetails.Where(productsVM => productsVM?.ProductDetails?.Category == Device).ToList();
            var accessoriesOrderDetails = _orderDetails.Where(productsVM => productsVM?.ProductDetails?.Category == Accessory).ToList();

            List<ProductOrderLineItemsViewModel> productDeviceLineItemsViewModels = new List<ProductOrderLineItemsViewModel>();
            // For example, the details [device A, accessory B, other C, device D] give expandables
            // [A, D, B], and both A and D receive the line items [C].
            _orderDetails.Where(_orderDetail => _orderDetail?.ProductDetails?.Category != Device && _orderDetail?.ProductDetails?.Category != Accessory)
                        .ToList()
                        .ForEach(lineItem =>
                       {
                           productDeviceLineItemsViewModels.Add(new ProductOrderLineItemsViewModel(lineItem));
                       });

            deviceOrderDetails.ForEach(orderDetail =>
            {
                var productExpandableViewModel = new ProductDetailsExpandableViewModel(_handler, _imageManager, orderDetail);
                // Each device gets the same list instance, not a copy; accessories get no line
                // items.
                productExpandableViewModel.SetOrderLineItemsForOrderDetail(productDeviceLineItemsViewModels);
                ProductsExpandableViewmodels.Add(productExpandableViewModel);
            });



            accessoriesOrderDetails.ForEach(orderDetail =>
            {
                var productExpandableViewModel = new ProductDetailsExpandableViewModel(_handler, _imageManager, orderDetail);
                ProductsExpandableViewmodels.Add(productExpandableViewModel);
            });
        }

        /// <summary>
        /// Every other view model that reports IsExpanded is collapsed, and the caller is left as
        /// it is.
        /// </summary>
        public void OnExpand(ProductDetailsExpandableViewModel callingViewModel)
        {
            foreach (ProductDetailsExpandableViewModel viewModel in ProductsExpandableViewmodels)
            {
                if (viewModel != callingViewModel)
                {
                    if (viewModel.IsExpanded)
                    {
                        viewModel.CollapseIfExpanded();
                    }
                }
            }
        }
    }
}
