// Stand-in for AndHUD (AndroidHUD): keeps whether the loading overlay is up and its text, for the host to show.
using Android.Content;

namespace AndroidHUD
{
    public enum MaskType { None, Clear, Black }

    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        public bool IsShowing { get; private set; }
        public string Status { get; private set; }

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black)
        {
            Status = status;
            IsShowing = true;
        }

        public void Dismiss()
        {
            IsShowing = false;
            Status = null;
        }
    }
}
