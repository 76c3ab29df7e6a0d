/*
 * Serializable pair of tablespace sizes, with a default maximum of 0 and a default initial size of
 * 50.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Schema.Oracle
{
	[DataContract]
	public class TablespaceSettings
	{
		public TablespaceSettings()
		{
			MaxTablespaceSize = 0;
			InitialTablespaceSize = 50;
		}

		[DataMember]
		public int MaxTablespaceSize { get; set; }

		[DataMember]
		public int InitialTablespaceSize { get; set; }
	}
}
