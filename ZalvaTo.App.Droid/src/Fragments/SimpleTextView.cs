/*
 * Shows one line of text for a SingleElementCellViewModel: the constructor inflates the
 * CellSimpleText layout into this view, FindViews looks up the text view, and SetupBindings pushes
 * the view model's PrimaryText into it.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using Serilog;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
	public class SimpleTextView : BaseLinearLayout<SingleElementCellViewModel>
	{
		private BodyTextView _text;

        /// <summary>
        /// Chains to the attribute constructor with null attributes, so layout inflation happens in
        /// one place.
        /// </summary>
        public SimpleTextView(Context context) : this(context, null)
		{
		}
        public SimpleTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.CellSimpleText, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _text, Resource.Id.element_text);
        }

        protected override void SetupBindings()
		{
			base.SetupBindings();

            // _text must already be assigned by FindViews.
            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._text.Text);
        }

	}
}
