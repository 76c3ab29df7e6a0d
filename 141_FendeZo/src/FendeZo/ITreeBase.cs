using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FendeZo
{
	/// <summary>
	/// The basic interface all data objects and data collections must implement.
	/// </summary>
	[ComVisible(false), Guid("4259724A-88F0-4f48-A746-AF97611FCD09"), InterfaceType(ComInterfaceType.InterfaceIsDual), Description( "The basic interface all data objects and data collections must implement. ")]
	public interface ITreeBase
	{
		/// <summary>
		/// These members are hidden from COM even though the interface has a dual-interface layout.
		/// </summary>
		[ComVisible(false)]
		Guid Identification ();
		[ComVisible(false)]
		string ObjectType();
	}
}
