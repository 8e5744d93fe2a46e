/*
 * Reads an embedded JavaScript resource through the shared resource file manager, passing the full
 * resource name along with its own type.
 */
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.PCI.Core.Managers.Interfaces;
namespace ZalvaTo.PCI.Core.Managers
{

    /// <summary>
    /// Handles retrieving resource files from the app.
    /// </summary>
    public class PCIResourceFileManager : IPCIResourceFileManager
    {
        private readonly IResourceFileManager _resourceFileManager;

        public PCIResourceFileManager(IResourceFileManager resourceFileManager)
        {
            _resourceFileManager = resourceFileManager;
        }

        /// <summary>
        /// The property calls the resource manager again on every access, since nothing is cached
        /// in this class.
        /// </summary>
        public string ChaseEncryptionJSContent => _resourceFileManager.GetResourceFileContent(
            "ZalvaTo.PCI.Core.Resources.ChasePaymentTechEncryption.js",
            typeof(PCIResourceFileManager));

    }
}
