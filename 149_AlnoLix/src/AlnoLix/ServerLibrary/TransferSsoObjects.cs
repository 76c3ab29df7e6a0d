#region
using System;
using System.Collections.Generic;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.Sso;
#endregion

namespace AlnoLix.ServerLibrary {
	/// <summary>
	/// Transfers sso users and groups into AuthorizationObjects.
	/// </summary>	
	internal class TransferSsoObjects
	{
		/// <summary>
		/// Object names passed to SelectObjects, Checkout and similar calls. Members below are
		/// column names in the rows these calls return.
		/// </summary>
		const string OBJECT_AUTHORIZATION = "AuthorizationObject";
		const string OBJECT_AUTHORIZATIONTYPE = "AuthorizationObjectType";
		const string OBJECT_MANUALUSER = "SsoManualUser";
		const string OBJECT_MANUALGROUP = "SsoManualGroup";
		const string OBJECT_CUSTOMUSER = "SsoCustomUser";
		const string OBJECT_CUSTOMGROUP = "SsoCustomGroup";

		// Object Members
		const string MEMBER_ID = "Id";
		const string MEMBER_NAME = "Name";
		const string MEMBER_DESCRIPTION = "Description";
		const string MEMBER_ENUM = "Enum";
		const string MEMBER_SSOTYPE = "SsoType";
		const string MEMBER_TYPE = "Type";
		const string MEMBER_IDAUTHORIZATIONOBJECTTYPE = "IDAuthorizationObjectType";
		const string MEMBER_IDENTITY = "Identity";
		const string MEMBER_ACTIVE = "Active";
		const string MEMBER_ADDEDBYLOGON = "AddedByLogon";
		const string MEMBER_IDENTIFIER = "Identifier";
		const string MEMBER_STAMPSTATUS = "StampStatus";
		
		/// <summary>
		/// Repository connection for AuthorizationObject and AuthorizationObjectType. _sso is taken
		/// from it at the start of each Execute.
		/// </summary>
		DWCoreDataObject _connection = null;
		AlnoLix.ServerAPI.Database.IDWCoreDataObject _sso = null;
		/// <summary>
		/// Keyed by provider type. Guid.Empty holds the built-in provider that owns manual users
		/// and groups. SortedList.Add throws on a repeated key, so every provider type must appear
		/// only once.
		/// </summary>
		SortedList<Guid, SProvider> _providers = null;
		SortedList<Guid, string> _authenticationTypes = null;
		/// <summary>
		/// Keyed by upper-case type id plus lower-case identity, for example
		/// "3F2504E0-4F89-11D3-9A0C-0305E82C3301" + "mu:alice". Each sync step removes the entries
		/// it matches. Whatever remains at the end is deactivated.
		/// </summary>
		SortedList<string, SAuthentication> _authenticationObjects = null;
		/// <summary>
		/// Same type-id prefix, but followed by the lower-case name. Only the custom user and group
		/// steps use it.
		/// </summary>
		SortedList<string, SAuthentication> _authenticationObjectsByName = null;
		/// <summary>
		/// Keys of custom users and groups seen in this run. Group membership uses it so that it
		/// does not add them a second time.
		/// </summary>
		List<string> _customObjects = null;

		/// <summary>
		/// When true, custom users and groups also get their name and description refreshed from
		/// their provider.
		/// </summary>
		bool _fullSync = false;

		public TransferSsoObjects(DWCoreDataObject data)
		{
            _connection = data;

			_providers = new SortedList<Guid, SProvider>();
			_authenticationTypes = new SortedList<Guid, string>();
			_authenticationObjects = new SortedList<string,SAuthentication>();
			_authenticationObjectsByName = new SortedList<string, SAuthentication>();
			_customObjects = new List<string>();
		}

		/// <summary>
		/// Matches and repairs entries without asking providers for current names.
		/// </summary>
		public void Transfer()
		{
			this._fullSync = false;
			this.Execute();
		}

		/// <summary>
		/// Like Transfer, but first refreshes custom user and group details from each provider.
		/// </summary>
		public void Synchronize()
		{
			this._fullSync = true;
			this.Execute();
		}

		/// <summary>
		/// The order matters. The current entries must be loaded before any step can match and
		/// remove them. Custom groups must run before group users, because that step fills
		/// RegisterredGroups and _customObjects. Deactivation must come last, so it only sees
		/// entries no step claimed.
		/// </summary>
		private void Execute()
		{
			// Get Sso DataObject
			_sso = this._connection.SsoDataObject();

			// Register Providers and their related
			this.RegisterDecisionwareProvider();
			// Fills _providers and creates any missing user or group type before entries are
			// matched against those types.
			this.RegisterAdditionalProviders();

			// Get Existing AuthorizationObjects
			this.GetCurrentAuthorizationObjects();

			// Transfer manual sso objects (users)
			this.SyncManualUsers();

			// Transfer manual sso objects (groups)
			this.SyncManualGroups();

			// Transfer custom sso objects (users)
			this.SyncCustomUsers();

			// Transfer custom sso objects (groups)
			this.SyncCustomGroups();

			// Transfer the "Groups Users" object couple
			this.SyncCustomGroupsUsers();

			// Deactivate all unknown Authorization objects
			this.DeactivateUnknownAuthorizationObjects();
		}

		#region SSO Processing
		/// <summary>
		/// Manual users belong to the built-in provider stored under Guid.Empty.
		/// </summary>
		private void SyncManualUsers()
		{
			using (DataTable t = this._sso.SelectObjects(OBJECT_MANUALUSER, string.Empty, string.Empty, true))
			{
				// The type id is upper-cased to match the key prefix built when the entries were
				// loaded.
				string typeId = this._providers[Guid.Empty].UserTypeId.ToString().ToUpper();
				foreach (DataRow row in t.Rows)
				{
					// This is the Name as provided by the user
					string name = row[MEMBER_NAME].ToString();
					// Description is optional
					string description = string.Empty;
					if (!(row[MEMBER_DESCRIPTION] is System.DBNull))
						description = row[MEMBER_DESCRIPTION].ToString();

					// User identifier
					string identifier = "MU:" + name.ToUpper();

					// Composed authorization key
					string ekey = typeId + identifier.ToLowerInvariant();
					// The identifier is upper-case, while the key holds it lower-cased. This makes
					// the match case-insensitive, as the loaded keys are lower-cased too.
					if (this._authenticationObjects.ContainsKey(ekey) == false)
					{
						// User doesn't exist in AuthorizationObject
						this.AddAuthorizationObject(Guid.NewGuid(), name, description, this._providers[Guid.Empty].UserTypeId, identifier);
					}
					else
					{
						// Check for auto-fix invalid sso objects
						SAuthentication a = this._authenticationObjects[ekey];
						// Any difference, including being inactive, rewrites the entry and
						// reactivates it.
						if (a.Active == false || a.Name != name || a.Description != description || a.Identifier != identifier)
						{
							// Detected invalid AuthorizationObject, fix it
							this.SetAuthorizationObjectState(a.Id, name, identifier, description, true);
						}

						// Update collection
						this._authenticationObjects.Remove(ekey);
					}
				}
			}
		}

		/// <summary>
		/// Same rules as manual users, with the "MG:" prefix and the built-in group type.
		/// </summary>
		private void SyncManualGroups()
		{
			using (DataTable t = this._sso.SelectObjects(OBJECT_MANUALGROUP, string.Empty, string.Empty, true))
			{
				string typeId = this._providers[Guid.Empty].GroupTypeId.ToString().ToUpper();
				foreach (DataRow row in t.Rows)
				{
					// This is the Name as provided by the user
					string name = row[MEMBER_NAME].ToString();
					// Description is optional
					string description = string.Empty;
					if (!(row[MEMBER_DESCRIPTION] is DBNull))
						description = row[MEMBER_DESCRIPTION].ToString();

					// Group identifier
					string identifier = "MG:" + name.ToUpper();

					// Composed authorization key
					string ekey = typeId + identifier.ToLowerInvariant();
					if (this._authenticationObjects.ContainsKey(ekey) == false)
					{
						// New group
						this.AddAuthorizationObject(Guid.NewGuid(), name, description, this._providers[Guid.Empty].GroupTypeId, identifier);
					}
					else
					{
						// Check for auto-fix invalid sso objects
						SAuthentication a = this._authenticationObjects[ekey];
						if (a.Active == false || a.Name != name || a.Description != description || a.Identifier != identifier)
						{
							// Detected invalid AuthorizationObject, fix it
							this.SetAuthorizationObjectState(a.Id, name, identifier, description, true);
						}

						// Update collection
						this._authenticationObjects.Remove(ekey);
					}
				}
			}
		}

		/// <summary>
		/// Rows whose SsoType is not a registered provider are skipped. Their entries stay in the
		/// collections and get deactivated at the end.
		/// </summary>
		private void SyncCustomUsers()
		{
			using (DataTable t = this._sso.SelectObjects(OBJECT_CUSTOMUSER, string.Empty, string.Empty, true))
			{
				foreach (DataRow row in t.Rows)
				{
					Guid sid = DWConvertion.ToGuid(row[MEMBER_SSOTYPE].ToString());
					if (this._providers.ContainsKey(sid))
					{
						SProvider p = this._providers[sid];
						Guid typeId = p.UserTypeId;
						string name = row[MEMBER_NAME].ToString();
						string description = string.Empty;
						if (!(row[MEMBER_DESCRIPTION] is System.DBNull))
							description = row[MEMBER_DESCRIPTION].ToString();
						string identifier = row[MEMBER_IDENTIFIER].ToString();

						// These keep the stored values, because a full sync may change name below.
						// The removal keys must be built from what was loaded, not from the
						// refreshed text.
						string cName = name;
						string cIdentifier = identifier;

						if (this._fullSync)
						{
							// Try to update information
							try
							{
								// A failure anywhere in this refresh is caught below. The row is
								// then matched with the values it already has.
								ISsoProviderInformation ssop = (this._sso as ISsoProviderManager).Providers[sid];
								SsoUser member = new SsoUser(SsoProviderTypes.Definition(ssop.ProviderType), null, null, identifier);
								member = ssop.UpdateMember(member) as SsoUser;
								if (member != null)
								{
									if (name != member.Name || description != member.Description)
									{
										// Update modified information
										name = member.Name;
										description = member.Description;

										bool necticheckin = false;
										string id = string.Empty;
										try
										{
											id = row[MEMBER_ID].ToString();

											// The row has to be checked out before Update. The
											// flag records that a check-in is owed even if the
											// update fails.
											this._sso.Checkout(OBJECT_CUSTOMUSER, id, false, false);
											necticheckin = true;

											using (DataTable s = this._sso.SelectObject(OBJECT_CUSTOMUSER, id, false))
											{
												s.Rows[0][MEMBER_NAME] = name;
												s.Rows[0][MEMBER_DESCRIPTION] = description;

												this._sso.Update(OBJECT_CUSTOMUSER, id, s);
											}
										}
										catch (Exception)
										{
										}
										finally
										{
											if (necticheckin)
											{
												try
												{
													this._sso.Checkin(OBJECT_CUSTOMUSER, id, false, string.Empty);
												}
												catch
												{
													// If check-in fails, the checkout is undone so the
													// object is not left checked out.
													this._sso.UndoCheckout(OBJECT_CUSTOMUSER, id, false);
												}
											}
										}
									}
								}
							}
							catch (Exception)
							{
							}
						}

						string oid = typeId.ToString().ToUpper();
						string authkey = oid + identifier.ToLowerInvariant();
						string authkeynm = oid + name.ToLowerInvariant();
						// An entry counts as existing if either its name or its identifier matches
						// under this type. That lets a renamed or re-identified entry be repaired
						// instead of duplicated.
						if (this._authenticationObjectsByName.ContainsKey(authkeynm) == false &&
							this._authenticationObjects.ContainsKey(authkey) == false)
						{
							// User doesn't exist in AuthorizationObject
							this.AddAuthorizationObject(Guid.NewGuid(), name, description, this._providers[sid].UserTypeId, identifier);
						}
						else
						{
							// Check for auto-fix invalid sso objects
							SAuthentication a = (this._authenticationObjectsByName.ContainsKey(authkeynm)) ?
								this._authenticationObjectsByName[authkeynm] : this._authenticationObjects[authkey];
							if (a.Active == false || a.Name != name || a.Description != description || a.Identifier != identifier)
							{
								// Detected invalid AuthorizationObject, fix it
								this.SetAuthorizationObjectState(a.Id, name, identifier, description, true);
							}

							// Update collection
							this._authenticationObjectsByName.Remove(oid + cName.ToLowerInvariant());
							this._authenticationObjects.Remove(oid + cIdentifier.ToLowerInvariant());
							this._authenticationObjects.Remove(oid + a.Identifier.ToLowerInvariant());
						}
						// The key is recorded even when no entry was added. Group membership then
						// treats this user as already handled.
						this._customObjects.Add(authkey);
					}
				}
			}
		}

		/// <summary>
		/// Same rules as custom users, but for groups. Each group is also queued on its provider
		/// for the membership step.
		/// </summary>
		private void SyncCustomGroups()
		{
			using (DataTable t = this._sso.SelectObjects(OBJECT_CUSTOMGROUP, string.Empty, string.Empty, true))
			{
				foreach (DataRow row in t.Rows)
				{
					Guid sid = DWConvertion.ToGuid(row[MEMBER_SSOTYPE].ToString());
					if (this._providers.ContainsKey(sid))
					{
						SProvider p = this._providers[sid];
						Guid typeId = p.GroupTypeId;
						string name = row[MEMBER_NAME].ToString();
						string description = string.Empty;
						if (!(row[MEMBER_DESCRIPTION] is DBNull))
							description = row[MEMBER_DESCRIPTION].ToString();
						string identifier = row[MEMBER_IDENTIFIER].ToString();

						string cName = name;
						string cIdentifier = identifier;

						if (this._fullSync)
						{
							// Try to update information
							try
							{
								ISsoProviderInformation ssop = (this._sso as ISsoProviderManager).Providers[sid];
								SsoGroup member = new SsoGroup(SsoProviderTypes.Definition(ssop.ProviderType), null, null, identifier);
								member = ssop.UpdateMember(member) as SsoGroup;
								if (member != null)
								{
									if (name != member.Name || description != member.Description)
									{
										// Update modified information
										name = member.Name;
										description = member.Description;

										bool necticheckin = false;
										string id = string.Empty;
										try
										{
											id = row[MEMBER_ID].ToString();

											this._sso.Checkout(OBJECT_CUSTOMGROUP, id, false, false);
											necticheckin = true;

											using (DataTable s = this._sso.SelectObject(OBJECT_CUSTOMGROUP, id, false))
											{
												s.Rows[0][MEMBER_NAME] = name;
												s.Rows[0][MEMBER_DESCRIPTION] = description;

												this._sso.Update(OBJECT_CUSTOMGROUP, id, s);
											}
										}
										catch (Exception)
										{
										}
										finally
										{
											// Unlike the user path, a failed check-in here is not
											// followed by UndoCheckout.
											if (necticheckin)
												this._sso.Checkin(OBJECT_CUSTOMGROUP, id, false, string.Empty);
										}
									}
								}
							}
							catch (Exception)
							{
							}
						}

						string oid = typeId.ToString().ToUpper();
						string authkey = oid + identifier.ToLowerInvariant();
						string authkeynm = oid + name.ToLowerInvariant();
						if (this._authenticationObjectsByName.ContainsKey(authkeynm) == false &&
							this._authenticationObjects.ContainsKey(authkey) == false)
						{
							// User doesn't exist in AuthorizationObject
							this.AddAuthorizationObject(Guid.NewGuid(), name, description, this._providers[sid].GroupTypeId, identifier);
						}
						else
						{
							// Check for auto-fix invalid sso objects
							SAuthentication a = (this._authenticationObjectsByName.ContainsKey(authkeynm)) ?
								this._authenticationObjectsByName[authkeynm] : this._authenticationObjects[authkey];
							if (a.Active == false || a.Name != name || a.Description != description || a.Identifier != identifier)
							{
								// Detected invalid AuthorizationObject, fix it
								this.SetAuthorizationObjectState(a.Id, name, identifier, description, true);
							}

							// Update collection
							this._authenticationObjectsByName.Remove(oid + cName.ToLowerInvariant());
							this._authenticationObjects.Remove(oid + cIdentifier.ToLowerInvariant());
							this._authenticationObjects.Remove(oid + a.Identifier.ToLowerInvariant());
						}
						this._customObjects.Add(authkey);

						// Add group into provider so we can synchronize groups users
						SCustGroup g = new SCustGroup()
						{
							Name = name,
							Identifier = identifier
						};
						// SProvider is a struct, but RegisterredGroups is a list reference. Adding
						// to it through the copy p changes the list stored in _providers.
						p.RegisterredGroups.Add(g);
					}
				}
			}
		}

		/// <summary>
		/// First step is to make a list of users in registerred providers groups
		/// </summary>
		private void SyncCustomGroupsUsers()
		{
			// Load users for each registerred group
			foreach (SProvider p in this._providers.Values)
			{
				// Providers with no custom groups are never asked for members.
				if (p.RegisterredGroups.Count != 0) // Group not empty
				{
					ISsoProviderInformation ssop = (this._sso as ISsoProviderManager).Providers[p.ProviderId];
					// Collects the users already handled for this provider. A user found in
					// several groups is processed only once.
					SortedList<string, object> sortedusers = new SortedList<string, object>();
					foreach (SCustGroup custgrp in p.RegisterredGroups)
					{
						SsoGroup group = new SsoGroup(SsoProviderTypes.Definition(p.ProviderId), custgrp.Name, string.Empty, custgrp.Identifier);
						var members = ssop.GetGroupUsers(group);
						foreach (SsoUser member in members)
						{
							string oid = p.UserTypeId.ToString().ToUpper();
							string authkey = oid + member.Identifier.ToLowerInvariant();
							if (sortedusers.ContainsKey(authkey) == false)
							{
								// User doesn't exist in AuthorizationObject
								if (this._authenticationObjects.ContainsKey(authkey) == false &&
									this._customObjects.Contains(authkey) == false)
								{
									try
									{
										this.AddAuthorizationObject(Guid.NewGuid(), member.Name, member.Description, p.UserTypeId, member.Identifier);
									}
									catch (DWCoreCharacterNotAllowedException ex)
									{
										// A member whose text is rejected is logged and skipped,
										// so the other members are still handled.
										LOG.WriteError(ex);
									}
								}
								else if (this._authenticationObjects.ContainsKey(authkey) == true)
								{
									// Check for auto-fix invalid sso objects
									SAuthentication a = this._authenticationObjects[authkey];
									if (a.Active == false || a.Name != member.Name || a.Description != member.Description || a.Identifier != member.Identifier)
									{
										// Detected invalid AuthorizationObject, fix it
										this.SetAuthorizationObjectState(a.Id, member.Name, member.Identifier, member.Description, true);
									}
								}

								// Update collection
								this._authenticationObjects.Remove(authkey);

								// Store in this group
								sortedusers.Add(authkey, null);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Entries that are already inactive are left untouched, so repeated runs do not rewrite
		/// them.
		/// </summary>
		private void DeactivateUnknownAuthorizationObjects()
		{
			// All objects remaining in collection will be deactivated
			foreach (SAuthentication a in this._authenticationObjects.Values)
			{
				if(a.Active == true)
					this.SetAuthorizationObjectState(a.Id, a.Name, a.Identifier, a.Description, false);
			}
		}
		#endregion

		/// <summary>
		/// This built-in provider uses one provider type for both users and groups. It is
		/// registered under Guid.Empty so the manual steps can find it.
		/// </summary>
		private void RegisterDecisionwareProvider()
		{
			// Synmbolic smart-id provider (1 for both users and groups)
			SProvider p = new SProvider();
			p.ProviderId = SsoDefinition.BasicSsoProviderType;
			p.UserTypeId = SsoDefinition.BasicSsoProviderUserType;
			p.GroupTypeId = SsoDefinition.BasicSsoProviderGroupType;
			p.RegisterredGroups = new List<SCustGroup>();

			this._providers.Add(Guid.Empty, p);
		}

		/// <summary>
		/// Requires user and group type now, we're missing the next authentication type enum
		/// </summary>
		private void RegisterAdditionalProviders()
		{
			// Get existing authobjecttypes
			this.GetCurrentAuthorizationObjectTypes();

			// Providers (user & groups)
			foreach (ISsoProviderInformation child in (this._sso as ISsoProviderManager).Providers)
			{
				SProvider p = new SProvider();
				p.ProviderId = child.ProviderType;
				// An existing type is reused as is. Only a missing type is inserted, with the next
				// free enum and member type 1.
				if (this._authenticationTypes.ContainsKey(child.ProviderUserType))
				{
					// Exists update type
					p.UserTypeId = child.ProviderUserType;
				}
				else
				{
					// Don't exists
					p.UserTypeId = child.ProviderUserType;
					// The new type keeps the provider's own user-type id as its key, so later runs
					// find it with ContainsKey.
					this.AddAuthorizationObjectType(
						child.ProviderUserType, // creates key based on the AppProvider own user type
						child.Name + "User",
						child.Description,
						this.GetNextAuthenticationTypeEnum(),
						child.ProviderType,
						1); // User

					// Update list
					this.GetCurrentAuthorizationObjectTypes();
				}

				if (this._authenticationTypes.ContainsKey(child.ProviderGroupType))
				{
					// Exists update type
					p.GroupTypeId = child.ProviderGroupType;
				}
				else
				{
					// Don't exists
					p.GroupTypeId = child.ProviderGroupType;
					// Member type 2 marks a group type.
					this.AddAuthorizationObjectType(
						child.ProviderGroupType,
						child.Name + "Group",
						child.Description,
						this.GetNextAuthenticationTypeEnum(),
						child.ProviderType,
						2); // Group
				
					// Update list
					this.GetCurrentAuthorizationObjectTypes();
				}

				// Registred groups
				p.RegisterredGroups = new List<SCustGroup>();

				// Register
				this._providers.Add(child.ProviderType, p);
			}
		}

		/// <summary>
		/// Updates AuthorizationObjectTypes collection
		/// </summary>
		private void GetCurrentAuthorizationObjectTypes()
		{
			// Get already there AuthorizationObjectType
			using (DataTable t = this._connection.SelectObjects(OBJECT_AUTHORIZATIONTYPE, string.Empty, string.Empty, true))
			{
				// Clear
				this._authenticationTypes.Clear();

				foreach (DataRow row in t.Rows)
				{
					// Get stuff
					Guid id = DWConvertion.ToGuid(row[MEMBER_ID].ToString());
					string name = row[MEMBER_TYPE].ToString();

					// Map relations
					this._authenticationTypes.Add(id, name);
				}
			}
		}

		/// <summary>
		/// Updates AuthorizationObjects collection
		/// </summary>
		private void GetCurrentAuthorizationObjects()
		{
			// Get already there AuthorizationObjects
			using (DataTable t = this._connection.SelectObjects(OBJECT_AUTHORIZATION, string.Empty, string.Empty, true))
			{
				foreach (DataRow row in t.Rows)
				{
					SAuthentication a = new SAuthentication();
					a.Id = DWConvertion.ToGuid(row[MEMBER_ID].ToString());
					a.Name = row[MEMBER_NAME].ToString();
					a.Active = DWConvertion.ToBoolean(row[MEMBER_ACTIVE]);
					a.AddedByLogon = DWConvertion.ToBoolean(row[MEMBER_ADDEDBYLOGON]);
					a.Description = string.Empty;
					if (!(row[MEMBER_DESCRIPTION] is DBNull))
						a.Description = row[MEMBER_DESCRIPTION].ToString();

					// Identity is lower-cased for the key, so matching ignores case.
					string identity = row[MEMBER_IDENTITY].ToString().ToLowerInvariant();
					string typeid = row[MEMBER_IDAUTHORIZATIONOBJECTTYPE].ToString().ToUpper();
					Guid tid = new Guid(typeid);
					// For built-in types the identifier is upper-cased, matching the "MU:"/"MG:"
					// form the manual steps compare against. Provider identifiers keep their case.
					if (tid == SsoDefinition.BasicSsoProviderGroupType || tid == SsoDefinition.BasicSsoProviderUserType)
					{
						a.Identifier = row[MEMBER_IDENTITY].ToString().ToUpper();
					}
					else
					{
						a.Identifier = row[MEMBER_IDENTITY].ToString();
					}
                    
                    // Only rows with StampStatus 0 can be matched, repaired or deactivated. Other
                    // rows are still checked for duplicate names below.
                    if (Convert.ToInt32(row[MEMBER_STAMPSTATUS]) == 0)
                    {

                        if (this._authenticationObjects.ContainsKey(typeid + identity) == false)
                            this._authenticationObjects.Add(typeid + identity, a);
                    }

					string name = row[MEMBER_NAME].ToString().ToLowerInvariant();
					// The first row with a given type and name wins. Every later row with the same
					// pair is deleted from the repository.
					if (this._authenticationObjectsByName.ContainsKey(typeid + name) == false)
					{
						this._authenticationObjectsByName.Add(typeid + name, a);
					}
					else
					{
						// Delete AuthorizationObject due to duplicate name
						this.DeleteAuthorizationObject(a.Id);

						// Remove from authentication objects too, unless the entry there is the kept object
						if (this._authenticationObjects.ContainsKey(typeid + identity) && this._authenticationObjects[typeid + identity].Id == a.Id)
							this._authenticationObjects.Remove(typeid + identity);
					}
				}
			}
		}
		
		/// <summary>
		/// returns maximum enum + 1
		/// </summary>
		/// <returns></returns>
		private int GetNextAuthenticationTypeEnum()
		{
			// Max
			int max = 0;

			// Getting max enum value
			using (DataTable t = this._connection.SelectObjects(OBJECT_AUTHORIZATIONTYPE, string.Empty, string.Empty, true))
			{
				foreach (DataRow row in t.Rows)
				{
					// enum
					int e = Convert.ToInt32(row[MEMBER_ENUM]);

					// Compare
					if (e >= max)
					{
						max = e + 1;
					}
				}
			}

			// return next enum value
			return max;
		}

		/// <summary>
		/// AuthorizationObjectType is a type container for AuthorizationObject that uses it
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="enumvalue"></param>
		/// <param name="ssotype"></param>
		/// <param name="membertype"></param>
		private void AddAuthorizationObjectType(Guid id, string name, string description, int enumvalue, Guid ssotype, int membertype)
		{
			using (DataTable t = this._connection.SelectBlanco(OBJECT_AUTHORIZATIONTYPE))
			{
				DataRow row = t.NewRow();
				// Ids and SSO types are written upper-case, the same form used for key prefixes
				// when loading.
				row[MEMBER_ID] = id.ToString().ToUpper();
				row[MEMBER_NAME] = name;
				row[MEMBER_DESCRIPTION] = description;
				row[MEMBER_ENUM] = enumvalue;
				row[MEMBER_SSOTYPE] = ssotype.ToString().ToUpper();
				row[MEMBER_TYPE] = membertype;

				t.Rows.Add(row);

				this._connection.Insert(OBJECT_AUTHORIZATIONTYPE, t);
			}
		}

		/// <summary>
		/// AuthorizationObject is the object that links an object and a member
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="authorizationtype"></param>
		/// <param name="identity"></param>
		private void AddAuthorizationObject(Guid id, string name, string description, Guid authorizationtype, string identity)
		{
			using (DataTable t = this._connection.SelectBlanco(OBJECT_AUTHORIZATION))
			{
				DataRow row = t.NewRow();
				row[MEMBER_ID] = id.ToString().ToUpper();
				row[MEMBER_NAME] = name;
				row[MEMBER_DESCRIPTION] = description;
				row[MEMBER_IDAUTHORIZATIONOBJECTTYPE] = authorizationtype.ToString().ToUpper();
				row[MEMBER_IDENTITY] = identity;
				row[MEMBER_ACTIVE] = true;
				row[MEMBER_ADDEDBYLOGON] = false;

				t.Rows.Add(row);

                this._connection.Insert(OBJECT_AUTHORIZATION, t);
                this._connection.Checkin(OBJECT_AUTHORIZATION, id.ToString().ToUpper(), false, string.Empty); // It is required to make AuthorizationObjects active so sso sees them properly
			}
		}

		/// <summary>
		/// Changes the status of an existing AuthorizationObject
		/// </summary>
		/// <param name="id"></param>
		/// <param name="active"></param>
		private void SetAuthorizationObjectState(Guid id, string Name, string Identifier, string Description, bool active)
		{
			// Ids are upper-cased to match the form they are stored in.
			string objId = id.ToString().ToUpper();

			bool nectCheckin = false;
			// Errors during checkout or update are not propagated. The run goes on with the next
			// entry.
			try
			{
				this._connection.Checkout(OBJECT_AUTHORIZATION, objId, false, false);
				// Set only once the checkout succeeds, so check-in is attempted only for an object
				// this call holds.
				nectCheckin = true;

				using (DataTable t = this._connection.SelectObject(OBJECT_AUTHORIZATION, objId, false))
				{
					t.Rows[0][MEMBER_ACTIVE] = active;
					t.Rows[0][MEMBER_NAME] = Name;
					t.Rows[0][MEMBER_IDENTITY] = Identifier;
					t.Rows[0][MEMBER_DESCRIPTION] = Description;

					// commit
					this._connection.Update(OBJECT_AUTHORIZATION, objId, t);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (nectCheckin)
				{
					try
					{
						this._connection.Checkin(OBJECT_AUTHORIZATION, objId, false, string.Empty);
					}
					catch
					{
						this._connection.UndoCheckout(OBJECT_AUTHORIZATION, objId, false);
					}
				}
			}
		}

		/// <summary>
		/// Delete unwanted AuthorizationObject (Auto-fix operation)
		/// </summary>
		/// <param name="id"></param>
		private void DeleteAuthorizationObject(Guid id)
		{
			string objId = id.ToString().ToUpper();

			bool nectCheckin = false;
			try
			{
				// The true flag here differs from state updates and is passed through the same way
				// to Delete and Checkin.
				this._connection.Checkout(OBJECT_AUTHORIZATION, objId, true, false);
				nectCheckin = true;

				this._connection.Delete(OBJECT_AUTHORIZATION, objId, true);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (nectCheckin)
					this._connection.Checkin(OBJECT_AUTHORIZATION, objId, true, string.Empty);
			}
		}
		#region Structures
		private struct SCustGroup
		{
			public string Name { get; set; }
			public string Identifier { get; set; }
		}
		private struct SProvider
		{
			/// <summary>
			/// Sso provider type
			/// </summary>
			public Guid ProviderId { get; set; }

			/// <summary>
			/// Providers User Type
			/// </summary>
			public Guid UserTypeId { get; set; }

			/// <summary>
			/// Provider Group Type
			/// </summary>
			public Guid GroupTypeId { get; set; }

			/// <summary>
			/// Registerred Groups
			/// </summary>
			public List<SCustGroup> RegisterredGroups { get; set; }
		} // Provider

		private struct SAuthentication
		{
			/// <summary>
			/// Authentication Object id
			/// </summary>
			public Guid Id { get; set; }

			/// <summary>
			/// Authentication Object active status
			/// </summary>
			public bool Active { get; set; }

			/// <summary>
			/// Authenticaiton Object added by Logon flag
			/// </summary>
			public bool AddedByLogon { get; set; }

			/// <summary>
			/// Authentication Object Name
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// Authentication Object Identifier
			/// </summary>
			public string Identifier { get; set; }

			/// <summary>
			/// Authentication Object description
			/// </summary>
			public string Description { get; set; }
		} // Authentication Object
		#endregion
	} // TransferSsoObjects
} // Namespace
