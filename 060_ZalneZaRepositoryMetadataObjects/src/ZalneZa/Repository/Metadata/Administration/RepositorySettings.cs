/*
 * Exposes the repository-wide timeout settings held in a RepositoryDescriptor. LoadData reads the
 * descriptor from the repository service, and DoSave writes it back through the admin service.
 * Each path that brings in a descriptor (loading, saving or UpdateDescriptor) then pushes its
 * inactive-repository timeout to every repository the manager holds, so open repositories pick up
 * the new value.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Collections;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Administration
{
	internal class RepositorySettings : ClientObjectEx<ObjectId, RepositoryDescriptor>, IRepositorySettings
	{
		private readonly RepositoryManager _manager;

		internal RepositorySettings(RepositoryManager manager) : base(null, null, true)
		{
			_manager = manager;
		}

		public override ObjectId Id { get; set; }

		public TimeSpan InactiveRepositoryTimeout
		{
			get { return this.Data.InactiveRepositoryTimeout; }
			// Each setter hands SetValue a lambda that writes the descriptor field, along with the
			// new value and the current value, and leaves the change handling to the base class.
			set { SetValue(v => this.Data.InactiveRepositoryTimeout = v, value, this.Data.InactiveRepositoryTimeout); }
		}

		public TimeSpan InactiveRepositoryActivationTimeout
		{
			get { return this.Data.InactiveRepositoryActivationTimeout; }
			set { SetValue(v => this.Data.InactiveRepositoryActivationTimeout = v, value, this.Data.InactiveRepositoryActivationTimeout); }
		}

		public TimeSpan TransactionTimeout
		{
			get { return this.Data.TransactionTimeout; }
			set { SetValue(v => this.Data.TransactionTimeout = v, value, this.Data.TransactionTimeout); }
		}

		internal void UpdateDescriptor(RepositoryDescriptor descriptor)
		{
			this.Data = descriptor;
			// Data is replaced before the timers are changed, and HandleTimeoutChange logs its own
			// failures, so the new descriptor stays in place even if a timer update fails.
			HandleTimeoutChange(descriptor);
		}

		internal RepositoryDescriptor GetDescriptor()
		{
			return this.Data;
		}

		internal void Invalidate()
		{
			this.Data = null;
		}

		protected override void DoSave(RepositoryDescriptor contract, object context)
		{
			_manager.ProxyFactory.RepositoryServiceAdmin.UpdateRepositoryDescriptor(contract);

			HandleTimeoutChange(contract);
		}

		protected override RepositoryDescriptor LoadData()
		{
			var result = _manager.ProxyFactory.RepositoryService.GetRepositoryDescriptor();

			HandleTimeoutChange(result);

			return result;
		}

		/// <summary>
		/// An exception from any repository stops the loop and is logged with the timeout in
		/// milliseconds rather than thrown, so the repositories after the failing one keep their
		/// old timer.
		/// </summary>
		private void HandleTimeoutChange(RepositoryDescriptor contract)
		{
			try
			{
				foreach (Repository repository in _manager.Repositories)
				{
					repository.ChangeInactivityTimer(contract.InactiveRepositoryTimeout);
				}
			}
			catch (Exception ex)
			{
				ApplicationContext.Log.Error(GetType(), ex, "Failed to change inactive repositories timeout to {0}ms.", contract.InactiveRepositoryTimeout.TotalMilliseconds);
			}
		}
	}
}
