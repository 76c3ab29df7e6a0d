/*
 * Holds one project under IProjectTypeConverter. ProjectProperties listens to this field's
 * Refreshed and Updated events and reports its UniqueName.
 */
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectProperties
{
	[System.ComponentModel.TypeConverter(typeof(IProjectTypeConverter))]
	public class IProjectPropertiesBase
	{
		#region Fields (1) 

        public IProject
			IProject;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public IProjectPropertiesBase(IProject iproject)
		{
			this.IProject = iproject;
		}

		#endregion Constructors 
	}
}
