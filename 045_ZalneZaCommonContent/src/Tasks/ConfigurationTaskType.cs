namespace ZalneZa.Common.Content.Tasks
{
	using System.Runtime.Serialization;
	using Validation;
	using System;

	/// <summary>
	/// Represents a type of configuration task. This class cannot be inherited.
	/// </summary>
	[DataContract]
	public sealed class ConfigurationTaskType
	{
		/// <summary>
		/// Not a data member, so a deserialized instance carries no factory; only Id and Handler
		/// are restored.
		/// </summary>
		private Func<ConfigurationTaskType, ConfigurationTask> _factory;

		internal ConfigurationTaskType(string id, ApplicationRealm application, Func<ConfigurationTaskType, ConfigurationTask> factory)
		{
			ArgumentValidator.IsNotNullOrEmpty("id", id);

			ArgumentValidator.IsNotNull("application", application);
			ArgumentValidator.IsNotNull("factory", factory);

			this.Id = new ObjectId(id);
			// The handler is the application's Id, so KnownApplication resolves back to that
			// realm.
			this.Handler = application.Id;
			this._factory = factory;
		}

		/// <summary>
		/// Used for task types whose handler is an external component. Tasks of these types are
		/// always created as CustomTask.
		/// </summary>
		internal ConfigurationTaskType(ObjectId id, ObjectId externalComponent)
		{
			ArgumentValidator.IsNotNullOrEmpty("id", id);
			ArgumentValidator.IsNotNullOrEmpty("externalComponent", externalComponent);

			this.Id = id;
			this.Handler = externalComponent;
			this._factory = (type) => new CustomTask(type);
		}

		/// <summary>
		/// Gets the ID of the configuration task type.
		/// </summary>
		[DataMember]
		public ObjectId Id
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the ID of the component that will handle the tasks of this type.
		/// </summary>
		[DataMember]
		public ObjectId Handler
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets a value indicating whether the configuration task is part of the current SDK version. A
		/// value of <see langword="false"/> indicates that the task is likely to be provided by an application
		/// extension.
		/// </summary>
		public bool IsKnown
		{
			get { return this.KnownApplication != null; }
		}

		/// <summary>
		/// Gets the application that is known to provide support for the configuration task type. <see cref="ApplicationRealm"/>.<see cref="ApplicationRealm.Empty"/>
		/// if no known application exists.
		/// </summary>
		public ApplicationRealm KnownApplication
		{
			get { return ApplicationRealm.Get(this.Handler); }
		}

		internal ConfigurationTask CreateTask()
		{
			// Passes this instance so the created task knows its own type.
			return this._factory.Invoke(this);
		}

		/// <summary>
		/// Returns the identifier of the configuration task type.
		/// </summary>
		/// <returns>
		/// String that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return this.Id.ToString();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		public override bool Equals(object obj)
		{
			ConfigurationTaskType other = obj as ConfigurationTaskType;

			if (other == null)
			{
				return false;
			}

			return this.Id == other.Id && this.Handler == other.Handler;
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// Hashes on Id alone, which stays consistent with Equals: equal types share an Id,
			// while types differing only in Handler collide but still compare unequal.
			return this.Id.GetHashCode();
		}

		/// <summary>
		/// Determines whether two objects are equal.
		/// </summary>
		/// <returns>
		/// true if the first argument is equal to the second argument; otherwise, false.
		/// </returns>
		/// <param name="a">The first argument to compare.</param><param name="b">The second argument to compare.</param>
		public static bool operator ==(ConfigurationTaskType a, ConfigurationTaskType b)
		{
			// The null checks come before Equals because calling it on a null left operand would
			// throw; two nulls count as equal.
			if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
			{
				return true;
			}
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
			    return false;
			}
			return a.Equals(b);
		}

		/// <summary>
		/// Determines whether two objects are not equal.
		/// </summary>
		/// <returns>
		/// true if the first argument is not equal to the second argument; otherwise, false.
		/// </returns>
		/// <param name="a">The first argument to compare.</param><param name="b">The second argument to compare.</param>
		public static bool operator !=(ConfigurationTaskType a, ConfigurationTaskType b)
		{
			// Defined through == so the two operators can never disagree.
			return !(a == b);
		}
	}
}
