namespace ZalneZa.Repository.Common.Exceptions
{
	using System;
	using System.Runtime.Serialization;
	using ZalneZa.Common;

	/// <summary>
	/// <see cref="RepositoryException"/>
	/// </summary>
	[Serializable()]
	public class RepositoryActivationException : RepositoryException
	{
		#region [ Constructors ]
		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryActivationException"/> class.
		/// </summary>
		/// <param name="type">The <see cref="Type"/>.</param>
		/// <param name="registrationID">The registration ID.</param>
		public RepositoryActivationException(Type type, ObjectId registrationID)
			:base(type, "Repository registration with id='{0}' is not activated on server.", registrationID)
		{
		}

		/// <summary>
		/// Serializable constructor.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/>.</param>
		/// <param name="context">The <see cref="StreamingContext"/>.</param>
		protected RepositoryActivationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		#endregion
	}
}
