using ZalvaTo.Lib.Core.Enums;
using System;

namespace ZalvaTo.Lib.Core.Attributes
{
    /// <summary>
    /// This attribute should be added to all view models so that it is easy to map them to actions on the server
    /// (given the target identifier and the current view model)
    /// </summary>
    public class PresentationIdentifierAttribute : Attribute
    {
        /// <summary>
        /// Navigation item type that maps a view model to server actions.
        /// </summary>
        public NavItemType NavigationItemType { get; }

        public PresentationIdentifierAttribute(NavItemType navigationItemType)
        {
            NavigationItemType = navigationItemType;
        }
    }

}
