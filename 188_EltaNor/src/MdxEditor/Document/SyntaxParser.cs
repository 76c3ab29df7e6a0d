/*
 * Splits MDX query text into tokens. It can either record each token's offset, length, text and
 * category in ParsedSymbols (Parse), or turn the text straight into an RTF fragment with colour
 * strings inserted (ParseDirecToRtf). Both methods walk the input through the shared fields
 * position, inputLength, parsedString and symbolBuffer. They call GetCharType to classify the
 * current character and ParseEPart to extend a number with an exponent. Words are classed by
 * looking up their lowercased text in three tables filled by the constructor. Because the cursor
 * and buffers are fields, one call must finish before another starts on the same instance.
 */
using System;
using System.Collections;
using System.Text;

namespace EltaNor.MdxEditor.Document
{
	internal class SyntaxParser
	{
		/// <summary>
		/// This is the initial capacity of ParsedSymbols. Each symbol, newline, tab and run of spaces
		/// takes one slot.
		/// </summary>
		public const int BUFFER_LEN = 16000;
		/// <summary>
		/// Parse fills this array from index 0 and doubles it in place when it runs short, so
		/// BUFFER_LEN is a starting size, not a limit.
		/// </summary>
		internal SymbolPosition[] ParsedSymbols;
		/// <summary>
		/// Number of entries Parse has written to ParsedSymbols; reset to zero at the start of each
		/// Parse call.
		/// </summary>
		internal int count;
		/// <summary>
		/// Set true at the start of Parse and ParseDirecToRtf, and back to false once their main
		/// loop ends.
		/// </summary>
		internal bool isParsing;
		/// <summary>
		/// Set by GetCharType for the character it last examined (true when its code is above
		/// 0xFF). It is not updated at end of input, so it may still describe an earlier character.
		/// </summary>
		private bool isUnicodeCharacter; 
		/// <summary>
		/// eUnknown is returned only when the cursor is past the end. Digits are eNumber, letters
		/// and '_' are eCharacter, and everything else, whitespace included, is eSymbol.
		/// </summary>
		enum ECharacterType { eUnknown, eCharacter, eNumber, eSymbol }

		/// <summary>
		/// The three tables are used as sets: every key maps to true, and a lookup is tested with
		/// 'is bool', which is false for the null a missing key returns. Keys are matched
		/// case-sensitively against the token after it has been lowercased.
		/// </summary>
		private Hashtable keyWords;
		private Hashtable functions;
		private Hashtable properties;
		private int inputLength;

		/// <summary>
		/// Index in parsedString of the next character to read; every helper advances it past what
		/// it consumes.
		/// </summary>
		private int position;
		/// <summary>
		/// Start index of the token being read; Parse subtracts it from position to get the token's
		/// Length.
		/// </summary>
		private int symbolStart;
	
		private string parsedString;
	
		/// <summary>
		/// Collects the characters of the current token; cleared before each token.
		/// </summary>
		private StringBuilder symbolBuffer; 

		public SyntaxParser()
		{
			ParsedSymbols = new SymbolPosition[BUFFER_LEN];
			symbolBuffer = new StringBuilder(32);
			strRtf = new StringBuilder();
			isParsing = false;
			
			keyWords = new Hashtable();
			functions = new Hashtable();
			properties = new Hashtable();
			isUnicodeCharacter = false; 

			// Some words sit in more than one table: count, members, parent and children are both
			// functions and properties, and dimension is both a keyword and a property. Which
			// category such a word gets depends on the order in which each method tries the
			// tables.
			keyWords["select"] = true;
			keyWords["where"] = true;
			keyWords["from"] = true;
			keyWords["on"] = true;
			keyWords["rows"] = true;
			keyWords["columns"] = true;
			keyWords["and"] = true;
			keyWords["or"] = true;
			keyWords["desc"] = true;
			keyWords["asc"] = true;
			keyWords["bdesc"] = true;
			keyWords["basc"] = true;
			keyWords["create"] = true;
			keyWords["view"] = true;
			keyWords["as"] = true;
			keyWords["with"] = true;
			keyWords["member"] = true;
			keyWords["solve_order"] = true;
			keyWords["set"] = true;
			keyWords["non"] = true;
			keyWords["empty"] = true;
			keyWords["properties"] = true;
			keyWords["cell"] = true;
			keyWords["formated_value"] = true;
			keyWords["self_and_before"] = true;
			keyWords["is"] = true;
			keyWords["null"] = true;
			keyWords["dimension"] = true;
			keyWords["format"] = true;

			functions["addcalculatedmembers"] = true;
			functions["aggregate"] = true;
			functions["ancestor"] = true;
			functions["ancestors"] = true;
			functions["ascendants"] = true;
			functions["avg"] = true;
			functions["axis"] = true;
			functions["bottomcount"] = true;
			functions["bottompercent"] = true;
			functions["bottomsum"] = true;
			functions["calculationcurentpass"] = true;
			functions["calculationpassvalue"] = true;
			functions["call"] = true;
			functions["children"] = true;
			functions["closingperiod"] = true;
			functions["coalesceempty"] = true;
			functions["correlation"] = true;
			functions["count"] = true;
			functions["cousin"] = true;
			functions["covariance"] = true;
			functions["covariancen"] = true;
			functions["crossjoin"] = true;
			functions["datamember"] = true;
			functions["defaultmember"] = true;
			functions["descendants"] = true;
			functions["dimensions"] = true;
			functions["distinct"] = true;
			functions["distinctcount"] = true;
			functions["drilldownlevel"] = true;
			functions["drilldownlevelbottom"] = true;
			functions["drilldownleveltop"] = true;
			functions["drilldownmember"] = true;
			functions["drilldownmemberbottom"] = true;
			functions["drilldownmembertop"] = true;
			functions["drilluplevel"] = true;
			functions["drillupmember"] = true;
			functions["except"] = true;
			functions["extract"] = true;
			functions["filter"] = true;
			functions["generate"] = true;
			functions["head"] = true;
			functions["hierarchize"] = true;
			functions["iif"] = true;
			functions["intersect"] = true;
			functions["isancestor"] = true;
			functions["isempty"] = true;
			functions["isGeneration"] = true;
			functions["isleaf"] = true;
			functions["issibling"] = true;
			functions["lastchild"] = true;
			functions["lastperiods"] = true;
			functions["lastsibling"] = true;
			functions["lead"] = true;
			functions["levels"] = true;
			functions["linkMember"] = true;
			functions["linregintercept"] = true;
			functions["linregpoint"] = true;
			functions["linregr2"] = true;
			functions["linregslope"] = true;
			functions["linregvariance"] = true;
			functions["lookupcube"] = true;
			functions["max"] = true;
			functions["median"] = true;
			functions["members"] = true;
			functions["membertostr"] = true;
			functions["min"] = true;
			functions["mtd"] = true;
			functions["nametoset"] = true;
			functions["nonemptycrossjoin"] = true;
			functions["openingperiod"] = true;
			functions["order"] = true;
			functions["parallelperiod"] = true;
			functions["parent"] = true;
			functions["periodstodate"] = true;
			functions["predict"] = true;
			functions["qtd"] = true;
			functions["rank"] = true;
			functions["rollupchildren"] = true;
			functions["settoarray"] = true;
			functions["settostr"] = true;
			functions["stddev"] = true;
			functions["stddevp"] = true;
			functions["stdev"] = true;
			functions["stdevp"] = true;
			functions["stripcalculatedmembers"] = true;
			functions["strtomember"] = true;
			functions["strtoset"] = true;
			functions["strtotuple"] = true;
			functions["strtovalue"] = true;
			functions["subset"] = true;
			functions["sum"] = true;
			functions["tail"] = true;
			functions["toggledrillstate"] = true;
			functions["topcount"] = true;
			functions["toppercent"] = true;
			functions["topsum"] = true;
			functions["tupletostr"] = true;
			functions["union"] = true;
			functions["username"] = true;
			functions["validmeasure"] = true;
			functions["value"] = true;
			functions["var"] = true;
			functions["variance"] = true;
			functions["variancep"] = true;
			functions["varP"] = true;
			functions["visualtotals"] = true;
			functions["wtd"] = true;
			functions["ttd"] = true;
			functions["ytd"] = true;

			properties["allmembers"] = true;
			properties["count"] = true;
			properties["current"] = true;
			properties["currentmember"] = true;
			properties["dimension"] = true;
			properties["firstchild"] = true;
			properties["firstsibling"] = true;
			properties["hierarchy"] = true;
			properties["ignore"] = true;
			properties["item"] = true;
			properties["lag"] = true;
			properties["level"] = true;
			properties["members"] = true;
			properties["name"] = true;
			properties["nextmember"] = true;
			properties["ordinal"] = true;
			properties["parent"] = true;
			properties["prevmember"] = true;
			properties["siblings"] = true;
			properties["uniquename"] = true;
			properties["children"] = true;
		}

		/// <summary>
		/// Returns the flag left by the most recent GetCharType call, not a test of any particular
		/// character.
		/// </summary>
		bool IsUnicodeCharacter()
		{
			return isUnicodeCharacter;
		}

		bool IsUnicodeCharacter(char ch)
		{
			return ch > 0XFF;
		}

		private void AppendRtfText(string s)
		{
			for(int i = 0; i < s.Length; i++)
			{
				if(IsUnicodeCharacter(s[i]))
				{
					strRtf.Append(@"{\uc1 \u");
					strRtf.Append((UInt16)s[i]);
					strRtf.Append("}");
				}
				else
					strRtf.Append(s[i]);
			}
		}

		/// <summary>
		/// Classifies parsedString[position] without moving the cursor. Char.IsLetter accepts
		/// non-Latin letters too, so they start or continue words.
		/// </summary>
		ECharacterType GetCharType()
		{
			if (position >= inputLength)
				return ECharacterType.eUnknown;

			isUnicodeCharacter = parsedString[position] > 0XFF; 

			if (Char.IsDigit(parsedString[position])) 
				return ECharacterType.eNumber;

			if (Char.IsLetter(parsedString[position]) || parsedString[position] == '_')
				return ECharacterType.eCharacter;

			return ECharacterType.eSymbol;
		}

		/// <summary>
		/// Called with the cursor just after a number's digits. If it sees 'e' or 'E' followed by
		/// '+', '-' or a digit, it appends the 'e', any sign and the following digits, leaving the
		/// cursor after them, so '1e5' and '2E-3' stay one token. Otherwise it steps back onto the
		/// 'e' and appends nothing, so '1ex' gives the number '1' and then the word 'ex'.
		/// </summary>
		void ParseEPart()
		{
			if(position < inputLength)
			{
				if(parsedString[position] == 'e' || parsedString[position] == 'E')
				{
					position++;
					ECharacterType ecT = GetCharType();
					// If 'e' was the last character, position now equals inputLength, so this test
					// fails and the step back below restores the 'e'.
					if(position < inputLength)
					{
						if(parsedString[position] =='+' || parsedString[position] == '-' || ecT == ECharacterType.eNumber)
						{
							// parsedString[position - 1] is the 'e' consumed above; it is added
							// only once an exponent is confirmed.
							symbolBuffer.Append(parsedString[position - 1]);
							// eSymbol here can only be '+' or '-', since the test above admitted
							// nothing else except a digit.
							if(ecT == ECharacterType.eSymbol)
								symbolBuffer.Append(parsedString[position++]);
							ecT = GetCharType();

							 while(position < inputLength)
							 {
								if(ecT == ECharacterType.eNumber)
								{
									symbolBuffer.Append(parsedString[position++]);
									ecT = GetCharType();
								}
								else
									return;
							 }
							 return;
						}
					}

					// Undoes the advance past 'e' so the caller's next token starts at it.
					position--;
				}
			}
        }
		
		/// <summary>
		/// Tokenises strParse into ParsedSymbols and leaves the number of entries in count. Each
		/// entry's Position is its index in strParse plus selectionStart, so with selectionStart
		/// 100 a token at index 5 is stored as 105. Newlines, tabs and each run of spaces get
		/// entries of their own.
		/// </summary>
		public void Parse(string strParse, int selectionStart)
		{
			ECharacterType ecType = ECharacterType.eUnknown;
			// Index of the last symbol token, used to tell whether a word follows a '.'. Numbers
			// and words read after a dot clear it, while whitespace leaves it alone, so in 'x .
			// count' the word still sees the dot.
			int indexPrev = -1;

			count = 0;
			position = 0;
			inputLength = strParse.Length;
			parsedString = strParse;

			// Entries at and beyond count after this call are not part of the result.
			ParsedSymbols.Initialize();
			isParsing = true;
			
			// Each pass takes at most one newline, then one tab, then one run of spaces, in that
			// order, and then one token. Input such as '\t\n' therefore needs two passes, because
			// the newline test comes first.
			while(position < inputLength)
			{
				// A pass writes at most four entries (newline, tab, spaces, token), so keeping
				// four slots free here keeps every write below in range; the array then doubles,
				// for example from 16000 to 32000.
				if(count + 4 > ParsedSymbols.Length)
					Array.Resize(ref ParsedSymbols, ParsedSymbols.Length * 2);
				if(position < inputLength && parsedString[position] == '\n')
				{
					symbolBuffer.Length = 0;
					symbolStart = position;
					ParsedSymbols[count].Position = position + selectionStart;
					symbolBuffer.Append(parsedString[position++]);
					ParsedSymbols[count].SymbolType = ESymbolType.eNewLine;
					ParsedSymbols[count].Symbol = symbolBuffer.ToString();
					ParsedSymbols[count++].Length = position - symbolStart;
				}

				if(position < inputLength && parsedString[position] == '\t')
				{
					symbolBuffer.Length = 0;
					symbolStart = position;
					ParsedSymbols[count].Position = position + selectionStart;
					symbolBuffer.Append(parsedString[position++]);
					ParsedSymbols[count].SymbolType = ESymbolType.eTab;
					ParsedSymbols[count].Symbol = symbolBuffer.ToString();
					ParsedSymbols[count++].Length = position - symbolStart;
				}
			
				// A run of spaces becomes one entry, so four spaces give one eSpace entry with
				// Length 4.
				if(position < inputLength && parsedString[position] == ' ')
				{
					symbolBuffer.Length = 0;
					symbolStart = position;
					ParsedSymbols[count].Position = position + selectionStart;
					
					while(position < inputLength && parsedString[position] == ' ')
					 symbolBuffer.Append(parsedString[position++]);
					
					ParsedSymbols[count].SymbolType = ESymbolType.eSpace;
					ParsedSymbols[count].Symbol = symbolBuffer.ToString();
					ParsedSymbols[count++].Length = position - symbolStart;
				}
			
				// Returns eUnknown when whitespace ran to the end of input; no case matches that,
				// and the loop ends.
				ecType = GetCharType();
				symbolBuffer.Length = 0;
				symbolStart = position;
				
				switch(ecType)
				{
					// A word starts with a letter or '_' and continues through letters, digits and
					// '_', so 'abc12' is one word.
					case ECharacterType.eCharacter:
					{
						string strTmpSt;
						ParsedSymbols[count].Position = position + selectionStart;
						while(position < inputLength && (ecType == ECharacterType.eCharacter || ecType == ECharacterType.eNumber))
						{
							symbolBuffer.Append(parsedString[position++]);
							ecType = GetCharType();
						}

						// Lookups use the lowercased text, while Symbol keeps the original casing.
						strTmpSt = symbolBuffer.ToString().ToLower();
						ParsedSymbols[count].Symbol = symbolBuffer.ToString();
						ParsedSymbols[count].Length = position - symbolStart;
						// After a '.', the properties table is tried first, so '.count' is a
						// property even though count is also a function. Elsewhere functions win
						// over keywords, and a word found in no table is an identifier.
						if(indexPrev >= 0 && ParsedSymbols[indexPrev].Symbol ==  ".")
						{
							indexPrev = -1;
							if(properties[strTmpSt] is bool)
							{
								ParsedSymbols[count++].SymbolType = ESymbolType.eProperties;
							}
							else
							{
								if(functions[strTmpSt] is bool)
									ParsedSymbols[count++].SymbolType = ESymbolType.eFunction;
								else if(keyWords[strTmpSt] is bool)
									ParsedSymbols[count++].SymbolType = ESymbolType.eKeyword;
								else
									ParsedSymbols[count++].SymbolType = ESymbolType.eIdentifier;
							}
						}
						else
						{
							if(functions[strTmpSt] is bool)
								ParsedSymbols[count++].SymbolType = ESymbolType.eFunction;
							else if(keyWords[strTmpSt] is bool)
								ParsedSymbols[count++].SymbolType = ESymbolType.eKeyword;
							else
								ParsedSymbols[count++].SymbolType = ESymbolType.eIdentifier;
						}
					}
						break;

					// Reads digits, then a fraction only if the '.' is followed by a digit. '12.5'
					// is one number; in '12.x' the cursor steps back, so '12' is a number and '.'
					// is read next as a symbol. With no '.', ParseEPart still runs, so '3e2' is
					// one number.
					case ECharacterType.eNumber:
					{
						ParsedSymbols[count].Position = position + selectionStart;
						while(position < inputLength && ecType == ECharacterType.eNumber)
						{
							symbolBuffer.Append(parsedString[position++]);
							ecType = GetCharType();
						}

						if(position < inputLength && parsedString[position] == '.')
						{
							position++;
							ecType = GetCharType();


							if(ecType == ECharacterType.eNumber)
							{
								symbolBuffer.Append(parsedString[position - 1]);
								while(position < inputLength && ecType == ECharacterType.eNumber)
								{
									symbolBuffer.Append(parsedString[position++]);
									ecType = GetCharType();
								}
								ParseEPart();
							}
							else
								position--;
						}
						else
							ParseEPart();

						// A number breaks any link to an earlier dot.
						indexPrev = -1;
						ParsedSymbols[count].SymbolType = ESymbolType.eNumber;
						ParsedSymbols[count].Symbol = symbolBuffer.ToString();
						ParsedSymbols[count++].Length = position - symbolStart;
					}
						break;

					// Any other character is a one-character symbol, so '<>' gives two entries and
					// '\r' is a symbol too. Whitespace lands here when the tab or space test
					// already ran earlier in this pass; the case stops so that the next pass
					// records it.
					case ECharacterType.eSymbol:
						if(position < inputLength && (parsedString[position] == '\n' || parsedString[position] == '\t' || parsedString[position] == ' '))
							break;

						ParsedSymbols[count].Position = position + selectionStart;
						symbolBuffer.Append(parsedString[position++]);

						// A '.' directly followed by a digit starts a number instead, so '.5' and
						// '.5e-3' become single number tokens.
						if(position < inputLength && parsedString[position - 1] == '.' && GetCharType() == ECharacterType.eNumber)
						{
							symbolBuffer.Append(parsedString[position++]);
							ecType = GetCharType();
							while(position < inputLength && ecType == ECharacterType.eNumber)
							{
								symbolBuffer.Append(parsedString[position++]);
								ecType = GetCharType();
							}
							ParseEPart();
							indexPrev = -1;
							ParsedSymbols[count].SymbolType = ESymbolType.eNumber;
							ParsedSymbols[count].Symbol = symbolBuffer.ToString();
							ParsedSymbols[count++].Length = position - symbolStart;
						}
						else
						{
							// Remembers this symbol so that the next word can check whether it
							// follows a '.'.
							indexPrev = count;
							ParsedSymbols[count].SymbolType = ESymbolType.eSymbol;
							ParsedSymbols[count].Symbol = symbolBuffer.ToString();
							ParsedSymbols[count++].Length = position - symbolStart;
						}

						break;
				}
			}

			isParsing = false;
		}

		/// <summary>
		/// Shared by ParseDirecToRtf and AppendRtfText. It is cleared at the start of each
		/// ParseDirecToRtf call, which returns a string built from it.
		/// </summary>
		StringBuilder strRtf;

		/// <summary>
		/// Produces RTF text for strParse in one pass without touching ParsedSymbols. Each col*
		/// argument is RTF text written before a token of its category, but only when that category
		/// differs from the previous token's. Whitespace does not change the category, so 'select
		/// from' gets colKeyw once before both words. Newlines become \par, tabs \tab, and spaces
		/// are copied.
		/// </summary>
		public string ParseDirecToRtf(string strParse, string colFunct, string colIdent, 
										string colKeyw, string colNumb, string colProp,
										string colStr, string colSymb, string colWhiteSpace)
		{
			ECharacterType ecType = ECharacterType.eUnknown;
			// Category of the last coloured token, used to avoid repeating a colour string.
			ESymbolType ecSyTypePrev = ESymbolType.eUnknown;
			// Here indexPrev is only a marker: 1 right after a '.' symbol and -1 otherwise.
			int indexPrev = -1;
			string strTmp;
			// Records whether any character seen while reading a word was above 0xFF, and chooses
			// between escaping each character and appending the word as is.
			bool flag = false; 
			position = 0;
			parsedString = strParse;
			inputLength = strParse.Length;
			strRtf.Length = 0;
			isParsing = true;

			while(position < inputLength)
			{
				if(position < inputLength && parsedString[position] == '\n')
				{
					position++;
					symbolBuffer.Length = 0;
					strRtf.Append(@"\par ");
				}

				if(position < inputLength && parsedString[position] == '\t')
				{
					position++;
					symbolBuffer.Length = 0;
					strRtf.Append(@"\tab ");
				}
			
				if(position < inputLength && parsedString[position] == ' ')
				{
					symbolBuffer.Length = 0;
					while(position < inputLength && parsedString[position] == ' ')
						strRtf.Append(parsedString[position++]);
				}
			
				ecType = GetCharType();
				symbolBuffer.Length = 0;
				symbolStart = position;

				// GetCharType also looks at the character after a word, so flag can be set by that
				// character. This only selects the escaping path, which writes characters up to
				// 0xFF unchanged.
				flag = IsUnicodeCharacter();

				switch(ecType)
				{
					case ECharacterType.eCharacter:
						while(position < inputLength && (ecType == ECharacterType.eCharacter || ecType == ECharacterType.eNumber))
						{
							symbolBuffer.Append(parsedString[position++]);
							ecType = GetCharType();
							flag = flag || IsUnicodeCharacter();
						}

						strTmp = symbolBuffer.ToString().ToLower();
						// After a '.', a word is coloured as a property if it is in that table and
						// as an identifier otherwise. Functions and keywords are not tried in this
						// position, unlike in Parse.
						if(indexPrev >= 0)
						{
							indexPrev = -1;
							if(properties[strTmp] is bool)
							{
								if(ecSyTypePrev != ESymbolType.eProperties)
								{
									ecSyTypePrev = ESymbolType.eProperties;
									strRtf.Append(colProp);
								}
								strRtf.Append(symbolBuffer.ToString());
							}
							else
							{
								if(ecSyTypePrev != ESymbolType.eIdentifier)
								{
									ecSyTypePrev = ESymbolType.eIdentifier;
									strRtf.Append(colIdent);
								}
								AppendRtfText(symbolBuffer.ToString());
							}
						}
						else
						{
							// Elsewhere the order is functions, then keywords, then identifiers;
							// properties are not tried.
							if(functions[strTmp] is bool)
							{
								if(ecSyTypePrev != ESymbolType.eFunction)
								{
									ecSyTypePrev = ESymbolType.eFunction;
									strRtf.Append(colFunct);
								}
								strRtf.Append(symbolBuffer.ToString());
							}
							else if(keyWords[strTmp] is bool)
							{
								if(ecSyTypePrev != ESymbolType.eKeyword)
								{
									ecSyTypePrev = ESymbolType.eKeyword;
									strRtf.Append(colKeyw);
								}
								strRtf.Append(symbolBuffer.ToString());
							}
							else
							{
								if(ecSyTypePrev != ESymbolType.eIdentifier)
								{
									ecSyTypePrev = ESymbolType.eIdentifier;
									strRtf.Append(colIdent);
								}
								// Same per-character escaping as AppendRtfText.
								if(flag)
								{
									string s = symbolBuffer.ToString();
									for(int i = 0; i < s.Length; i ++)
									{
										if(IsUnicodeCharacter(s[i]))
										{
											strRtf.Append(@"{\uc1 \u");
											strRtf.Append((UInt16)s[i]);
											strRtf.Append("}");
										}
										else
											strRtf.Append(s[i]);
									}
								}
								else
									strRtf.Append(symbolBuffer.ToString());
							}
						}
						break;

					// Number reading mirrors Parse, including the step back over a '.' that is not
					// followed by a digit.
					case ECharacterType.eNumber:
						while(position < inputLength && ecType == ECharacterType.eNumber)
						{
							symbolBuffer.Append(parsedString[position++]);
							ecType = GetCharType();
						}

						if(position < inputLength && parsedString[position] == '.')
						{
							position++;
							ecType = GetCharType();
							if(ecType == ECharacterType.eNumber)
							{
								symbolBuffer.Append(parsedString[position - 1]);
								while(position < inputLength && ecType == ECharacterType.eNumber)
								{
									symbolBuffer.Append(parsedString[position++]);
									ecType = GetCharType();
								}

								ParseEPart();
							}
							else
								position--;
						}
						else
							ParseEPart();

						
						indexPrev = -1;
						if(ecSyTypePrev != ESymbolType.eNumber)
						{
							ecSyTypePrev = ESymbolType.eNumber;
							strRtf.Append(colNumb);
						}
						strRtf.Append(symbolBuffer.ToString());
						break;

					case ECharacterType.eSymbol:
						if(position < inputLength && (parsedString[position] == '\n' || 
							parsedString[position] == '\t' || parsedString[position] == ' '))
							break;

						symbolBuffer.Append(parsedString[position++]);


						// As in Parse, a '.' followed by a digit starts a number such as '.5'.
						if(position < inputLength && parsedString[position - 1] == '.' && GetCharType() == ECharacterType.eNumber)
						{
							symbolBuffer.Append(parsedString[position++]);
							ecType = GetCharType();
							while(position < inputLength && ecType == ECharacterType.eNumber)
							{
								symbolBuffer.Append(parsedString[position++]);
								ecType = GetCharType();
							}
							ParseEPart();

							indexPrev = -1;
							if(ecSyTypePrev != ESymbolType.eNumber)
							{
								ecSyTypePrev = ESymbolType.eNumber;
								strRtf.Append(colNumb);
							}
							strRtf.Append(symbolBuffer.ToString());
						}
						else
						{
							indexPrev = -1;
							if(ecSyTypePrev != ESymbolType.eSymbol)
							{
								ecSyTypePrev = ESymbolType.eSymbol;
								strRtf.Append(colSymb);
							}
							// RTF control characters are escaped: a backslash is doubled and each
							// brace is preceded by a backslash. Other single characters go through
							// AppendRtfText.
							switch(symbolBuffer.ToString())
							{
								case @"\":
									strRtf.Append(@"\\");
									break;
								case "{":
									strRtf.Append(@"\{");
									break;
								case "}":
									strRtf.Append(@"\}");
									break;
								case ".":
									// A '.' sets the marker so that the next word is checked
									// against the properties table.
									indexPrev = 1;
									strRtf.Append(symbolBuffer.ToString());
									break;
								default:
									AppendRtfText(symbolBuffer.ToString());
									break;
							}
						}

						break;
				}
			}

			// The returned text carries no RTF header or outer group of its own; it is exactly
			// what the loop above appended to strRtf.
			isParsing = false;
			return strRtf.ToString();
		}

		public void LoadSymbols(string fileName)
		{
		}
	}
}
