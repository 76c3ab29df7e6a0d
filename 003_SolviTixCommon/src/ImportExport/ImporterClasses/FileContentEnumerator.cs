/*
 * Enumerates the file contents of an ImportUnit by collecting them into a queue on the first
 * MoveNext. The unit's own file contents come first, followed, depth-first through the table
 * contents, by the file contents of the rows to be imported. Each later MoveNext drops the head of
 * the queue, and Current is that head, or null once the queue is empty.
 */
using System.Collections;
using SolviTix.Common.ImportExport.Format;
using System.Collections.Generic;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
    internal class FileContentEnumerator : IEnumerator<FileContentClass>
	{
        #region fields

		private ImportUnitClass _importUnit;
		private Queue<FileContentClass> _fileContents = new Queue<FileContentClass>();
        private bool _initialized;

		#endregion

		#region construction

        public FileContentEnumerator(ImportUnitClass importUnit)
		{
			_importUnit = importUnit;
            Reset();
		}

		#endregion

		#region IEnumerator<FileContentClass> Members

		public FileContentClass Current
		{
            get { return ((IEnumerator<FileContentClass>)this).Current; }
		}

        FileContentClass IEnumerator<FileContentClass>.Current
        {
            get { return _fileContents.Count > 0 ? _fileContents.Peek() : null;}
        }

		public void Dispose()
		{
            _fileContents = null;
		}

		#endregion

		#region IEnumerator Members

		object IEnumerator.Current
		{
            get { return ((IEnumerator<FileContentClass>)this).Current; }
		}

		/// <summary>
		/// Example: with two queued files, the first call returns true with the first file current.
		/// The second call drops it and returns true with the second file current, and the third
		/// returns false with Current null.
		/// </summary>
		public bool MoveNext()
		{
            if (_initialized == false)
            {
                if (_importUnit.FileContent != null)
                {
                    foreach (FileContentClass fileContent in _importUnit.FileContent)
                    {
                        _fileContents.Enqueue(fileContent);
                    }
                }
                foreach (TableContentClass tableContent in _importUnit.TableContent)
                {
                    ProcessFileContents(tableContent);
                }
                _initialized = true;
            }
            else
            {
                _fileContents.Dequeue();
            }
            return _fileContents.Count > 0;
		}

		public void Reset()
		{
            _initialized = false;
            // A fresh queue with _initialized cleared means the next MoveNext rebuilds it from the
            // import unit.
            _fileContents = new Queue<FileContentClass>();
        }

        /// <summary>
        /// Only Merge, Create and Overwrite contents are searched, and only rows whose state is
        /// neither None nor RowCannotBeImported. Child table contents are visited only under such
        /// rows, so a skipped row hides its whole subtree.
        /// </summary>
        private void ProcessFileContents(TableContentClass current)
        {
            switch (current.Operation)
            {
                case OperationEnum.Merge:
                case OperationEnum.Create:
                case OperationEnum.Overwrite:

                    if (current.HasRows)
                    {
                        foreach (RowClass row in current.Row)
                        {
                            if (row.RowState != RowState.None && row.RowState != RowState.RowCannotBeImported)
                            {
                                if (row.FileContent != null)
                                {
                                    foreach (FileContentClass fileContent in row.FileContent)
                                        _fileContents.Enqueue(fileContent);
                                }

                                if (row.HasTableContent)
                                {
                                    foreach (TableContentClass tableContent in row.TableContent)
                                        ProcessFileContents(tableContent);
                                }
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
