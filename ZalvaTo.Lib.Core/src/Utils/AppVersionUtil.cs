using System;
using System.Linq;

using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
	/// <summary>
	/// Util for comparing app versions
	/// </summary>
	public static class AppVersionUtil
	{
		/// <summary>
		/// Compares the major, then the minor and patch; for example "5.2.9" against a supported
		/// "5.2.10" is outdated.
		/// </summary>
		public static bool IsOutdated(string currentVersion, string supportedVersion)
		{
			var currentMajor = GetMajorVersion(currentVersion);
			var currentMinor = GetMinorVersion(currentVersion);

			var supportedMajor = GetMajorVersion(supportedVersion);
			var supportedMinor = GetMinorVersion(supportedVersion);
			
			var first = currentMajor < supportedMajor;
			var second = currentMajor == supportedMajor && currentMinor < supportedMinor;
			
			return first || second;
		}


		/// <summary>
		/// True only when the current version is strictly newer than the cached one; equal versions
		/// return false.
		/// </summary>
		public static bool IsUpdated(string currentVersion, string cachedVersion)
		{
			var currentMajor = GetMajorVersion(currentVersion);
			var currentMinor = GetMinorVersion(currentVersion);
			var cachedMajor = GetMajorVersion(cachedVersion);
			var cachedMinor = GetMinorVersion(cachedVersion);
			var first = currentMajor > cachedMajor;
			var second = currentMajor == cachedMajor && currentMinor > cachedMinor;

			return first || second;
		}

		/// <summary>
		/// A null, empty or invalid version counts as major 0, so it sorts below every real
		/// version.
		/// </summary>
		private static int GetMajorVersion(string version)
		{
			if (string.IsNullOrEmpty(version))
			{
				return 0;
			}

			var major = 0;

			var majorVersionString = version.Split(new[] { '.' }, 2).FirstOrDefault();

			if (!majorVersionString.IsValidMajorVersion())
			{
				return major;
			}

			int.TryParse(majorVersionString, out major);

			return major;

		}
		private static Version GetMinorVersion(string version)
		{
			if (string.IsNullOrEmpty(version))
			{
				return new Version(0, 0);
			}

			var minor = new Version(0, 0);

			// Splitting into at most two parts keeps everything after the first dot as the minor;
			// "5.2.10" gives "2.10", parsed as minor 2 and patch 10.
			var versionParts = version.Split(new[] { '.' }, 2);
			var minorVersionString = versionParts.Length != 2 ? string.Empty : versionParts.LastOrDefault();

			if (!minorVersionString.IsValidMinorVersion())
			{
				return minor;
			}

			Version.TryParse(minorVersionString, out minor);

			return minor;
		}
	}
}
