/*
 * Base for screens that edit several fields at once: it reads the intent extra "EditOptionsList"
 * back as a list of EditFieldOptions into EditOptionsList.
 */
using System.Collections.Generic;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Activities
{
    public class BaseEditFieldsListActivity : BaseActivity
    {
        protected List<EditFieldOptions> EditOptionsList;

        protected override void RetrieveExtras()
        {
            EditOptionsList = Intent.GetExtra<List<EditFieldOptions>>("EditOptionsList");
        }
    }
}
