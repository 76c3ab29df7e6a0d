/*
 * Holds the version history records of one parent data object, keyed by stamp version and loaded
 * from the data layer on demand. Init sets the parent and fills the collection only while it is
 * empty, by selecting history IDs for the parent's object type and upper-cased identification and
 * turning each row into a stamped history object. Lookups by position, timestamp or version walk
 * the entries through a typed enumerator wrapper. Init must run first, because nothing else loads
 * members.
 */
namespace FendeZo {

[System.ComponentModel.Description("The history collection object for data type AuthorizationSettingValue")][System.Runtime.InteropServices.Guid("96c151d0-1d4b-4331-948c-2becbbdf84dc"), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.ComVisible(true)]
	public class AuthorizationSettingValueHistories : System.Collections.DictionaryBase {
		/// <summary>
		/// The IDictionary view of this same object, so Add and Contains go through
		/// DictionaryBase's interface implementation.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		internal AuthorizationSettingValueHistories(Root root){
			m_diction = this;
			m_Root = root;
		}
		
		[System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection."), System.Runtime.InteropServices.DispId(50000)]
		public bool Contains(long key){
			return(m_diction.Contains(key));
		}
		
		[System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed."), System.Runtime.InteropServices.DispId(50001)]
		public void Clear(){
		}
		
		[System.Runtime.InteropServices.DispId(50002), System.ComponentModel.Description("Init the collection with the object related to the parent only")]
		public void Init(DataObjectBase Parent){
			try {
				// A null Parent keeps any parent set earlier, and a reload then reads that
				// parent's history again.
				if(!(Parent == null)){m_Parent = Parent;}
				this.InitializeCollection();
			}
			catch(System.Exception e){
				// Any failure, including one from the data query, reaches the caller wrapped in
				// COMTreeException.
				throw new COMTreeException(e);
			}
		}
		
		protected virtual bool InitializeCollection(){
			// A non-empty collection is never reloaded, so repeated Init calls do not add
			// duplicate versions.
			if((this.Count == 0)){
				GetMembers();
				return true;
			}
			else{
				return false;
			}
		}
		
		private void GetMembers(){
			try {
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				AuthorizationSettingValueHistory obj;
				foreach(System.Data.DataRow dr in dt.Rows){
					obj = this.CreateMember(dr);
					if(!(obj == null)){
						this.AddMemberToCollection(obj);
					}
				}
			}
			catch(System.Exception e){
				throw e;
			}
		}
		
		internal void AddMemberToCollection(AuthorizationSettingValueHistory Obj){
			// The stamp version is the key, so a second row with the same version makes the
			// underlying hashtable throw.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		
		[System.ComponentModel.Description("Returns a AuthorizationSettingValueHistory by index. Returns null if no AuthorizationSettingValueHistory with the given index was found."), System.Runtime.InteropServices.DispId(50010)]
		public AuthorizationSettingValueHistory Item(int index){
			int i = -1;
			AuthorizationSettingValueHistory obj = null;
			AuthorizationSettingValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while(enumerator.MoveNext()){
				i = (i + 1);
				obj = enumerator.Current;
				if((i == index)){
					return(obj);
				}
			}
			return null;
		}
		
		private AuthorizationSettingValueHistoriesEnumerator GetEnumerator(){
			return new AuthorizationSettingValueHistoriesEnumerator(base.GetEnumerator());
		}
		
		[System.Runtime.InteropServices.DispId(50011), System.ComponentModel.Description("Returns a AuthorizationSettingValueHistory by time stamp.Returns null if no AuthorizationSettingValueHistory with the correct timestamp was found.")]
		public AuthorizationSettingValueHistory ItemByTime(System.DateTime Index){
			return(this.TimeStamp(Index));
		}
		
		private AuthorizationSettingValueHistory TimeStamp(System.DateTime TimeStamp){
			AuthorizationSettingValueHistory obj = null;
			AuthorizationSettingValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while(enumerator.MoveNext()){
				obj = enumerator.Current;
				if(!(obj == null)){
					// Needs an exact DateTime match, ticks included.
					if(obj.StampTime.Equals(TimeStamp)){
						return(obj);
					}
				}
			}
			return null;
		}
		
		[System.Runtime.InteropServices.DispId(50012), System.ComponentModel.Description("Returns a AuthorizationSettingValueHistory by version. Returns null if no AuthorizationSettingValueHistory with the given version was found.")]
		public AuthorizationSettingValueHistory GetHistoryByVersion(int Version){
			AuthorizationSettingValueHistory obj = null;
			AuthorizationSettingValueHistoriesEnumerator enumerator = this.GetEnumerator();
			while(enumerator.MoveNext()){
				obj = enumerator.Current;
				if((obj.StampVersion == Version)){
					return(obj);
				}
			}
			return null;
		}
		
		protected internal AuthorizationSettingValueHistory CreateMember(System.Data.DataRow dr){
			AuthorizationSettingValueHistory obj = new AuthorizationSettingValueHistory(m_Root, m_Parent);
			if(!(obj == null)){
				obj.RefreshStamp(dr);
			}
			return(obj);
		}
		
		public class AuthorizationSettingValueHistoriesEnumerator {
			private System.Collections.IEnumerator baseEnumerator;
			
			public AuthorizationSettingValueHistoriesEnumerator(System.Collections.IEnumerator baseEnum){
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext(){
				return(baseEnumerator.MoveNext());
			}
			
			public AuthorizationSettingValueHistory Current {
				get {
					object curr = baseEnumerator.Current;
					// Each base item is a DictionaryEntry whose Value is the history object.
					return((AuthorizationSettingValueHistory)(((System.Collections.DictionaryEntry)curr).Value));
				}
			}
			
			public void Reset(){
				baseEnumerator.Reset();
			}
		}
	}
}
