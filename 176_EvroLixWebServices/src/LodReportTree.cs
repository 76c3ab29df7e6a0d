/*
 * Keeps a lazily loaded in-memory copy of the report repository tree, with a repository root,
 * folder nodes and report nodes fetched through SerializeReportTree commands. Each folder and
 * report Node registers itself in its host's Folders or Reports dictionary under its ID string,
 * and it throws if that ID is already known. Reading Root loads two levels on first use, and
 * Load(node, recursive) fills a folder whose child list is still empty. LoadObject fetches the
 * path to an unknown id, builds it in a temporary tree and grafts it under the nearest folder
 * already present, through ClaimChildren. Localized names and descriptions are kept as one
 * delimited string per node and resolved against the session's report language on each read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using EvroLix.WebServices;
using EvroLix.WebServices.Commands;
using QuateTo.Tools;
using EvroLix.InteropWebHost;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Reports;
using System.Runtime.Serialization;
using System.Globalization;

namespace EvroLix.WebServices {
    public class LodReportTree {

		[DataContract]
		public class Node {

			/// <summary>
			/// Report marks analysis reports; Link and Snapshot mirror the report types of the same
			/// name.
			/// </summary>
			public enum NodeType {
				Repository = 1,
				Folder = 2,
				Report = 3,
				Link = 4,
				Snapshot = 5,
			}

			#region Fields (9) 

            /// <summary>
            /// Localized strings are stored as tag:=text;#; pairs, for example
            /// de-DE:=Bericht;#;en-US:=Report;#;.
            /// </summary>
            const string ASSIGN_TOKEN = ":=";
            const string SEPARATOR_TOKEN = ";#;";

			private string _id;
			private string _uniqueName;
			private string _texts;
			private NodeType _type;
			private string _descriptions;

			/// <summary>
			/// A null child list marks a report leaf, and a non-null list, possibly empty, marks
			/// the root or a folder; Register, both Load overloads and the Load(level) loop rely on
			/// this.
			/// </summary>
			private Node _parent;
			private List<Node> _children;

			#endregion Fields 

			#region Constructors (4) 

			/// <summary>
			/// The root gets Guid.Empty as its ID and the plain repository name as its text. When
			/// that name has no assign token, GetLocalizedText returns it unchanged. The root
			/// itself is not put into Folders, and only common folders become its children.
			/// </summary>
			internal Node(LodReportTree host, ReportTree tree) {
				this._parent = null;
                this._texts = tree.RepositoryFullName;

				this._children = new List<Node>(tree.Folders.Count);

				//Load root
				this._id = Guid.Empty.ToString();
                this._uniqueName = tree.RepositoryFullName;
                this._type = NodeType.Repository;

				//Load subtree
				foreach (Folder folder in tree.Folders) {
                    if (folder.Type == FolderType.Common)
					    this._children.Add(new Node(host, this, folder));
				}
			}
			
			/// <summary>
			/// Shared part of the folder and report constructors; the calling constructor then sets
			/// parent, type and children.
			/// </summary>
			internal Node(ReportObject obj) {
				//ID
                this._id = GetID(obj);
                this._uniqueName = obj.UniqueName;

				this._texts = BuildLanguagesString(obj.LocalizedNames);
                this._descriptions = BuildLanguagesString(obj.Descriptions);
			}

			internal Node(LodReportTree host, Node parent, Report report) : this((ReportObject)report) {
				// A second node with an already known ID throws InvalidOperationException, which
				// keeps one node per ID across both dictionaries.
				if (host.FindObject(GetID(report)) != null)
					throw new InvalidOperationException();

                this._parent = parent;
				this._children = null;

                // Any report type other than Analysis and Link falls to Snapshot.
                switch (report.Type) {
                    case ReportType.Analysis:
                        this._type = NodeType.Report;
                        break;
                    case ReportType.Link:
                        this._type = NodeType.Link;
                        break;
                    case ReportType.Snapshot:
                        this._type = NodeType.Snapshot;
                        break;
                    default:
					    this._type = NodeType.Snapshot;
                        break;
                }

				host.Reports[this._id] = this;
			}

			internal Node(LodReportTree host, Node parent, Folder folder) : this((ReportObject)folder) {
				if (host.FindObject(GetID(folder)) != null)
					throw new InvalidOperationException();

				// The folder is registered before its children are built, so a descendant carrying
				// the same ID would throw.
				host.Folders[this._id] = this;

				this._parent = parent;
				this._type = NodeType.Folder;

                int count = folder.Reports.Count + folder.Folders.Count;
                this._children = new List<Node>(count);

                LoadChildren(host, folder);
			}

			#endregion Constructors 

			#region Properties (7) 

			/// <summary>
			/// Excluded from serialization, so the contract only links downward through Children.
			/// </summary>
			[IgnoreDataMember]
			public Node Parent {
				get { return this._parent; }
				private set { this._parent = value; }
			}

			[DataMember]
			public List<Node> Children {
				get { return this._children; }
				private set { this._children = value; }
			}

			[DataMember]
			public string ID {
				get { return this._id; }
				// Setting ID parses the value as a Guid, so a non-GUID string throws
				// FormatException, and braces or upper case are normalized away.
				private set { this._id = new Guid(value).ToString(); }
			}

			[DataMember]
            public string UniqueName {
                get { return this._uniqueName; }
                private set { this._uniqueName = value; }
            }

			[DataMember]
			public string Text {
				// Reads the current report culture from the session's connector. With no culture
				// the tag is null, and GetLocalizedText returns the whole stored string.
				get {
					CultureInfo currentReportCulture = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
					string tag = (currentReportCulture != null) ? currentReportCulture.IetfLanguageTag : null;

					return GetLocalizedText(tag, this._texts);
				}

				// Replaces the pair tag:=oldtext;#;, where oldtext is what the getter returns now.
				// If that text came from another language because the current tag is missing, the
				// search string is absent and nothing changes.
				private set {
					if (value == null)
						value = string.Empty;

					CultureInfo currentReportCulture = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
					string tag = (currentReportCulture != null) ? currentReportCulture.IetfLanguageTag : string.Empty;

					string search = tag + LodReportTree.Node.ASSIGN_TOKEN + this.Text + LodReportTree.Node.SEPARATOR_TOKEN;
					string replace = tag + LodReportTree.Node.ASSIGN_TOKEN + value + LodReportTree.Node.SEPARATOR_TOKEN;

					this._texts = this._texts.Replace(search, replace);
				}
			}

			[DataMember]
			public string Texts {
				get { return this._texts; }
				private set { this._texts = value; }
			}

			[DataMember]
			public string Description {
				get {
					CultureInfo currentReportCulture = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
					string tag = (currentReportCulture != null) ? currentReportCulture.IetfLanguageTag : null;

					return GetLocalizedText(tag, this._descriptions);
				}

				// Works like the Text setter, on the description string.
				private set {
					if (value == null)
						value = string.Empty;

					CultureInfo currentReportCulture = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
					string tag = (currentReportCulture != null) ? currentReportCulture.IetfLanguageTag : string.Empty;

                    string search = tag + LodReportTree.Node.ASSIGN_TOKEN + this.Description + LodReportTree.Node.SEPARATOR_TOKEN;
                    string replace = tag + LodReportTree.Node.ASSIGN_TOKEN + value + LodReportTree.Node.SEPARATOR_TOKEN;

                    this._descriptions = this._descriptions.Replace(search, replace);
				}
			}

			[DataMember]
			public string Descriptions {
				get { return this._descriptions; }
				private set { this._descriptions = value; }
			}

			[DataMember]
			public NodeType Type {
				get { return this._type; }
				private set { this._type = value; }
			}

			#endregion Properties 

			#region Static

			public static string GetID(ReportObject obj) {
			    string guid = obj.ID.ToString();
			    return guid;
			}

            /// <summary>
            /// Example: with data de-DE:=Bericht;#;en-US:=Report;#; and lang en-US, en-US:= is
            /// found at index 17, so begin is 24; the next ;#; is at 30, giving Report. With lang
            /// fr-FR the tag is missing, so the first := at index 5 gives begin 7 and the text
            /// Bericht.
            /// </summary>
            public static string GetLocalizedText(string lang, string data) {

                // nichts gefunden
                if (String.IsNullOrEmpty(data))
                    return data;

                // ohne sprach-kürzel kann man nicht suchen
                if (String.IsNullOrEmpty(lang))
                    return data;
                
                lang += LodReportTree.Node.ASSIGN_TOKEN;

                // Zuerst die aktuelle Sprache suchen
                int begin = data.IndexOf(lang);

                // falls aktuelle Sprache nicht gefunden, gibt eine beliebige zurück
                if (begin == -1) {
                    begin = data.IndexOf(LodReportTree.Node.ASSIGN_TOKEN);
                    if (begin == -1) return data;
                    begin +=LodReportTree.Node.ASSIGN_TOKEN.Length;
                } else {
                    begin += lang.Length;
                }

                // Ende des Suchtextes ermitteln
                int end = data.IndexOf(LodReportTree.Node.SEPARATOR_TOKEN, begin);

                // Substring herauspopeln
                string rightText = data.Substring(begin, (end - begin));

                return rightText;
            }

            #endregion

			#region Methods (3) 

			/// <summary>
			/// The dictionary's enumeration order decides which pair comes first and so which text
			/// GetLocalizedText falls back to.
			/// </summary>
			private string BuildLanguagesString(Dictionary<string, string> names) {
				StringBuilder builder = new StringBuilder();
				foreach (KeyValuePair<string, string> pair in names) {
					builder.Append(pair.Key);
					builder.Append(LodReportTree.Node.ASSIGN_TOKEN);
					builder.Append(pair.Value);
					builder.Append(LodReportTree.Node.SEPARATOR_TOKEN);
				}
				return builder.ToString();
			}
			
			/// <summary>
			/// Puts this node into Reports or Folders by the null-children test and recurses, so a
			/// whole subtree can be registered in another host.
			/// </summary>
			private void Register(LodReportTree host) {
				if (this._children == null)
					host.Reports[this._id] = this;
				else
					host.Folders[this._id] = this;

				Register(host, this._children);
			}

			private void Register(LodReportTree host, List<Node> list) {
				if (list == null)
					return;

				foreach (Node node in list) {
					node.Register(host);
				}
			}

			#endregion Methods 

			internal void LoadChildren(LodReportTree host, Folder folder) {
                // Children are appended to the existing list; Load(node, recursive) calls this
                // only when that list is empty.
                this._children.Capacity = folder.Reports.Count + folder.Folders.Count;

                //Load folders in this folder
                foreach (Folder current in folder.Folders) {
                    if (current.Type == FolderType.Common)
                        this._children.Add(new Node(host, this, current));
                }

                //Load reports in this folder
                foreach (Report current in folder.Reports) {
					// Only reports that are visible in the viewer and of type Analysis, Snapshot
					// or Link are added, so the default branch of the report constructor is not
					// reached from here.
					if (current.VisibleInViewer) {
						if (current.Type == ReportType.Analysis || current.Type == ReportType.Snapshot || current.Type == ReportType.Link)
							this._children.Add(new Node(host, this, current));
					}
                }
            }

            /// <summary>
            /// The content of every folder in the list is added to this same node.
            /// </summary>
            internal void LoadChildren(LodReportTree host, List<Folder> folders) {
                foreach (Folder folder in folders) {
                    LoadChildren(host, folder);
                }
            }

			/// <summary>
			/// Takes over the other node's child list object itself, then points each child at this
			/// node and registers its subtree in the given host. Any children this node had before
			/// are replaced.
			/// </summary>
			internal void ClaimChildren(LodReportTree host, Node node) {
				this._children = node._children;

				foreach (Node child in this._children) {
                    child.Parent = this;
					child.Register(host);
				}
			}

		}

		#region Fields (3) 

		/// <summary>
		/// Null until the first load; Clear resets it, so the next Root read loads again.
		/// </summary>
		private Node _root;
		private Dictionary<string, Node> _folders;
		private Dictionary<string, Node> _reports;

		#endregion Fields 
        
		#region Properties (4) 
		public Node Root {
			get {
				if (!HasRoot) //Load top level
					Load();
				
				return this._root;
			}
			
			private set { this._root = value; }
		}

		public bool HasRoot {
			get { return this._root != null; }
		}

		/// <summary>
		/// Created on first use; the keys are the ID strings of the nodes.
		/// </summary>
		private Dictionary<string, Node> Folders {
			get {
				if (this._folders == null)
					this._folders = new Dictionary<string, Node>();
				
				return this._folders;
			}
		}

		private Dictionary<string, Node> Reports {
			get {
				if (this._reports == null)
					this._reports = new Dictionary<string, Node>();
				
				return this._reports;
			}
		}
        
		#endregion Properties 

		#region Constructors (1) 

		public LodReportTree() {
		}

		#endregion Constructors 

		#region Methods (20) 
        
		/// <summary>
		/// Each FindOrLoad variant checks the cached dictionaries first and calls LoadObject only
		/// when that gives null. LoadObject ends with FindObject, so a report id passed to
		/// FindOrLoadFolder can still return a report node.
		/// </summary>
		public Node FindOrLoadObject(string id) {
			return FindObject(id) ?? LoadObject(id);
		}

        public Node FindOrLoadReport(string id) {
            return FindReport(id) ?? LoadObject(id);
        }

        public Node FindOrLoadFolder(string id) {
            return FindFolder(id) ?? LoadObject(id);
        }
        
		/// <summary>
		/// An empty id means the root, which may trigger loading. A GUID id is normalized first, so
		/// {3F2504E0-4F89-11D3-9A0C-0305E82C3301} becomes 3f2504e0-4f89-11d3-9a0c-0305e82c3301, and
		/// is then looked up in folders and then in reports. An unregistered Guid.Empty also
		/// returns the root.
		/// </summary>
		public Node FindObject(string id) {
			if (string.IsNullOrEmpty(id))
				return Root;

			try {
				Node node;
				Guid guid = new Guid(id);
				id = guid.ToString();

				//Search in folders then reports
				if (Folders.TryGetValue(id, out node))
					return node;
				if (Reports.TryGetValue(id, out node))
					return node;

				//Allow the Guid empty as the root node guid
				if (guid == Guid.Empty)
					return Root;
			}
            catch (FormatException) {
				//Search in the constituted folder/report id
				foreach (KeyValuePair<string, Node> pair in Reports) {
                    // A non-GUID id is matched case-insensitively against UniqueName, reports
                    // first and then folders; the first match wins.
                    if (string.Compare(pair.Value.UniqueName, id, true) == 0)
						return pair.Value;
				}
				foreach (KeyValuePair<string, Node> pair in Folders) {
                    if (string.Compare(pair.Value.UniqueName, id, true) == 0)
						return pair.Value;
				}
			} catch {
				throw;
			}

			return null;
		}

		public Node FindFolder(string id) {
			// Unlike FindObject, an empty id returns null here, and Guid.Empty is not found
			// because the root is not stored in Folders.
			if (string.IsNullOrEmpty(id))
				return null;

			try {
				Node node;
				Guid guid = new Guid(id);
				id = guid.ToString();

				//Search in the folders
				if (Folders.TryGetValue(id, out node))
					return node;
			}
            catch (FormatException) {
				//Search in the constituted folder id
				foreach (KeyValuePair<string, Node> pair in Folders) {
                    if (string.Compare(pair.Value.UniqueName, id, true) == 0)
						return pair.Value;
				}
			} catch {
				throw;
			}

			return null;
		}

		public Node FindReport(string id) {
			// Works like FindFolder, but searches only the reports.
			if (string.IsNullOrEmpty(id))
				return null;

			try {
				Node node;
				Guid guid = new Guid(id);
				id = guid.ToString();

				//Search in the reports
				if (Reports.TryGetValue(id, out node))
					return node;
			}
            catch (FormatException) {
				//Search in the constituted report id
				foreach (KeyValuePair<string, Node> pair in Reports) {
                    if (string.Compare(pair.Value.UniqueName, id, true) == 0)
						return pair.Value;
				}
			} catch {
				throw;
			}

			return null;
		}

		public void Clear() {
			// Root's setter accepts null here; the next Root read reloads from scratch.
			this.Root = null;
			this.Reports.Clear();
			this.Folders.Clear();
		}

		public void Load() {
			Load(2);
		}

		/// <summary>
		/// Level 0 with a loaded root returns at once, and a level above 2 throws. Levels 1 and 2
		/// both fetch one level, and level 2 then fills each top-level folder with one more level
		/// through Load(node, false). If a root already exists, Root is returned as it is.
		/// </summary>
		public Node Load(int level) {
			if (level == 0 && this.HasRoot)
				return this.Root;

            if (level > 2)
                throw new ArgumentException("level");
			
            ReportTree tree = FetchTree(level > 1 ? 1 : level);

			if (!this.HasRoot) {
				this.Root = new Node(this, tree);

                if (level == 2) {
                    foreach (Node node in this.Root.Children) {
                        if (node.Children != null)
                            Load(node, false);
                    }
                }
			}

			return this.Root;
		}

		public Node Load(string id) {
			if (string.IsNullOrEmpty(id)) {
				if (this.HasRoot)
					return this.Root;
				else
					return this.Root;
			}

			return FindOrLoadObject(id);
		}

        /// <summary>
        /// A report node or null is returned unchanged, and so is a folder with children unless
        /// recursive is set. An empty folder is fetched with depth -1 when recursive and 1
        /// otherwise. A filled folder passes the call on to its child folders.
        /// </summary>
        public Node Load(Node node, bool recursive) {
            if (node == null || node.Children == null)
                return node;

            if (!recursive && node.Children.Count > 0)
                return node;

            if (node.Children.Count == 0) {
                //Load single node
                Folder folder = FetchFolder(node.ID, (recursive ? -1 : 1));
                node.LoadChildren(this, folder);
            }
            else {
                //Locate nested folders
                foreach (Node child in node.Children) {
                    if (child.Children != null)
                        Load(child, recursive);
                }
            }

            return node;
        }

        /// <summary>
        /// Fetches the tree path for id, and without a root the fetched tree becomes the root.
        /// Otherwise it is built in a temporary LodReportTree. From the node found there, the loop
        /// walks up the parents until one matches a known folder, or reaches the partial root with
        /// Guid.Empty, which maps to this Root. Example: with folder A known and a fetched path of
        /// root, A, B and report R, the walk from R reaches B, which is unknown, then A, which is
        /// known, so A claims B and R.
        /// </summary>
        private Node LoadObject(string id) {
            Node node = null;
            ReportTree tree = FetchTree(id);

            if (!this.HasRoot) {
				//This is the root node
                this.Root = new Node(this, tree);
            }
            else {
				//Load node in the partial tree
                LodReportTree subTree = new LodReportTree();
				subTree.Root = new Node(subTree, tree);
				
                node = subTree.FindObject(id);

				//Walk up on partial tree to find a connection to the full tree
				while (node != null) {
					node = node.Parent;

					if (node != null) {
						Node parent = FindFolder(node.ID);
						if (parent == null && node.ID == Guid.Empty.ToString())
							parent = this.Root;

						if (parent != null) {
							parent.ClaimChildren(this, node);
							break;
						}
					}
				}
            }
			
			//Search obj in the full tree
            node = FindObject(id);
            return node;
        }
        
		private ReportTree FetchTree(int level) {
            // Only depths -1, 0 and 1 are accepted; a failed command becomes
            // InvalidOperationException without the command's error text.
            if (level != -1 && level != 0 && level != 1)
                throw new ArgumentException("level");

            ReportTree tree = null;
            SerializeReportTree t = new SerializeReportTree(string.Empty, 1, level);
            CommandStatus cmdStatus = CommandStatus.Invalid;

            cmdStatus = t.Execute(out tree);
            if (cmdStatus != CommandStatus.Success)
                throw new InvalidOperationException();

            return tree;
        }

        private ReportTree FetchTree(string sGUID) {

            ReportTree tree = null;
            SerializeReportTree t = new SerializeReportTree(sGUID, -1, -1);
            CommandStatus cmdStatus = CommandStatus.Invalid;

            cmdStatus = t.Execute(out tree);
            // Unlike the other fetches, a failure here carries the command's error description in
            // a ValidationException.
            if (cmdStatus != CommandStatus.Success)
                throw new ValidationException(t.ErrorDescription);

            return tree;
        }

        private Folder FetchFolder(string sGUID, int level) {
            // Same depth rule as FetchTree(int); the command fills a Folder instead of a
            // ReportTree.
            if (level != -1 && level != 0 && level != 1)
                throw new ArgumentException("level");

            Folder folder = null;
            SerializeReportTree t = new SerializeReportTree(sGUID, 1, level);
            CommandStatus cmdStatus = CommandStatus.Invalid;

            cmdStatus = t.Execute(out folder);
            if (cmdStatus != CommandStatus.Success)
                throw new InvalidOperationException();

            return folder;
        }

		#endregion Methods 

	}
    
}
