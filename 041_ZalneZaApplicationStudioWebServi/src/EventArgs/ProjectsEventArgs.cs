/*
 * Carries a list of SimpleProject items as event data. The constructor starts the list empty, so
 * handlers get no null list unless a caller assigns one.
 */
using System;
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.EventArgs {
    public class ProjectsEventArgs : System.EventArgs {
        private List<SimpleProject> _projects;

        public List<SimpleProject> Projects {
            get { return _projects; }
            set { _projects = value; }
        }

        public ProjectsEventArgs() {
            Projects = new List<SimpleProject>();
        }
    }
}
