using System;

namespace EvroLix.Application
{
    /// <summary>
    /// The native client's functions that the managed code reaches (the native side implements it
    /// and hands it to ManagedCallbacks.Init).
    /// </summary>
    public interface INativeCallback
    {
        IntPtr GetNativeSession();
        IntPtr GetNativeListManager();
    }
}
