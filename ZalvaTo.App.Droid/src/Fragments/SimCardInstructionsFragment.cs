/*
 * Shows a modal with SIM card instructions in three steps: remove the card, open the tray and
 * insert the SIM. Each step has an image, a title and a body text. FindViews fills the view
 * fields, and SetupBindings then binds them one way to view model properties. Each image converter
 * is handed its image view when the bindings are set up, so FindViews must run first or the
 * converter gets a null view.
 */
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
	public class SimCardInstructionsFragment : ModalFragment<SimCardInstructionsViewModel>
    {
		ImageView _simCardImage;
		ImageView _paperClipImage;
		ImageView _simTrayImage;
		Title3TextView _removeCardTitle;
		BodyTextView _removeCardInstruction;
		Title3TextView _openTrayTitle;
		BodyTextView _openTrayInstructions;
		Title3TextView _insertSimTitle;
		BodyTextView _insertSimInstructions;

		/// <summary>
		/// Takes no arguments and sets no bundle; all displayed content comes from the view model
		/// bindings.
		/// </summary>
		public static SimCardInstructionsFragment NewInstance()
		{
			SimCardInstructionsFragment fragment = new SimCardInstructionsFragment();

			return fragment;
		}

		protected override int FragmentLayout => Resource.Layout.SimCardInstructionsFragment;
		protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

			view.FindView(ref _simCardImage, Resource.Id.simCardImage);
			view.FindView(ref _paperClipImage, Resource.Id.paperClipImage);
			view.FindView(ref _simTrayImage, Resource.Id.simTrayImage);
			view.FindView(ref _removeCardTitle, Resource.Id.removeCardTitle);
			view.FindView(ref _removeCardInstruction, Resource.Id.removeCardInstruction);
			view.FindView(ref _openTrayTitle, Resource.Id.openTrayTitle);
			view.FindView(ref _openTrayInstructions, Resource.Id.openTrayInstructions);
			view.FindView(ref _insertSimTitle, Resource.Id.insertSimTitle);
			view.FindView(ref _insertSimInstructions, Resource.Id.insertSimInstructions);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

			// The view model supplies an image name string, and the converter turns it into an
			// image on the ImageView it was built with.
			this.OneWayBind(ViewModel, vm => vm.SIMCardImageName, v => v._simCardImage, new StringToImageConverter(_simCardImage, false));
			// Each text binding rewrites its label whenever the matching view model property
			// changes.
			this.OneWayBind(ViewModel, vm => vm.RemoveCardTitle, v => v._removeCardTitle.Text);
			this.OneWayBind(ViewModel, vm => vm.RemoveCardInstructions, v => v._removeCardInstruction.Text);
			this.OneWayBind(ViewModel, vm => vm.PaperClipImageName, v => v._paperClipImage, new StringToImageConverter(_paperClipImage, false));
			this.OneWayBind(ViewModel, vm => vm.OpenTrayTitle, v => v._openTrayTitle.Text);
			this.OneWayBind(ViewModel, vm => vm.OpenTrayInstructions, v => v._openTrayInstructions.Text);
			this.OneWayBind(ViewModel, vm => vm.SIMTrayImageName, v => v._simTrayImage, new StringToImageConverter(_simTrayImage, false));
			this.OneWayBind(ViewModel, vm => vm.InsertSimTitle, v => v._insertSimTitle.Text);
			this.OneWayBind(ViewModel, vm => vm.InsertSimInstructions, v => v._insertSimInstructions.Text);
        }
    }
}
