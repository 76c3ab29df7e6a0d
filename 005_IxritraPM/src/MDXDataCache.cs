using System;
using System.Collections.Generic;
using Ixritra.PM.Database;

namespace Ixritra.PM
{
	/// <summary>
	/// A simple cache that will optimize repeated database calls. It delays the requests until the expression
	/// has finished evaluation.
	/// </summary>
	internal class MDXDataCache
	{
		/// <summary>
		/// The contained IOLAPRequester object that carries out the database functions.
		/// </summary>
		private IOLAPRequester _containedRequester;

		/// <summary>
		/// The collection of required MDXCell objects.
		/// </summary>
		private MDXCellCollection _requiredCacheList;

		/// <summary>
		/// The collection of retrieved MDXCells.
		/// </summary>
		private Dictionary<MDXCell, object> _retrievedCells;

		/// <summary>
		/// Creates a new instance MDXDataCache.
		/// </summary>
		/// <param name="containedRequester">The enclosed IOLAPRequester.</param>
		public MDXDataCache(IOLAPRequester containedRequester)
		{
			_containedRequester = containedRequester;
		}

		/// <summary>
		/// Initializes the cache if it hasn't already been initialized.
		/// </summary>
		private void Initialize()
		{
			// Initialize the required cache list if need be.
			if (_requiredCacheList == null)
			{
				// Set the initial size to be quite high.
				_requiredCacheList = new MDXCellCollection(1000000);
			}

			// Initialize the cached data list if need be.
			if (_retrievedCells == null)
			{
				// Set the initial size to be quite high.
				_retrievedCells = new Dictionary<MDXCell, object>(1000000);
			}
		}

		/// <summary>
		/// Gets the value of the cell at the request of the PFEUNCT_EVALUATE function. A null return value
		/// signifies that no data is available, and that the evaluation should be aborted.
		/// </summary>
		/// <param name="cell">The cell for which a value was requested.</param>
		/// <returns>An object containing the data or null, if no data is available.</returns>
		public object GetCellValue(MDXCell cell)
		{
			// Collections are created lazily, so a cache that never looks up a cell allocates
			// nothing.
			Initialize();

			// Check to see if we already have the cell's value cached.
			object result = null;
			// A cell fetched earlier returns its value, which may itself be null if the requester
			// returned null for it.
			if (_retrievedCells.TryGetValue(cell, out result))
			{
				return result;
			}

			// If we don't, add the cell to the requested list.
			_requiredCacheList.Add(cell);

			// Null tells the caller to abort this pass; once GetRequiredData runs, the next pass
			// finds the value.
			return null;
		}

		/// <summary>
		/// Gets whether or not we have any cells that need to be retrieved.
		/// </summary>
		public bool DataRequired
		{
			get
			{
				// Nothing has been queued if GetCellValue was never called.
				if (_requiredCacheList == null)
				{
					return false;
				}
				else return _requiredCacheList.Count > 0;
			}
		}

		/// <summary>
		/// Requests the cell data from the contained requester.
		/// </summary>
		public void GetRequiredData(string cubeName)
		{
			// If we don't need to get data, we don't.
			if (!DataRequired)
			{
				return;
			}

			// Actually get the data.
			object[] values = _containedRequester.GetCellValues(_requiredCacheList, cubeName);
			// Values are matched to cells by position, so a short or long reply cannot be paired
			// and the queue is left intact.
			if (values.Length != _requiredCacheList.Count)
			{
				throw new MDXEvaluationException("Did not get the correct number of values from the requester");
			}
			
			// Cache the values into our retrieved cells list.
			for (int i = 0; i < values.Length; ++i)
			{
				// Make the cell store its value, this is also how it builds its abstract index.
				MDXCell cell = _requiredCacheList[i];
				// Setting Data is also how the cell builds its abstract index, so it must happen
				// before the cell is used as a dictionary key.
				cell.Data = values[i];

				// Add the cell to the retrieved cache.
				_retrievedCells[cell] = values[i];
			}

			// Clear the required cache list.
			_requiredCacheList.Clear();
		}
	}
}
