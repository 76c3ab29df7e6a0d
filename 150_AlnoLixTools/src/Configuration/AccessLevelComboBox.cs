using System.Linq;
using System.Windows.Forms;

using QuateTo.Tools;

namespace AlnoLix.Tools.Configuration
{
	/// <summary>
	/// Represents a select control for access level configurations
	/// </summary>
	public class AccessLevelComboBox : ComboBox
	{
		/// <summary>
		/// Creates a new instance of <see cref="AccessLevelComboBox"/>
		/// </summary>
		public AccessLevelComboBox() { InitializeControl(null); }
		/// <summary>
		/// Creates a new instance of <see cref="AccessLevelComboBox"/> with
		/// a given access level configuration selected.
		/// </summary>
		/// <param name="selection">The <see cref="IRepositoryConfiguration"/> to select</param>
		public AccessLevelComboBox(IRepositoryConfiguration selection) { InitializeControl(selection); }

		//internal functions for initialisations
		private void InitializeControl(IRepositoryConfiguration selection)
		{	// dock to fill
			// DropDownList limits input to the listed configurations.
			Dock = DockStyle.Fill;
			DropDownStyle = ComboBoxStyle.DropDownList;
			// fill with configurations, select current
			foreach (IRepositoryConfiguration config in DWCoreConfiguration.Singleton.Configurations)
			{
				// Each item shows its configuration type's caption for that name.
				Items.Add(new NodeItem<IRepositoryConfiguration>(config, (c) => c.Type.Caption(c.Name)));
			}
			// select selection
			SelectConfiguration(selection);
		}
		private void SelectConfiguration(IRepositoryConfiguration configuration)
		{	// select the match or the first
			// With no selection the first item is chosen, which throws if there are no
			// configurations; First throws if the given configuration is not in the list.
			SelectedItem = configuration != null
				? Items.Cast<NodeItem<IRepositoryConfiguration>>().First<NodeItem<IRepositoryConfiguration>>((item) => item.Value.Equals(configuration))
				: Items[0];
		}
		/// <summary>
		/// Gets or sets the access level configuration selected in the combo box
		/// </summary>
		public IRepositoryConfiguration SelectedConfiguration
		{	// gets/sets the selection over the select index
			// Throws a NullReferenceException when nothing is selected.
			get { return (SelectedItem as NodeItem<IRepositoryConfiguration>).Value; }
			set { SelectConfiguration(value); }
		}
	}
}
