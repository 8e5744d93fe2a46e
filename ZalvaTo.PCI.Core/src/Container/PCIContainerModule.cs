/*
 * Registers the PCI client, managers, repository and service with the container, binding each
 * interface to one concrete class in singleton scope. All consumers therefore share one instance
 * of each, so the client's default headers, the dispose manager's weak-reference list and the
 * service's ToastMessage are shared by everyone who resolves them.
 */
using ZalvaTo.PCI.Core.Managers;
using ZalvaTo.PCI.Core.Services;
using ZalvaTo.PCI.Core.Managers.Interfaces;
using ZalvaTo.PCI.Core.Repositories;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.PCI.Core.Clients.Interfaces;
using ZalvaTo.PCI.Core.Clients;
using ZalvaTo.Lib.Core.Container;

namespace ZalvaTo.PCI.Core.Container {
	/// <summary>
	/// Installs the PCI services in the container.
	/// </summary>
	public class PCIContainerModule : BaseContainerModule {

		/// <summary>
		/// Load this instance.
		/// </summary>
		public override void Load () {
			Bind<IPCIAppClient>().To<PCIAppClient>().InSingletonScope();
			Bind<IPCIDiposeManager>().To<PCIDisposeManager>().InSingletonScope();
			Bind<IPCIResourceFileManager>().To<PCIResourceFileManager>().InSingletonScope();
			Bind<IMobilePaymentMethodRepository>().To<MobilePaymentMethodRepository>().InSingletonScope();
			Bind<IMobilePaymentMethodService>().To<MobilePaymentMethodService>().InSingletonScope();
		}

	}
}
