/*
 * Shows an add-a-line prompt with a title, a description and a link-styled action, all driven by
 * an AddALineViewModel. The constructor inflates the layout into this view, FindViews stores the
 * child controls in fields, and SetupBindings wires those fields to the view model, so the fields
 * must be assigned before the bindings run.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class AddALineView : BaseLinearLayout<AddALineViewModel>
    {
        public AddALineView(Context context) : this(context, null) { }

        public AddALineView(Context context, IAttributeSet attrs) : base(context, attrs) { 
            // Inflate attaches the layout's children directly to this layout, which lets FindViews
            // search this view's own tree.
            Inflate(context, Resource.Layout.addALineView, this);
        }

        protected override void FindViews(View view) {
            base.FindViews(view);
            view.FindView(ref _addALineContainer, Resource.Id.linkLayout);
            view.FindView(ref _addLine, Resource.Id.addLine);
            view.FindView(ref _addALineDescription, Resource.Id.addALineDescription);
            view.FindView(ref _addLineLinkTextView, Resource.Id.addLineLinkTextView);
        }

        protected override void SetupBindings() {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._addLine.Text);
            this.OneWayBind(ViewModel, vm => vm.Message, v => v._addALineDescription.Text);
            // The button caption goes to LinkText rather than Text, and the same control also runs
            // AddLineCommand through the BindCommand below.
            this.OneWayBind(ViewModel, vm => vm.ButtonText, v => v._addLineLinkTextView.LinkText);

            this.BindCommand(ViewModel, vm => vm.AddLineCommand, v => v._addLineLinkTextView);
        }

        private LinearLayout _addALineContainer;
        private LinkTextView _addLineLinkTextView;
        private Title2TextView _addLine;
        private BodyTextView _addALineDescription;
    }
}
