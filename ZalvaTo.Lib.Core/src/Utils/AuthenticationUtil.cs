using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Providers;

namespace ZalvaTo.Lib.Core.Utils
{
	/// <summary>
	/// Util for managing user authentication and management
	/// </summary>
	public static class AuthenticationUtil
	{
		/// <summary>
		/// Only the UniqueAuth status counts as success; a null authentication is false.
		/// </summary>
		public static bool IsSuccessfulAuthentication(Authentication authentication) =>
			authentication?.Status == AuthenticationStatusTypes.UniqueAuth;
	}
}
