// Stand-in for PostSharp's aspect types (PostSharp.Aspects), the members the parts call. No weaver runs here:
// OnEntry, OnSuccess and OnException are never woven into the methods an aspect marks, so an aspect is a plain
// attribute, and its methods run only when a caller hands them a MethodExecutionArgs itself.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    /// <summary>An aspect whose methods belong at the entry, the successful end and the failure of a method.</summary>
    [Serializable]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnSuccess(MethodExecutionArgs args)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    /// <summary>An aspect whose method belongs at the failure of a method.</summary>
    [Serializable]
    public abstract class OnExceptionAspect : Attribute
    {
        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    /// <summary>One execution of a method, as an aspect sees it.</summary>
    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(object instance, object[] arguments)
        {
            Instance = instance;
            Arguments = arguments;
        }

        public object Instance { get; private set; }

        public object[] Arguments { get; private set; }

        public MethodBase Method { get; set; }

        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }

        /// <summary>What the method does after the aspect: Default and ThrowException rethrow, Return returns ReturnValue.</summary>
        public FlowBehavior FlowBehavior { get; set; }
    }

    public enum FlowBehavior
    {
        Default,
        ThrowException,
        Return
    }
}
