using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using EltaNor.Common;
using QuaneRaControls;
using EltaNor;
using QuateTo.Controls;

namespace EltaNor.Controls
{
	/// <summary>
	/// Класс-заготовка для построения различных контролов, предоставляющих возможность просмотреть
	/// браузера контекстных объектов и выбирать объекты в нем, используя иерархический древовидный интерфейс.
	/// За основу взят контрол, основанный на treeview
	/// </summary>
	public abstract class ContextBrowserBase : Control
	{
		#region Свойства и события

		/// <summary>
		/// Вызывается при изменении состояния режима выбора с помощью чеки.
		/// </summary>
		public event EventHandler CheckboxSelectionModeChanged;

		/// <summary>
		/// Вызывается при изменении активного элемента.
		/// </summary>
		public event EventHandler ActiveItemChanged;

		/// <summary>
		/// Вызывается при изменении выбранных элементов.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Возвращает / задает интерфейс доступа к соединению с приложением.
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		public IApplicationConnection ApplicationConnection
		{
			get { return _document.ApplicationConnection; }
			set { _document.ApplicationConnection = value; }
		}

		/// <summary>
		/// Обрабатываемый документ.
		/// </summary>
		public ContextBrowserDocumentBase Document
		{
			get { return _document; }
		}

		#endregion

		/// <summary>
		/// Created once in the constructor and never replaced, so the delegating members never see
		/// null.
		/// </summary>
		private ContextBrowserDocument _document;

		private bool _checkboxSelectionMode;
		/// <summary>
		/// Возвращает / устанавливает режим выбора, по которому следует определять выбранные объекты.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(false)]
		public bool CheckboxSelectionMode
		{
			get { return _checkboxSelectionMode; }
			set
			{
				bool oldCheckboxSelectionMode = _checkboxSelectionMode;
				// The field is assigned before the change handler runs because that handler
				// branches on the new mode.
				_checkboxSelectionMode = value;
				// Assigning the current value again raises no event and keeps the cached
				// selection.
				if (_checkboxSelectionMode != oldCheckboxSelectionMode)
				{
					OnCheckboxSelectionModeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Тип активного элемента (None в случае отсутствия активного элемента, либо невозможности 
		/// определить его тип).
		/// </summary>
		public ContextStructureMode ActiveItemType
		{
			get
			{
				if (_activeItem == null)
				{
					// The out argument refreshes _activeItemSelected together with the item. While
					// there is no active item the cache stays null, so every read asks the
					// document again.
					_activeItem = _document.GetActiveItem(out _activeItemSelected);
				}
				// Folders report None even though they are valid active items.
				if (_activeItem == null || _activeItem.IsFolder)
					return ContextStructureMode.None;
				return _activeItem.ItemType;
			}
		}

		private bool _activeItemSelected;
		/// <summary>
		/// Возвращает / устанавливает статус выбора активного объекта. Возвращается false в случае отсутствия активного объекта.
		/// </summary>
		public bool IsActiveItemSelected
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(out _activeItemSelected);
				}
				return _activeItemSelected;
			}
		}

		/// <summary>
		/// Активный объект. Возвращается null в случае отсутствия активного объекта.
		/// </summary>
		public IContextObject ActiveItem
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(out _activeItemSelected);
				}
				// An active item that is not NodeData, such as custom data, yields null here.
				var contextData = _activeItem as ContextBrowserDocumentBase.NodeData;
				if (contextData == null)
					return null;
				return contextData.ContextObject;
			}
		}

		private ContextBrowserDocumentBase.NodeDataBase _activeItem;

		/// <summary>
		/// Суммарный режим типов объектов выбранных элементов с учетом режима выбора
		/// </summary>
		public ContextStructureMode SelectedItemsTypes
		{
			get
			{
				if (_selectedItems == null)
				{
					// The list is read once and reused until one of the change handlers clears it.
					_selectedItems = (_checkboxSelectionMode) ?
						_document.GetCheckedItems() : _document.GetSelectedItems();
				}
				// Unlike SelectedItems, this folds in every cached item with no folder or
				// SelectionStructureMode filter, so it can report types that SelectedItems leaves
				// out.
				ContextStructureMode mode = ContextStructureMode.None;
				foreach (ContextBrowserDocumentBase.NodeData item in _selectedItems)
				{
					mode |= item.ItemType;
				}
				return mode;
			}
		}

		/// <summary>
		/// Выбранные объекты браузера контекста с учетом режима выбора
		/// </summary>
		public List<IContextObject> SelectedItems
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = (_checkboxSelectionMode) ?
						_document.GetCheckedItems() : _document.GetSelectedItems();
				}
				List<IContextObject> contextObjects = new List<IContextObject>(_selectedItems.Count);
				foreach (ContextBrowserDocumentBase.NodeData item in _selectedItems)
				{
					// An item is returned only if it is not a folder and its type shares at least
					// one flag with the document's SelectionStructureMode.
					if (!item.IsFolder && (_document.SelectionStructureMode & item.ItemType) != 0)
						contextObjects.Add(item.ContextObject);
				}
				return contextObjects;
			}
		}

		/// <summary>
		/// Возвращает пользовательские данные активного объекта. Если активный объект отсутствует, 
		/// возвращается null. Если активный объект не был инициализирован произвольными данными, 
		/// возвращается null
		/// </summary>
		public object SelectedCustomItem
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(out _activeItemSelected);
				}
				var customData = _activeItem as ContextBrowserDocumentBase.CustomNodeData;
				if (customData == null || customData.IsFolder)
					return null;
				return customData.UserData;
			}
		}

		private List<ContextBrowserDocumentBase.NodeData> _selectedItems;

		#region Конструктор

		/// <summary>
		/// Выполняет подготовку объекта.
		/// </summary>
		public ContextBrowserBase()
		{
			_document = new ContextBrowserDocument();
		}

		/// <summary>
		/// Выполняет подготовку объекта.
		/// </summary>
		/// <param name="allowCheckboxes">Разрешить использование флажков для выбора.</param>
		/// <param name="allowVisualSelect">Разрешить визуальный выбор узлов.</param>
		public ContextBrowserBase(bool allowCheckboxes, bool allowVisualSelect)
		{
			_document = new ContextBrowserDocument(allowCheckboxes, allowVisualSelect);
		}

		#endregion

		/// <summary>
		/// Выполняет поиск и выделение контекстного объекта в браузере контекста
		/// </summary>
		/// <param name="contextObject">Контекстный объект</param>
		/// <returns>Возвращает true, если объект найден</returns>
		public bool SelectItem(IContextObject contextObject)
		{
			ITreeNode node = _document.FindNode(contextObject);
			if (node == null)
				return false;
			SelectNode(node);
			return true;
		}

		public List<IContextObject> GetSelectedItems(ContextStructureMode itemTypes)
		{
			if (_selectedItems == null)
			{
				_selectedItems = (_checkboxSelectionMode) ?
					_document.GetCheckedItems() : _document.GetSelectedItems();
			}
			List<IContextObject> contextObjects = new List<IContextObject>(_selectedItems.Count);
			foreach (ContextBrowserDocumentBase.NodeData item in _selectedItems)
			{
				// A third mask narrows the result further. Passing ContextStructureMode.None
				// always yields an empty list, since any value AND 0 is 0.
				if (!item.IsFolder && (_document.SelectionStructureMode & item.ItemType) != 0 && (itemTypes & item.ItemType) != 0)
					contextObjects.Add(item.ContextObject);
			}
			return contextObjects;
		}

		/// <summary>
		/// Выполняет поиск и выделение пользовательского объекта данных в 
		/// браузере контекста по его индексу в пользовательской коллекции 
		/// </summary>
		public bool SelectCustomItem(int index)
		{
			// A null custom list or an out-of-range index returns false without searching.
			if (_document.CustomDataList == null || index < 0 || index >= _document.CustomDataList.Count)
				return false;
			ITreeNode node = _document.FindCustomNode(_document.CustomDataList[index]);
			if (node == null)
				return false;
			SelectNode(node);
			return true;
		}

		/// <summary>
		/// Выполняет поиск и выделение пользовательского объекта данных в браузере контекста 
		/// </summary>
		public bool SelectCustomItem(object customData)
		{
			ITreeNode node = _document.FindCustomNode(customData);
			if (node == null)
				return false;
			SelectNode(node);
			return true;
		}
		/// <summary>
		/// Перезагружает браузер
		/// </summary>
		public virtual void Reload()
		{
			_document.Reload();
		}

		protected virtual void EnterBranch(ITreeNode parentNode)
		{
			_document.EnterBranch(parentNode);
		}

		protected virtual void SelectNode(ITreeNode node)
		{
			// The current mode is passed on so the node is picked the same way the selection is
			// later read back.
			_document.SelectNode(node, _checkboxSelectionMode);
		}

		protected virtual void OnCheckboxSelectionModeChanged(EventArgs e)
		{
			// The cached list came from whichever source, checked or highlighted, was active when
			// it was read, so it must be re-read after a mode switch.
			_selectedItems = null;

			if (!_checkboxSelectionMode)
			{
				// очищаем выделение
				_document.DeselectAll();
			}
			if (CheckboxSelectionModeChanged != null)
			{
				CheckboxSelectionModeChanged(this, e);
			}
		}

		protected virtual void OnActiveItemChanged(EventArgs e)
		{
			// Clearing the cached item before raising the event makes handlers that read
			// ActiveItem or IsActiveItemSelected query the document again and see the new state.
			_activeItem = null;
			_activeItemSelected = false;

			if (ActiveItemChanged != null)
			{
				ActiveItemChanged(this, e);
			}
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			// The cache is dropped before raising the event so handlers reading SelectedItems get
			// the new picks. The active item is reset too, because its selected status can change
			// with the selection.
			_selectedItems = null;
			if (_activeItem != null)
			{
				_activeItem = null;
				_activeItemSelected = false;
			}

			if (SelectionChanged != null)
			{
				SelectionChanged(this, e);
			}
		}
	}
}
