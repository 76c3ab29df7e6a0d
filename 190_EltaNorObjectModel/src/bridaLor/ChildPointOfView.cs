namespace EltaNor.ObjectModel.bridaLor
{
    using System.Linq;
    using AlnoLix.ObjectModel;

    #region ChildPointOfView class

    /// <summary>
    /// Дочерняя точка зрения, которая использует собственные параметры
    /// или наследует параметры родительской точки зрения
    /// </summary>
    internal sealed class ChildPointOfView : PointOfViewBase
    {
        #region Private Data

        private PointOfViewBase parentPov;
        private AlnoLix.Tree.ReportingPOVSetting ownSetting;

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор для объекта связанного класса
        /// </summary>
        /// <param name="_parent">Коллекция точек зрения, содержащая данный объект</param>
        /// <param name="_parentPov">Родительская точка зрения</param>
        /// <param name="setting">Параметры текущего объекта</param>
        public ChildPointOfView(PointOfViews _parent, PointOfViewBase _parentPov, AlnoLix.Tree.ReportingPOVSetting setting)
            : base(_parent, _parentPov.DWPointOfView)
        {
            parentPov = _parentPov;
            ownSetting = setting;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Возвращает параметры корневого объекта
        /// </summary>
        public override AlnoLix.Tree.ReportingPOVSetting RootSetting
        {
            // The root setting is always taken from the parent, even when this view has its own
            // setting.
            get { return parentPov.RootSetting; }
        }

        /// <summary>
        /// Возвращает собственные или родительские параметры
        /// </summary>
        public override AlnoLix.Tree.ReportingPOVSetting Setting
        {
            // A null own setting means the view inherits: reads fall through to the parent, which
            // may itself be a child, so the chain ends only at a view with its own setting.
            get { return ownSetting != null ? ownSetting : parentPov.Setting; }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Определяет, наследует ли текущий объект параметры родителя
        /// </summary>
        protected override bool Inherited
        {
            // Inheritance is decided only by whether an own setting exists; DeleteInternal sets it
            // back to null, which makes the view inherit again.
            get { return ownSetting == null; }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Возвращает результат выполнения блокировки собственных параметров
        /// </summary>
        /// <returns>Результат выполнения блокировки собственных параметров</returns>
        public override bool CheckOutInternal()
        {
            // An inheriting view has nothing of its own to lock, so it reports success without
            // touching the parent's setting.
            if (ownSetting != null)
                DWCoreObjectUpdater.CheckOut(ownSetting);
            return true;
        }

        /// <summary>
        /// Возвращает метод регистрации (сохранения собственных настроек, заданных для текущего объекта, в базе данных)
        /// </summary>
        /// <param name="comment">Комментарий к регистрации собственных настроек</param>
        /// <returns>Результат выполнения регистрации (сохранения собственных настроек, заданных для текущего объекта, в базе данных)</returns>
        protected override bool CheckInInternal(string comment)
        {
            // The comment argument is not passed on; only the own setting is checked in, and an
            // inheriting view succeeds without doing anything.
            if (ownSetting != null)
                DWCoreObjectUpdater.CheckIn(ownSetting);
            return true;
        }

        ///<summary>
        /// Returns data object undo checkout result
        ///</summary>
        ///<returns>Data object undo checkout result</returns>
        protected override bool UndoCheckOutInternal()
        {
            // As with check-out, an inheriting view has no lock to release and returns true.
            if (ownSetting != null)
                DWCoreObjectUpdater.UndoCheckOut(ownSetting);
            return true;
        }

        /// <summary>
        /// Возвращает результат выполнения сохранения собственных настроек, заданных для текущего объекта, в базе данных
        /// </summary>
        public override bool UpdateInternal()
        {
            // Only the own setting is saved; the parent's setting is never written from here.
            if (ownSetting != null)
                DWCoreObjectUpdater.Update(ownSetting);
            return true;
        }

        /// <summary>
        /// Выполняет удаление собственных параметров текущего объекта
        /// </summary>
        public override void DeleteInternal()
        {
            if (ownSetting != null)
                DWCoreObjectUpdater.Delete(ownSetting, PreclaimList);
            // Cleared even when there was nothing to delete, so after this call the view always
            // inherits.
            ownSetting = null;

        }

        /// <summary>
        /// Возвращает результат создания собственных параметров
        /// </summary>
        /// <returns>Результат создания собственных параметров</returns>
        protected override bool CreateOwnSettings()
        {
            // Проверяем, есть ли уже собственные настройки
            if (ownSetting != null)
                return false;
            // Пробуем переиспользовать старые настройки
            AlnoLix.Tree.ReportingPOVSettings dwSettings = pov.ReportingPOVSettings.RummageTrashcan();
            // A trashcan setting is reused only if it belongs to the same report tree item as the
            // collection's parent; otherwise a new record is created below.
            if (dwSettings != null)
            {
                // Корзина не пуста
                ownSetting = dwSettings.Values<AlnoLix.Tree.ReportingPOVSetting>().FirstOrDefault(dwSetting => dwSetting.ReportingTreeItemID == parent.Parent.ID);
                // Если вдруг что-то найдем
                if (ownSetting != null)
                {
                    // Восстанавливаем
                    ownSetting.UndeleteRecursive(true);
                    // The restored setting keeps its old values instead of starting empty.
                    return true;
                }

            }
            // Создаем в базе данных
            ownSetting = pov.ReportingPOVSettings.Add();
            // Выясняем принадлежность текущей системы к папке или отчету
            if (parent.ParentFolder != null)
                ownSetting.ReportingTreeItem = parent.ParentFolder.DWFolder;
            else
                ownSetting.ReportingTreeItem = parent.ParentReport.DWReport;
            // The new setting is tied to the parent folder when there is one, and to the parent
            // report otherwise.
            return true;
        }

        #endregion
    }

    #endregion
}
