/*
 * Renders the connection manager section: a title, a description, a status line whose color comes
 * from the view model, a nested single-element view, and a container that carries one
 * accessibility description. The constructor inflates the layout into this view, and FindViews
 * stores the child views in fields. SetupBindings then pushes view-model values into those views
 * one way, and SetupAccessibility sets what screen readers announce. Both bindings and
 * accessibility settings dereference the fields, so FindViews has to run before either.
 */
using System.Reactive.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class ConnectionManagerSectionView : BaseLinearLayout<ConnectionManagerSectionViewModel>
    {
        private Title2TextView _connectionManagerTitle;
        private BodyTextView _connectionManagerDescription, _currentStatusTitle, _currentStatus;
        private SingleElementView _connectionManagerSingleElementView;
        private LinearLayout _connectionManagerLinearLayout;

        public ConnectionManagerSectionView(Context context) : this(context, null)
        {}
        
        public ConnectionManagerSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this as the root attaches the layout's children directly to this
            // LinearLayout.
            var view = LayoutInflater.From(context)
                .Inflate(Resource.Layout.view_connection_manager_special_offers_details, this);
        }
        
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            
            view.FindView(ref _connectionManagerTitle, Resource.Id.viewConnectionManagerSectionTitle);
            view.FindView(ref _connectionManagerDescription, Resource.Id.viewConnectionManagerSectionDescription);
            view.FindView(ref _currentStatusTitle, Resource.Id.viewConnectionManagerCurrentStatusTitle);
            view.FindView(ref _currentStatus, Resource.Id.viewConnectionManagerCurrentStatus);
            view.FindView(ref _connectionManagerSingleElementView, Resource.Id.viewConnectionManagerSectionConnectionManagerButton);
            view.FindView(ref _connectionManagerLinearLayout, Resource.Id.viewConnectionManagerSectionLinearLayout);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            
            this.OneWayBind(ViewModel, vm=> vm.ConnectionManagerTitleText, v => v._connectionManagerTitle.Text);
            this.OneWayBind(ViewModel, vm=> vm.ConnectionManagerDescriptionText, v => v._connectionManagerDescription.Text);
            this.OneWayBind(ViewModel, vm=> vm.ConnectionManagerStatusTitle, v => v._currentStatusTitle.Text);
            this.OneWayBind(ViewModel, vm=> vm.ConnectionManagerStatusText, v => v._currentStatus.Text);
            // The color binding targets the status view itself and converts through
            // TextColorTypeConverter. That converter is built with whatever _currentStatus holds
            // right now, so the field must already be set.
            this.OneWayBind(ViewModel, vm=> vm.ConnectionManagerStatusColor, v => v._currentStatus, null, new TextColorTypeConverter(_currentStatus));
            // Passes the view model for the nested single-element view through to that view's
            // ViewModel property.
            this.OneWayBind(ViewModel, vm => vm.SetConnectionManagerSingleElementViewModel, v => v._connectionManagerSingleElementView.ViewModel);
            this.OneWayBind(ViewModel, vm=> vm.SetConnectionManagerAccessibility, v => v._connectionManagerLinearLayout.ContentDescription);
        }
        
        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            
            // The status title and status text are hidden from accessibility, and the container is
            // marked important. Screen readers therefore use the container's bound
            // ContentDescription instead of reading the two status texts separately.
            _currentStatusTitle.ImportantForAccessibility = ImportantForAccessibility.No;
            _currentStatus.ImportantForAccessibility = ImportantForAccessibility.No;
            _connectionManagerLinearLayout.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
