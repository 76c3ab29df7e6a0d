/*
 * Manages sessions by SessionId: creating, closing, and preparing or destroying their execution
 * contexts.
 */
using System;
namespace ZalneZa.Common.Application {
	public interface ISessionFactory {
		void CreateSession(SessionId id);
		void PrepareExecutionContext(SessionId id);
		void DestroyExecutionContext(SessionId id);
		IDisposable WithoutContext();
		void CloseSession(SessionId id);
	}
}
