/*
 * Holds a titled group of details sub-sections; HasTitle is worked out on each read, so it follows
 * later changes to the public Title field.
 */
using System;
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class DetailsSectionViewModel : BaseViewModel
    {
        public string Title;
        public List<DetailsSubSectionViewModel> SubSections;

        public bool HasTitle
        {
            get
            {
                return !String.IsNullOrEmpty(Title);
            }
        }

        public DetailsSectionViewModel()
        {
        }
    }
}
