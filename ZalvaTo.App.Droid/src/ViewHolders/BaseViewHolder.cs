/*
 * A generic RecyclerView row holder that carries a view model of type TViewModel and reports taps
 * on the row to its owner by adapter position. Assigning a different view model runs four virtual
 * hooks in a fixed order (bindings, actions, accessibility, styling) and then raises
 * PropertyChanged for ViewModel, which ReactiveUI bindings in subclasses observe. A holder can be
 * rebound many times, so a subclass that must not repeat work has to guard its own hooks.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public abstract class BaseViewHolder<TViewModel> : RecyclerView.ViewHolder, View.IOnClickListener, INotifyPropertyChanged, IViewFor<TViewModel>, IActivatableView where TViewModel : BaseViewModel
    {
        private TViewModel _viewModel;

        protected BaseViewHolder(View itemView) : base(itemView)
        {
            // The holder registers itself as the row's click listener, so every tap on the row
            // reaches OnClick.
            itemView.SetOnClickListener(this);
        }

        public Action<int> OnSelected { get; set; }

        protected virtual void SetupBindings() { }

        protected virtual void SetupActions() { }

        protected virtual void SetupAccessibility() { }

        protected virtual void StyleControls() { }

        public void OnClick(View v)
        {
            // The position is read at tap time, so it matches the row's current place; with no
            // OnSelected set, the tap is ignored.
            OnSelected?.Invoke(AdapterPosition);
        }

        public TViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                // Assigning the current view model again is a no-op, so the hooks run only on a
                // real change.
                if (_viewModel != value)
                {
                    _viewModel = value;
                    SetupBindings();
                    SetupActions();
                    SetupAccessibility();
                    StyleControls();
                    NotifyPropertyChanged(nameof(ViewModel));
                }
            }
        }

        object IViewFor.ViewModel
        {
            get => _viewModel;
            // Values of another type throw InvalidCastException here; null passes through.
            set => ViewModel = (TViewModel)value;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
