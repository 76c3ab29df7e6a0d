/*
 * Declares creating an extended property on an object type by column, data type, name and
 * description, and dropping one by its ID.
 */
using System;
using AlnoLix.Tools.Configuration;
namespace AlnoLix.ServerAPI.Provider
{
	public interface IDatabaseCreateExtended
	{
		void CreateExtendedProperty(Guid ObjectTypeID, string ColumnName, string DataTypeName, string PropertyName, string Description);
		void DropExtendedProperty(Guid ObjectExtPropID);
	}
}
