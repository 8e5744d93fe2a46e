/*
 * Activation status card states; Unknown is the zero value, so an unset field reads as Unknown.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ActivationLaunchPointStatusCard
    {
        Unknown,
        SingleOrMultipleOrdersDelivered,
        MultipleOrdersSomeDelivered,
        AnyDeviceActivationInProgressOrAdditionalDevicesAwaitingActivationInOneOrder,
        NotApplicable,
        NoSpaceToDisplay,
        NoPresentActivationInputs
    }
}
