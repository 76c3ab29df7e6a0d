/*
 * The Id extension method returns the fixed Guid for each EProjectMediaType member: Unknown,
 * Animation, Icon, Movie, Picture and Sound.
 */
using System;

namespace AlnoLix.Tree
{
	public static class ExtenderEProjectMediaType
	{
		   public static Guid Id(this EProjectMediaType type)
		   {
		   			switch (type)
		   			{
		   				case EProjectMediaType.Unknown:
		   					return new Guid("C7080D53-01D6-4987-80E7-C3AF218DC672");
		   				case EProjectMediaType.Animation:
		   					return new Guid("60B47ECA-0AD1-4EF3-9619-8435F85BB967");
		   				case EProjectMediaType.Icon:
		   					return new Guid("9028B31E-BFF3-4AC9-9517-3F7F609C97D4");
		   				case EProjectMediaType.Movie:
		   					return new Guid("883FA76A-3603-4506-91FB-F517BC17ACC9");
		   				case EProjectMediaType.Picture:
		   					return new Guid("0CEBBD67-7B86-48BE-9E53-67F54F60DB80");
		   				case EProjectMediaType.Sound:
		   					return new Guid("05959CF2-9330-42A5-B9B1-38852C235C93");
		   				// Values outside these six cases return Guid.Empty instead of throwing, so
		   				// an empty result means the value has no entry here.
		   				default:
		   					return System.Guid.Empty;
		   			}
			}
	}
}
