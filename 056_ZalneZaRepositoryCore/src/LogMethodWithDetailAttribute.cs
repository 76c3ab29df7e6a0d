using System;
using ZalneZa.Log;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// An aspect that logs a repository operation with its arguments on entry and its result on success,
    /// as <see cref="LogMethodCallAttribute"/> does (PostSharp stand-in: not woven here).
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class LogMethodWithDetailAttribute : LogMethodCallAttribute
    {
    }
}
