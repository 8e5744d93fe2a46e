/*
 * Lists saved payment methods, one row each. The selection callback is handed to each cell when it
 * is created, and the row's data arrives as a new view model on every bind.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Adapters
{
    /// <summary>
    /// One row per saved payment method; a tap hands the method to the callback.
    /// </summary>
    public class PaymentMethodAdapter : RecyclerView.Adapter
    {
        private readonly List<PaymentMethodDTO> _paymentMethods;
        private readonly Action<PaymentMethodDTO> _onCardSelected;

        /// <summary>
        /// A null list shows no rows instead of throwing.
        /// </summary>
        public override int ItemCount => _paymentMethods?.Count ?? 0;

        public PaymentMethodAdapter(List<PaymentMethodDTO> paymentMethods, Action<PaymentMethodDTO> onCardSelected)
        {
            _paymentMethods = paymentMethods;
            _onCardSelected = onCardSelected;
        }

        /// <summary>
        /// A new view model wraps the method at this position on each bind.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as PaymentMethodCell).ViewModel = new PaymentCardViewModel(_paymentMethods[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_payment_method, parent, false);
            // The callback is fixed at creation, so recycled cells keep it while their data
            // changes.
            return new PaymentMethodCell(view, _onCardSelected);
        }
    }
}
