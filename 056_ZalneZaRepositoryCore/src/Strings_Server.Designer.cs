namespace ZalneZa.Repository.Resources {
    /// <summary>
    /// The server strings of the repository engine, read from Strings_Server.resx.
    /// </summary>
    public class Strings_Server {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings_Server() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalneZa.Repository.Resources.Strings.Server", typeof(Strings_Server).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string DbInterface_Description {
            get { return ResourceManager.GetString("DbInterface_Description", resourceCulture); }
        }

        public static string Oracle {
            get { return ResourceManager.GetString("Oracle", resourceCulture); }
        }

        public static string PostgreSQL {
            get { return ResourceManager.GetString("PostgreSQL", resourceCulture); }
        }

        public static string SQLServer {
            get { return ResourceManager.GetString("SQLServer", resourceCulture); }
        }
    }
}
