/*
 * Holds the URL for a web page screen, set only through NewInstance, and tracks the Done
 * navigation event.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens

{
  public class WebViewModel : ScreenViewModel
  {
    public static WebViewModel NewInstance(string url)
    {
      var viewModel = DependencyContainer.Get<WebViewModel>();
      viewModel.URL = url;
      return viewModel;
    }

    public WebViewModel()
    {
      ScreenTitle = LocalizedStrings.AppName;
    }

    public string URL { get; private set; }

    public void TrackSelectedDone()
    {
      // Unlike the other calls here, AnalyticsManager is not null-checked, so it must be set.
      AnalyticsManager.Track(AnalyticsConstants.EventNames.Navigation.Done);
    }
  }
}
