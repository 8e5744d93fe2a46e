/*
 * Turns the shifting behaviour of a BottomNavigationView's menu on or off by writing its private
 * "mShiftingMode" field through Java reflection. It then re-applies each item's checked state and
 * asks the menu view to rebuild so the change shows. Any failure is logged and swallowed.
 */
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Java.Lang.Reflect;
using ZalvaTo.Lib.Core.Helpers;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class BottomNavigationViewExtensions
    {
        private static readonly string TAG = typeof(BottomNavigationViewExtensions).Name;

        public static void SetShiftMode(this BottomNavigationView bottomNavigationView, bool enableShiftMode, bool enableItemShiftMode)
        {
            try
            {
                // The menu view is expected as the first child. If it is not one, the method
                // returns without changing anything.
                if (!(bottomNavigationView.GetChildAt(0) is BottomNavigationMenuView bottomNavigationMenuView)) return;

                Field field = bottomNavigationMenuView.Class.GetDeclaredField("mShiftingMode");

                field.Accessible = true;
                // The field is made accessible only around the write and then restored, and the
                // Java field handle is disposed of once done.
                field.SetBoolean(bottomNavigationMenuView, enableShiftMode);
                field.Accessible = false;
                field.Dispose();

                for (var i = 0; i < bottomNavigationMenuView.ChildCount; i++)
                {
                    if (!(bottomNavigationMenuView.GetChildAt(i) is BottomNavigationItemView itemView)) continue;
                    // Setting each item's checked state again from its menu data makes the item
                    // views redraw with the new mode.
                    itemView.SetChecked(itemView.ItemData.IsChecked);
                }

                bottomNavigationMenuView.UpdateMenuView();
            }
            catch (System.Exception ex)
            {
                // Any reflection error ends here, such as the field being absent. Steps done
                // before the failing one stay applied.
                Logger.Error(TAG, $"{nameof(SetShiftMode)}() Failed: ", ex);
            }
        }
    }
}
