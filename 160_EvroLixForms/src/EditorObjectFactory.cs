/*
 * Wraps book and scheduled-task objects in IEditorObject adapters so callers read a localized
 * name, a not-deleted check and a typed view through one interface. The static Create overloads
 * pick the adapter by argument type, and each adapter keeps the reference it was given and
 * forwards every member to it.
 */
namespace EvroLix.Forms {
    public class EditorObjectFactory {   
        #region Factory Members

        public static IEditorObject Create(EltaNor.ObjectModel.bridaLor.IBookDefinition book) {
            // The definition is narrowed with as, so a definition that is not an IBook is wrapped
            // as a null reference.
            return new LocalizedObjectEditorObject(book as EltaNor.ObjectModel.bridaLor.IBook);
        }

        public static IEditorObject Create(EltaNor.ObjectModel.bridaLor.IScheduledTask task) {
            return new ScheduledTaskEditorObject(task);
        }

        #endregion

        #region Nested Classes

        protected class LocalizedObjectEditorObject : IEditorObject {
            private EltaNor.ObjectModel.ILocalizableRepositoryObject lro;

            public LocalizedObjectEditorObject(EltaNor.ObjectModel.ILocalizableRepositoryObject lro) { this.lro = lro; }

            public string Name {
                get { return lro.LocalizedName; }
            }

            public bool IsValid {
                // Validity is the inverse of the deleted flag, read fresh on every call.
                get { return !lro.IsDeleted; }
            }

            public T Value<T>() where T : class {
                // Returns the wrapped object when it is a T, otherwise null; no conversion is
                // tried.
                return lro as T;
            }
        }

        protected class ScheduledTaskEditorObject : IEditorObject {
            private EltaNor.ObjectModel.bridaLor.IScheduledTask task;

            public ScheduledTaskEditorObject(EltaNor.ObjectModel.bridaLor.IScheduledTask task) { this.task = task; }

            public string Name {
                get { return task.LocalizedName; }
            }

            public bool IsValid {
                get { return !task.IsDeleted; }
            }

            public T Value<T>() where T : class {
                return task as T;
            }
        }

        #endregion
    }
}
