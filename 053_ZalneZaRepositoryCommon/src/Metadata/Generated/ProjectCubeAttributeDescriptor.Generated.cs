/*
 * Declares the dependency set for the ProjectCubeAttribute descriptor as a partial class, so other
 * declarations of the same class can add members to it.
 */
#define CUSTOMIZED

using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
	public static partial class ObjectDescriptorClasses
	{
		/// <summary/>
		public sealed partial class ProjectCubeAttribute : ObjectDescriptor
		{
			#region Children
			#endregion Children

			#region Dependencies
			public sealed partial class ProjectCubeAttributeDependencies : ObjectDependencies
			{
				/// <summary>
				/// Registers no dependencies, so the set starts empty.
				/// </summary>
				internal ProjectCubeAttributeDependencies()
				{
				}
			}
			#endregion Dependencies
		}
	}
}
