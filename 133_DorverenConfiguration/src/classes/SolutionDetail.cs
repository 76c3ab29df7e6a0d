/*
 * Holds a solution's title, identifier and checked state as a plain mutable record; no property
 * validates its value, so any string, including null, is stored as given.
 */
using System.Windows.Forms;

namespace Dorveren.Configuration.classes
{
    public class SolutionDetail
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _solutionId;

        public string SolutionId
        {
            get { return _solutionId; }
            set { _solutionId = value; }
        }

        /// <summary>
        /// Starts as false until a caller sets it.
        /// </summary>
        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }
    }
}
