/*
 * Presentation style. Modal, not Default, is value 0.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PresentationMode
    {
        Modal,
        Default,
        Root
    }
}
