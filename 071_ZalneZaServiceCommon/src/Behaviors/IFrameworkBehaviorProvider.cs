using System.ServiceModel.Description;

namespace ZalneZa.Service.Common.Behaviors
{
    /// <summary>
    /// Creator of framework-aware endpoint behaviors for service consumption.
    /// </summary>
    public interface IFrameworkBehaviorProvider
    {
        /// <summary>Creates framework-aware endpoint behavior from given parameters.</summary>
        /// <param name="parameters">Parameters that describe how to invoke the behavior.</param>
        /// <returns>Endpoint behavior object.</returns>
        IEndpointBehavior CreateBehavior(FrameworkBehaviorParameters parameters);
    }
}
