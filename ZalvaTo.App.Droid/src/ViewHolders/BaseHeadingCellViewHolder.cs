/*
 * Base RecyclerView holder that ReactiveUI can bind to: assigning a view model runs four
 * overridable hooks in a fixed order, then raises PropertyChanged for ViewModel. The hooks do
 * nothing unless a subclass overrides them.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public abstract class BaseHeadingCellViewHolder<TViewModel> : RecyclerView.ViewHolder, INotifyPropertyChanged, IViewFor<TViewModel>
        where TViewModel : BaseViewModel
    {
        private TViewModel _viewModel;
        public TViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                // Assigning the same instance again skips the hooks and the notification.
                if (_viewModel == value) return;
                _viewModel = value;
                // The hooks run after the field is set, so each sees the new view model; they run
                // again on every new assignment, including null, so subclasses must not add work
                // that piles up across rebinds.
                SetupBindings();
                SetupActions();
                SetupAccessibility();
                StyleControls();
                NotifyPropertyChanged();
            }
        }

        object IViewFor.ViewModel
        {
            get => _viewModel;
            // The cast throws InvalidCastException for a value of another type.
            set => ViewModel = (TViewModel)value;
        }

        protected BaseHeadingCellViewHolder(View itemView) : base(itemView)
        {
        }

        protected virtual void SetupBindings()
        {
            //Do Nothing By Default
        }

        protected virtual void SetupActions()
        {
            //Do Nothing By Default
        }

        protected virtual void SetupAccessibility()
        {
            //Do Nothing By Default 
        }

        protected virtual void StyleControls()
        {
            //Do Nothing By Default
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
