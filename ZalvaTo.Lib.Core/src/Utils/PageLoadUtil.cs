/*
 * Looks up the maintenance entry for one page key in a list, returning null when the list is null
 * or holds no match.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class PageLoadUtil
    {
        public static PagesUnderMaintenance DetermineIfPageIsUnderMaintenance(MaintenancePageKey maintenancePagesKey, List<PagesUnderMaintenance> PagesUnderMaintenanceListInAccountManager)
        {
            PagesUnderMaintenance isMaintenancePageRespone = null;

            if (PagesUnderMaintenanceListInAccountManager != null)
            {
                // The loop does not stop at a match, so with duplicate entries for a key the last
                // one is returned.
                foreach (var iter in PagesUnderMaintenanceListInAccountManager)
                {
                    if (iter.PageName == maintenancePagesKey)
                    {
                        isMaintenancePageRespone = iter;
                    }
                }
            }
            return isMaintenancePageRespone;
        }
    }
}
