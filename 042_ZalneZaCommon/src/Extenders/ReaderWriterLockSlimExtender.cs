/*
 * Wraps entering and leaving a ReaderWriterLockSlim in IDisposable objects so that a lock can be
 * held for the span of a using block. Each extension method builds a private struct whose
 * constructor enters one lock mode and whose Dispose exits that same mode. The caller must
 * therefore dispose the returned object once, on the same thread that entered the lock, because
 * ReaderWriterLockSlim ties each lock to the thread that holds it.
 */
using System;
using System.Threading;

namespace ZalneZa.Common.Extenders
{
	public static class ReaderWriterLockSlimExtender
	{
		public static IDisposable ReadLock(this ReaderWriterLockSlim readerWriterLock)
		{
			return new ReadLockHelper(readerWriterLock);
		}

		public static IDisposable UpgradeableReadLock(this ReaderWriterLockSlim readerWriterLock)
		{
			return new UpgradeableReadLockHelper(readerWriterLock);
		}

		public static IDisposable WriteLock(this ReaderWriterLockSlim readerWriterLock)
		{
			return new WriteLockHelper(readerWriterLock);
		}

		#region Helper Structs

		private struct ReadLockHelper : IDisposable
		{
			private readonly ReaderWriterLockSlim _readerWriterLock;

			public ReadLockHelper(ReaderWriterLockSlim readerWriterLock)
			{
				// The lock is entered before the field is set, so if EnterReadLock throws, no
				// helper reaches the caller and no matching exit can run.
				readerWriterLock.EnterReadLock();
				_readerWriterLock = readerWriterLock;
			}

			public void Dispose()
			{
				_readerWriterLock.ExitReadLock();
			}
		}

		private struct UpgradeableReadLockHelper : IDisposable
		{
			private readonly ReaderWriterLockSlim _readerWriterLock;

			public UpgradeableReadLockHelper(ReaderWriterLockSlim readerWriterLock)
			{
				readerWriterLock.EnterUpgradeableReadLock();
				_readerWriterLock = readerWriterLock;
			}

			public void Dispose()
			{
				_readerWriterLock.ExitUpgradeableReadLock();
			}
		}

		private struct WriteLockHelper : IDisposable
		{
			private readonly ReaderWriterLockSlim _readerWriterLock;

			public WriteLockHelper(ReaderWriterLockSlim readerWriterLock)
			{
				readerWriterLock.EnterWriteLock();
				_readerWriterLock = readerWriterLock;
			}

			public void Dispose()
			{
				_readerWriterLock.ExitWriteLock();
			}
		}

		#endregion
	}
}
