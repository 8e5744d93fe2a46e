/*
 * Shows an action sheet from its model, with an optional completion callback that defaults to
 * null.
 */
using ZalvaTo.Lib.Core.Models;
using System;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IActionSheetHandler
    {
        void DisplayActionSheet(ActionSheetModel actionSheetModel, Action completionHandler = null);
    }
}
