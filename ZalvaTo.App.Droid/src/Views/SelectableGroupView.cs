/*
 * Builds a list of radio-style rows from a group view model and keeps their checked states in step
 * with it. After the group layout is inflated and its container found, setup creates one row per
 * cell view model: a SelectableView or a SelectableCreditCardView, chosen by the model's type.
 * Each row's radio button starts with its model's IsSelected value. The view model's
 * OnCellSelectionUpdated callback is pointed at UpdateRadioGroupCells, so each later selection
 * change re-syncs every row's radio button.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
	public class SelectableGroupView : BaseLinearLayout<SelectableGroupViewModel>
	{
		private LinearLayout _selectableViewsContainer;

		public SelectableGroupView(Context context) : this(context, null)
		{
		}

		public SelectableGroupView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			LayoutInflater.From(context).Inflate(Resource.Layout.view_selectable_group, this);
		}

		protected override void FindViews(View view)
		{
			base.FindViews(view);
			view.FindView(ref _selectableViewsContainer, Resource.Id.SelectableViewsContainer);
		}

		protected override void SetupControls()
		{
			base.SetupControls();
			
			SetupRadioGroupCells();
		}

		protected override void SetupActions()
		{
			base.SetupActions();

			ViewModel.OnCellSelectionUpdated = UpdateRadioGroupCells;
		}

		private void SetupRadioGroupCells()
		{
			// Clearing first lets setup run again without adding a second copy of every row.
			_selectableViewsContainer.ClearSubViews();

			// Cell models of any other type get no row, so a child's index in the container need
			// not equal its model's index in CellViewModels.
			foreach (BaseSelectableViewModel viewModel in ViewModel.CellViewModels)
			{
				if (viewModel is SelectableViewModel)
				{
					SelectableView selectableView = new SelectableView(Context)
					{
						ViewModel = viewModel as SelectableViewModel
					};
					
					selectableView.SelectableViewRadioButton.Checked = selectableView.ViewModel.IsSelected;
					
					_selectableViewsContainer.AddView(selectableView);
				}
				else if (viewModel is SelectableCreditCardViewModel)
				{
					SelectableCreditCardView selectableCreditCardView = new SelectableCreditCardView(Context)
					{
						ViewModel = viewModel as SelectableCreditCardViewModel
					};
					
					selectableCreditCardView.SelectableViewRadioButton.Checked = selectableCreditCardView.ViewModel.IsSelected;

					_selectableViewsContainer.AddView(selectableCreditCardView);
				}
			}
		}

		private void UpdateRadioGroupCells()
		{
			for (int i = 0; i < _selectableViewsContainer.ChildCount; i++)
			{
				View child = _selectableViewsContainer.GetChildAt(i);
				
				// An exact type match, so a subclass of either row type would be passed over here.
				if (child.GetType() == typeof(SelectableView))
				{
					SelectableView selectableView = child as SelectableView;
					// The listener is detached while Checked is set in code, so the change does
					// not call OnCheckedChanged and fire OnCellSelected again from inside the
					// update.
					selectableView.DisableCheckChangedEvent();
					selectableView.SelectableViewRadioButton.Checked = selectableView.ViewModel.IsSelected;
					selectableView.EnableCheckChangedEvent();
				}
				else if (child.GetType() == typeof(SelectableCreditCardView))
				{
					SelectableCreditCardView selectableCreditCardView = child as SelectableCreditCardView;
					selectableCreditCardView.DisableCheckChangedEvent();
					selectableCreditCardView.SelectableViewRadioButton.Checked = selectableCreditCardView.ViewModel.IsSelected;
					selectableCreditCardView.EnableCheckChangedEvent();
				}
			}
		}
	}
}
