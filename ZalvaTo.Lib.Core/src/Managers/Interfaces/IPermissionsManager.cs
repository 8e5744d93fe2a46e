/*
 * Handles phone and location runtime permissions and keeps two settable flags, one for whether the
 * context prompts view has already shown and one for a "don't ask again" choice.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IPermissionsManager
    {
        bool PermissionsContextPromptsViewAlreadyDisplayed { get; set; }

        bool UserOptedForDontAskAgainPermissionsPrompts { get; set; }

        void HandlePhoneAndLocationRunTimePermissions();

        /// <summary>
        /// Both status queries take permissionRequestDisplayed, which defaults to false when
        /// omitted.
        /// </summary>
        PermissionStatus GetLocationPermissionStatus(bool permissionRequestDisplayed = false);

        PermissionStatus GetPhonePermissionStatus(bool permissionRequestDisplayed = false);
    }
}
