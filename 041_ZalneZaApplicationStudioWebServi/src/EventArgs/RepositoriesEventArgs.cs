/*
 * Carries a list of repository names as plain strings. The constructor starts the list empty, so
 * it is non-null until reassigned.
 */
using System;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.EventArgs {
    public class RepositoriesEventArgs : System.EventArgs {
        private List<string> _repositories;

        public List<string> Repositories {
            get { return _repositories; }
            set { _repositories = value; }
        }

        public RepositoriesEventArgs() {
            Repositories = new List<string>();
        }
    }
}
