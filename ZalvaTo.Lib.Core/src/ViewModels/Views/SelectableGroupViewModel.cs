/*
 * Coordinates a list of selectable cells as a single-choice group. Setup gives each cell its
 * index, its initial selection and its last-in-group flag, and routes the cell's selection
 * callback back here. A selection then refreshes every cell before notifying listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class SelectableGroupViewModel : BaseViewModel
    {
        public SelectableGroupViewModel(List<BaseSelectableViewModel> cells, int defaultSelection = 0)
        {
            // Set before setup because each cell's IsSelected compares against it; a default
            // outside the list range leaves no cell selected.
            CurrentlySelectedCell = defaultSelection;
            CellViewModels = SetupCellSelectionActions(cells);
        }

        public Action OnCellSelectionUpdated { get; set; }
        public Action<int> OnSelectionChanged { get; set; }
        public int CurrentlySelectedCell { get; set; }
        public List<BaseSelectableViewModel> CellViewModels { get; set; }

        List<BaseSelectableViewModel> SetupCellSelectionActions(List<BaseSelectableViewModel> viewModels)
        {
            foreach (var viewModel in viewModels)
            {
                // IndexOf returns the first position, so an instance listed twice gets the earlier
                // index.
                viewModel.SelectedIndex = viewModels.IndexOf(viewModel);
                viewModel.IsSelected = CurrentlySelectedCell == viewModel.SelectedIndex;
                viewModel.OnCellSelected = OnElementSelected;
                viewModel.IsLastSelectableViewInGroup = viewModel == viewModels.Last();
            }
            return viewModels;
        }

        void OnElementSelected(int selectedCell)
        {
            // Tapping the already selected cell changes nothing and fires no callbacks.
            if (CurrentlySelectedCell == selectedCell)
            {
                return;
            }
            CurrentlySelectedCell = selectedCell;

            foreach (var viewModel in CellViewModels)
            {
                viewModel.IsSelected = CurrentlySelectedCell == viewModel.SelectedIndex;
                viewModel.UpdateAccessibilityTraits?.Invoke();
            }
            OnCellSelectionUpdated?.Invoke();
            OnSelectionChanged?.Invoke(selectedCell);
        }
    }
}
