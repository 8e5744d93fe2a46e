namespace ZalvaTo.PCI.Core.Managers.Interfaces
{
	/// <summary>
	/// Provides an interface for a class to handle PCI Disposables
	/// </summary>
	public interface IPCIDiposeManager
	{

		/// <summary>
		/// Handle a PCI disposable to stay in the weak reference list
		/// </summary>
		/// <param name="disposable">The PCI disposable to track.</param>
		void ListenForPCIDisposable(IPCIDisposable disposable);

		/// <summary>
		/// Iterate through all disposables to get rid of any PCI component that was created automatically by ReactiveUI and Ninject
		/// </summary>
		void DisposeOfAllPCI();
	}
}
