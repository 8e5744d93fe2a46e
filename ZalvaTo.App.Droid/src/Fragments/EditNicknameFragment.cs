/*
 * Opens a single-field nickname editor for one line, passing the field options and line id through
 * the argument Bundle under the keys EditOptions and _lineId.
 */
using Android.OS;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class EditNicknameFragment : BaseEditFieldFragment<EditNicknameViewModel>
    {
        string _lineId;

        public static EditNicknameFragment NewInstance(EditFieldOptions editFieldOptions, string lineId)
        {
            var args = new Bundle();
            args.PutArg("EditOptions", editFieldOptions);
            args.PutArg("_lineId", lineId);
            var fragment = new EditNicknameFragment() { Arguments = args };
            return fragment;
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _lineId = Arguments.GetArg<string>("_lineId");
        }

        /// <summary>
        /// Only _lineId is read back in this class, while EditOptions is inherited, and both must
        /// be set before the view model is created.
        /// </summary>
        protected override EditNicknameViewModel CreateViewModel() => EditNicknameViewModel.NewInstance(EditOptions, _lineId);
    }
}
