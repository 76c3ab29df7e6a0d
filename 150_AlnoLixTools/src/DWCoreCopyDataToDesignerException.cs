/*
 * Declares the serializable exceptions raised when copying data to the designer fails. Each one
 * passes a fixed error number and a message from the resource strings to DWCoreException.
 */
using System;

namespace AlnoLix.Tools
{
	[Serializable]
	public class DWCoreCopyDataToDesignerException : DWCoreException
	{
		/// <summary>
		/// The general case uses number 2700; the specific subclasses below use 2701 to 2705.
		/// </summary>
		public DWCoreCopyDataToDesignerException(String message)
			: base(2700, message)
		{}
		/// <summary>
		/// These constructors are protected so that only subclasses can pick an error number other
		/// than 2700.
		/// </summary>
		protected DWCoreCopyDataToDesignerException(Int32 errorNumber, String message)
			: base(errorNumber, message)
		{}
		protected DWCoreCopyDataToDesignerException(Int32 errorNumber, String message, params Object[] args)
			: base(errorNumber, message, args)
		{}
	}

	[Serializable]
	public class DWCoreCopyDataToDesignerNoDatabaseConnectedException : DWCoreCopyDataToDesignerException
	{
		public DWCoreCopyDataToDesignerNoDatabaseConnectedException()
			: base(2701, Resource.Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_NoDatabaseConnected)
		{}
	}

	[Serializable]
	public class DWCoreCopyDataToDesignerSourceDataNotSetException : DWCoreCopyDataToDesignerException
	{
		public DWCoreCopyDataToDesignerSourceDataNotSetException()
			: base(2702, Resource.Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_NoSourceDataSet)
		{}
	}

	[Serializable]
	public class DWCoreCopyDataToDesignerWrongSourcedataVersionException : DWCoreCopyDataToDesignerException
	{
		public DWCoreCopyDataToDesignerWrongSourcedataVersionException()
			: base(2703, Resource.Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_WrongSourceDataFileVersion)
		{}
	}

	[Serializable]
	public class DWCoreCopyDataToDesignerSourceDataNoFoundException : DWCoreCopyDataToDesignerException
	{
		/// <summary>
		/// The name of the missing source data is handed to the base as an extra argument alongside
		/// the message; the target-data exception below does the same with its target name.
		/// </summary>
		public DWCoreCopyDataToDesignerSourceDataNoFoundException(String sourceData)
			: base(2704, Resource.Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_SourceDataNotFound, sourceData)
		{}
	}

	[Serializable]
	public class DWCoreCopyDataToDesignerTargetDataNoFoundException : DWCoreCopyDataToDesignerException
	{
		public DWCoreCopyDataToDesignerTargetDataNoFoundException(String targetData)
			: base(2705, Resource.Strings_Exceptions.Exp_DWCoreCopyDataToDesignerException_TargetDataNotFound, targetData)
		{}
	}
}
