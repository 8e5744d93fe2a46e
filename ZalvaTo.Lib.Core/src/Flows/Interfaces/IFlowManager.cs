/*
 * Starts a flow by type, or starts one and returns a task that yields that flow.
 */
using ZalvaTo.Lib.Core.Enums;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Flows.Interfaces
{
    public interface IFlowManager
    {
        void StartFlow<TFlow>() where TFlow : IFlow;

        Task<TFlow> StartFlowForResult<TFlow>() where TFlow : IFlow;
    }
}
