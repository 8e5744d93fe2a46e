/*
 * Shows one historic bill statement. It can start either from a full HistoricBillStatementOverview
 * passed by NewIntent or from a deep link that supplies only a statement id. Both paths store the
 * overview under the "_statementOverview" extra, which RetrieveExtras reads back before
 * ConfigureFragments hands it to a new HistoricStatementFragment. An existing fragment in
 * dynamic_fragment is reused, and GetScreenViewModel points at its view model.
 */
using System.Collections.Generic;
using Android.Content;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [PresentationIdentifier(NavItemType.HistoricalStatement)]
    public class HistoricStatementActivity : BaseActivity, IHandleDeepLinkParams
    {
        #region Constants

        /// <summary>
        /// This is the deep-link parameter key whose value becomes the statement id.
        /// </summary>
        const string STATEMENTID = "statementid";
        #endregion

        #region Variables
        private HistoricBillStatementOverview _statementOverview;
        #endregion

        #region Android Lifecycle
        public static Intent NewIntent(Context context, HistoricBillStatementOverview statementOverview)
        {
            var intent = new Intent(context, typeof(HistoricStatementActivity));

            intent.PutExtra("_statementOverview", statementOverview);

            return intent;
        }

        /// <summary>
        /// Returns an intent whose overview has only StatementId set when the data has a
        /// "statementid" entry, and null otherwise. The intent is built from the tracked current
        /// activity rather than from this instance.
        /// </summary>
        public object HandleDeepLinkParams(Dictionary<string, string> data)
        {
            Intent result = null;

            if (data.ContainsKey(STATEMENTID))
            {
                var value = data[STATEMENTID];
                HistoricBillStatementOverview statementOverview = new HistoricBillStatementOverview
                {
                    StatementId = value,
                };

                result = new Intent(ActivityTracker.CurrentActivity, typeof(HistoricStatementActivity));
                // Uses the same key as NewIntent, so RetrieveExtras handles both kinds of launch
                // the same way.
                result.PutExtra("_statementOverview", statementOverview);
            }

            return result;
        }

        protected override void RetrieveExtras()
        {
            // After a deep-link launch the overview carries only StatementId, and the fragment
            // receives it in that form.
            _statementOverview = this.Intent.GetExtra<HistoricBillStatementOverview>("_statementOverview");
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<HistoricStatementFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                fragment = HistoricStatementFragment.NewInstance(_statementOverview);

                AddFragment<HistoricStatementViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
