/*
 * Exception for a language import whose data belongs to a different project. It carries the fixed
 * id 2904 and the matching resource message, and has a deserialization constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZalneZa.Repository.Resources;


namespace ZalneZa.Repository.Common.Exceptions {

	[Serializable]
	public class ManageLanguagesImportWrongProjectException : ManageLanguagesException {

		public ManageLanguagesImportWrongProjectException(Type type) : base(type, 2904, Strings_Exceptions.Exp_ManageLanguages_WrongProject) { }

		protected ManageLanguagesImportWrongProjectException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
