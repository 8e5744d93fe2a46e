/*
 * Shows a line's name and usage amount from a LineOverviewViewModel, inflating view_line_overview
 * into itself. FindViews fills the child fields that the bindings and the accessibility setup then
 * use, so the whole row is read as one element labelled by AccessibilityLabel.
 */
using Android.Views;
using Android.Content;
using Android.Util;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Widget = Android.Widget;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Views
{
	public class LineOverviewView : BaseLinearLayout<LineOverviewViewModel>
	{
		#region properties
		BodyTextView _lineName;
		BodyTextView _lineUsage;
		#endregion


		#region constructors
		/// <summary>
		/// Passes a null attribute set to the base; inflating with this as root attaches the
		/// layout's children directly under this layout.
		/// </summary>
		public LineOverviewView(Context context ) : base( context, null )
		{
			LayoutInflater.From( context ).Inflate( Resource.Layout.view_line_overview, this );
		}

		public LineOverviewView( Context context, IAttributeSet attrs ) : base( context, attrs )
		{
			LayoutInflater.From( context ).Inflate( Resource.Layout.view_line_overview, this );
		}
		#endregion


		#region protected methods
		protected override void FindViews ( View view )
		{
			base.FindViews( view );
			view.FindView( ref _lineName, Resource.Id.LineName );
			view.FindView( ref _lineUsage, Resource.Id.LineUsage );
		}

		protected override void SetupBindings ()
		{
			base.SetupBindings();
			this.OneWayBind( ViewModel, vm => vm.LineName, v => v._lineName.Text );
			this.OneWayBind( ViewModel, vm => vm.UsageAmount, v => v._lineUsage.Text );
			this.OneWayBind( ViewModel, vm => vm.AccessibilityLabel, v => v.ContentDescription );
		}

		protected override void SetupAccessibility ()
		{
			base.SetupAccessibility();
			// The row is the only element exposed to accessibility services; its text children are
			// hidden so screen readers announce the row's bound ContentDescription once instead of
			// each text.
			ImportantForAccessibility = ImportantForAccessibility.Yes;
			_lineName.ImportantForAccessibility = ImportantForAccessibility.No;
			_lineUsage.ImportantForAccessibility = ImportantForAccessibility.No;
		}
		#endregion
	}
}
