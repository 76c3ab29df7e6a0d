/*
 * Declares a memberless attribute, usable only as a presence marker.
 */
namespace ZalneZa.Service.Common.Proxy {
    using System.Runtime.CompilerServices;
    using System;

    /// <summary>
    /// Lacking AttributeUsage, it applies once to any target, inherited.
    /// </summary>
    public class AsyncOperationAttribute : Attribute {
    }
}
