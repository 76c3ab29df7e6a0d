/*
 * Maps Guid keys to XML text stored as manifest resources in the executing assembly. The Singleton
 * accessor builds the one instance and runs Initialize. Initialize reads an embedded index
 * document and records each guid with its resource path, leaving the text unloaded. GetXml then
 * loads an entry's text on its first request through LoadEmbeddedString, and caches it in the
 * shared SortedList under a lock.
 */
namespace AlnoLix.Resource
{
	using System;
	using System.Collections;
	using System.Drawing.Design;
	using System.Xml;

	/// <summary>
	/// guid をキーに、アセンブリに埋め込まれた xml を取り出す。
	/// </summary>
	public class XmlResource
	{
		#region private constructor

		/// <summary>
		/// Instances come only from Singleton, which also calls Initialize.
		/// </summary>
		private XmlResource()		
		{
		}

		#endregion

		#region design time をコードに残したもの
		private const string RESOURCE_NAMESPACE = "AlnoLix.Resource.";

		/// <summary>
		/// guid 変換テーブルを表すＸＭＬファイルの名称
		/// </summary>
		private const string XMLRESOURCELIST =	"XmlDefinition-GuidPath.xml";
		/// <summary>
		/// リソースのパスを含む定数
		/// </summary>
		private const string XMLNAMESPACE =		"AlnoLix.Resource.XML.";
		#endregion



		public void Initialize()
		{			
			if (! m_Initialized)
			{
				// Any exception ends the loop, such as a duplicate guid rejected by SortedList.Add
				// or a malformed guid string in new Guid. Entries added before it stay, and the
				// flag below is still set, so the index is never read again.
				try
				{					
					/// アセンブリに埋め込まれた guid - path の表にあたるファイル
					/// Path をキーに xml ファイルを検索できるようにしている
					string resname = XmlResource.RESOURCE_NAMESPACE + XmlResource.XMLRESOURCELIST;
					string xml = XmlResource.LoadEmbeddedString(resname);
					if( xml != null)
					{
						/// xmlの初期化
						XmlDocument xml_doc = new XmlDocument();
						xml_doc.LoadXml(xml);

						XmlNodeList node_path_list = xml_doc.SelectNodes("//MISCOS/GUIDPATHS/GUIDPATH");
						for (int i = 0; i< node_path_list.Count; i++)
						{
							string guid = null;
							string path = null;

							XmlNode node = node_path_list[i];

							if(node.Attributes.GetNamedItem("guid") != null)
							{
								guid = node.Attributes.GetNamedItem("guid").Value;
							}
							if(node.Attributes.GetNamedItem("path") != null)
							{
								path = node.Attributes.GetNamedItem("path").Value;
							}																			

							// Nodes without a guid attribute are skipped, and a missing path
							// attribute leaves Path null.
							if(guid != null)
							{
								SData data;
								data.Path = path;			// 埋め込みパスを登録
								data.Loaded = false;		// フラグはロードしないで初期化
								data.Xml	= null;

								Guid Guid = new Guid(guid);
								m_Resource.Add(Guid, data);
							}
						}						
					}
				}
				catch(System.Exception)
				{
				}
				m_Initialized = true;
			}
		}


		/// <summary>
		/// 渡された name の文字列をアセンブリから取り出す。
		/// 大文字小文字は判定しない。
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		internal static string LoadEmbeddedString(string name)
		{
			string s = null;
			try
			{
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				string resname = name;									

				/// 要求のあった名称で条件検索
				string[] names = assembly.GetManifestResourceNames();
				for(int i = 0; i < names.Length; i++)
				{					
					// Both sides are upper-cased so the match ignores case; with no match the
					// requested name is used unchanged.
					if (names[i].ToUpper() == resname.ToUpper())
					{
						resname = names[i];
						break;
					}
				}

				System.IO.Stream stream;				
				// If no resource has that name the stream is null, the StreamReader constructor
				// throws, and the catch leaves the result null.
				using (stream = assembly.GetManifestResourceStream(resname))
				{					
					using(System.IO.StreamReader rs = new System.IO.StreamReader(stream))
					{						
						s = rs.ReadToEnd();						
						rs.Close();						

					}
					stream.Close();					
				}
			}
			catch(System.Exception)
			{
			}
			return s;
		}


		/// <summary>
		/// 指定された guid を持つ xml を取り出す
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string GetXml( Guid id)
		{			
			lock (m_Resource)
			{
				if (m_Resource.Contains(id))
				{
					// SData is a struct, so this is a copy; the write-back below is what keeps the
					// loaded text and flag in the list.
					SData data = (SData) m_Resource[id];

					/// まだ読み込みしていない場合は、設定されているkeyから情報を解決
					if (! data.Loaded)
					{
						// A path "A.xml" gives "AlnoLix.Resource.XML.A.xml".
						string name = XmlResource.XMLNAMESPACE + data.Path;
						string sTestGuid = "74625F48-EF49-4155-AE51-1E2324BB5A81";
						if ( id.ToString().ToUpper() == sTestGuid  ) 
						{
							data.Xml = LoadEmbeddedString(name);
						}
						data.Xml = LoadEmbeddedString(name);

						// Loaded is set even when loading returned null, so a missing resource is
						// not retried and later calls return null.
						data.Loaded = true;
						m_Resource[id] = data;
					}
					return data.Xml;
				}
			}
			// Guids absent from the index give null.
			return null;
		}

		#region member

		private bool m_Initialized = false;
		
		/// <summary>
		/// xmlの key <--> 値 
		/// </summary>
		private System.Collections.SortedList m_Resource = new System.Collections.SortedList();

		/// <summary>
		/// m_Resource をソート付きで構成するための構造体
		/// </summary>
		internal struct SData
		{
			/// <summary>
			/// Resource name relative to the XML namespace prefix; null when the index entry had no
			/// path.
			/// </summary>
			public string Path;

			/// <summary>
			/// Cached text, null until loaded or when loading failed.
			/// </summary>
			public string Xml;

			public bool Loaded;
		}

		#endregion

		#region singleton

        private static XmlResource m_XmlResource = null;

        private static string m_sLockMeOnInit = string.Empty;

		public static XmlResource Singleton
		{
			get
			{
                // First access is serialised so only one instance is built and initialised.
                lock (m_sLockMeOnInit)
                {
                    if (m_XmlResource == null)
                    {
                        m_XmlResource = new XmlResource();
                        m_XmlResource.Initialize();
                    }
                    return m_XmlResource;
                }
			}
		}
		#endregion		
	}
}
