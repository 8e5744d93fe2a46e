/*
 * Handles navigation to an embedded nav element, given the embedded nav config it belongs to.
 */
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Presenter.Interfaces
{
    public interface IHandleSubElement
    {
        void HandleSubElement(EmbeddedNavConfigDTO navConfig, EmbeddedNavElement destination);
    }
}
