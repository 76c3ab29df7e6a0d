using System;
using PostSharp.Aspects;
using ZalneZa.Log;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Logs every operation of the class it marks, as <see cref="LogMethodCallAttribute"/> does (PostSharp stand-in: not woven here).
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LoggedAttribute : LogMethodCallAttribute
    {
    }

    /// <summary>
    /// Hands a failed operation's exception to the client as a fault about the object it concerns (PostSharp stand-in: not woven here).
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ObjectFaultExceptionTransformerAttribute : OnExceptionAspect
    {
    }

    /// <summary>
    /// Hands a failed operation's exception to the client as a fault about the value it concerns (PostSharp stand-in: not woven here).
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ValueFaultExceptionTransformerAttribute : OnExceptionAspect
    {
    }

    /// <summary>
    /// Marks the repository operations that a remote client reaches (PostSharp stand-in: not woven here).
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RepositoryRemotingAspectAttribute : OnMethodBoundaryAspect
    {
    }
}
