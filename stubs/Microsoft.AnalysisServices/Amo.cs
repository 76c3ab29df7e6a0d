// Stand-in for Analysis Management Objects (Microsoft.AnalysisServices), which NuGet does not serve and
// which commands an Analysis Services server that is not on these machines. It holds only the members the
// suite calls: the object model is plain data, and every call that would reach the server (Connect,
// Update, Process, Execute, the session trace) throws ConnectionException, as AMO does with no server.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.AnalysisServices
{
	public class AmoException : Exception
	{
		public AmoException() { }
		public AmoException(string message) : base(message) { }
		public AmoException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class ConnectionException : AmoException
	{
		public ConnectionException(string message) : base(message) { }
	}

	public class OperationException : AmoException
	{
		public OperationException(string message) : base(message) { }
	}

	internal static class NoServer
	{
		internal static Exception Error()
		{
			return new ConnectionException("A connection cannot be made. Ensure that the server is running.");
		}
	}

	public abstract class ModelComponent
	{
		public string Name { get; set; }
		public string ID { get; set; }
		public string Description { get; set; }
		public object Parent { get; internal set; }
		public AnnotationCollection Annotations { get; } = new AnnotationCollection();
	}

	public abstract class MajorObject : ModelComponent
	{
		public void Update() { throw NoServer.Error(); }
		public void Update(UpdateOptions options) { throw NoServer.Error(); }
		public void Refresh() { throw NoServer.Error(); }
		public void Refresh(bool full) { throw NoServer.Error(); }
		public void Drop() { throw NoServer.Error(); }
	}

	public abstract class ProcessableMajorObject : MajorObject
	{
		public AnalysisState State { get; set; }
		public DateTime LastProcessed { get; set; }
		public void Process() { throw NoServer.Error(); }
		public void Process(ProcessType processType) { throw NoServer.Error(); }
	}

	public class ModelComponentCollection<T> : IEnumerable<T> where T : ModelComponent, new()
	{
		private readonly List<T> _items = new List<T>();

		public int Count { get { return _items.Count; } }
		public T this[int index] { get { return _items[index]; } }
		public T this[string id] { get { return Find(id); } }

		/// <summary>
		/// Adding an item here never sets its Parent, so Parent stays null for everything put in
		/// these collections; in AMO an object added to a collection gets the collection's owner as
		/// its Parent.
		/// </summary>
		public int Add(T item) { _items.Add(item); return _items.Count - 1; }
		public T Add(string name) { return Added(new T { Name = name, ID = name }); }
		public T Add(string name, string id) { return Added(new T { Name = name, ID = id }); }
		protected T Added(T item) { _items.Add(item); return item; }
		public T Find(string id) { return _items.Find(i => i.ID == id); }
		public T GetByName(string name)
		{
			T item = FindByName(name);
			if (item == null) throw new AmoException("The '" + name + "' object was not found in the collection.");
			return item;
		}
		public int IndexOf(T item) { return _items.IndexOf(item); }
		public void RemoveAt(int index) { _items.RemoveAt(index); }
		public T FindByName(string name) { return _items.Find(i => i.Name == name); }
		public bool Contains(string id) { return Find(id) != null; }
		public bool ContainsName(string name) { return FindByName(name) != null; }
		public void Remove(T item) { _items.Remove(item); }
		public void Remove(string id) { _items.Remove(Find(id)); }
		public void Clear() { _items.Clear(); }
		public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
	}
}
