/*
 * Updates a line's nickname by line id.
 */
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface ILineRepository
    {
        Task UpdateLineNickname(string lineId, string nickname);
    }
}
