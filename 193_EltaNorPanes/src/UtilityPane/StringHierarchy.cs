/*
 * Presents one OLAP string hierarchy as a node in the utility pane tree and derives its name,
 * icon, sort position, context menu and toolbar from the hierarchy's built-in flag and
 * permissions. Child nodes are the hierarchy's global string lists. They are created when the
 * branch opens or when a new list is added, and each child's Deleted event is wired back so the
 * child is removed from the tree. Menu commands arrive in OnCommand, which opens the builder
 * dialog, refreshes, previews, shows properties or writes a .hierarchy XML file. Copy and export
 * send hierarchy XML through the shared copy-paste manager, while paste and import accept string
 * list XML and create lists under this hierarchy.
 */
using System;
using QuateTo.Tools.Xml;
using Olap = Torvodex.Olap;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using QuateTo.Controls;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.OlapObjectModel;
using EltaNor.Panes.Resources;
using EltaNor.Panes.Events;

using DataFormats = System.Windows.Forms.DataFormats;
using DialogResult = System.Windows.Forms.DialogResult;
using Keys = System.Windows.Forms.Keys;

namespace EltaNor.Panes.UtilityPane
{
    /// <summary>
    /// Tree node for one string hierarchy. The Updated subscription made in the constructor is
    /// removed in UnsubscribeEvents, or by the handler itself once the tree node is gone.
    /// </summary>
    internal sealed class StringHierarchy : UtilityPaneObjectBase
    {
        /// <summary>
        /// Public flag, set to false in the constructor. While it is true, OnIsNodeNameReadOnly
        /// allows renaming without a question, and OnNodeEdited clears it and opens the builder
        /// dialog.
        /// </summary>
        public bool            _justAdded;
        private IStringHierarchy _stringHierarchy;
        /// <summary>
        /// Copy of the hierarchy ID taken at construction. OnNodeDeleted reports this value rather
        /// than reading it from the wrapped object.
        /// </summary>
        private Guid            _stringHierarchyId;

        public StringHierarchy( PaneObjectBase parentPaneObject, IStringHierarchy stringHierarchy ) : base( parentPaneObject )
        {
            _justAdded      = false;
            _stringHierarchy = stringHierarchy;
            _stringHierarchyId = _stringHierarchy.ID;
            // The delegate keeps this node reachable from the hierarchy. A later -= with a new
            // delegate for the same target and method removes it, because delegates compare equal
            // by target and method.
            _stringHierarchy.Updated += new EventHandler<Olap.ObjectModel.Events.StringHierarchyEventArgs>( OnEventStringHierarchyUpdated );
        }

        public override object Object
        {
            get
            {
                // Returns the wrapped hierarchy. UnsubscribeEventsForChild reads a child's Object
                // in the same way to reach its list.
                return _stringHierarchy;
            }
        }

        //при запуске операции test выполняем необходимые проверки для данной операции
        public override ObjectDatabaseExistenceTestResult ExistsInDatabase( ObjectDatabaseExistenceTestOperation operation )
        {
            // Only Adding, Selecting and Deleting consult IsDeleted. Any other operation, Editing
            // included, leaves the result NotTested, so a caller that compares against
            // DoesNotExist carries on.
            ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;

            switch( operation )
            {
                case ObjectDatabaseExistenceTestOperation.Adding:
                case ObjectDatabaseExistenceTestOperation.Selecting:
                case ObjectDatabaseExistenceTestOperation.Deleting:
                    {
                        if( _stringHierarchy.IsDeleted )
                        {
                            result = ObjectDatabaseExistenceTestResult.DoesNotExist;
                        }
                        else
                        {
                            result = ObjectDatabaseExistenceTestResult.Exists;
                        }
                    }
                    break;
            }

            return result;
        }

        public override string Name
        {
            get
            {
                return _stringHierarchy.DisplayName;
            }
        }

        public override string Description
        {
            get
            {
                return _stringHierarchy.Description;
            }
        }

        public override bool GetDataPresent( string format )
        {
            return( GetDataPresent( format, false ) );
        }

        public override bool GetDataPresent( string format, bool autoConvert )
        {
            // The pane drag-and-drop format is reported only when the application type is not
            // MTWDW. The autoConvert flag matters only to the base call.
            if( ( ApplicationContext.ApplicationInfo.Type != EltaNor.Common.ApplicationType.MTWDW ) &&
                 ( format == CustomDataFormats.PaneDaDDataFormat ) )
            {
                return( true );
            }

            // Unicode text, plain text and the custom StringHierarchy format are always reported
            // as present, whatever the application type.
            if( ( format == DataFormats.UnicodeText    ) ||
                 ( format == DataFormats.Text           ) ||
                 ( format == CustomDataFormats.StringHierarchy ) )
            {
                return( true );
            }
            else
            {
                return( base.GetDataPresent( format, autoConvert ) );
            }
        }

        public override string[] GetFormats()
        {
            return( GetFormats( false ) );
        }

        public override string[] GetFormats( bool autoConvert )
        {
            StringCollection    strings = new StringCollection();

            // Base formats come first, then the two custom formats. PaneDaDDataFormat is listed
            // here without any application type check.
            strings.AddRange( base.GetFormats( autoConvert ) );
            strings.Add( CustomDataFormats.StringHierarchy );
            strings.Add( CustomDataFormats.PaneDaDDataFormat );

            // StringCollection has no ToArray, so its contents are copied into a fresh array of
            // the same length.
            string[]    formats = new string[strings.Count];
            strings.CopyTo( formats, 0 );
            return( formats );
        }

        public override object  GetData( string format )
        {
            return( GetData( format, false ) );
        }

        public override object GetData( string format, bool autoConvert )
        {
            // The base gets the first chance at every format. Only when it returns null does this
            // node answer, and only for the drag-and-drop format.
            object data = base.GetData( format, autoConvert );

            if( data != null )
            {
                return( data );
            }
            else
            {
                if( format == CustomDataFormats.PaneDaDDataFormat )
                {
                    // The drag-and-drop payload is the encoded unique name of the hierarchy, not
                    // its display name.
                    return( CustomDataFormats.Encode( _stringHierarchy.UniqueName ) );
                }
            }

            return( null );
        }

        //обработчик события редактирования
        protected override bool OnIsNodeNameReadOnly()
        {
            // Built-in hierarchies are always read-only, and this check runs before the _justAdded
            // shortcut.
            if( _stringHierarchy.IsBuiltIn() )
            {
                return( true );
            }
            if( _justAdded )
            {
                return( false );
            }
            else
            {
                //выдаем запрос на переименование
                if( QuestionResult.Yes != ApplicationContext.Messages.Question( Strings.MB_Message_StringHierarchyRename, 
                    _stringHierarchy.DisplayName ) )
                {
                    // Any answer other than Yes keeps the name read-only, so the rename does not
                    // start.
                    return( true );
                }
            }

            return( false );
        }

        //обработчик события редактирования
        protected override bool OnNodeEditing( int columnID )
        {
           // Only column 0 can be edited. For example, columnID 1 returns false. Built-in
           // hierarchies refuse editing in every column.
           if( ( columnID > 0 ) || _stringHierarchy.IsBuiltIn() )
           {
               return( false );
           }

           return( true );
        }

        //обработчик события редактирования
        protected override void OnNodeEdited( int columnID )
        {
            if( _justAdded )
            {
                // The flag is cleared before the dialog is shown, so the builder opens only once
                // for a new node. The dialog result is ignored.
                _justAdded = false;
                HierarchyBuilderForm    form = new HierarchyBuilderForm( Connection, _stringHierarchy );

                form.ShowDialog();
            }
        }

        //обработчик события редактирования
        protected override bool OnValidateNodeNameAndChangeIt( int columnID, string name )
        {
            // The name is checked against unique-name rules for the Custom type with a limit of
            // 50. The validator receives the message service and reports problems itself, and a
            // rejected name leaves the hierarchy unchanged.
            if( !UniqueNameValidator.IsValid( ApplicationContext.Messages, name, 50, UniqueNameType.Custom ) )
            {
                return( false );
            }

            //устанавливаем новое значение
            _stringHierarchy.DisplayName = name;
            // DisplayName is set in memory first and then saved by Update. The rename is final
            // only after both steps.
            _stringHierarchy.Update();
            return( true );
        }

        //обработчик события сравнения
        public override int CompareTo( PaneObjectBase paneObjectBase )
        {
            // Built-in hierarchies sort before everything else. A built-in argument puts this node
            // after it, and a built-in this node goes before the argument. When both are built in,
            // their names are compared.
            if( paneObjectBase is StringHierarchy )
            {
                if( ( ( StringHierarchy )paneObjectBase )._stringHierarchy.IsBuiltIn() )
                {
                    if( _stringHierarchy.IsBuiltIn() )
                    {
                        // Both nodes are built in, so the culture-aware comparison of names
                        // decides their order. It is case-sensitive (ignoreCase false) and uses
                        // the current UI culture.
                        return( string.Compare( Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture ) );
                    }
                    return( 1 );
                }
            }

            if( _stringHierarchy.IsBuiltIn() )
            {
                return( -1 );
            }

            // At this point neither node is built in. Two hierarchies are ordered by name with the
            // same case-sensitive UI-culture comparison, for example "Alpha" before "beta". A
            // VariableLists node always sorts after this node.
            if( paneObjectBase is StringHierarchy )
            {
                return( string.Compare( Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture ) );
            }
            else if( paneObjectBase is VariableLists )
            {
                return( -1 );
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //обработчик события выбора иконки
        protected override int GetNodeIconIndex( QuaneRaControls.IconType icon )
        {
            // The icon depends only on the built-in flag; the requested icon type is not
            // consulted.
            if( _stringHierarchy.IsBuiltIn() )
            {
                return( ( int )Images.HierarchyBuiltIn );
            }
            else
            {
                return( ( int )Images.Hierarchy );
            }
        }

        //обработчик события раскрытия папки
        protected override bool OnBranchOpening()
        {
            // A hierarchy marked deleted shows a warning with the node text and returns false, so
            // the branch stays closed and no children are built.
            if( ExistsInDatabase( ObjectDatabaseExistenceTestOperation.Selecting ) == ObjectDatabaseExistenceTestResult.DoesNotExist )
            {//сообщаем об этом
                ApplicationContext.Messages.Warning( Strings.MB_Message_Nonexistent_Object_Selecting, m_treeNode.Text );
                return( false );
            }

            // Each list is cast to IStringList and then IGlobalStringList, so a list that does not
            // implement them throws InvalidCastException here.
            foreach( Olap.ObjectModel.IList list in _stringHierarchy.Lists )
            {
                IStringList         stringList      = ( IStringList )list;
                IGlobalStringList   globalList       = ( IGlobalStringList )stringList;

                // Subscribing before the child is added lets a deletion made elsewhere remove this
                // child via OnListDeleted. UnsubscribeEventsForChild undoes it.
                globalList.Deleted += new EventHandler<EventArgs>( OnListDeleted );

                AddChild(new EltaNor.Panes.UtilityPane.StringList( this, globalList));
            }

            return( true );
        }

        //обработчик события выбора пункта меню
        protected override bool OnCommand( CommandIndexes cmdID, int position )
        {
            // The base class handles a command first. If it reports the command as handled, this
            // node does nothing further.
            if( base.OnCommand( cmdID, position ) )
            {
                return(true);
            }

            switch(cmdID)
            {
                case CommandIndexes.Edit:
                    {
                        try
                        {
                            //если нет прав на редактирование
                            if( ( _stringHierarchy.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify ) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify )
                            {
                                return( true );
                            }

                            //если объекта нет в базе - сообщаем об этом
                            if( ExistsInDatabase( ObjectDatabaseExistenceTestOperation.Editing ) == ObjectDatabaseExistenceTestResult.DoesNotExist )
                            {//сообщаем об этом
                                ApplicationContext.Messages.Warning( Strings.MB_Message_Nonexistent_Object_Editing, m_treeNode.Text );
                                return( true );
                            }

                            // A cancelled builder dialog returns without refreshing. OK falls
                            // through to a recursive Refresh command.
                            HierarchyBuilderForm    form = new HierarchyBuilderForm( Connection, _stringHierarchy );
                            //запускаем редактор
                            if( DialogResult.OK != form.ShowDialog() )
                            {
                                return( true );
                            }

                            OnCommand( CommandIndexes.Refresh, 0 );
                        }
                        catch( Exception e )
                        {
                            //обновляем
                            OnCommand( CommandIndexes.Refresh, 0 );
                            throw( e );
                        }

                        return( true );
                    }

                case CommandIndexes.Refresh:
                    {
                        // RefreshInternal reloads the OLAP lists and then the hierarchy, and
                        // Refresh updates the node afterward.
                        RefreshInternal();

                        //обновляем
                        Refresh();

                        return( true );
                    }

                case CommandIndexes.Open:
                    {
                        // Preview passes the hierarchy object itself to the parent pane.
                        Document.ParentPane.OnCommand( this, 
                            new PaneCommandEventArgs( PaneCommand.NodePreview, _stringHierarchy ) );

                        return( true );
                    }

                case CommandIndexes.Properties:
                    {
                        // Properties passes the tree node's UserData rather than the hierarchy.
                        Document.ParentPane.OnCommand( this, 
                            new PaneCommandEventArgs( PaneCommand.NodeProperties, m_treeNode.UserData ) );

                        return( true );
                    }

                case CommandIndexes.Export:
                    {
                        // The dialog is disposed by the using block whether or not the user saves.
                        using(System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog())
                        {
                            dlg.SupportMultiDottedExtensions = true;
                            // The first filter entry restricts the list to *.hierarchy files, and
                            // the second lists all files. The default file name is the display
                            // name.
                            dlg.Filter = string.Format( "{0} (*.hierarchy)|*.hierarchy| {1} (*.*)|*.*",
                                Strings.FileDesc_StringHierarchy, Strings.FileDesc_AllFiles);
                            dlg.Title               = Strings.TI_ExportStringHierarchy;
                            dlg.RestoreDirectory    = true;
                            dlg.FileName            = _stringHierarchy.DisplayName;
                        
                            if(System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(ApplicationContext.MainWindow))
                            {
                                // The root element is CustomHierarchyExport, and the hierarchy
                                // writes its own content into the builder through Copy.
                                XmlBuilder  builder = new XmlBuilder( "CustomHierarchyExport", 1 );

                                _stringHierarchy.Copy( builder );

                                System.IO.FileInfo  fileInfo = new System.IO.FileInfo( dlg.FileName );
                                // FileInfo.CreateText creates the file or overwrites an existing
                                // one and writes UTF-8 text.
                                System.IO.StreamWriter  file = fileInfo.CreateText();
                                file.Write( builder.Result );
                                file.Close();
                            }
                        }

                        // The export command counts as handled even when the save dialog is
                        // cancelled.
                        return( true );
                    }
            }         
    
            // Unknown commands return false, so the caller can route them elsewhere.
            return( false );
        }

        //обработчик события - импорт объекта
        protected internal override void Import( System.Windows.Forms.IDataObject data )
        {
            // Import reads string list XML from the data object and reuses the same private Paste
            // path as the clipboard.
            Paste( _copyPasteManager.Import( data, PanesDataFormats.StringList ) );
        }

        //обработчик запроса - разрешена ли операция - импорт объекта в данный узел
        protected internal override bool CanImport
        {
            get
            {
                // Import depends only on Insert permission on the lists collection, not on
                // permissions of the hierarchy itself.
                return( ( _stringHierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert  ) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert );
            }
        }

        //обработчик события вставки
        protected internal override void Paste()
        {
            Paste( _copyPasteManager.Paste( PanesDataFormats.StringList ) );
        }

        /// <summary>
        /// Null or empty XML does nothing. XML without a ProjectList element is also ignored with
        /// no message.
        /// </summary>
        private void Paste( string xml )
        {
            if( !string.IsNullOrEmpty( xml ) )
            {
                XmlLoader   xmlLoader = new XmlLoader( xml, false );

                if( xmlLoader.SelectElement( "ProjectList" ) )
                {
                    // The new list is attached to this hierarchy. The two callbacks let the parent
                    // pane refresh global variables and string hierarchies after the paste.
                    Olap.ObjectModel.IList   newList = PaneObjectBase._copyPasteManager.PasteList( xmlLoader, _stringHierarchy,
                        Connection.OlapSubSystem, Connection.CommonSubSystem,
                        new EventHandler( Document.ParentPane.OnRefreshGlobalVariables ),
                        new EventHandler( Document.ParentPane.OnRefreshStringHierarchies ),
                        ApplicationContext );

                    //обновляем
                    RefreshInternal();
                    // The refresh must come before the lookup, so that the child node for the new
                    // list exists when FindChildByInternalObject runs.
                    Refresh();

                    // The new node is selected and scrolled into view only when a list was
                    // created, its child node was found, and both the tree node and Document
                    // exist.
                    if( newList != null )
                    {
                        PaneObjectBase  paneObject = FindChildByInternalObject( newList );

                        if( paneObject != null )
                        {
                            if( ( paneObject.TreeNode != null ) && ( Document != null ) )
                            {
                                Document.SelectNode( paneObject.TreeNode.ID );
                                Document.EnsureSelectionVisible();
                            }
                        }
                    }
                }
            }
        }

        //обработчик события экспорта
        protected internal override System.Windows.Forms.IDataObject Export()
        {
            // Export and Copy build the same XML under a Clipboard root. The filter lambda matches
            // only this hierarchy by reference. The two methods differ only in the manager call
            // made afterward.
            XmlBuilder  builder = new XmlBuilder( "Clipboard", 1 );

            PaneObjectBase._copyPasteManager.CopyStringHierarchies( builder, hierarchy => hierarchy == _stringHierarchy, Connection.OlapSubSystem, Connection.CommonSubSystem );

            // Data leaves in the StringHierarchies format, while paste and import on this node
            // read the StringList format.
            return( PaneObjectBase._copyPasteManager.Export( builder.Result, PanesDataFormats.StringHierarchies ) );
        }

        //обработчик события копирования
        protected internal override System.Windows.Forms.IDataObject Copy()
        {
            XmlBuilder  builder = new XmlBuilder( "Clipboard", 1 );

            PaneObjectBase._copyPasteManager.CopyStringHierarchies( builder, hierarchy => hierarchy == _stringHierarchy, Connection.OlapSubSystem, Connection.CommonSubSystem );

            return( PaneObjectBase._copyPasteManager.Copy( builder.Result, PanesDataFormats.StringHierarchies ) );
        }

        //обработчик события копирования
        protected override System.Windows.Forms.IDataObject OnNodeCopying()
        {
            // Copying the node from the tree uses the same path as the Copy command.
            return( Copy() );
        }

        //обработчик события - вставка объекта - вызываться только из операционной системы!
        protected override bool OnDataPasting()
        {
            //вставляем списки
            Paste();
            // Returns false whatever Paste did.
            return( false );
        }

        protected override bool RefreshInternal()
        {
            //обновляем объекты
            bool okay = Connection.OlapSubSystem.Lists.Refresh();

            //обновляем объект
            okay &= _stringHierarchy.Refresh();

            return( okay );
        }
    
        //обработчик события удаления
        protected override bool OnNodeDeleting( ref bool recursive )
        {
            // Recursive is set before any check, so the caller sees true even when deletion is
            // refused.
            recursive = true;

            //если встроенный - возвращаем false
            if( _stringHierarchy.IsBuiltIn() )
            {
                // Checks run in this order: built-in, Delete permission, existence, user
                // confirmation, and parent pane veto. Only when all of them pass is Delete called.
                return( false );
            }

            //запрещено - уходим
            if( ( _stringHierarchy.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete ) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete )
            {
                return( false );
            }

            //если объекта нет в базе - сообщаем об этом
            if( ExistsInDatabase( ObjectDatabaseExistenceTestOperation.Deleting ) == ObjectDatabaseExistenceTestResult.DoesNotExist )
            {//сообщаем об этом
                ApplicationContext.Messages.Warning( Strings.MB_Message_Nonexistent_Object_Deleting, m_treeNode.Text );
                return( false );
            }

            //выдаем запрос
            if( QuestionResult.Yes == ApplicationContext.Messages.Question( Strings.MB_Message_NodeDeleting, _stringHierarchy.DisplayName ) )
            {
                PaneCancelEventArgs  args = new PaneCancelEventArgs( _stringHierarchy );
                // The parent pane can veto the deletion by setting Cancel on the arguments, and
                // then the hierarchy is left untouched.
                Document.ParentPane.OnNodeDeleting( this, args );
                if( args.Cancel )
                {
                    return( false );
                }

                //удаляем
                _stringHierarchy.Delete();
                return( true );
            }

            return( false );
        }    
    
        //обработчик события обрезвания
        protected override bool OnNodeCutting( ref bool recursive )
        {
            // Cutting runs the same checks, prompt and parent-pane veto as deleting, and it
            // deletes the hierarchy itself.
            recursive = true;

            //если встроенный - возвращаем false
            if( _stringHierarchy.IsBuiltIn() )
            {
                return( false );
            }

            //запрещено - уходим
            if( ( _stringHierarchy.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete ) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete )
            {
                return( false );
            }

            //если объекта нет в базе - сообщаем об этом
            if( ExistsInDatabase( ObjectDatabaseExistenceTestOperation.Deleting ) == ObjectDatabaseExistenceTestResult.DoesNotExist )
            {//сообщаем об этом
                ApplicationContext.Messages.Warning( Strings.MB_Message_Nonexistent_Object_Deleting, m_treeNode.Text );
                return( false );
            }

            //выдаем запрос
            if( QuestionResult.Yes == ApplicationContext.Messages.Question( Strings.MB_Message_NodeDeleting, _stringHierarchy.DisplayName ) )
            {
                PaneCancelEventArgs  args = new PaneCancelEventArgs( _stringHierarchy );
                Document.ParentPane.OnNodeDeleting( this, args );
                if( args.Cancel )
                {
                    return( false );
                }

                //удаляем
                _stringHierarchy.Delete();
                return( true );
            }

            return( false );
        }

        protected override void OnNodeDeleted()
        {
            // The ID cached in the constructor identifies the removed hierarchy. No further object
            // is attached to the notification.
            Document.ParentPane.OnNodeDeleted( this, new PaneNodeDeletedEventArgs( PaneObjectType.StringHierarchy, _stringHierarchyId, null ) );
        }

        //обработчик события добавления
        protected override bool OnNodeAdding( out ITreeItemData itemData, out ITreeNodeExt2 parent )
        {
            // Both outputs are cleared first, so every false return leaves them null. The parent
            // output stays null on success too.
            itemData = null;
            parent  = null;

            try
            {   
                // Adding a list needs Insert permission on the lists collection of this hierarchy.
                if( ( _stringHierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert ) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert )
                {//запрещено - уходим
                    return( false );
                }

                //если объекта нет в базе - сообщаем об этом
                if( ExistsInDatabase( ObjectDatabaseExistenceTestOperation.Adding ) == ObjectDatabaseExistenceTestResult.DoesNotExist )
                {//сообщаем об этом
                    ApplicationContext.Messages.Warning( Strings.MB_Message_Nonexistent_Object_Adding, m_treeNode.Text );
                    return( false );
                }

                //добавляем новый список                              
                IGlobalStringList   list = Document.ApplicationConnection.OlapSubSystem.Lists.
                    AddGlobalList( _stringHierarchy.DisplayName, _stringHierarchy, false ) as IGlobalStringList;
                // The new child gets the same Deleted wiring as children built in OnBranchOpening.
                list.Deleted += new EventHandler<EventArgs>( OnListDeleted );
                itemData = new EltaNor.Panes.UtilityPane.StringList( this, list );               
            }
            catch( Exception )
            {
                // Any exception in the block makes the method return false. itemData is assigned
                // last, so it is non-null only when every step succeeded.
                return( false );
            }

            return( true );
        }

        protected override void UnsubscribeEvents()
        {
            // Removes the subscription added in the constructor.
            _stringHierarchy.Updated -= new EventHandler<Olap.ObjectModel.Events.StringHierarchyEventArgs>( OnEventStringHierarchyUpdated );
        }

        protected override void UnsubscribeEventsForChild( PaneObjectBase child )
        {
            // Only StringList children were subscribed, so only they are unsubscribed, through the
            // list object they wrap.
            if( child is StringList )
            {
                ( ( IGlobalList )( ( StringList )child ).Object ).Deleted -= new EventHandler<EventArgs>( OnListDeleted );
            }
        }

        internal void OnListDeleted( object sender, EventArgs e )
        {
            // The sender is the deleted list, and the child whose internal object is that list is
            // removed.
            RemoveChildByInternalObject( sender );
        }

        //обработчик события - обновлен объект
        internal void OnEventStringHierarchyUpdated( object sender, Olap.ObjectModel.Events.StringHierarchyEventArgs e )
        {
            // When the tree node is present it is redrawn. When it is gone, this node unsubscribes
            // itself so the hierarchy stops calling into a detached node.
            if( m_treeNode != null )
            {
                m_treeNode.Refresh();
            }
            else
            {
                _stringHierarchy.Updated -= new EventHandler<Olap.ObjectModel.Events.StringHierarchyEventArgs>( OnEventStringHierarchyUpdated );
            }	
        }

        //обработчик запроса - получить список разрешенных для узла команд
        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built once and cached. The enabled states of New, Edit, Export,
                // Rename and Delete are fixed at that moment. Cut, Copy, Paste and Duplicate are
                // recomputed on every access below.
                if( _contextMenuItems == null )
                {
                    Olap.ObjectModel.ILists  lists   = _stringHierarchy.Lists;
                    bool    isBuiltIn   = _stringHierarchy.IsBuiltIn();
                    bool    canAdd      = ( lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert ) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                    bool    canEdit     = ( _stringHierarchy.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify ) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify;
                    bool    canDelete   = ( _stringHierarchy.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete ) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete;
                    AlnoLix.ObjectModel.ObjectPermissionAccess    permission = _stringHierarchy.Permission;
                    bool    canExport   = true;

                    //запрещено редактирование встроенного объекта
                    canEdit             &= !isBuiltIn;
                    //запрещено удаление встроенного объекта
                    canDelete           &= !isBuiltIn;

                    QuateTo.Controls.MenuBuilder  builder = new QuateTo.Controls.MenuBuilder();
                    _contextMenuItems  = builder.CreateContainer();

                    //new
                    builder.BeginSubMenu( Strings.MI_New );
                    builder.AddItem( global::EltaNor.Panes.Resources.Strings.MI_OP_Lists_NewCustomList, ListViewCommands.OP_Lists_NewCustomList, Images.NewList, GetNewItemShortcut() ).Enabled = canAdd;                    
                    builder.EndSubMenu();
                    builder.AddSeparator();

                    builder.AddItem( Strings.MI_Edit,   CommandIndexes.Edit ).Enabled   = canEdit;
                    // canExport is always true here, so Export is enabled exactly when the
                    // hierarchy is not built in.
                    builder.AddItem( Strings.MI_Export, CommandIndexes.Export, ( int )Images.Export ).Enabled  = canExport && !isBuiltIn;

                    builder.AddSeparator();

                    builder.AddItem( Strings.MI_Rename, ListViewCommands.Rename, null, Keys.F2 ).Enabled       = canEdit;
                    builder.AddItem( Strings.MI_Delete, ListViewCommands.Delete, Images.Delete, Keys.Delete ).Enabled  = canDelete;

                    builder.AddSeparator();

                    builder.AddItem( Strings.MI_Preview, CommandIndexes.Open, ( int )Images.Preview );

                    builder.AddSeparator();

                    builder.AddItem( Strings.MI_Cut,    ListViewCommands.Cut,       Images.Cut, Keys.Control |  Keys.X );
                    builder.AddItem( Strings.MI_Copy,   ListViewCommands.Copy,      Images.Copy, Keys.Control |  Keys.C );
                    builder.AddItem( Strings.MI_Paste,  ListViewCommands.Paste,     Images.Paste, Keys.Control |  Keys.V );
                    builder.AddItem( Strings.MI_Duplicate,  CommandIndexes.Duplicate,  Images.Duplicate, Keys.Control |  Keys.D );

                    builder.AddSeparator();
                
                    builder.AddItem( Strings.MI_Refresh,    CommandIndexes.Refresh, Images.Refresh, Keys.F5 );
                }

                GetContextMenuItem( ListViewCommands.Cut ).Enabled      = CanCut;
                GetContextMenuItem( ListViewCommands.Copy ).Enabled     = CanCopy;
                GetContextMenuItem( ListViewCommands.Paste ).Enabled    = CanPaste;
                // Duplicate needs this node to be exportable and the parent to accept imports. The
                // single & evaluates both sides.
                GetContextMenuItem( CommandIndexes.Duplicate ).Enabled  = CanExport & ParentPaneObject.CanImport;

                return( _contextMenuItems.GetEnumerator() );
            }
        }

        //обработчик запроса - разрешена ли операция - экспорт данного объекта
        protected internal override bool CanExport
        {
            get
            {
                // Built-in hierarchies are never exportable, even when CanCopy allows copying
                // them.
                return( CanCopy && !_stringHierarchy.IsBuiltIn() );
            }
        }

        //обработчик запроса - разрешена ли операция - копирование данного узла
        protected internal override bool CanCopy
        {
            get
            {
                AlnoLix.ObjectModel.ObjectPermissionAccess    permission = _stringHierarchy.Permission;

                // A built-in hierarchy can be copied only when it has at least one list, so a
                // Count of 0 gives false. A non-built-in hierarchy can always be copied, whatever
                // its permissions.
                if( _stringHierarchy.IsBuiltIn() )
                {
                    if( _stringHierarchy.Lists.Count <= 0 )
                    {
                        return( false );
                    }
                }

                return( true );
            }
        }

        //обработчик запроса - разрешено ли перещение узла
        protected internal override bool CanCut
        {
            get
            {
                // Cutting needs a non-built-in hierarchy with Delete permission, the same
                // conditions that OnNodeCutting checks.
                if( !_stringHierarchy.IsBuiltIn() &&
                    ( ( _stringHierarchy.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete ) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete ) )
                {
                    AlnoLix.ObjectModel.ObjectPermissionAccess    permission = _stringHierarchy.Permission;

                    return( true );
                }

                return( false );
            }
        }

        //обработчик запроса - получить для узла панель кнопок
        protected override IEnumerator ToolbarItems
        {
            get
            {
                // The toolbar is built once and cached like the menu, so the enabled states of
                // Delete and New are fixed at the first build.
                if( _toolbarItems == null )
                {
                    Olap.ObjectModel.ILists  lists    = _stringHierarchy.Lists;
                    bool    isBuiltIn   = _stringHierarchy.IsBuiltIn();
                    bool    canAdd      = ( lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert ) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                    bool    canDelete   = ( _stringHierarchy.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete ) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete;
                    AlnoLix.ObjectModel.ObjectPermissionAccess    permission = _stringHierarchy.Permission;

                    //запрещено удаление встроенного объекта
                    canDelete           &= !isBuiltIn;

                    ZalneZa.Common.UserInterface.Controls.ToolbarBuilder  toolbarBuilder = new ZalneZa.Common.UserInterface.Controls.ToolbarBuilder();
                    _toolbarItems = toolbarBuilder.CreateContainer();

                    toolbarBuilder.AddButton( ListViewCommands.Delete, ( int )Images.Delete, global::EltaNor.Panes.Resources.Strings.TI_Delete ).Enabled = canDelete;
                    toolbarBuilder.AddSeparator();
                    toolbarBuilder.AddButton( ListViewCommands.OP_Lists_NewCustomList, ( int )Images.NewList, global::EltaNor.Panes.Resources.Strings.TI_DP_Lists_NewCustomList ).Enabled = canAdd;
                    toolbarBuilder.AddButton( CommandIndexes.Open, ( int )Images.Preview, global::EltaNor.Panes.Resources.Strings.TI_ShowHierarchy );
                    toolbarBuilder.AddSeparator();
                    AddCopyPasteToToolbar( toolbarBuilder, ListViewCommands.Copy, ListViewCommands.Paste, ListViewCommands.Cut );
                    AddDefaultToolbarItems( toolbarBuilder, false );
                }

                // FixCopyPasteToolbar is called on every access, after the cached container has
                // been created.
                FixCopyPasteToolbar();

                return( _toolbarItems.GetEnumerator() );
            }
        }
    
        //обработчик запроса - разрешена ли операция - вставка из буфера обмена в данный узел
        protected internal override bool CanPaste
        {
            get
            {
                // Paste needs StringList data in the clipboard and Insert permission on the lists
                // collection. Both conditions are evaluated on every call.
                return( _copyPasteManager.CanPaste( PanesDataFormats.StringList ) && ( _stringHierarchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert ) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert );
            }
        }
    }
}
