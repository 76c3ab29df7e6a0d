/*
 * Reads, by reflection, the Guid held in the EnumMetaIdentificationAttribute on the enum field
 * named by an EModelReplicationItemType value.
 */
using System;
using System.Reflection;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
  public partial class ModelReplicationItemType
  {
  	#region Methods

  	public static Guid GetEnumID(EModelReplicationItemType enumKey)
  	{
  		Guid guid = Guid.Empty;
  		Type enumType = enumKey.GetType();
  		// An undefined value names no field, so Guid.Empty comes back.
  		FieldInfo fieldInfo = enumType.GetField(enumKey.ToString(), BindingFlags.Public | BindingFlags.Static);
  		if (fieldInfo != null)
  		{
  			object[] customAttributes = fieldInfo.GetCustomAttributes(inherit: false);
  			for (int i = 0; i < customAttributes.Length; i++)
  			{
  				// The type must match exactly, so a subclass of the attribute is skipped.
  				if (customAttributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
  				{
  					guid = new Guid(((EnumMetaIdentificationAttribute)customAttributes[i]).ID);
  					break;
  				}
  			}
  		}

  		return guid;
  	}

  	#endregion Methods
  }
}
