/*
 * Lists four data kinds plus Unknown at 0, each member tagged with an EnumMetaIdentification GUID.
 */
using System;

namespace AlnoLix.Tree
{
    public enum EMetaDataType
	{
		[EnumMetaIdentification("3BBA6540-1FCD-41A6-B10E-FDD956F7753F")]
		Unknown = 0,

		[EnumMetaIdentification("A992250B-C51C-4A83-8461-6FFE8A478292")]
		Datetime = 1,

		[EnumMetaIdentification("C4ABE8AA-FC44-41CF-B8F6-2FBABE480132")]
		Float = 2,

		[EnumMetaIdentification("10736B28-21EE-48F8-8609-47E81993DB67")]
		Integer = 3,

		[EnumMetaIdentification("6DC39932-7C48-4978-94A6-3D91FFCB61AE")]
		String = 4,
    }
}
