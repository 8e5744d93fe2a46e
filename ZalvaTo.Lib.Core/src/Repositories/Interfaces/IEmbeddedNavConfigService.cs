/*
 * Returns the embedded navigation format synchronously as a single DTO.
 */
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IEmbeddedNavConfigService
    {
        EmbeddedNavConfigDTO GetEmbeddedNavFormat();
    }
}
