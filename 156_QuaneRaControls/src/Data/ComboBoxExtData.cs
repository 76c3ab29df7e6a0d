namespace QuaneRaControls.Data
{
	/// <summary>
	/// Settings of an extended combo box column: the document its drop-down list shows and
	/// whether the user may rename or add items there.
	/// </summary>
	internal class ComboBoxExtData : ExtraControlData
	{
		public ListDocBase Document { get; set; }
		public bool ViewEditable { get; set; }
		public bool ViewAddable { get; set; }

		public override ExtraControlData Clone(ExtraControlData clone)
		{
			var rc = clone as ComboBoxExtData ?? new ComboBoxExtData();
			rc.Document = Document;
			rc.ViewEditable = ViewEditable;
			rc.ViewAddable = ViewAddable;
			return rc;
		}
	}
}
