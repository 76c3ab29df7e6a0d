using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// All valid data types of a report object.
	/// </summary>
	public enum DataType
	{
		/// <summary>
		/// Indicates an invalid or unsupported data type.
		/// </summary>
		Unknown, Decimal, Datetime, Boolean, Integer, Text, List
	}
}
