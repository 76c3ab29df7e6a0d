/*
 * Carries a single ProjectSharedString as event data, set once in the constructor and then exposed
 * read-only.
 */
using System;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
    public class ProjectSharedStringEventArgs : EventArgs
    {
        private AlnoLix.Tree.ProjectSharedString _string;

        /// <summary>
        /// The argument is stored as given, with no null check.
        /// </summary>
        public ProjectSharedStringEventArgs(AlnoLix.Tree.ProjectSharedString str)
        {
            _string = str;
        }
        public AlnoLix.Tree.ProjectSharedString ProjectSharedString
        {
            get { return _string; }
        }
    }
}
