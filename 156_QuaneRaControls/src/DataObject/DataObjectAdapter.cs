using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace QuaneRaControls.DataObject {
	/// <summary>
	/// DataObject for <see cref="ListView"/> with tree support and drag and drop possibility.
	/// Contains three sub <see cref="IDataObject"/> objects - custom data, <see cref="StringDataObject"/>
	/// and <see cref="TreeNodeDataObject"/> in this exact order.
	/// <para> On create uses default <see cref="EmptyDataObject"/> for first element. 
	/// Use <see cref="CustomData"/> property to override custom data</para>
	/// </summary>
	internal class DataObjectAdapter : IDataObject {
		/// <summary>
		/// Sentinel instance compared by reference in CustomData; a caller-supplied EmptyDataObject
		/// would not match it and would be returned as real custom data.
		/// </summary>
		readonly IDataObject Empty = new EmptyDataObject();
		readonly IDataObject[] _providers;

		/// <summary>
		/// Creates class using document, all nodes and selected nodes
		/// </summary>
		/// <param name="document">Document object</param>
		/// <param name="collection">Tree collection</param>
		/// <param name="nodes">Selected nodes, can be null</param>
		public DataObjectAdapter(ListDocBase document, TreeNodeCollection collection, ArrayList nodes) {
			// Order sets lookup priority: custom data answers first, then the string view of the
			// document, then the tree nodes.
			_providers = new IDataObject[3];
			_providers[0] = Empty;
			_providers[1] = new StringDataObject(document, collection);
			_providers[2] = new TreeNodeDataObject(nodes);
		}

		internal IDataObject CustomData {
			get {
				//first is IDataObject.Empty
				if (_providers[0] == Empty)
					return null;
				return _providers[0];
			}
			set {
				// Null resets to the sentinel so the lookup loops never meet a null provider.
				_providers[0] = value ?? Empty;
			}
		}

		#region IDataObject implementation

		/// <summary>
		/// Retrieve data from dataobject with conversion.
		/// </summary>
		/// <param name="format">Format to retrieve.</param>
		/// <param name="autoConvert">Try to convert non-matching formats.</param>
		/// <returns>Object retrived or null if there is no format or data.</returns>
		public object GetData(string format, bool autoConvert) {
			object r = null;
			// The first provider that returns non-null wins; later providers are not queried, so
			// custom data can shadow the same format from the built-in providers.
			foreach (IDataObject dataObject in _providers) {
				r = dataObject.GetData(format, autoConvert);
				if (r != null)
					break;
			}
			return r;
		}

		/// <summary>
		/// Retrieve data from dataobject in specified format.
		/// </summary>
		/// <param name="format">Format to retrieve.</param>
		/// <returns>Object retrived or null if there is no format or data.</returns>
		public object GetData(string format) {
			object r = null;
			foreach (IDataObject dataObject in _providers) {
				r = dataObject.GetData(format);
				if (r != null)
					break;
			}
			return r;
		}

		/// <summary>
		/// Retrieve data from dataobject in specified format.
		/// </summary>
		/// <param name="format">Format to retrieve.</param>
		/// <returns>Object retrived or null if there is no format or data.</returns>
		public object GetData(Type format) {
			object r = null;
			foreach (IDataObject dataObject in _providers) {
				r = dataObject.GetData(format);
				if (r != null)
					break;
			}
			return r;
		}


		/// <summary>
		/// Check dataobject for data for specified format or if data can be converted to that format.
		/// </summary>
		/// <param name="format">Format to check.</param>
		/// <param name="autoConvert">Try to convert non-matching formats.</param>
		public bool GetDataPresent(string format, bool autoConvert) {
			// Stops at the first provider reporting the format; false only when none of the three
			// has it.
			bool r = false;
			foreach (IDataObject dataObject in _providers) {
				r = dataObject.GetDataPresent(format, autoConvert);
				if (r)
					break;
			}
			return r;
		}

		/// <summary>
		/// Check dataobject for data for specified format.
		/// </summary>
		/// <param name="format">Format to check.</param>
		/// <returns>True if there is data in that format.</returns>
		public bool GetDataPresent(string format) {
			bool r = false;
			foreach (IDataObject dataObject in _providers) {
				r = dataObject.GetDataPresent(format);
				if (r)
					break;
			}
			return r;
		}

		/// <summary>
		/// Check dataobject for data for specified .NET type.
		/// </summary>
		/// <param name="format">Format to check.</param>
		/// <returns>True if there is data in that .NET type.</returns>
		public bool GetDataPresent(Type format) {
			bool r = false;
			foreach (IDataObject dataObject in _providers) {
				r = dataObject.GetDataPresent(format);
				if (r)
					break;
			}
			return r;
		}

		/// <summary>
		/// Formats this data is in or can be converted to.
		/// </summary>
		public string[] GetFormats(bool autoConvert) {
			// Formats are concatenated in provider order without removing duplicates, so a format
			// offered by two providers appears twice.
			List<string> list = new List<string>();
			foreach (IDataObject dataObject in _providers) {
				String[] formats = dataObject.GetFormats(autoConvert);
				// Null or empty format arrays from a provider are skipped rather than added.
				if (formats != null && formats.Length > 0) {
					list.AddRange(formats);
				}
			}
			return list.ToArray();
		}


		/// <summary>
		/// Get a list of all formats that data stored in this <see cref="IDataObject"/> is in.
		/// </summary>
		/// <returns>String array of names.</returns>
		public string[] GetFormats() {
			List<string> list = new List<string>();
			foreach (IDataObject dataObject in _providers) {
				String[] formats = dataObject.GetFormats();
				if (formats != null && formats.Length > 0) {
					list.AddRange(formats);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Writes are ignored; the content comes only from the providers set up in the constructor
		/// and CustomData.
		/// </summary>
		public void SetData(string format, bool autoConvert, object data) {}
		public void SetData(string format, object data) {}
		public void SetData(Type format, object data) {}
		public void SetData(object data) {}
		#endregion

		#region Dummy empty implementation
		/// <summary>
		/// Use empty <see cref="IDataObject"/> for providers to buffer changes. Users can change <see cref="CustomData"/> later
		/// </summary>
		class EmptyDataObject : IDataObject {
			/// <summary>
			/// Shared zero-length array so GetFormats never returns null and allocates nothing per
			/// call.
			/// </summary>
			static readonly string[] EmptyArray = new string[0];
			public object GetData(string format, bool autoConvert) { return null; }
			public object GetData(string format) { return null; }
			public object GetData(Type format) { return null; }
			public void SetData(string format, bool autoConvert, object data) {}
			public void SetData(string format, object data) {}
			public void SetData(Type format, object data) {}
			public void SetData(object data) {}

			public bool GetDataPresent(string format, bool autoConvert) { return false; }
			public bool GetDataPresent(string format) { return false; }
			public bool GetDataPresent(Type format) { return false; }
			public string[] GetFormats(bool autoConvert) { return EmptyArray; }
			public string[] GetFormats() { return EmptyArray; }
		}
		#endregion
	}
}
