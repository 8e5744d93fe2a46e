/*
 * Shows one how-to sub-section: a title and a body. The title label is bound one way to the view
 * model's Title. The body is a stack of text views that the CreateStackOfTextviews extension
 * builds inside the content container from ContentList.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Views
{
    public class HowToSubSectionView : BaseLinearLayout<DetailsSubSectionViewModel>
    {
        private Title2TextView _title;
        private LinearLayout _content;

        public HowToSubSectionView(Context context) : this(context, null) { }

        public HowToSubSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.view_how_to_sub_section, this);
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);
            view.FindView(ref _title, Resource.Id.title);
            view.FindView(ref _content, Resource.Id.content);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._title.Text);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // The stack is built once from the list as it is at that moment; only the title is
            // bound and updates when the view model changes.
            _content.CreateStackOfTextviews(Context, ViewModel.ContentList);
        }
    }
}
