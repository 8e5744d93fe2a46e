/*
 * Turns a navigation element into the fragment to show for it by switching on the element's item
 * type and calling the matching fragment class's static NewInstance factory.
 */
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Factories.Interfaces;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Factories
{
    public class ScreenFactory : IScreenFactory
    {
        #region IScreenFactory
        
        /// <summary>
        /// Nav item types not handled below produce null, so callers must cope with a missing
        /// fragment.
        /// </summary>
        public Fragment CreateFragment(NavElement navElement)
        {
            // Starting at null lets a type with no case fall through the switch unchanged to the
            // return.
            Fragment fragment = null;
            
            // Only the item type is read, so a null navElement throws here, and no other data from
            // the element reaches the created fragment.
            switch (navElement.ItemType)
            {
                case NavItemType.Activity:
                    fragment = AccountActivityFragment.NewInstance();
                    break;
                
                case NavItemType.Billing:
                    fragment = BillingFragment.NewInstance();
                    break;
                
                case NavItemType.Support:
                    fragment = SupportFragment.NewInstance();
                    break;
                
                case NavItemType.Settings:
                    fragment = SettingsFragment.NewInstance();
                    break;
            }

            return fragment;
        }

        #endregion
    }
}
