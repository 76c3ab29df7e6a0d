/*
 * Disposable wrapper exposing only a schema refresh on a command builder.
 */
using System;

namespace AlnoLix.ServerAPI.Provider
{
	public interface ICommandBuilderProxy : IDisposable
	{
        /// <summary>
        /// RefreshSchema
        /// </summary>
        void RefreshSchema();
    }
}
