/*
 * Exposes a set of shared string values as ITexts. Texts can be added inside a root transaction,
 * refreshed, enumerated, and looked up by Guid, position, language LCID or culture name. Add
 * raises Added and Refresh raises Refreshed after their base work finishes, so subscribers see the
 * updated collection.
 */
namespace QuateTo.ObjectModel
{
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using EltaNor.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
	
	internal sealed class ProjectSharedStringValuesEx : ProjectSharedStringValues, ITexts, IEnumerable<IText>, IEnumerable
    {
        public ProjectSharedStringValuesEx(DataObjectBase Parent) : base(Parent, false)
        {
        }

        public event EventHandler<TextEventArgs> Added;

        public event EventHandler<EventArgs> Refreshed;

        public bool Refresh()
        {
            // Passes true to the base refresh; the method returns true whenever that call does not
            // throw.
            base.Refresh(true);
            if (this.Refreshed != null)
            {
                this.Refreshed(this, EventArgs.Empty);
            }
            return true;
        }

        public IText Add(ILanguage language, string text)
        {
            // Checks the text against a 255-character limit; it is passed by ref, so the helper
            // may change it before it is stored.
            MaxValues.EnsureStringMaxLength(ref text, 0xff, null);
            try
            {
                // The transaction is opened on the root for the shared string value object type;
                // any exception below rolls it back and is rethrown.
                base.Root().BeginTransaction(new string[] { ProjectSharedStringValue.ObjectName() });
                ProjectSharedStringValueEx item = base.Add() as ProjectSharedStringValueEx;
                item.ProjectLanguage = language as ProjectLanguageEx;
                item.Content = text;
                DWCoreObjectUpdater.Update(item);
                // Commit comes before the owning shared string's cache is invalidated and before
                // Added fires.
                base.Root().CommitTransaction();
                (item.ProjectSharedString as ProjectSharedStringEx).InvalidateCache();
                if (this.Added != null)
                {
                    this.Added(this, new TextEventArgs(item));
                }
                return item;
            }
            catch
            {
                base.Root().RollbackTransaction();
                throw;
            }
        }

        public new IEnumerator<IText> GetEnumerator()
        {
            return base.Dictionary.Values.Cast<IText>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IText this[System.Guid guid]
        {
            get
            {
                return (base[guid] as IText);
            }
        }

        public IText this[int index]
        {
            get
            {
                return (base[index] as IText);
            }
        }

        public IText this[ILanguage language]
        {
            get
            {
                // Returns the first text whose language LCID matches, or null if none matches.
                return base.Dictionary.Values.Cast<IText>().FirstOrDefault<IText>(text => (text.Language.LCID == language.LCID));
            }
        }

        public IText this[string culture]
        {
            get
            {
                // The culture comparison ignores case, so "en-us" matches "en-US"; returns null if
                // none matches.
                return base.Dictionary.Values.Cast<IText>().FirstOrDefault<IText>(text => (string.Compare(text.Language.Culture, culture, true) == 0));
            }
        }
		
        int ITexts.Count
        {
            get
            {
                return base.Count;
            }
        }
    }
}
