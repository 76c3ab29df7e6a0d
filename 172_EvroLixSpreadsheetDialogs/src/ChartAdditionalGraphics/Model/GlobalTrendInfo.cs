using System.Xml.Serialization;


namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model {
	/// <summary>
	/// Данные о глобальном тренде для дополнительных графиков.
	/// </summary>
	public class GlobalTrendInfo {
		#region Events

		/// <summary>
		/// Событие изменения свойств дополнительного графика.
		/// </summary>
		public event ChangedHandler Changed;

		#endregion
		#region Properties

		/// <summary>
		/// Дополнительные графики, к которым относится эта линия тренда.
		/// </summary>
		[XmlIgnore]
		public AdditionalGraphicsInfo GraphicsInfo {
			get { return _graphicsInfo; }
			set {
				// The label holds its own reference to the graphics info. It is kept in step here,
				// but only when a label exists.
				_graphicsInfo = value;
				if(_label != null)
					_label.GraphicsInfo = value;
			}
		}

		/// <summary>
		/// Есть ли у объекта изменения, которые ещё не сохранены.
		/// </summary>
		[XmlIgnore]
		public bool IsDirty {
			get { return _isDirty; }
			set {
				// Setting the flag also sets it on the arrow and the label, so both must be
				// non-null whenever this is assigned.
				_isDirty = value;
				_arrow.IsDirty = value;
				_label.IsDirty = value;
			}
		}

		/// <summary>
		/// Включён ли глобальный тренд.
		/// </summary>
		[XmlAttribute("gradient")]
		public bool Enabled {
			get { return _enabled; }
			set {
				if(_enabled != value) {
					_enabled = value;
					OnObjectChanged();
				}
			}
		}

		/// <summary>
		/// Настройки линии тренда глобального тренда.
		/// </summary>
		public ArrowInfo Arrow {
			get { return _arrow; }
			set {
				// The handler moves from the old arrow to the new one, so changes in a replaced
				// arrow no longer mark this object dirty.
				if(!object.ReferenceEquals(_arrow, value) && _arrow != null)
					_arrow.Changed -= changed;
				_arrow = value;
				if(_arrow != null) _arrow.Changed += changed;
			}
		}

		/// <summary>
		/// Настройки надписи глобального тренда.
		/// </summary>
		public LabelInfo Label {
			get { return _label; }
			set {
				if(!object.ReferenceEquals(_label, value) && _label != null)
					_label.Changed -= changed;
				_label = value;
				if(_label != null) _label.Changed += changed;
			}
		}

		/// <summary>
		/// Выравнивание текста надписи глобального тренда.
		/// </summary>
		public Alignment LabelAlignment {
			get { return _labelAlignment; }
			set {
				if(_labelAlignment != value) {
					_labelAlignment = value;
					OnObjectChanged();
				}
			}
		}

		#endregion
		#region Constructors

		/// <summary>
		/// Создать настройки тренда глобального тренда.
		/// </summary>
		public GlobalTrendInfo(): this(null) {
		}

		/// <summary>
		/// Создать настройки тренда глобального тренда.
		/// </summary>
		public GlobalTrendInfo(AdditionalGraphicsInfo graphicsInfo) {
			// The fields are assigned directly, bypassing the Arrow and Label setters, so
			// BindEvents below is what attaches the change handlers.
			_isDirty = false;
			_enabled = false;
			_arrow = new ArrowInfo();
			_graphicsInfo = graphicsInfo;
			_label = new LabelInfo(graphicsInfo);
			BindEvents();
		}

		#endregion
		#region Private fields

		/// <summary>
		/// Дополнительные графики, к которым относится эта линия тренда.
		/// </summary>
		AdditionalGraphicsInfo _graphicsInfo = null;
		/// <summary>
		/// Есть ли у объекта изменения, которые ещё не сохранены.
		/// </summary>
		bool _isDirty = false;
		/// <summary>
		/// Включён ли глобальный тренд.
		/// </summary>
		bool _enabled = false;
		/// <summary>
		/// Настройки линии тренда глобального тренда.
		/// </summary>
		ArrowInfo _arrow = null;
		/// <summary>
		/// Настройки надписи глобального тренда.
		/// </summary>
		LabelInfo _label = null;
		/// <summary>
		/// Выравнивание текста надписи глобального тренда.
		/// </summary>
		Alignment _labelAlignment;

		#endregion
		#region Public methods

		/// <summary>
		/// Копирование глобальных значений.
		/// </summary>
		/// <param name="copied">Глобальный тренд для копирования.</param>
		/// <returns>Этот же объект.</returns>
		public GlobalTrendInfo Copy(GlobalTrendInfo copied) {
			// The arrow and label are copied into the existing objects rather than replaced, so
			// the handlers attached to them stay in place. Changed is raised only when the copied
			// object was dirty.
			_graphicsInfo = copied._graphicsInfo;
			_isDirty = copied._isDirty;
			_enabled = copied._enabled;
			_arrow.Copy(copied._arrow);
			_label.Copy(copied._label);
			_labelAlignment = copied._labelAlignment;
			if(_isDirty)
				OnObjectChanged();
			return this;
		}

		/// <summary>
		/// Создание привязок.
		/// </summary>
		public void BindEvents() {
			// Each call adds handlers again, so calls must pair with UnbindEvents or changes will
			// be reported more than once.
			if(_arrow != null)
				_arrow.Changed += changed;
			if(_label != null)
				_label.Changed += changed;
		}

		/// <summary>
		/// Удаление привязок.
		/// </summary>
		public void UnbindEvents() {
			if(_arrow != null)
				_arrow.Changed -= changed;
			if(_label != null)
				_label.Changed -= changed;
		}

		#endregion
		#region Private methods

		/// <summary>
		/// Вызывает событие об изменении настроек.
		/// </summary>
		private void OnObjectChanged() {
			// The flag is set before Changed is raised, so handlers already see IsDirty as true.
			_isDirty = true;
			if(Changed != null)
				Changed(this);
		}

		/// <summary>
		/// Обработчик изменения настроек данной линии тренда.
		/// </summary>
		/// <param name="sender">Изменившийся объект.</param>
		private void changed(object sender) {
			// A change in the arrow or label is reported as a change of this object, with this
			// object as the sender.
			_isDirty = true;
			OnObjectChanged();
		}

		#endregion
	}
}
