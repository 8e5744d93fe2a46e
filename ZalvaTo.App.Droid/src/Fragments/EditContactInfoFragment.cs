/*
 * Opens an editor for a list of contact-info fields, passing the field options and account
 * settings through the fragment's argument Bundle. NewInstance stores them, and RetrieveArguments
 * reads them back into fields under the same keys. CreateViewModel builds the view model from
 * those fields, so RetrieveArguments has to run first.
 */
using System.Collections.Generic;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using Ninject;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Components.Buttons;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Reactive;
using ZalvaTo.App.Droid.Converters;

namespace ZalvaTo.App.Droid.Fragments
{
    public class EditContactInfoFragment : BaseEditFieldsListFragment<EditContactInfoViewModel>
    {
        AccountSettings _accountSettings;
        List<EditFieldOptions> _editFieldOptionsList;

        public static EditContactInfoFragment NewInstance(List<EditFieldOptions> editFieldOptionsList, AccountSettings accountSettings)
        {
            var args = new Bundle();
            // Android keeps a fragment's Arguments when it recreates the fragment, so the inputs
            // go into the Bundle rather than straight into fields.
            args.PutArg("_editFieldOptionsList", editFieldOptionsList);
            args.PutArg("_accountSettings", accountSettings);
            var fragment = new EditContactInfoFragment() { Arguments = args };
            return fragment;
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _editFieldOptionsList = Arguments.GetArg<List<EditFieldOptions>>("_editFieldOptionsList");
            _accountSettings = Arguments.GetArg<AccountSettings>("_accountSettings");
        }

        protected override EditContactInfoViewModel CreateViewModel() => EditContactInfoViewModel.NewInstance(_accountSettings, _editFieldOptionsList);
    }
}
