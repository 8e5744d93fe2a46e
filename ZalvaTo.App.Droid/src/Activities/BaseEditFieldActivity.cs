/*
 * Base for edit-field screens: it reads one EditFieldOptions object from the intent extra keyed
 * "EditOptions" into a field that subclasses use.
 */
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Activities
{
    public class BaseEditFieldActivity : BaseActivity
    {
        protected EditFieldOptions EditOptions;

        protected override void RetrieveExtras()
        {
            EditOptions = Intent.GetExtra<EditFieldOptions>("EditOptions");
        }
    }
}
