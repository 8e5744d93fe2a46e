using System;
using System.Collections.Generic;
using ZalvaTo.PCI.Core.Managers.Interfaces;

namespace ZalvaTo.PCI.Core.Managers
{
	/// <summary>
	/// Handles list of PCIDisposables to maintain a weak list of all PCI disposables, so that disposing PCI variables is more flexible
	/// </summary>
	public class PCIDisposeManager:IPCIDiposeManager
	{
		public void ListenForPCIDisposable(IPCIDisposable disposable)
		{
			// Weak references let collected view models be freed without first unregistering here.
			var weakRef = new WeakReference<IPCIDisposable>(disposable);
			_disposableInstances.Add(weakRef);
		}

		private List<WeakReference
		<IPCIDisposable>> _disposableInstances = new List<WeakReference<IPCIDisposable>>();

		public void DisposeOfAllPCI()
		{
			_disposableInstances.ForEach(weakDisposable => 
			{
				// A target already collected is skipped, so later entries are still
				// disposed.
				if (weakDisposable.TryGetTarget(out var target))
				{
					target.DisposeOfPCI();
				}
			
			});

		}

	}

}
