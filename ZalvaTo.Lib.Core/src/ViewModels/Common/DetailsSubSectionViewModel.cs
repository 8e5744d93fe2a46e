/*
 * Builds one details sub-section from a title, content lines and optional fine print. Each content
 * line becomes a SingleElementCellViewModel, and the HasContent and HasFineContent flags are
 * worked out once, in the constructor.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class DetailsSubSectionViewModel : BaseViewModel
    {
        public DetailsSubSectionViewModel(string title, string[] contentArray, string fineContent = null)
        {
            Title = title;
            Content = contentArray;
            FineContent = fineContent;

            ContentList = CreateContentList(contentArray);
            // Both flags are set only here. Later assignments to Content or FineContent do not
            // update ContentList or either flag.
            HasContent = ContentList != null && ContentList.Count > 0;
            HasFineContent = !string.IsNullOrEmpty(fineContent);
        }

        public string Title { get; set; }
        public string[] Content { get; set; }
        public string FineContent { get; set; }
        public List<SingleElementCellViewModel> ContentList { get; set; }
        public bool HasContent { get; set; }
        public bool HasFineContent { get; set; }
        public int? SortOrder { get; set; }


        /// <summary>
        /// Null content gives an empty list, which makes HasContent false. Each line is passed as
        /// both constructor arguments of its cell.
        /// </summary>
        private List<SingleElementCellViewModel> CreateContentList(string[] content)
        {
            var contentList = new List<SingleElementCellViewModel>();

            if (content == null)
            {
                return contentList;
            }

            foreach (var t in content)
            {
                contentList.Add(new SingleElementCellViewModel(t, t));
            }

            return contentList;
        }
    }
}
