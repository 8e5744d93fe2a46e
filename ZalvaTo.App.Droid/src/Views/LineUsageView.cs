/*
 * Shows a line's statement date, plan name and total data from a LineUsageViewModel, inflating
 * view_line_usage into itself. FindViews fills the child fields, SetupBindings pushes view model
 * values into them one way, and SetupAccessibility folds the children into one element; it reads
 * those fields, so FindViews must have run first.
 */
using Android.Views;
using Android.Content;
using Android.Util;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Widget = Android.Widget;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Views
{
	public class LineUsageView : BaseLinearLayout<LineUsageViewModel>
	{
		#region Properties
		BodyTextView _statementDate;
		Caption2TextView _planName;
		Caption2TextView _dataUsage;
		View _topSpacingView;
		View _bottomSpacingView;
		Widget.LinearLayout _lineUsageLl;
		#endregion

		#region constructors
		/// <summary>
		/// Delegates to the two-argument constructor so the layout is inflated in one place.
		/// </summary>
		public LineUsageView(Context context ) : this( context, null )
		{
		}

		public LineUsageView( Context context, IAttributeSet attrs ) : base( context, attrs )
		{
			LayoutInflater.From( context ).Inflate( Resource.Layout.view_line_usage, this );
		}
		#endregion

		#region protected methods
		protected override void FindViews ( View view )
		{
			base.FindViews( view );
			view.FindView( ref _topSpacingView, Resource.Id.TopSpacingView );
			view.FindView( ref _bottomSpacingView, Resource.Id.BottomSpacingView );
			view.FindView( ref _statementDate, Resource.Id.StatementDate );
			view.FindView( ref _planName, Resource.Id.PlanName );
			view.FindView( ref _dataUsage, Resource.Id.DataUsage );
			view.FindView( ref _lineUsageLl, Resource.Id.LineUserageLl );
		}

		protected override void SetupBindings ()
		{
			base.SetupBindings();
			this.OneWayBind( ViewModel, vm => vm.StatementDate, v => v._statementDate.Text );
			this.OneWayBind( ViewModel, vm => vm.PlanName, v => v._planName.Text );
			this.OneWayBind( ViewModel, vm => vm.TotalData, v => v._dataUsage.Text );
			this.OneWayBind( ViewModel, vm => vm.AccessibilityLabel, v => v._statementDate.ContentDescription );
			// HasTopSpacingView and HasBottomSpacingView go through IsVisibleConverter to set the
			// spacer views' Visibility, so spacing above and below follows the view model.
			this.OneWayBind( ViewModel, vm => vm.HasTopSpacingView, v => v._topSpacingView.Visibility, vmToViewConverterOverride: new IsVisibleConverter() );
			this.OneWayBind( ViewModel, vm => vm.HasBottomSpacingView, v => v._bottomSpacingView.Visibility, vmToViewConverterOverride: new IsVisibleConverter() );
			// AccessibilityLabel is bound to the container as well as the statement date; only the
			// container is exposed to accessibility services.
			this.OneWayBind( ViewModel, vm => vm.AccessibilityLabel, v => v._lineUsageLl.ContentDescription );
		}

		protected override void SetupAccessibility ()
		{
			base.SetupAccessibility();
			// The three text views are hidden so screen readers announce the container's
			// ContentDescription once instead of each child.
			_lineUsageLl.ImportantForAccessibility = ImportantForAccessibility.Yes;
			_statementDate.ImportantForAccessibility = ImportantForAccessibility.No;
			_planName.ImportantForAccessibility = ImportantForAccessibility.No;
			_dataUsage.ImportantForAccessibility = ImportantForAccessibility.No;
		}
		#endregion
	}
}
