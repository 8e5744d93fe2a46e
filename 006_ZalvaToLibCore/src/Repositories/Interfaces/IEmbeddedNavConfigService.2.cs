using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    /// <summary>
    /// Supplies the navigation layout bundled with the app.
    /// </summary>
    public interface IEmbeddedNavConfigService
    {
        EmbeddedNavConfigDTO GetEmbeddedNavFormat();
    }
}
