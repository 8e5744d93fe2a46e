/*
 * Opens the nickname editor for one line; the intent carries an EditFieldOptions and a line id.
 * Only the line id is read back in this class, and the EditOptions passed to the fragment is
 * inherited. ConfigureFragments reuses an existing fragment in dynamic_fragment, or creates one
 * for those values, and exposes its view model.
 */
using Android.Content;
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using V = ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.App.Droid.Extensions;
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
    public class EditNickNameActivity : BaseEditFieldActivity
    {
        #region Variables
        private string _lineId;
        #endregion

        #region Activity Methods
        public static Intent NewIntent(Context context, EditFieldOptions editFieldOptions, string lineId)
        {
            var intent = new Intent(context, typeof(EditNickNameActivity));

            // The "EditOptions" extra is not read in this class; only "_lineId" is read back
            // below.
            intent.PutExtra("EditOptions", editFieldOptions);
            intent.PutExtra("_lineId", lineId);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            // GetStringExtra returns null when the extra is missing, and that null is then handed
            // to a new fragment.
            _lineId = this.Intent.GetStringExtra("_lineId");
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<EditNicknameFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                // Both values are used only when no fragment was found; a restored one keeps what
                // it was created with.
                fragment = EditNicknameFragment.NewInstance(EditOptions, _lineId);

                AddFragment<EditNicknameViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
