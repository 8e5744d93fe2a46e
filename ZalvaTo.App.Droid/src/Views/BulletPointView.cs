/*
 * Shows one bullet point: the constructors inflate the bulletpoint layout into this layout,
 * FindViews caches its body text view, and SetupBindings pushes the view model's Text into that
 * view.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;


namespace ZalvaTo.App.Droid.Views
{
    public class BulletPointView : BaseLinearLayout<BulletPointViewModel>
    {
        private BodyTextView _bulletPointText;

        public BulletPointView(Context context) : this(context, null)
        {
        }

        public BulletPointView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(context, Resource.Layout.bulletpoint_layout, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _bulletPointText, Resource.Id.bullet_point_body_text);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // One-way only, so edits on the text view never flow back to the view model.
            this.OneWayBind(ViewModel, vm => vm.Text, v => v._bulletPointText.Text);
        }
    }
}
