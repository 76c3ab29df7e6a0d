using System;

namespace Ixritra.PM.Planning.Alea
{
	/// <remarks />
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.misag.com", IncludeInSchema=false)]
	public enum ItemsChoiceType {
    
		/// <remarks />
		APMBinding,
    
		/// <remarks />
		Attributes,
    
		/// <remarks />
		CellNote,
    
		/// <remarks />
		Code,
    
		/// <remarks />
		Dimension,
    
		/// <remarks />
		Groups,
    
		/// <remarks />
		Model,
    
		/// <remarks />
		Project,
    
		/// <remarks />
		Properties,
    
		/// <remarks />
		Repository,
    
		/// <remarks />
		Rule,
    
		/// <remarks />
		Rules,
    
		/// <remarks />
		Selector,
    
		/// <remarks />
		Subset,
    
		/// <remarks />
		UndoRefNumber,
    
		/// <remarks />
		UsersAndGroups,
	}
}
