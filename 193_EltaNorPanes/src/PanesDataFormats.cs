namespace EltaNor.Panes
{
	#region enum PanesDataFormats

	/// <summary>
	/// Used in drag and drop source.
	/// </summary>
	internal enum PanesDataFormats
	{
		/// <summary>
		/// Used by drag and drop to recognize report tree nodes.
		/// Used in <see cref="EltaNor.Panes.VariablePane"/>
		/// </summary>
		Variable,

		/// <summary>
		/// Used by drag and drop to recognize report tree nodes.
		/// Used in <see cref="EltaNor.Panes.VariablePane"/>
		/// </summary>
		Calculation,

		/// <summary>
		/// Used by drag and drop to recognize report tree nodes.
		/// Used in <see cref="EltaNor.Panes.VariablePane"/>
		/// </summary>
		StringHierarchy,

		/// <summary>
		/// Used by drag and drop to recognize report tree nodes.
		/// Used in <see cref="EltaNor.Panes.VariablePane"/>
		/// </summary>
		OlapList,

		/// <summary>
		/// Reuses the drag and drop role of the other list formats.
		/// </summary>
		RelationalList,

		StringList,

		DatalinkList,

		/// <summary>
		/// Values are compared by name or position, so renaming or reordering breaks recognition of
		/// dragged data.
		/// </summary>
		BisList,

		/// <summary>
		/// Used by drag and drop to recognize report tree nodes.
		/// Used in <see cref="EltaNor.Panes.VariablePane"/>
		/// </summary>
		VariableList,

		/// <summary>
		/// Used by drag and drop to recognize report tree nodes.
		/// Used in <see cref="EltaNor.Panes.VariablePane"/>
		/// </summary>
		StringHierarchies,
	};

	#endregion
}
