/*
 * Shows one sub-section of a details section: a title, a stack of text views built from
 * ContentList, and an optional fine-print caption. Title and FineContent are bound one way to
 * their text views. HasFineContent controls whether the caption is visible. The content stack is
 * built from the list when SetupControls runs, not bound to it.
 */
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Views
{
    public class DetailsSubSectionView : BaseLinearLayout<DetailsSubSectionViewModel>
    {
        Title2TextView _title;
        Android.Widget.LinearLayout _content;
        Caption2TextView _fineContent;

        public DetailsSubSectionView(Android.Content.Context context) : this(context, null)
        {
        }

        public DetailsSubSectionView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            // The returned view is not used, because inflating with this as the root already
            // attaches the layout's children.
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.details_subsection, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _title, Resource.Id.title);
            view.FindView(ref _content, Resource.Id.content);
            view.FindView(ref _fineContent, Resource.Id.fine_content);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._title.Text);
            this.OneWayBind(ViewModel, vm => vm.FineContent, v => v._fineContent.Text);
            // The converter turns the HasFineContent boolean into the caption's Visibility value.
            this.OneWayBind(ViewModel, vm => vm.HasFineContent, v => v._fineContent.Visibility, new IsVisibleConverter());
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // ContentList is read only at this point, so a later change to it does not rebuild the
            // stack.
            _content.CreateStackOfTextviews(Context, ViewModel.ContentList);
        }
    }
}
