using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ZalvaTo.PCI.Core.Extensions
{
    public static class SecureStringExtensions
    {

        /// <summary>
        /// Removes global alloc of pinned string memory on Android (to remove cc number stored on android device as string due to Javascript)
        /// </summary>

        public static string DecryptString(this SecureString secureString)
        {
            IntPtr unmanagedString = IntPtr.Zero;

            try
            {
                // Copies the secure string into unmanaged memory so it can be read as a normal
                // string.
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // Runs even if the read throws; zeroing a null pointer is skipped, so a failed
                // allocation is fine. The returned managed string itself is not cleared.
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }

        }

    }
}
