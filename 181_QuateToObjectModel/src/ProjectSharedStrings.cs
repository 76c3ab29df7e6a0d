using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;

using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Common.Exceptions;

namespace QuateTo.ObjectModel
{
    /// <summary>
    /// Defines a collection of multilingual strings.
    /// </summary>
    internal sealed class ProjectSharedStringsEx : ProjectSharedStrings, IStrings
    {
        private Project parent;

        public ProjectSharedStringsEx(DataObjectBase _parent) : base(_parent, false)
        {
            // Stays null when the parent is not a Project; the Add overloads, Paste and Permission
            // then fail on the casts that follow.
            parent = _parent as Project;
        }

        #region IEnumerable<IString> Members

        /// <summary>
        /// Retrieves the string from the collection matching the index specified.
        /// </summary>
        /// <param name="index">a string index</param>
        /// <returns>The string object.</returns>
        public new IString this[int index]
        {
            get
            {
                // The as cast gives null when the base item is not an IString.
                return base[index] as IString;
            }
        }

        public new IString this[Guid guid]
        {
            get
            {
                return base[guid] as IString;
            }
        }

        /// <summary>
        /// Gets the collection permission according the current user
        /// </summary>
        public CollectionPermissionAccess Permission
        {
            get
            {
                return DWCoreObjectUpdater.GetChildrenPermissions(parent);
            }
        }
        #endregion

        #region IStrings Members

        /// <summary>
        /// Forces the collection to load/refresh all languages without clean the collection before.
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // The base refresh runs first, so the cache is cleared on the reloaded items and
            // Refreshed fires only after both steps.
            this.Refresh(true);
            // Every value is cast to ProjectSharedStringEx; an item of another type throws
            // InvalidCastException here.
            foreach (ProjectSharedStringEx item in this.Dictionary.Values)
            {
                // resets cached values
                item.InvalidateCache();
            }

            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }

            return true;
        }

        /// <summary>
        /// Adds a new item already registered in the repository.
        /// </summary>
        /// <param name="name">The new string name.</param>
        /// <param name="text">The new string text in the Creator Language.</param>
        /// <returns>The new added string object</returns>
        public IString Add(string name, string text)
        {
            // With no language given, the text is stored under the Common subsystem's current
            // language.
            ILanguage language = ((parent as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem).Language;

            return AddInternal(StringType.Generic, name, language, text);
        }

        /// <summary>
        /// Adds a new item already registered in the repository.
        /// </summary>
        /// <param name="name">The new string name.</param>
        /// <param name="language">The new string text in the Creator Language.</param>
        /// <param name="text">The new string text.</param>
        /// <returns>The new added string object.</returns>
        public IString Add(string name, ILanguage language, string text)
        {
            // A null language, or one from another project, returns null instead of throwing, so
            // callers must check the result.
            if (!CheckLanguage(language))
            {
                return null;
            }

            return AddInternal(StringType.Generic, name, language, text);
        }

        /// <summary>
        /// Adds a new item already registered in the repository.
        /// </summary>
        /// <param name="type">The new string type.</param>
        /// <param name="name">The new string name.</param>
        /// <param name="text">The new string text in the Creator Language.</param>
        /// <returns>The new added string object</returns>
        public IString Add(StringType type, string name, string text)
        {
            ILanguage language = ((parent as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem).Language;

            return AddInternal(type, name, language, text);
        }
        
        /// <summary>
        /// Adds a new item already registered in the repository.
        /// </summary>
        /// <param name="type">The new string type.</param>
        /// <param name="name">The new string name.</param>
        /// <param name="language">The new string text in the Creator Language.</param>
        /// <param name="text">The new string text.</param>
        /// <returns>The new added string object.</returns>
        public IString Add(StringType type, string name, ILanguage language, string text)
        {
            if (!CheckLanguage(language))
            {
                return null;
            }

            return AddInternal(type, name, language, text);
        }
        
        /// <summary>
        /// Adds a new item cloning a given source string.
        /// </summary>
        /// <param name="source">The source string. </param>
        /// <returns>The new added string object.</returns>
        public IString Add(IString source)
        {
            ICommonSubSystem subsystem = (parent as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem;
            // The source may belong to another project, so its default language is matched by LCID
            // against this project's languages.
            ILanguage language = subsystem.Languages.Find(source.DefaultLanguage.LCID);

            if (language == null) // Language was already deleted --> use the default language 
            {
                language = subsystem.Language;
            }

            IText defaultText = source.Texts[source.DefaultLanguage];
            // The new string starts with the source's default-language text, or an empty text when
            // the source has none.
            IString str = AddInternal(source.Type, source.Name, language, defaultText != null ? defaultText.Text : "");

            // Languages this project lacks are skipped. The default-language text seen again here
            // updates the value already created instead of adding a duplicate.
            foreach (IText text in source.Texts)
            {
                // Check if the SAP string has the same languages as the given source
                language = subsystem.Languages.Find(text.Language.LCID);

                if (language != null)
                {
                    IText localized = str.Texts[language];
                    if (localized == null)
                    {
                        str.Texts.Add(language, text.Text);
                    }
                    else
                    {
                        // update the corresponding text value
                        localized.Text = text.Text;
                    }
                }
            }

            return str;
        }
        #endregion

        #region IEnumerable<IString> Members

        public System.Collections.Generic.IEnumerator<IString> GetEnumerator()
        {
            return Dictionary.Values.Cast<IString>().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The generic enumerator also implements the non-generic interface, so this cast never
            // yields null.
            return GetEnumerator();
        }

        #endregion

        #region IDWCorePastable Members

        public IList<IString> Paste(XmlLoader loader, ContextObjectIDManager updater)
        {
            IList<IString> createdStrings = new List<IString>();

            // The node name chooses between a list of strings and a single string; any other node
            // returns an empty list.
            if (loader.NodeName.CompareTo("ProjectStrings") == 0)  // loader will contain several ProjectSharedString
            {
                loader.ForEachChildElement(
                    delegate
                    {
                        string oldCoID;
                        loader.ReadElement<string>("ContextObjectID", out oldCoID);

                        ContextObjectID oldID = new ContextObjectID(oldCoID);
                        // Copy of the old id, because Update takes it by ref and may rewrite it,
                        // while oldID must stay as the mapping key.
                        ContextObjectID newID = new ContextObjectID(oldID.Type, oldID.ID);

                        IString newStr = this[newID.ID];

                        if (newStr == null && updater != null)
                        {
                            // verify if updater will update the new paste index
                            updater.Update(ref newID);
                            newStr = this[newID.ID];
                        }

                        if (newStr == null) // not found on new ID lookup inside this project
                        {
                            // Search by text content...
                            Dictionary<ILanguage, string> translatedTexts = new Dictionary<ILanguage, string>();
                            ICommonSubSystem common = (parent as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem;

                            // Texts whose language key is unknown to this project are dropped and
                            // take no part in the match below.
                            foreach (KeyValuePair<string, string> item in ProjectSharedStringEx.DeserializeTexts(loader))
                            {
                                ILanguage language = common.Languages[item.Key];
                                if (language != null)
                                {
                                    translatedTexts.Add(language, item.Value);
                                }
                            }

                            int comapreCounter = 0;
                            bool equalContentText = false;

                            // A string is reused when every pasted language either matches exactly
                            // or is missing/empty on it, and at least one matches. Example: pasted
                            // en="A", de="B"; a string with en="A" and no de scores 2 of 2 with
                            // one match, so it is reused. With no known languages,
                            // equalContentText stays false and nothing matches.
                            foreach (IString str in this) // search string
                            {
                                comapreCounter = 0;
                                equalContentText = false;

                                // Both counters are reset for each candidate, so only the current
                                // string is compared.
                                foreach (KeyValuePair<ILanguage, string> pair in translatedTexts)
                                {
                                    IText txt = str.Texts[pair.Key];
                                    if (txt == null || string.IsNullOrEmpty(txt.Text))
                                        // #1 e se o value não existir, aumenta o contador e vai para o próximo...
                                        comapreCounter++;
                                    else if (string.Compare(txt.Text, pair.Value) == 0)
                                    {
                                        // #2 aumenta o contador e assinala que este conteúdo de texto é este mesmo.
                                        comapreCounter++;
                                        equalContentText = true;
                                    }
                                }

                                if (equalContentText && comapreCounter == translatedTexts.Count)
                                {
                                    newStr = str;
                                    break;
                                }
                            }

                            // No matching string: a new generic string is created; its texts are
                            // filled by Overwrite below.
                            if (newStr == null)
                            {
                                // should be the same null as the main call after the if complex
                                newStr = Add("NewPastedString", string.Empty);
                            }
                        }
                        else
                        {
                            ProjectSharedStringEx existing = newStr as ProjectSharedStringEx;
                            // A string checked out by someone else stops the whole paste, and
                            // strings handled before it stay in their pasted state.
                            if (existing.IsCheckedOutByOtherPerson)
                            {
                                throw new InvalidOperationException(string.Format(
                                    "Multilingual string \"{0}\" (ID = {1}) cannot be changed because it is checked-out by user {2}."
                                    , existing.LocalizedText
                                    , existing.ID.ToString()
                                    , existing.NameOfPersonCheckedoutObject));
                            }
                        }

                        createdStrings.Add(newStr);

                        // Overwrite runs on reused strings as well, so their content is replaced
                        // by the pasted values.
                        newStr.Overwrite(loader);

                        // updater may be null; the single-string branch then does no id mapping,
                        // and the list branch then skips the Update remapping above.
                        if (updater != null)
                        {
                            updater.Add(oldID, newStr.ContextObject.ID);
                        }
                    }
                );
            }
            else if (loader.NodeName.CompareTo("ProjectString") == 0)  // loader will contain just One ProjectString
            {
                string oldCoID;
                loader.ReadElement<string>("ContextObjectID", out oldCoID);

                ContextObjectID oldID = new ContextObjectID(oldCoID);

                // The single-string branch looks up only by the original id; it neither remaps the
                // id nor matches by content.
                IString newStr = this[oldID.ID];

                if (newStr == null)
                {
                    // not found on new ID lookup inside this project
                    newStr = Add("NewPastedString", string.Empty);
                }

                createdStrings.Add(newStr);

                newStr.Overwrite(loader);

                if (updater != null)
                {
                    updater.Add(oldID, newStr.ContextObject.ID);
                }
            }
                
            return createdStrings;
        }

        #endregion

        /// <summary>
        /// Occurs when a new string is added to the collection.
        /// </summary>
        public event EventHandler<StringEventArgs> Added;

        /// <summary>
        /// Occurs when the collection is refreshed.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed;

        private IString AddInternal(StringType type, string name, ILanguage language, string text)
        {
            try
            {
                // One transaction covers the string, its value and the language tables, so a
                // failure in any step rolls all of them back.
                Root().BeginTransaction(ProjectSharedString.ObjectName(), ProjectSharedStringValue.ObjectName(), ProjectLanguage.ObjectName());

                ProjectSharedStringEx newString = base.Add(type.Identification()) as ProjectSharedStringEx;
                if (string.IsNullOrEmpty(name))
                {
                    // An empty name becomes "New_" and the type name, e.g. "New_Generic".
                    name = "New_" + type;
                }
                newString.Name = name;
                newString.CreatorLanguage = language as ProjectLanguageEx;
                DWCoreObjectUpdater.Update(newString);

                // limit the length of the passed text value.  this should be limited by the UI, but adding here just in case.
                MaxValues.EnsureStringMaxLength(ref text, 255, null);

                ProjectSharedStringValueEx value = (ProjectSharedStringValueEx)newString.ProjectSharedStringValues.Add();
                value.ProjectLanguage = newString.CreatorLanguage;
                value.Content = text;
                DWCoreObjectUpdater.Update(value);

                Root().CommitTransaction();

                // Added is raised only after the commit, so handlers see a string that is already
                // stored.
                if (this.Added != null)
                {
                    this.Added(this, new StringEventArgs(newString));
                }

                return newString;
            }
            catch (Exception caught)
            {
                Root().RollbackTransaction();
                throw new CollectionAddException((parent as IProject).Parent.Parent.Parent, caught, ProjectSharedString.ObjectName());
            }
        }

        private bool CheckLanguage(ILanguage language)
        {
            if (language == null)
            {
                return false;
            }

            // Language must exist inside this project
            bool result = (language as ProjectLanguageEx).Project == this.parent;

            return result;
        }

        #region IRepositoryObjects<IString> Members

        public IProject Parent
        {
            get { return parent as IProject; }
        }

        #endregion

        #region IRepositoryObjects Members

        int IRepositoryObjects.Count
        {
            get
            {
                return base.Count;
            }
        }

        #endregion
    }

    #region StringEventArgs

    /// <summary>
    /// Provides data for the event raised when a string is added.
    /// </summary>
    public sealed class StringEventArgs : AddedEventArgs<IString>
    {
        internal StringEventArgs(IString str)
            : base(str)
        {
        }
    }

    #endregion
}
