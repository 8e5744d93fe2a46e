/*
 * Turns support categories into view models marked first and last, each of which invokes the given
 * callback with its own category when selected.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Collections.Generic;
using System.Linq;

namespace ZalvaTo.Lib.Core.Datasources
{
    public class SupportCategoryDatasource
    {
        public SupportCategoryDatasource(IList<SupportCategory> categories, System.Action<SupportCategory> onSubCategorySelected)
        {
            SetupViewModels(categories, onSubCategorySelected);
        }

        #region Public

        public List<SupportCategoryViewModel> SupportCategoryViewModels { get; private set; }

        #endregion

        #region Private

        private void SetupViewModels(IList<SupportCategory> categories, System.Action<SupportCategory> onSubCategorySelected)
        {
            var index = 0;
            SupportCategoryViewModels = categories.Select(c =>
            {
                // index == 0 is read before ++index, so the first flag holds at index 0 and the
                // last flag holds when the incremented counter equals Count. For 3 categories the
                // flags are (true, false), (false, false), (false, true), and a single category
                // gets both.
                return new SupportCategoryViewModel(c, index == 0, ++index == categories.Count)
                {
                    OnElementSelected = () =>
                    {
                        onSubCategorySelected?.Invoke(c);
                    }
                };
            }).ToList();
        }

        #endregion
    }
}
