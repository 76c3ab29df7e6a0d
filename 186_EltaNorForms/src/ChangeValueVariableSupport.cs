using System.Collections.Generic;
using System.Linq;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;

namespace EltaNor.Forms
{
	/// <summary>
	/// 
	/// Date: 03.04.2012.
	/// Класс просмотра и фиксации изменений в переменных с типом среды Значение.
	/// 
	/// </summary>
	public class ChangeValueVariableSupport
	{
		#region ChangedVariable
		private class ChangedVariable
		{
			public ChangedVariable(IVariableBase variable)
			{
				this.SecurityChanges = new List<SecurityChanged>();
				this.DefaultChanged = false;
				this.Variable = variable;
				this.DefaultValue = string.Empty;
				this.UniqueName = string.Empty;
				this.ClearVariable = false;
			}
			public void SetToClear()
			{
				this.SecurityChanges = new List<SecurityChanged>();
				this.DefaultChanged = false;
				this.DefaultValue = string.Empty;
				this.UniqueName = string.Empty;
				this.ClearVariable = true;
			}

			public bool DefaultChanged { get; set; }
			public bool ClearVariable { get; private set; }
			public string DefaultValue { get; set; }
			public string UniqueName { get; set; }
			public List<SecurityChanged> SecurityChanges { get; private set; }
			public IVariableBase Variable { get; private set; }
		}
		#endregion

		#region SecurityChanged
		private class SecurityChanged
		{
			public SecurityChanged(ISecurityEntity security, bool added, string newValue)
			{
				this.SecurityEntity = security;
				this.Delete = false;
				this.Added = added;
				this.NewValue = newValue;
			}

			public SecurityChanged(ISecurityEntity security, bool delete)
			{
				this.SecurityEntity = security;
				this.Delete = delete;
				this.Added = false;
				this.NewValue = string.Empty;
			}

			public ISecurityEntity SecurityEntity { get; private set; }
			public bool Delete { get; set; }
			public bool Added { get; set; }
			public string NewValue { get; set; }
		}
		#endregion

		#region Constructor, fields
		/// <summary>
		/// Список изменений для доступа.
		/// </summary>
		private readonly List<ChangedVariable> _changeList = new List<ChangedVariable>();


		/// <summary>
		/// Constructor.
		/// </summary>
		public ChangeValueVariableSupport()
		{
		}
		#endregion

		#region Public methods

		#region	Internal methods
		/// <summary>
		/// 
		/// Date: 04.04.2012.
		/// Получить/создать данные о переменных, определяющих определённую переменную.
		/// 
		/// </summary>
		/// <returns>Список изменений для переменной.</returns>
		private ChangedVariable GetChangedVariable(IVariableBase variable)
		{
			// Matches by variable ID rather than by reference, so two objects for the same
			// variable share one pending record.
			var result = this._changeList.Where(o => o.Variable != null && o.Variable.ID == variable.ID).FirstOrDefault();
			if (result == null)
			{
				result = new ChangedVariable(variable);
				this._changeList.Add(result);
			}

			return result;
		}
		#endregion

		#region Work process by change data
		/// <summary>
		/// 
		/// Date: 03.04.2012.
		/// Получить изменённое значение.
		/// 
		/// </summary>
		/// <param name="variable">Переменная.</param>
		/// <param name="selectedSecurity">Выбраная безопасностная среда.</param>
		/// <param name="value">Изменённое значение.</param>
		/// <param name="deleted">Признак того, что значение удалено.</param>
		/// <returns>Признак того, что значение определено.</returns>
		public bool GetValue(IVariableBase variable, ISecurityEntity selectedSecurity, out string value, out bool deleted)
		{
			value = string.Empty;
			deleted = false;
			if (variable == null)
			{
				return false;
			}

			// Lookup only; unlike GetChangedVariable this never adds a record, so reading does not
			// create pending changes.
			var varChanged = this._changeList.Where(o => o.Variable != null && o.Variable.ID == variable.ID).FirstOrDefault();
			if (varChanged != null)
			{
				// A null entity means the default value is asked for, so only the default change
				// is consulted.
				if (selectedSecurity == null)
				{
					if (varChanged.DefaultChanged)
					{
						value = varChanged.DefaultValue;
						return true;
					}

					return false;
				}

				// Per-entity changes win over a clear: an entity edited after ClearVariable still
				// reports its new value.
				var securityChange = varChanged.SecurityChanges.Where(o => o.SecurityEntity != null && o.SecurityEntity.ID == selectedSecurity.ID).FirstOrDefault();
				if (securityChange != null)
				{
					// A pending deletion reports no value and sets deleted, so callers can tell it
					// apart from "not changed".
					if (securityChange.Delete)
					{
						deleted = securityChange.Delete;
						return false;
					}

					value = securityChange.NewValue;
					return true;
				}

				// After a clear, every entity without its own pending change reads as deleted.
				if (varChanged.ClearVariable)
				{
					deleted = varChanged.ClearVariable;
					return false;
				}
			}
			
			return false;
		}

		/// <summary>
		/// 
		/// Date: 16.02.2018.
		/// Переименование переменной.
		/// 
		/// </summary>
		public bool GetUniqueName(IVariableBase variable, out string value)
		{
			value = string.Empty;

			if (variable == null)
			{
				return false;
			}

			var varChanged = this._changeList.Where(o => o.Variable != null && o.Variable.ID == variable.ID).FirstOrDefault();
			// An empty name counts as "not renamed", so a rename to the empty string can never be
			// recorded.
			if (varChanged != null && varChanged.UniqueName != string.Empty)
			{
				value = varChanged.UniqueName;
				return true;
			}

			return false;
		}

		public IEnumerable<IVariableBase> GetListVariables()
		{
			// Every variable that has any pending record, including records created only by a
			// clear.
			return this._changeList.Select(o => o.Variable);
		}

		/// <summary>
		/// 
		/// Date: 03.04.2012.
		/// Удалить значения переменной.
		/// 
		/// </summary>
		/// <param name="variable">Переменная.</param>
		public void ClearVariable(IVariableBase variable)
		{
			if (variable == null)
			{
				return;
			}

			ChangedVariable change = this.GetChangedVariable(variable);
			// Resets everything recorded so far for this variable, so only changes made after the
			// clear are applied with it.
			change.SetToClear();
		}

		/// <summary>
		/// 
		/// Date: 03.04.2012.
		/// Установка изменённого значения по умолчанию.
		/// 
		/// </summary>
		/// <param name="variable">Переменная.</param>
		/// <param name="value">Новое значение.</param>
		/// <returns>Результат установки.</returns>
		public bool SetDefaultValueChange(IVariableBase variable, string value)
		{
			if (variable == null)
			{
				return false;
			}

			ChangedVariable change = this.GetChangedVariable(variable);
			change.DefaultChanged = true;
			change.DefaultValue = value;
			return true;
		}

		/// <summary>
		/// 
		/// Date: 03.04.2012.
		/// Установка изменённого уникального имени.
		/// 
		/// </summary>
		/// <param name="variable">Переменная.</param>
		/// <param name="uniqueName">Новое уникальное имя.</param>
		/// <returns>Результат установки.</returns>
		public bool SetUniqueNameChange(IVariableBase variable, string uniqueName)
		{
			if (variable == null)
			{
				return false;
			}

			ChangedVariable change = this.GetChangedVariable(variable);
			change.UniqueName = uniqueName;
			return true;
		}

		/// <summary>
		/// Установка безопасностной среды.
		/// </summary>
		/// <param name="delete">Признак того, что нужно удалить.</param>
		/// <param name="variable">Переменная.</param>
		/// <param name="selectedSecurity">Выбраная безопасностная среда.</param>
		/// <returns>Результат установки.</returns>
		public bool Add(bool delete, IVariableBase variable, ISecurityEntity selectedSecurity)
		{
			if (variable == null || selectedSecurity == null)
			{
				return false;
			}

			ChangedVariable change = this.GetChangedVariable(variable);
			// At most one pending record per variable and entity ID; a repeated call overwrites
			// that record instead of adding one.
			SecurityChanged security = change.SecurityChanges.Where(o => o.SecurityEntity != null && o.SecurityEntity.ID == selectedSecurity.ID).FirstOrDefault();
			if (security == null)
			{
				// A new record from this overload carries an empty new value and is marked not
				// added.
				security = new SecurityChanged(selectedSecurity, delete);
				change.SecurityChanges.Add(security);
			}
			else
			{
				// Added and Delete are kept opposite here, so an existing record switches between
				// adding and deleting.
				security.Added = !delete;
				security.Delete = delete;
			}

			return true;
		}

		/// <summary>
		/// Установка безопасностной среды.
		/// </summary>
		/// <param name="added">Признак того, что нужно добавить.</param>
		/// <param name="newValue">Новое значение.</param>
		/// <param name="variable">Переменная.</param>
		/// <param name="selectedSecurity">Выбраная безопасностная среда.</param>
		/// <returns>Результат установки.</returns>
		public bool Add(bool added, string newValue, IVariableBase variable, ISecurityEntity selectedSecurity)
		{
			if (variable == null || selectedSecurity == null)
			{
				return false;
			}

			ChangedVariable change = this.GetChangedVariable(variable);
			SecurityChanged security = change.SecurityChanges.Where(o => o.SecurityEntity != null && o.SecurityEntity.ID == selectedSecurity.ID).FirstOrDefault();
			if (security == null)
			{
				// Adding or changing a value always cancels a pending deletion for the same
				// entity.
				security = new SecurityChanged(selectedSecurity, added, newValue);
				change.SecurityChanges.Add(security);
			}
			else
			{
				security.Added = added;
				security.NewValue = newValue;
				security.Delete = false;
			}

			return true;
		}

		/// <summary>
		/// 
		/// Date: 03.04.2012.
		/// Обновить значения из изменений.
		/// 
		/// </summary>
		/// <param name="refresh">Обходимо перезагрузить значения.</param>
		public void RefreshOrUpdateValues(bool refresh)
		{
			// Passing true skips applying, so pending changes remain in the list for a later call.
			if (this._changeList == null || refresh)
			{
				return;
			}

			var changedVariables = this._changeList.Where(changedData => changedData.Variable != null);

			foreach (var varChanged in changedVariables)
			{
				// The clear runs before the per-entity changes so that values set after the clear
				// survive it.
				if (varChanged.ClearVariable)
				{
					varChanged.Variable.ClearAllValues();
				}

				// Выполняем работу с безопасностью.
				var securityChanged = varChanged.SecurityChanges.Where(c => c.SecurityEntity != null);
				
				foreach (var security in securityChanged)
				{
					IVariableValue exist = varChanged.Variable.Values[security.SecurityEntity];
					// A missing existing value is added even when the record says update,
					// because there is nothing to update; a deletion of it is skipped.
					if (security.Delete && exist == null)
					{
						continue;
					}

					if (security.Added || exist == null)
					{
						varChanged.Variable.Values.Add(security.SecurityEntity, security.NewValue);
					}
					else
					{
						if (security.Delete)
						{
							exist.Delete();
						}
						else
						{
							exist.Value = security.NewValue;
							exist.Update();
						}
					}
				}

				// Default value and unique name go after the per-entity values; everything is then
				// saved by one Update on the variable.
				if (varChanged.DefaultChanged)
				{
					varChanged.Variable.DefaultValue = varChanged.DefaultValue;
				}

				if (varChanged.UniqueName != string.Empty)
				{
					varChanged.Variable.UniqueName = varChanged.UniqueName;
				}

				varChanged.Variable.Update();
				// Cached values are dropped after the update so later reads see the applied
				// changes.
				varChanged.Variable.ClearCachedValues();
			}
		}
		#endregion
		#endregion
	}
}
