using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.Tools;
using Oracle.DataAccess.Client;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
	/// <summary>
	/// The TableContentEnumerator is used to determine how to load tablecontents and which contents that should be applied.
	///  The purpose is mainly to simplify the task of finding and reading contents of different tables, since a single foreign key column
	///  can reference many tables.
	/// </summary>
	internal class TableContentEnumerator : IEnumerator<TableContentClass>
	{
		private static readonly IPMCLog _logger = PMCLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		TableContentClass[] _initialTableContents;
		/// <summary>
		/// Work queue: the head is the current content; contents found while processing are
		/// appended to the tail, giving breadth-first order.
		/// </summary>
		Queue<TableContentClass> _tableContents = new Queue<TableContentClass>();


		bool _initialized;
		/// <summary>
		/// Holds every content ever enqueued, including those already dequeued, so a content
		/// reached again through another relation is not queued twice.
		/// </summary>
		List<TableContentClass> _alreadyProcessedTableContents; //we need to store this list, to make sure masterdata is not applied twice

		/// <summary>The transport</summary> 
		Transport _transport;
		/// <summary>The database handler object</summary> 
		DbHandler _dbHandler;

		/// <summary>
		/// THe constructor
		/// </summary>
		/// <param name="tableContents">The tables to register to the enumerator initially</param>
		/// <param name="transport">The transport file to get contents from</param>
		/// <param name="dbHandler">The databasehandler to use for the target</param>
		public TableContentEnumerator(TableContentClass[] tableContents, Transport transport, DbHandler dbHandler)
		{
			_initialTableContents = tableContents;
			_transport = transport;
			_dbHandler = dbHandler;
			// Reset creates the queue and the processed list; the constructor relies on it for
			// both.
			Reset();
		}

		/// <summary>
		/// Gets the current tablecontent
		/// </summary>
		TableContentClass IEnumerator<TableContentClass>.Current
		{ get { return _tableContents.Count > 0 ? _tableContents.Peek() : null; } }
		#region IDisposable Members
		/// <summary>
		/// Disposes the enumerator
		/// </summary>
		public void Dispose()
		{
			_tableContents = null;
			_alreadyProcessedTableContents = null;
		}

		#endregion

		#region IEnumerator Members
		/// <summary>
		/// Gets the current tablecontent
		/// </summary>
		public TableContentClass Current
		{
			get { return ((IEnumerator<TableContentClass>)this).Current; }
		}

		/// <summary>
		/// Gets the current tablecontent
		/// </summary>
		object IEnumerator.Current
		{
			get { return ((IEnumerator<TableContentClass>)this).Current; }
		}

		/// <summary>
		/// Moves to the next tablecontent
		/// </summary>
		/// <returns>true if there is a next tablecontent, else false</returns>
		public bool MoveNext()
		{
			// The first call only loads the initial contents, so Current is the first initial
			// content; processing of a content happens when moving past it.
			if (!_initialized)
			{
				foreach (TableContentClass initialTableContent in _initialTableContents)
				{
					_alreadyProcessedTableContents.Add(initialTableContent);
					_tableContents.Enqueue(initialTableContent);
				}
				_initialized = true;
			}
			else
			{
				// Throws if called again after MoveNext has returned false, because the queue is
				// then empty.
				TableContentClass currentTableContent = _tableContents.Peek();
				_tableContents.Dequeue();

				// Processing may enqueue further related contents, so the return value can stay
				// true even after the last initial content.
				ProcessTableContents(currentTableContent);
			}

			return _tableContents.Count > 0;
		}

		/// <summary>
		/// Resets the enumerator to the default state
		/// </summary>
		public void Reset()
		{
			_initialized = false;
			_tableContents = new Queue<TableContentClass>();
			_alreadyProcessedTableContents = new List<TableContentClass>();
		}
		#endregion

		/// <summary>
		/// Processes the tablecontent, which depending on its operation might create other tablecontents that also should be applied
		/// </summary>
		/// <param name="current">The tablecontent which should be processed</param>
		private void ProcessTableContents(TableContentClass current)
		{
			IEnqueuer enqueuer = null;

			switch (current.Operation)
			{
				case OperationEnum.Overwrite:
					enqueuer = new OperationOverwriteEnqueuer(_transport, _dbHandler);
					break;
				case OperationEnum.Create:
					enqueuer = new OperationCreateEnqueuer(_transport, _dbHandler);
					break;
				case OperationEnum.Merge:
					// Merge gets no enqueuer, so no related contents are added for it.
					_logger.ErrorFormat(GettextUtil.PMCLog("Operation 'Merge' is not supported. Contents of table {0} will not be imported."), current.TableRef);
					break;
				case OperationEnum.IndicateDelete:
					enqueuer = new OperationDeleteEnqueuer(_transport, _dbHandler);
					break;
				case OperationEnum.KeepOrCreate:
					enqueuer = new OperationKeepOrCreateEnqueuer(_transport, _dbHandler);
					break;
			}

			if (enqueuer != null)
			{
				foreach (TableContentClass tableContent in enqueuer.Enqueue(current))
				{
					// Contains uses the default equality of TableContentClass, so duplicates are
					// recognised only as equal under that comparison.
					if (!_alreadyProcessedTableContents.Contains(tableContent) && !_tableContents.Contains(tableContent))
					{
						_alreadyProcessedTableContents.Add(tableContent);
						_tableContents.Enqueue(tableContent);
					}
				}
			}
		}
	}
}
