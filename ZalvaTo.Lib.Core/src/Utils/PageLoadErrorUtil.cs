/*
 * Reports errors to analytics: TrackApplicationError turns an exception into an error message and
 * code pair, and TrackPageLoadErrorPageView sends page views for an error page. ApiClientException
 * failures get "SE-" strings built from the HTTP status and request path, and every other
 * exception gets "FE-" strings from its message and type name. With a null analytics manager both
 * methods build their data but send nothing.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class PageLoadErrorUtil
    {
        public static void TrackApplicationError(Exception ex, IAnalyticsManager analyticsManager)
        {
            string errorMessage;
            string errorCode;

            if (ex is ApiClientException)
            {
                // HttpResponseMessage is dereferenced here without ?., so it must be non-null;
                // only the path in the code string is guarded, and a missing request or URI leaves
                // it blank. For a 404, the message holds NotFound and the code holds 404 followed
                // by the path.
                errorMessage = $"SE- Response Message: {(ex as ApiClientException).HttpResponseMessage.StatusCode.ToString()}";
                errorCode = $"SE- Response Code: {((int)(ex as ApiClientException).HttpResponseMessage.StatusCode).ToString()} Api Path: {(ex as ApiClientException).HttpResponseMessage?.RequestMessage?.RequestUri?.AbsolutePath}";
            }
            else
            {
                // ex must be non-null; for an InvalidOperationException the code reads "FE-
                // Exception Type: InvalidOperationException".
                errorMessage = $"FE- Exception Message: {ex.Message}";
                errorCode = $"FE- Exception Type: {ex.GetType().Name}";
            }

            var customData = new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.Common.AppErrorMessage] = errorMessage,
                [AnalyticsConstants.Variables.Common.AppClientErrorCode] = errorCode
            };

            analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ApplicationError, customData);
        }

        public static void TrackPageLoadErrorPageView(string currPageAppSection, PageLoadErrorType pageLoadErrorType, IAnalyticsManager analyticsManager)
        {
            // Maps the error type to its page-view event; any value other than maintenancePage or
            // infoUnavailable falls to the unable-to-load page.
            string PageViewNames()
            {
                switch (pageLoadErrorType)
                {
                    case PageLoadErrorType.maintenancePage:
                        return AnalyticsConstants.EventNames.PageLoadError.MaintainencePage.PageView;
                    case PageLoadErrorType.infoUnavailable:
                        return AnalyticsConstants.EventNames.PageLoadError.InfoUnAvailablePage.PageView;
                    default:
                        return AnalyticsConstants.EventNames.PageLoadError.UnableToLoadPage.PageView;
                }
            }

            var customData = new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.RenderingStatus] = AnalyticsConstants.Values.RenderingStatus.NoRender,
                [AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection] = currPageAppSection,
                [AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_PageViewAdditionalInfo] = pageLoadErrorType.ToString()
            };

            // The same page-view event is sent twice, first with a no-render status and then with
            // a complete status; both carry the app section and the error type's name.
            analyticsManager?.Track(PageViewNames(), customData);

            // A new dictionary is made instead of changing the first one, which has already been
            // passed to Track.
            customData = new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.RenderingStatus] = AnalyticsConstants.Values.RenderingStatus.Complete,
                [AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection] = currPageAppSection,
                [AnalyticsConstants.Variables.MaintenancePage.CurrentPageAppSection_PageViewAdditionalInfo] = pageLoadErrorType.ToString()
            };

            analyticsManager?.Track(PageViewNames(), customData);
        }
    }
}
