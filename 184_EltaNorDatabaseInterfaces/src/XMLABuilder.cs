using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace EltaNor.DatabaseInterfaces
{
	/// <summary>
	/// Builds the XMLA write-cells command that writes a value or a note into one cell, deletes
	/// them, or spreads a value over a tuple (FillWritebackCommand). The command names the cube,
	/// the cell's members in order and the options set on the builder.
	/// </summary>
	public class XMLABuilder
	{
		public string Cube { get; set; }

		public IList<string> CellMembers { get; set; }

		public string Value { get; set; }

		public bool ValueDelete { get; set; }

		public string Note { get; set; }

		public bool NoteDelete { get; set; }

		public bool ForceSplashingOptions { get; set; }

		public bool DoNotDeleteOnZero { get; set; }

		private WritecellsDistribution? distribution;
		private IList<string> sourceMembers;

		/// <summary>
		/// Takes a spreading write: its distribution, the target tuple, the source tuple the
		/// distribution reads (may be null) and the value. False when there is no target tuple.
		/// </summary>
		public bool FillWritebackCommand(WritecellsDistribution distribution, IList<string> destinationTuple,
			IList<string> sourceTuple, object value)
		{
			if (destinationTuple == null || destinationTuple.Count == 0)
			{
				return false;
			}
			this.distribution = distribution;
			CellMembers = destinationTuple;
			sourceMembers = sourceTuple;
			Value = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
			return true;
		}

		/// <summary>
		/// The command text, e.g. &lt;WriteCells Cube="Sales"&gt;&lt;Cell&gt;&lt;Member&gt;[Time].[2010]&lt;/Member&gt;...&lt;Value&gt;12&lt;/Value&gt;&lt;/Cell&gt;&lt;/WriteCells&gt;.
		/// </summary>
		public string XMLACommand
		{
			get
			{
				XElement cell = new XElement("Cell", Members("Member", CellMembers));
				if (ValueDelete)
					cell.Add(new XElement("DeleteValue"));
				else if (Value != null)
					cell.Add(new XElement("Value", Value));
				if (NoteDelete)
					cell.Add(new XElement("DeleteNote"));
				else if (Note != null)
					cell.Add(new XElement("Note", Note));

				XElement command = new XElement("WriteCells", new XAttribute("Cube", Cube ?? string.Empty));
				if (distribution.HasValue)
					command.Add(new XAttribute("Distribution", distribution.Value));
				if (ForceSplashingOptions)
					command.Add(new XAttribute("ForceSplashingOptions", true));
				if (DoNotDeleteOnZero)
					command.Add(new XAttribute("DoNotDeleteOnZero", true));
				if (sourceMembers != null && sourceMembers.Count > 0)
					command.Add(new XElement("Source", Members("Member", sourceMembers)));
				command.Add(cell);
				return command.ToString(SaveOptions.DisableFormatting);
			}
		}

		private static IEnumerable<XElement> Members(string name, IList<string> members)
		{
			if (members == null)
				yield break;
			foreach (string member in members)
				yield return new XElement(name, member);
		}
	}
}
