/*
 * Opens the contact-info editor and passes it a list of editable field options and the account
 * settings through the intent. NewIntent writes both under fixed keys that RetrieveExtras reads
 * back, storing the list in the inherited EditOptionsList and the settings in _accountSettings.
 * ConfigureFragments then reuses a fragment already in dynamic_fragment, or creates one from those
 * two values, and exposes its view model through GetScreenViewModel.
 */
using System.Collections.Generic;
using Android.Content;
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.App.Droid.Extensions;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using V = ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditContactInfoActivity : BaseEditFieldsListActivity
    {
        #region Variables
        private AccountSettings _accountSettings;
        #endregion

        #region Activity Methods
        public static Intent NewIntent(Context context, List<EditFieldOptions> editFieldOptions, AccountSettings accountSettings)
        {
            var intent = new Intent(context, typeof(EditContactInfoActivity));

            // These keys must match the ones read in RetrieveExtras.
            intent.PutExtra("EditOptionsList", editFieldOptions);
            intent.PutExtra("_accountSettings", accountSettings);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            // Base extras are read first; then EditOptionsList, which this class does not declare,
            // is filled from this intent.
            base.RetrieveExtras();

            EditOptionsList = this.Intent.GetExtra<List<EditFieldOptions>>("EditOptionsList");
            _accountSettings = this.Intent.GetExtra<AccountSettings>("_accountSettings");
        }
        #endregion

        #region IBasePresenterView Implementation
        /// <summary>
        /// Depends on RetrieveExtras having set EditOptionsList and _accountSettings. A fragment
        /// found after recreation is kept as it is, so the current values reach only a newly
        /// created one.
        /// </summary>
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<EditContactInfoFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                fragment = EditContactInfoFragment.NewInstance(EditOptionsList, _accountSettings);

                AddFragment<EditContactInfoViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
