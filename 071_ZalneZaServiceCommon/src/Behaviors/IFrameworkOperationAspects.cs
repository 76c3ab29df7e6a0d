namespace ZalneZa.Service.Common.Behaviors
{
    /// <summary>
    /// Framework aspects.
    /// </summary>
    public interface IFrameworkOperationAspects
    {
        /// <summary>
        /// Method that occurs before a service invocation. It is called on the server-side.
        /// </summary>
        /// <param name="parameters">Service behavior parameters.</param>
        void BeforeServerOperation(FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Method that occurs after a service invocation. It is called on the server-side.
        /// </summary>
        /// <param name="parameters">Service behavior parameters.</param>
        void AfterServerOperation(FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Method that occurs before service invocation. It is called on the client-side.
        /// </summary>
        /// <param name="parameters">Service behavior parameters.</param>
        void BeforeClientOperation(FrameworkBehaviorParameters parameters);

        /// <summary>
        /// Method that occurs after service invocation. It is called on the client-side.
        /// </summary>
        /// <param name="parameters">Service behavior parameters.</param>
        void AfterClientOperation(FrameworkBehaviorParameters parameters);
    }
}
