using System.Windows.Controls.Input;
namespace EvroLix.ScheduledTasks.ScheduledTasksService
{
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.Common;


	[System.Runtime.Serialization.DataContractAttribute(Name="BookFolder", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Books")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class BookFolder : ReportObject
    {
		
        private System.Collections.ObjectModel.ObservableCollection<ReportObject> _items;

        public   System.Collections.ObjectModel.ObservableCollection<ReportObject> Items
        {
            get { return _items; }
            set
            {
                if (!object.ReferenceEquals(_items, value))
                {
                    _items = value;
                    this.RaisePropertyChanged("Items");
                }
            }
        }

        public   bool IsAcceptable
        {
            get { return false; }
            set { throw new InvalidOperationException(); }
        }
        
        private System.Collections.ObjectModel.ObservableCollection<Book> BooksField;
        
        private System.Collections.ObjectModel.ObservableCollection<BookFolder> FoldersField;

        [System.Runtime.Serialization.OnDeserializedAttribute]
        public void OnDeserialized(StreamingContext c)
        {
            _items = new ObservableCollection<ReportObject>();

            if (Folders != null && Folders.Count > 0)
            {
                foreach (ReportObject folderToAdd in Folders)
                {
                    Items.Add(folderToAdd);
                }
            }

            if (Books != null && Books.Count > 0)
            {
                foreach (Book b in Books)
                {
                    if (b.CanUseForScheduling)
                    {
                        Items.Add(b);
                    }
                }
            }

        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<Book> Books
        {
            get
            {
                return this.BooksField;
            }
            set
            {
                if ((object.ReferenceEquals(this.BooksField, value) != true))
                {
                    this.BooksField = value;
                    this.RaisePropertyChanged("Books");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<BookFolder> Folders
        {
            get
            {
                return this.FoldersField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FoldersField, value) != true))
                {
                    this.FoldersField = value;
                    this.RaisePropertyChanged("Folders");
                }
            }
        }
      	
        public static readonly ScheduledTasksService.ReportObject LOADING = new ScheduledTasksService.ReportObject((ScheduledTasksContext)null)
        {
            Descriptions = null,
            LocalizedNames = null,
            UniqueName = "LOADING",
            ID = Guid.NewGuid()
        };
    }
}
