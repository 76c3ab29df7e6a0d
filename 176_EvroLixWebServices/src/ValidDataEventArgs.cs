namespace EvroLix.WebServices
{
    /// <summary>
	/// Event Args for Valid Data event.
	/// </summary>
	public class ValidDataEventArgs : System.EventArgs
	{
		///<summary>
		/// Gets and sets the value indicating whether the data is valid
		///</summary>
		/// <returns>
		///true or false indicating whether the data is valid or not
		/// </returns>
		public bool DataIsValid
		{
			get{ return m_bDataIsValid;}
			set{ m_bDataIsValid = value;}
		}
		/// <summary>
		/// Data counts as valid until a handler sets this to false.
		/// </summary>
		private bool m_bDataIsValid = true;
	}
}
