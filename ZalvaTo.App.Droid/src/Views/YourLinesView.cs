/*
 * Builds a section that lists device lines and watch lines. Each line is shown as a
 * SingleElementView wrapping one YourLinesLineViewModel. Bindings convert the CanAddALine and
 * HasWatchLines flags into visibility for the add-a-line control and the watches layout. They also
 * hand the add-a-line child its own view model. The two row lists are not bound: SetupControls
 * fills their containers from the view model's current lists.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Collections.Generic;

namespace ZalvaTo.App.Droid.Views
{
    public class YourLinesView : BaseLinearLayout<YourLinesViewModel>
    {
        // Controls
        private LinearLayout _linesView;
        private AddALineView _addALineView;
        private LinearLayout _watchLinesView;
        private Title2TextView _smartWatchesTitle;
        private LinearLayout _watchesLayout;

        /// <summary>
        /// This constructor chains with null attributes, so inflation lives only in the
        /// two-argument constructor.
        /// </summary>
        public YourLinesView(Context context) : this(context, null)
        {
        }

        public YourLinesView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflate with this as the root attaches the layout's controls directly to this view.
            Inflate(context, Resource.Layout.view_your_lines, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // Assign view controls
            view.FindView(ref _linesView, Resource.Id.your_lines_lines_view);
            view.FindView(ref _addALineView, Resource.Id.your_lines_add_a_line_view);
            view.FindView(ref _watchLinesView, Resource.Id.your_lines_watch_lines_view);
            view.FindView(ref _smartWatchesTitle, Resource.Id.your_lines_smart_watches_title);
            view.FindView(ref _watchesLayout, Resource.Id.your_lines_watches_layout);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // BINDINGS
            this.OneWayBind(ViewModel, vm => vm.CanAddALine, v => v._addALineView.Visibility, new IsVisibleConverter());
            // The nested AddALineView receives its child view model through this binding rather
            // than creating one.
            this.OneWayBind(ViewModel, vm => vm.AddALineViewModel, v => v._addALineView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.SmartWatchesTitle, v => v._smartWatchesTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.HasWatchLines, v => v._watchesLayout.Visibility, new IsVisibleConverter());
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // setup the lines
            BuildLinesList(_linesView, ViewModel.DeviceLines);
            // Device rows and watch rows use the same builder but go into separate containers.
            BuildLinesList(_watchLinesView, ViewModel.WatchLines);
        }

        private void BuildLinesList(LinearLayout linearLayout, List<YourLinesLineViewModel> viewModels)
        {
            // if passed null then do nothing
            if (viewModels == null)
            {
                return;
            }

            // cleanout any views that currently exist
            linearLayout.ClearSubViews();

            foreach (var vm in viewModels)
            {
                // Each row gets a new SingleElementView, and rows are added in list order.
                var singleElementView = new SingleElementView(Context)
                {
                    ViewModel = vm
                };
                linearLayout.AddView(singleElementView);
            }
        }
    }
}
