/*
 * Shows an insurance plan description block. The layout is inflated into this linear layout, and
 * its five child views are stored in fields. Four text properties and five visibility flags are
 * bound one way from the view model. Then one bullet view is added to a container for each bullet
 * string. Each override calls its base first, and the bindings and bullet building both depend on
 * the fields that FindViews fills.
 */
using System.Linq;
using System.Reactive.Disposables;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class InsurancePlanDetailDescriptionView : BaseLinearLayout<InsurancePlanDetailDescriptionViewModel>
    {
        /// <summary>
        /// Passes null attributes to the two-argument constructor, so instances created in code and
        /// instances inflated from XML both inflate the same layout.
        /// </summary>
        public InsurancePlanDetailDescriptionView(Context context) : this(context, null)
        {
        }

        public InsurancePlanDetailDescriptionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly under this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.item_insuranceplan_detail_description, this);
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);

			view.FindView(ref _sectionDescription, Resource.Id.item_insuranceplandetaildescription_body_sectiondescription);
			view.FindView(ref _subtitleLabel, Resource.Id.item_insuranceplandetaildescription_title3_subtitlelabel);
			view.FindView(ref _descriptionLabel, Resource.Id.item_insuranceplandetaildescription_body_descriptionlabel);
			view.FindView(ref _dynamicBullets, Resource.Id.item_insuranceplandetaildescription_linear_dynamicbullets);
			view.FindView(ref _bottomDescription, Resource.Id.item_insuranceplandetaildescription_body_bottomdescription);
		}

        protected override void SetupBindings()
        {
            base.SetupBindings();

			this.OneWayBind(ViewModel, 
								vm => vm.SectionDescription,
                                v => v._sectionDescription.Text);

			this.OneWayBind(ViewModel,
								vm => vm.SubTitle,
								v => v._subtitleLabel.Text);

			this.OneWayBind(ViewModel,
								vm => vm.TopDescription,
                                v => v._descriptionLabel.Text);

			this.OneWayBind(ViewModel,
								vm => vm.BottomDescription,
								v => v._bottomDescription.Text);

			// Each Has flag sets the matching view's Visibility through IsVisibleConverter,
			// separately from the text bound to that view above.
			this.OneWayBind(ViewModel,
                                vm => vm.HasSectionDescription,
                                v => v._sectionDescription.Visibility,
                                new IsVisibleConverter());

			this.OneWayBind(ViewModel,
								vm => vm.HasSubTitle,
								v => v._subtitleLabel.Visibility,
								new IsVisibleConverter());

			this.OneWayBind(ViewModel,
                                vm => vm.HasTopDescription,
								v => v._descriptionLabel.Visibility,
								new IsVisibleConverter());

			this.OneWayBind(ViewModel,
								vm => vm.HasBottomDescription,
								v => v._bottomDescription.Visibility,
								new IsVisibleConverter());

			this.OneWayBind(ViewModel,
								vm => vm.HasBulletPoints,
								v => v._dynamicBullets.Visibility,
								new IsVisibleConverter());
		}

        protected override void SetupControls()
        {
            base.SetupControls();

			// For each bullet string, a full-width BulletPointView is created with its height
			// wrapping its content.
			foreach (var bullet in ViewModel?.Bulletpoints)
			{
				var bulletPoint = new BulletPointView(Context)
				{
					ViewModel = new BulletPointViewModel
					{
						Text = bullet
					},
					LayoutParameters = new LinearLayout.LayoutParams(
						LinearLayout.LayoutParams.MatchParent,
						LinearLayout.LayoutParams.WrapContent)
				};

				_dynamicBullets.AddView(bulletPoint);

				// Adds a spacer after every bullet except the last: bullets A, B, C become A,
				// space, B, space, C. The check compares string values, so a bullet whose text
				// matches the last one also gets no spacer.
				if (bullet != ViewModel?.Bulletpoints?.LastOrDefault())
				{
					_dynamicBullets.AddView(new Space(Context)
					{
						LayoutParameters = new LinearLayout.LayoutParams(
							_dynamicBullets.Width,
							(int)Context.Resources.GetDimension(Resource.Dimension.margin1))
					});
				}
            }
        } 

		#region Variables
		BodyTextView _sectionDescription;
        Title3TextView _subtitleLabel;
		BodyTextView _descriptionLabel;
        /// <summary>
        /// Holds the generated bullet views and spacers, and is hidden or shown by HasBulletPoints.
        /// </summary>
        LinearLayout _dynamicBullets;
        BodyTextView _bottomDescription;

        #endregion
    }
}
