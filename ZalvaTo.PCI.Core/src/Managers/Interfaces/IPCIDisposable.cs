namespace ZalvaTo.PCI.Core.Managers.Interfaces
{
	/// <summary>
	/// Provides interface for objects that need to be disposed of
	/// </summary>
	public interface IPCIDisposable
	{
		/// <summary>
		/// Called by the dispose manager to clear card data held by the implementer.
		/// </summary>
		void DisposeOfPCI();
	}
}
