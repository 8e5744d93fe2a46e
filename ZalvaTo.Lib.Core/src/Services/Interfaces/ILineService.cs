/*
 * Renames a line by setting its nickname.
 */
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface ILineService
    {
        Task UpdateLineNickname(string lineId, string nickname);
    }
}
