/*
 * Signals that a repository registration with the given Name already exists, logged under
 * LogId.RepositoryRegistrationAlreadyExist (2106) by both public constructors; Name is carried
 * through serialization under the key "Name".
 */
using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Common.Exceptions
{
	[Serializable]
	public class RepositoryRegistrationAlreadyExistException : ObjectAlreadyExistException
	{
		/// <summary>
		/// Uses a fixed resource message, so the name is kept only in the Name property and is not
		/// handed to the base as an argument.
		/// </summary>
		public RepositoryRegistrationAlreadyExistException(Type type, string name)
			: base(type, LogId.RepositoryRegistrationAlreadyExist, Strings_Exceptions.Exp_DWCoreToolsCommonObjectStoreAlreadyExistException)
		{
			Name = name;
		}

		public RepositoryRegistrationAlreadyExistException(Type type, string name, string message, params object[] args)
			: base(type, LogId.RepositoryRegistrationAlreadyExist, message, args)
		{
			Name = name;
		}

		protected RepositoryRegistrationAlreadyExistException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			Name = info.GetString("Name");
		}

		public string Name { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Name", Name);
		}
	}
}
