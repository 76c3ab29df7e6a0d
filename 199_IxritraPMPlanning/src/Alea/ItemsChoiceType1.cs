using System;

namespace Ixritra.PM.Planning.Alea
{
	/// <remarks />
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.misag.com", IncludeInSchema=false)]
	public enum ItemsChoiceType1 {
    
		/// <remarks />
		APMBinding,
    
		/// <remarks />
		Attributes,
    
		/// <remarks />
		CellCoordinates,
    
		/// <remarks />
		CellNote,
    
		/// <remarks />
		Cube,
    
		/// <remarks />
		DataCopy,
    
		/// <remarks />
		Database,
    
		/// <remarks />
		Dimension,
    
		/// <remarks />
		Error,
    
		/// <remarks />
		LocalComputerName,
    
		/// <remarks />
		Message,
    
		/// <remarks />
		NonExistsCells,
    
		/// <remarks />
		Path,
    
		/// <remarks />
		ProcessID,
    
		/// <remarks />
		Properties,
    
		/// <remarks />
		ReservationMode,
    
		/// <remarks />
		Return,
    
		/// <remarks />
		Selector,
    
		/// <remarks />
		SharingString,
    
		/// <remarks />
		Splashing,
    
		/// <remarks />
		Ticket,
    
		/// <remarks />
		UndoRefNumber,
    
		/// <remarks />
		User,
    
		/// <remarks />
		UsersAndGroups,
	}
}
