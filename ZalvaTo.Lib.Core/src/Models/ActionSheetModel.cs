/*
 * Describes an action sheet: a title, a message and an ordered list of buttons, each with a label,
 * image name, type and an async press handler.
 */
using ZalvaTo.Lib.Core.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Models
{
    public class ActionSheetButton
    {
        public string ButtonTitle { get; set; }
        public string ButtonImageTitle { get; set; }
        public Func<Task> OnButtonPressed { get; set; }
        public ActionSheetButtonType ButtonType { get; set; }
    }

    public class ActionSheetModel
    {
        public string Title { get; set; }
        public string Message{ get; set; }
        public List<ActionSheetButton> Buttons { get; set; }
    }
}
