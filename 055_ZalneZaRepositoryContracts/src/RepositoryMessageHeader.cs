using System;
using System.Xml;

using ZalneZa.Common;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Contracts
{
	/// <summary>
	/// Contains additional information required to process a repository message.
	/// </summary>
	public sealed class RepositoryMessageHeader
	{
		/// <summary>
		/// Gets or sets the descriptor of the client user.
		/// </summary>
		public UserDescriptor User { get; set; }

		/// <summary>
		/// Gets or sets the reference number of a transaction in which a repository request
		/// is performed.
		/// </summary>
		public ObjectId Transaction { get; set; }

		/// <summary>
		/// Reads this instance from an XML.
		/// </summary>
		/// <param name="loader">
		/// An object to perform loading operations.
		/// </param>
		public void Read(XmlLoader loader)
		{
			// The Repository element is required. User and Transaction are optional and are read
			// only when present.
			if (!loader.SelectElement("Repository"))
			{
				throw new InvalidOperationException("The required message header section for Repository not found");
			}

			if (loader.SelectElement("User"))
			{
				string name;
				ObjectId id;
				ObjectId ssoId;
				ObjectId authObjectId;

				loader.ReadAttribute("Identity", out name);
				loader.ReadAttribute("Id", out id);
				loader.ReadAttribute("SsoId", out ssoId);
				loader.ReadAttribute("AuthorizationId", out authObjectId);

				// Closes the User element before Transaction is looked up, so that lookup runs at
				// the Repository level.
				loader.UnselectElement();

				User = new UserDescriptor(name, id, ssoId, authObjectId);
			}

			if (loader.SelectElement("Transaction"))
			{
				// Transaction is assigned only through the callback; when the element is absent,
				// the current value is kept.
				loader.ReadAttribute<ObjectId>("Id", value => Transaction = value);

				loader.UnselectElement();
			}

			// Closes the Repository element selected at the start; each select must be paired with
			// an unselect.
			loader.UnselectElement();
		}

		/// <summary>
		/// Writes this instance to the specified message XML writer.
		/// </summary>
		/// <param name="writer">An XML writer to write into.</param>
		public void Write(XmlDictionaryWriter writer)
		{
			writer.WriteStartElement("Repository");

			if (User != null)
			{
				writer.WriteStartElement("User");
				writer.WriteAttributeString("Identity", User.Name);
				writer.WriteAttributeString("Id", User.Id.ToString());
				// SsoId is written only when set. Id and AuthorizationId are always written.
				if (User.SsoId != null)
				{
					writer.WriteAttributeString("SsoId", User.SsoId.ToString());
				}

				writer.WriteAttributeString("AuthorizationId", User.AuthObjId.ToString());
				writer.WriteEndElement();
			}

			// A null Transaction writes no element, and Read then leaves Transaction unchanged.
			if (Transaction != null)
			{
				writer.WriteStartElement("Transaction");
				writer.WriteAttributeString("Id", Transaction.ToString());
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
}
