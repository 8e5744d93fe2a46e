/*
 * Hosts the contact info verification screen for a chosen ContactInfoVerificationMethod, a contact
 * guid and the contact value. NewIntent writes the three values as extras named after their
 * fields, and RetrieveExtras reads them back after the base extras. ConfigureFragments runs the
 * base setup, then creates the fragment with these values when none exists.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class VerifyContactInfoActivity : BaseActivity
    {

        private ContactInfoVerificationMethod _verificationMethod;

        private string _contactGuid;

        private string _contactValue;

        public static Intent NewIntent(Context context, ContactInfoVerificationMethod verificationMethod, string contactGuid, string contactValue)
        {
            var intent = new Intent(context, typeof(VerifyContactInfoActivity));
            intent.PutExtra(nameof(_verificationMethod), verificationMethod);
            intent.PutExtra(nameof(_contactGuid), contactGuid);
            intent.PutExtra(nameof(_contactValue), contactValue);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _verificationMethod = Intent.GetExtra<ContactInfoVerificationMethod>(nameof(_verificationMethod));
            _contactGuid = Intent.GetStringExtra(nameof(_contactGuid));
            // The enum goes through the generic GetExtra helper, while both strings use
            // GetStringExtra. Every read must use the same key as the matching PutExtra.
            _contactValue = Intent.GetStringExtra(nameof(_contactValue));
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();

            var fragment = FindFragment<VerifyContactInfoFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // Arguments are passed in the same order NewIntent received them: method, guid,
                // value.
                fragment = VerifyContactInfoFragment.NewInstance(_verificationMethod, _contactGuid, _contactValue);
                AddFragment<VerifyContactInfoViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }

    }
}
