namespace EltaNor.MdxEditor.Document
{
	/// <summary>
	/// Symbol categories used as keys for colours and RTF tags. Only types that have a colour entry
	/// can be passed to GetForeGroundColor.
	/// </summary>
	internal enum ESymbolType
	{ 
		eUnknown, 
		eKeyword ,
		eFunction ,
		eIdentifier,
		eNumber ,
		eString ,
		eSymbol ,
		eWhiteSpace ,
		eSpace,
		eTab,
		eNewLine,
		eProperties
	};


	// positional data for each symbol in a file.
	internal struct SymbolPosition
	{
		public string Symbol;
		public int Position;
		public int Length;
		public ESymbolType SymbolType;
	}

}
