using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Utils
{	
	/// <summary>
	/// Implements an enumerable container for name/value -pairs.
	/// </summary>
	public sealed class PropertyFile : IEnumerable<KeyValuePair<string, string>>
	{
        #region Constructors

        /// <summary>
        /// <para>
        /// The default constructor of the PropertyFile class.
        /// </para>
        /// <remarks>
        /// <para>
        /// Creates an empty <see cref="PropertyFile" /> container.
        /// </para>
        /// </remarks>
        /// </summary>
		public PropertyFile()
		{
			_properties = new Dictionary<string, string>();
		}

		
		/// <summary>
        /// <para>
        /// A constructor for the PropertyFile class.
        /// </para>
        /// <remarks>
        /// <para>
        /// Creates a new container based on the named file.
        /// </para>
        /// </remarks>
        /// </summary>
		/// <exception cref="CommonException">Invalid syntax or invalid parameters.</exception>
		public PropertyFile(string fileName)
		{
		    // The existence check gives a clearer error than the read below. The file can still
		    // disappear before it is read, and that case is reported through the catch.
		    ArgumentValidator.IsNotNullOrEmpty("fileName", fileName);
			if(!File.Exists(fileName))
			{
				throw new CommonException(GetType(), "File '{0}' does not exist.", fileName);
			}

		    string content;
		    try
            {
                // ReadAllText detects a byte order mark if present and otherwise reads UTF-8.
                content = File.ReadAllText(fileName);
            }
            catch (Exception e)
            {
                throw new CommonException(GetType(), e, "Failed to read file '{0}'.", fileName);
		    }

            Load(content);
		}
		
		
		/// <summary>
        /// <para>
        /// A constructor for the PropertyFile class.
        /// </para>
        /// <remarks>
        /// <para>
        /// Creates a new container by reading and parsing the given stream.
        /// </para>
        /// </remarks>
        /// </summary>
		/// <exception cref="CommonException">Invalid syntax or invalid parameters.</exception>
		public PropertyFile(Stream stream)
		{
		    ArgumentValidator.IsNotNull("stream", stream);
            string content;
		    try
            {
                // Disposing the reader also closes the caller's stream.
                using (StreamReader reader = new StreamReader(stream))
                {
                    content = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                throw new CommonException(GetType(), e, "Failed to read stream.");
            }
			
			Load(content);
		}
		#endregion

		
		#region Public properties

		/// <summary>
        /// <para>
        /// Count of properties in the container.
        /// </para>
        /// </summary>
		public int Count
		{
			get
			{
				return _properties.Count;
			}
		}
		
		
		/// <summary>
        /// <para>
        /// An enumerable list of property names.
        /// </para>
        /// </summary>
		public IEnumerable<string> Names
		{
			get
			{
				return _properties.Keys;
			}
		}
		

		/// <summary>
        /// <para>
        /// Indexer for the PropertyFile class.
        /// </para>
        /// <remarks>
        /// <para>
        /// The indexer is case insensitive.
        /// </para>
        /// </remarks>
        /// </summary>
		/// <exception cref="ArgumentNullException">Name is null.</exception>
		/// <exception cref="ArgumentException">Name is an empty string.</exception>		
		public string this[string name]
		{
			get 
            {
                // Names are stored uppercased, so any casing of a name finds the same entry. A
                // missing name returns null rather than throwing.
                ArgumentValidator.IsNotNullOrEmpty("name", name);
			    string value;
			    _properties.TryGetValue(name.ToUpper(), out value);
			    return value;
			}
			set
			{
                ArgumentValidator.IsNotNullOrEmpty("name", name);
			    if (_properties.ContainsKey(name.ToUpper()))
			    {
			        // Setting a name overwrites an existing value. Unlike Add, it never throws for
			        // a duplicate.
			        _properties[name.ToUpper()] = value;
			    }
			    else
			    {
			        _properties.Add(name.ToUpper(), value);
			    }
			}
		}

		#endregion

		
		#region Public methods

		/// <summary>
        /// <para>
        /// Adds a new name/value -pair to the container.
        /// </para>
        /// </summary>
		/// <exception cref="ArgumentNullException">Name is null.</exception>
		/// <exception cref="ArgumentException">Name is an empty string.</exception>
		/// <exception cref="ArgumentException">Name already exists.</exception>
		public void Add(string name, string value)
		{
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            // Add throws ArgumentException if the name already exists in any casing.
            _properties.Add(name.ToUpper(), value);
		}
		

		/// <summary>
        /// <para>
        /// Removes the named property from the container.
        /// </para>
        /// <remarks>
        /// There is no exception if the name is not found.
        /// The removal ignores the casing of the name.
        /// </remarks>
        /// </summary>
		/// <exception cref="ArgumentNullException">Name is null.</exception>
		/// <exception cref="ArgumentException">Name is an empty string.</exception>
		public void Remove(string name)
		{
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            _properties.Remove(name.ToUpper());
		}
		
		
		/// <summary>
        /// <para>
        /// Removes all properties from the container.
        /// </para>
        /// </summary>
		public void RemoveAll()
		{
			_properties.Clear();
		}
		
		
		/// <summary>
        /// <para>
        /// Saves content of the container into the named file.
        /// </para>
        /// </summary>
		/// <exception cref="ArgumentNullException">File name is null.</exception>
		/// <exception cref="ArgumentException">File name is an empty string.</exception>
		/// <exception cref="CommonException">Saving into the file failed.</exception>
		public void Save(string fileName)
		{
            ArgumentValidator.IsNotNullOrEmpty("fileName", fileName);
            try
            {
                // Passing false to StreamWriter truncates the file, so it ends up holding only the
                // current properties.
                using (StreamWriter writer = new StreamWriter(fileName, false))
                {
                    Save(writer);
                }
            }
            catch (Exception e)
            {
                throw new CommonException(GetType(), e, "Failed to save properties to '{0}'.", fileName);
            }
		}
		
		
		/// <summary>
        /// <para>
        /// Saves content of the container into the stream.
        /// </para>
        /// </summary>
		/// <exception cref="ArgumentNullException">Stream is null.</exception>
		/// <exception cref="CommonException">Saving into the stream failed.</exception>
		public void Save(Stream stream)
		{
            ArgumentValidator.IsNotNull("stream", stream);
            try
            {
                // Disposing the writer flushes and closes the caller's stream.
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    Save(writer);
                }
            }
            catch (Exception e)
            {
                throw new CommonException(GetType(), e, "Failed to save properties to stream.");
            }
		}
		#endregion

		
		#region Interface IEnumerable implementation
		
		/// <summary>
        /// <para>
        /// Retrieves an enumerator that iterates the container.
        /// </para>
        /// </summary>
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return _properties.GetEnumerator();
		}


        /// <summary>
        /// <para>
        /// Retrieves an enumerator that iterates the container.
        /// </para>
        /// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
		    return GetEnumerator();
		}
		#endregion
		

		#region Private members

		private Dictionary<string, string> _properties;


		void Load(string content)
		{
			// Loading replaces any existing content instead of merging with it.
			_properties = new Dictionary<string, string>();
			// Splitting on '\n' only works for CRLF files too, because Trim below removes the
			// leftover '\r'.
			foreach (string line in content.Split(new char[] {'\n'}))
			{
			    string trimmedLine = line.Trim();
				if (!String.IsNullOrEmpty(trimmedLine))
				{
					int index = trimmedLine.IndexOf('=');
					// Lines with no '=' or with an empty name (starting with '=') are skipped
					// silently.
					if (index > 0)
					{
						// Only the first '=' splits the line. For example, " Port = a=b " gives
						// the name "PORT" and the value "a=b". ToUpper is culture-sensitive.
						string name = trimmedLine.Substring(0, index).Trim().ToUpper();
						string value = trimmedLine.Substring(index + 1).Trim();
						// When a name is repeated, the last occurrence wins.
						if (_properties.ContainsKey(name))
						{
							_properties[name] = value;
						}
						else
						{
							_properties.Add(name, value);
						}
					}
				}
			}
		}


		void Save(StreamWriter writer)
		{
			foreach (var entry in _properties)
			{
				// Names are written lowercased as "name = value". Load trims and uppercases them
				// again, so the round trip keeps names and values. Values are trimmed on reload.
				writer.WriteLine("{0} = {1}", entry.Key.ToLower(), entry.Value);
			}
		}
		#endregion
	}
}
