using System;
using System.Collections.Generic;
using System.ComponentModel;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// An alias added to the project's aliases.
	/// </summary>
	public sealed class DatabaseAliasEventArgs : AddedEventArgs<IDatabaseAlias>
	{
		public DatabaseAliasEventArgs(IDatabaseAlias alias) : base(alias) { }
	}

	/// <summary>
	/// Raised before an alias logs in; a handler may supply the missing login info and clear Cancel.
	/// </summary>
	public sealed class DatabaseAliasLoggingInEventArgs : CancelEventArgs
	{
		public DatabaseAliasLoggingInEventArgs(IDatabaseAlias alias, bool needLoginInfo)
		{
			DatabaseAlias = alias;
			NeedLoginInfo = needLoginInfo;
		}

		public IDatabaseAlias DatabaseAlias { get; private set; }
		public bool NeedLoginInfo { get; private set; }
	}

	/// <summary>
	/// Raised after an alias logged in, with the calculations that failed to create on it.
	/// </summary>
	public sealed class DatabaseAliasLoggedInEventArgs : EventArgs
	{
		public DatabaseAliasLoggedInEventArgs(IDatabaseAlias alias, bool calculationsFailed, List<string> failedCalculations, bool certificateChanged)
		{
			DatabaseAlias = alias;
			CalculationsFailed = calculationsFailed;
			FailedCalculations = failedCalculations;
			CertificateChanged = certificateChanged;
		}

		public IDatabaseAlias DatabaseAlias { get; private set; }
		public bool CalculationsFailed { get; private set; }
		public List<string> FailedCalculations { get; private set; }
		public bool CertificateChanged { get; private set; }
		// Whether the SAP variables of the alias failed to initialize at login (the panes (193) report it); no driver reports it here.
		public bool SapVariableFailures { get; private set; }
	}

	/// <summary>
	/// Raised when an alias could not log in: the kind of error and its message.
	/// </summary>
	public sealed class DatabaseAliasLoggedInFailedEventArgs : EventArgs
	{
		public enum LogInErrorType
		{
			Exception,
			ProviderError,
			ProviderNotFound,
			EmptyDatabaseName,
			NotEnoughLoginInfo,
			BadLoginInfo,
			Warning,
			EmptyDBName = EmptyDatabaseName
		}

		public DatabaseAliasLoggedInFailedEventArgs(IDatabaseAlias alias, LogInErrorType error)
			: this(alias, error, null)
		{
		}

		public DatabaseAliasLoggedInFailedEventArgs(IDatabaseAlias alias, LogInErrorType error, string errorMessage)
		{
			DatabaseAlias = alias;
			Error = error;
			ErrorMessage = errorMessage;
		}

		public IDatabaseAlias DatabaseAlias { get; private set; }
		public LogInErrorType Error { get; private set; }
		public string ErrorMessage { get; private set; }
	}

	/// <summary>
	/// Raised before an alias logs out; a handler may cancel it.
	/// </summary>
	public sealed class DatabaseAliasLoggingOutEventArgs : CancelEventArgs
	{
		public DatabaseAliasLoggingOutEventArgs(IDatabaseAlias alias) { DatabaseAlias = alias; }
		public IDatabaseAlias DatabaseAlias { get; private set; }
	}
}
