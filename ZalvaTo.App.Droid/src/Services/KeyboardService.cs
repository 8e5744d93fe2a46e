/*
 * Android IKeyboardService whose Hide method returns without doing anything.
 */
using ZalvaTo.Lib.Core.Services.Interfaces;

namespace ZalvaTo.App.Droid.Services
{
    public class KeyboardService : IKeyboardService
    {
		public void Hide()
		{
		}
    }
}
