using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    [DataContract]
    public struct EmbeddedNavElement
    {
		/// <summary>
		/// Struct, so copies are independent; the JSON keys are capitalized, unlike most payloads
		/// here.
		/// </summary>
		[JsonProperty("SubNavTypes")]
		public List<NavItemType> SubNavTypes { get; set; }

		[JsonProperty("NavType")]
		public string ItemTypeInternal { get; set; }
		/// <summary>
		/// Parsed on every read; an unmatched or null NavType gives the enum's default value, since
		/// TryParse overwrites itemType on failure.
		/// </summary>
		public NavItemType ItemType
		{
			get
			{
				var itemType = NavItemType.Unknown;
				System.Enum.TryParse(ItemTypeInternal, out itemType);

				return itemType;
			}
		}

		[JsonProperty("NavName")]
		public string PrettyPrintName { get; set; }

		[JsonProperty("IsSubPage")]
		public bool IsSubPage { get; set; }
    }
}
