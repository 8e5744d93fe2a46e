/*
 * Resolves a flow from DependencyContainer and runs it. Errors are logged rather than thrown to
 * the caller.
 */
using ZalvaTo.Lib.Core.Container;
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Flows.Interfaces;
using ZalvaTo.Lib.Core.Helpers;

namespace ZalvaTo.Lib.Core.Flows.Base
{
    public class FlowManager : IFlowManager
    {
        private readonly string TAG = typeof(FlowManager).Name;

        public FlowManager()
        {
        }

        /// <summary>
        /// Starts the flow asynchronously.
        /// </summary>
        /// <typeparam name="TFlow">The type of the flow.</typeparam>
        public async void StartFlow<TFlow>() where TFlow : IFlow
        {
            try
            {
                await StartFlowForResult<TFlow>();
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "StartFlow StartFlow() : " + GetType().Name + " Failed: ", ex);
                Logger.Debug(TAG,
                    "StartFlow : " + GetType().Name + " threw an exception of type " + ex.GetType().Name + ".", ex);
            }
        }

        /// <summary>
        /// Starts the flow asynchronously and returns an instance of the flow..
        /// </summary>
        /// <typeparam name="TFlow">The type of the flow.</typeparam>
        /// <returns></returns>
        public async Task<TFlow> StartFlowForResult<TFlow>() where TFlow : IFlow
        {
            // Resolving the flow happens outside the try block, so a failure there reaches the
            // caller.
            TFlow flow = DependencyContainer.Get<TFlow>();

            try
            {
                await flow.ExecuteAsync();
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "StartFlowForResult StartFlowResult() : " + GetType().Name + " Failed: ", ex);
                Logger.Debug(TAG,
                    "StartFlowForResult: " + GetType().Name + " threw an exception of type " + ex.GetType().Name + ".",
                    ex);
            }

            // The flow is returned even after an exception, so the caller can check its Status.
            return flow;
        }
    }
}
