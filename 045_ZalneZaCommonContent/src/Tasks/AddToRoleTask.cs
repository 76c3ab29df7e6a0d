using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represents a configuration task responsible for adding content permissions to roles.
	/// </summary>
	public sealed class AddToRoleTask : ConfigurationTask
	{
		/// <summary>
		/// Gets a name of the task used to configure built-in roles.
		/// </summary>
		public const string AddToBuiltInRolesTaskName = "AddToBuiltInRoles";
		/// <summary>
		/// Gets a name of the task used to configure application roles.
		/// </summary>
		public const string AddToApplicationRolesTaskName = "AddToApplicationRoles";

		private List<string> _roles;

		/// <summary>
		/// Constructs a new instance of <see cref="AddToRoleTask"/> class with the specified parameters.
		/// </summary>
		/// <param name="name">Name of the task (as defined in the delivery).</param>
		/// <param name="kind">Kind of the task.</param>
		public AddToRoleTask(string name, ConfigurationTaskKind kind)
			: base(ConfigurationTaskTypes.AddToRole, kind)
		{
			// The name becomes the task's target unique name, which ConfigurationTasks.Get uses
			// for lookup.
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			this.TargetUniqueName = name;

			_roles = new List<string>();
			UserMode = SelectionMode.None;
			GroupMode = SelectionMode.None;
			RoleMode = SelectionMode.None;
		}

		/// <summary>
		/// Constructs a new instance of <see cref="AddToRoleTask"/> class with the specified parameters.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="name">Name of the task (as defined in the delivery).</param>
		/// <param name="kind">Kind of the task.</param>
		/// <param name="definition">XML definition of the task - task specific XML.</param>
		public AddToRoleTask(string name, ConfigurationTaskKind kind, string definition)
			: base(ConfigurationTaskTypes.AddToRole, kind, definition)
		{
			// _roles is created by LoadDefinition only when the definition is non-empty. With an
			// empty definition it is created here.
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			this.TargetUniqueName = name;
			if(_roles == null)
			{
				_roles = new List<string>();
			}
		}

		/// <summary>
		/// Constructs a new instance of <see cref="AddToRoleTask"/> class.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="type">Type of the task (should equal ConfigurationTaskTypes.AddToRole).</param>
		internal AddToRoleTask(ConfigurationTaskType type)
			: base(ConfigurationTaskTypes.AddToRole)
		{
			ArgumentValidator.IsSame("type", type, ConfigurationTaskTypes.AddToRole, "Invalid task type");
			_roles = new List<string>();
		}

		/// <summary>
		/// Gets set of users that content permissions will be granted to.
		/// </summary>
		public SelectionMode UserMode { get; set;}
		/// <summary>
		/// Gets set of groups that content permissions will be granted to.
		/// </summary>
		public SelectionMode GroupMode { get; set;}
		/// <summary>
		/// Gets set of roles that content permissions will be granted to.
		/// </summary>
		public SelectionMode RoleMode { get; set; }
		/// <summary>
		/// Gets the name of the roles that content permissions will be granted to.
		/// </summary>
		public IEnumerable<string> Roles
		{
			get
			{
				return _roles;
			}
		}

		/// <summary>
		/// Adds new role to grant permissions to. The <see cref="RoleMode"/> will be switched to <see cref="SelectionMode.Specified"/>.
		/// </summary>
		/// <param name="role">Display name of the role.</param>
		public void AddRole(string role)
		{
			// The mode switches to Specified even when the role is a duplicate and nothing is
			// added.
			RoleMode = SelectionMode.Specified;

			// Duplicates are detected case-insensitively, so "Admin" and "admin" count as one
			// role.
			if(_roles.Any(r => string.Equals(r, role, StringComparison.InvariantCultureIgnoreCase)))
			{
				return;
			}

			_roles.Add(role);
		}

		public void RemoveRole(string role)
		{
			// Unlike AddRole, removal is case-sensitive and leaves RoleMode unchanged.
			_roles.Remove(role);
		}

		public void RemoveRoles()
		{
			_roles.Clear();
		}

		protected override void LoadDefinition(XmlLoader loader)
		{
			// This runs from base constructors before the field initialisers in the constructor
			// body, so the list may not exist yet.
			if(_roles == null)
			{
				_roles = new List<string>();
			}

			loader.SelectElement("Users");
			loader.ReadAttribute<SelectionMode>("Mode", value => UserMode = value);
			loader.UnselectElement();

			loader.SelectElement("Groups");
			loader.ReadAttribute<SelectionMode>("Mode", value => GroupMode = value);
			loader.UnselectElement();

			loader.SelectElement("Roles");
			loader.ReadAttribute<SelectionMode>("Mode", value => RoleMode = value);
			if(RoleMode == SelectionMode.Specified)
			{
				// Role names are read only in Specified mode. Each one goes through AddRole, which
				// drops duplicates.
				loader.ForEachChildElement(()=> loader.ReadAttribute<string>("Name", AddRole));
			}
			loader.UnselectElement();
		}

		protected override void SaveDefinition(XmlBuilder builder)
		{
			builder.AddElement("Users", "Mode", UserMode);
			builder.AddElement("Groups", "Mode", GroupMode);
			builder.BeginElement("Roles", "Mode", RoleMode);
			// Roles are written only in Specified mode, so any roles held under another mode are
			// lost on a save/load round trip.
			if(RoleMode == SelectionMode.Specified)
			{
				foreach(var role in _roles)
				{
					builder.AddElement("Role", "Name", role);
				}
			}
			builder.EndElement();	
		}
	}
}
