/*
 * Shows a list of payment methods in a RecyclerView, with a separate add-payment-method element
 * above it, and turns view-model callbacks into navigation. The list is built when the view model
 * reports loaded data, using its PaymentMethods and OnCardSelected. Choosing a card or choosing to
 * add one opens a different activity with the PaymentMethodDTO handed over by the view model.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Adapters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using System;

namespace ZalvaTo.App.Droid.Fragments
{
	public class ManagePaymentMethodFragment : BaseFragment<ManagePaymentMethodViewModel>
	{
		private SingleElementView _addPaymentMethodView;
		private RecyclerView _paymentMethodsRecyclerView;

		public static ManagePaymentMethodFragment NewInstance() => new ManagePaymentMethodFragment();

		protected override int FragmentLayout => Resource.Layout.fragment_manage_payment_method;

		protected override bool DisplaysUpArrow => true;

		protected override void FindViews(View view)
		{
			base.FindViews(view);
			// Both fields must be assigned here, because SetupControls and GenerateList use
			// _paymentMethodsRecyclerView directly.
			view.FindView(ref _addPaymentMethodView, Resource.Id.singleElementView1);
			view.FindView(ref _paymentMethodsRecyclerView, Resource.Id.payment_methods);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();
			this.OneWayBind(ViewModel, vm => vm.AddPaymentMethodViewModel, v => v._addPaymentMethodView.ViewModel);
		}

		protected override void SetupActions()
		{
			base.SetupActions();
			// The list is built on the view model's data-loaded callback rather than during view
			// setup, so the adapter gets PaymentMethods as they stand when loading finishes.
			ViewModel.OnDataLoadedAction = new Action(GenerateList);
			ViewModel.OnCardSelectedAction = new Action<PaymentMethodDTO>(OnCardSelected);
			ViewModel.OnAddPaymentSelected = new Action<PaymentMethodDTO>(NavigateToPaymentMethodDetails);
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			// AddItemDecoration adds to any decorations already on the view, so running this again
			// on the same recycler view would draw each divider twice.
			var dividerItemDecoration = new CustomDividerItemDecoration(_paymentMethodsRecyclerView.Context, AndroidX.RecyclerView.Widget.DividerItemDecoration.Vertical, false, 0);
			_paymentMethodsRecyclerView.AddItemDecoration(dividerItemDecoration);
		}

		private void GenerateList()
		{
			// Each call creates a new adapter and layout manager, so every data load rebuilds the
			// list from scratch.
			var adapter = new PaymentMethodAdapter(ViewModel.PaymentMethods, ViewModel.OnCardSelected);
			var linearLayout = new LinearLayoutManager(Activity);

			_paymentMethodsRecyclerView.SetAdapter(adapter);
			_paymentMethodsRecyclerView.SetLayoutManager(linearLayout);
		}

		private void NavigateToPaymentMethodDetails(PaymentMethodDTO paymentMethod)
		{
			// Adding opens the details activity, while editing an existing card goes to
			// EditPaymentMethodActivity below.
			var intent = PaymentMethodDetailsActivity.NewIntent(Context, paymentMethod, false);
			Context.StartActivity(intent);
		}

		private void OnCardSelected(PaymentMethodDTO overview)
		{
			var intent = EditPaymentMethodActivity.NewIntent(Context, overview);
			Context.StartActivity(intent);
		}
	}
}
