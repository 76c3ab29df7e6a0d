using System;
using System.Runtime.Serialization;

using ZalneZa.Repository.Common.Exceptions;


namespace ZalneZa.Repository.Metadata.Exceptions
{
    #region 2706-2710    

    /// <summary>
	/// Class factory factory already set.
	/// </summary>
	[Serializable]
	public sealed class ClassFactoryAlreadySetException : RepositoryException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClassFactoryAlreadySetException"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="factory">The factory.</param>
		public ClassFactoryAlreadySetException(Type type, object factory)
			: base(type, 2709, Resources.Strings_Exceptions.Exp_Tree_ClassFactoryAlreadySetException, factory.GetType().FullName)
		{
		}

		#region serialization
		/// <summary>
		/// Private is enough because the class is sealed. The formatter finds this constructor by
		/// reflection when the exception is deserialized, and without it deserialization would
		/// throw.
		/// </summary>
		private ClassFactoryAlreadySetException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
        #endregion
	}
    #endregion
}
