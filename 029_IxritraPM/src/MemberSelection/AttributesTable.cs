namespace Ixritra.PM.MemberSelection
{
	/// <summary>
	/// The columns returned by GetAttributes.
	/// </summary>
	public struct AttributesTable
	{
		/// <summary>
		/// The attribute name (including all dimensions).
		/// </summary>
		public const string Attribute_Name = "ATTRIBUTE_NAME";

        /// <summary>
        /// The attribute value (including all dimensions).
        /// </summary>
        public const string Attribute_Value = "ATTRIBUTE_VALUE";
	}
}
