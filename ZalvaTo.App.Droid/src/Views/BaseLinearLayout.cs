/*
 * Base for LinearLayout views bound to a ReactiveUI view model. Assigning a different ViewModel
 * runs a fixed chain of virtual hooks: find views, bindings, controls, styling, actions,
 * accessibility. It then adds the view model's local disposables to its inherited parent set and
 * raises PropertyChanged. Subclasses override only the hooks they need, since each default is
 * empty.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Views
{
    public abstract class BaseLinearLayout<TViewModel> : LinearLayout, INotifyPropertyChanged, IViewFor<TViewModel>, IActivatableView
        where TViewModel : BaseViewModel
    {
        #region Local Variables

        TViewModel _viewModel;

        #endregion

        #region Constructors

        public BaseLinearLayout(Context context) : base(context)
        {
        }

        public BaseLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BaseLinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The hook receives this view as root; overrides fill their child-view fields here before
        /// later hooks use them.
        /// </summary>
        protected virtual void FindViews(View view)
        {
        }

        protected virtual void SetupBindings()
        {
        }

        protected virtual void SetupControls()
        {
        }

        protected virtual void StyleControls()
        {
        }
        
        protected virtual void SetupAccessibility()
        {
        }
        
        protected virtual void SetupActions()
        {
        }

        #endregion

        #region Properties

        public TViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                // Assigning the same instance again skips the whole chain, so hooks and bindings
                // are not repeated.
                if (_viewModel != value)
                {
                    _viewModel = value;
                    // The order matters: views must be found before bindings and controls read
                    // them, and accessibility runs after controls have set content.
                    FindViews(this);
                    SetupBindings();
                    SetupControls();
                    StyleControls();
                    SetupActions();
                    SetupAccessibility();

                    SetupDisposables();

                    NotifyPropertyChanged();
                }
            }
        }

        private void SetupDisposables()
        {
            // Disposing the parent set then also disposes this view model's local disposables; the
            // call is skipped when the view model or its parent set is null.
            ViewModel?.InheritedParentDisposables?.Add(ViewModel?.LocalDisposables);
        }

        object IViewFor.ViewModel
        {
            get { return _viewModel; }
            // The non-generic setter casts, so a view model of another type throws
            // InvalidCastException, while null passes through.
            set { ViewModel = (TViewModel) value; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies "ViewModel" as the property name when called from the setter.
        /// </summary>
        void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
