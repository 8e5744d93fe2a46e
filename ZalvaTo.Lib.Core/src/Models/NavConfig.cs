/*
 * Holds the list of navigation elements, which stays null until assigned.
 */
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Models
{
	public class NavConfig
    {
		public List<NavElement> NavElements { get; set; }
    }
}
