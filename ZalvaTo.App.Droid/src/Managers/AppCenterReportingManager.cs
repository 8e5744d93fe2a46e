/*
 * Starts App Center analytics and crash reporting, with the production secret, when an instance is
 * constructed.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace ZalvaTo.App.Droid.Managers
{
	public class AppCenterReportingManager
	{
        private const string AppSecret = "<APP_CENTER_APP_SECRET>";
        private const string ProdAppSecret = "<APP_CENTER_PROD_APP_SECRET>";

        public AppCenterReportingManager()
        {
            AppCenter.Start(ProdAppSecret,typeof(Analytics), typeof(Crashes));
        }
    }
}
