/*
 * Exposes the contents of a JavaScript encryption resource as one string.
 */
namespace ZalvaTo.PCI.Core.Managers.Interfaces
{
    public interface IPCIResourceFileManager
    {
        string ChaseEncryptionJSContent { get; }

    }
}
