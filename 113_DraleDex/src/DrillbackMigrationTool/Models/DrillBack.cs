/*
 * One link parsed from a message's HTML, holding its URL, label and type. The three DataMember
 * properties are the fields written when a list of these is serialized into DrillBackLink.
 */
using System.Runtime.Serialization;

namespace DraleDex.DrillbackMigrationTool.Models
{
	[DataContract(Namespace = "", IsReference = false)]
	public class DrillBack
	{
		private string _URL;
		private string _Label;
		private DrillBackType _TypeId;

		[DataMember]
		public string URL
		{
			get { return _URL; }
			set { _URL = value; }
		}

		[DataMember]
		public string Label
		{
			get { return _Label; }
			set { _Label = value; }
		}

		[DataMember]
		public DrillBackType TypeId
		{
			get { return _TypeId; }
			set { _TypeId = value; }
		}
	}
}
