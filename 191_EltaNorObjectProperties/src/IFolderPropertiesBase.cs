/*
 * Holds a model folder so that IFolderTypeConverter, named in the attribute, can read it from the
 * grid's context instance; it subscribes to no events.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	// class IFolderTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(IFolderTypeConverter))]
	public class IFolderPropertiesBase
	{
		public EltaNor.ObjectModel.IFolder IFolder;

		public IFolderPropertiesBase(EltaNor.ObjectModel.IFolder ifolder)
		{
			IFolder = ifolder;
		}
	}
}
