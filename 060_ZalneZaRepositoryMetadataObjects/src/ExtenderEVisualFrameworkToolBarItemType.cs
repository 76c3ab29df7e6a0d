/*
 * Converts the two EVisualFrameworkToolBarItemType members, Unknown and Button, to fixed ObjectId
 * values through the public Id extension, and back through the internal Convert.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using System;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEVisualFrameworkToolBarItemType
	{
		public static ObjectId Id(this EVisualFrameworkToolBarItemType type)
		{
			switch(type)
			{
				case EVisualFrameworkToolBarItemType.Unknown : return Unknown;
				case EVisualFrameworkToolBarItemType.Button : return Button;
				// Other values return null.
				default : return null;
			}
		}
		
		internal static EVisualFrameworkToolBarItemType Convert(ObjectId id)
		{
			if(id==Unknown)
				return EVisualFrameworkToolBarItemType.Unknown;
			if(id==Button)
				return EVisualFrameworkToolBarItemType.Button;
			// Any id other than Button's or Unknown's also gives Unknown, so only the Button id
			// yields Button.
			return EVisualFrameworkToolBarItemType.Unknown;
		}
		
		#region fields

		private static readonly ObjectId Unknown = new ObjectId("439b1680-a7a8-4cb6-b973-8247c58665da");
		private static readonly ObjectId Button = new ObjectId("69a75d3d-45fe-4f59-94de-59fbe185a7f8");

		#endregion fields
	}
}
