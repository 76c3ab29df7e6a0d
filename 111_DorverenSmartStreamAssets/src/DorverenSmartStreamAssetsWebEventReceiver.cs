using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.SmartStreamAssets
{
	/// <summary>
	/// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
	/// </summary>
	/// <remarks>
	/// This class inherits from Dorveren.CompanyOn.Core.CompanionWebFeatureReceiever provided by the SmartStream Framework. 
	/// Within the class below, one can set various properties (which are mostly overridden in CompanionWebFeatureReceiver) pertaining the Feature Receiver and 
	/// various web parts pertaining to the said Feature. 
	/// These various properties are overridden in CompanionWebFeatureReceiver to initialize standardized web parts within the Framework for deployment. 
	/// Likewise, two sets of web part zones (Left and SmartStream) are configured within CompanionWebFeatureReceiver which can then be inherited in other 
	/// SmartStream/Framework based applications.
	/// </remarks>
	[
	Guid("d8d1880f-3fbb-45b3-8f0b-117bd48bccf4"),
	]
	public class DorverenSmartStreamAssetsWebEventReceiver : CompanionWebFeatureReceiver
	{
		/// <summary>
		/// Represents the ZOneID for the First set of WebParts
		/// </summary>
		protected override string LeftWebZoneID
		{
			// Returned to the base receiver as the ID of the left zone. It must match the zone ID
			// on the page character for character.
			get
			{
				return "g_4E783FD4731C4E57A7A6A938AF6EA8EB";
			}
		}

		/// <summary>
		/// Represents the ZOneID for the Dorveren Smartstream set of WebParts
		/// </summary>
		protected override string CompanyOnWebZoneID
		{
			// Same rule as the left zone ID: the string must match the zone's ID on the page
			// exactly.
			get
			{
				return "g_DD425C1D15DC4EF1BD99100F19D2F0D5";
			}
		}

		/// <summary>
		/// Path to the Image used for the site.
		/// </summary>
		protected override string SiteIconPath
		{
			get
			{
				return "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_finance.png";
			}
		}

		/// <summary>
		/// Returns a list of standard web parts created for left WebPart Zone.
		/// </summary>
		/// <remarks>
		/// Although WebParts have been intialized here, they haven’t been craeted in the collection yet. They will be created as part of feature acitvation, based on this list of WebParts.
		/// </remarks>
		protected override List<WebPart> LeftZoneWebParts
		{
			get
			{
				// Each read of this property builds a new list with new web part instances, so
				// callers never share instances between reads.
				var lstWebParts = new List<WebPart>();

				// If creating the part fails, the error is logged and an empty list is returned.
				// Activation then goes on without the application container.
				try
				{
					var appContainerWebPart = new ApplicationContainerWebPart { Title = Constants.ApplicationName, AppName = Constants.ApplicationName };
					lstWebParts.Add(appContainerWebPart);
				}
				catch (Exception ex)
				{
					Logger.LogToOperations(ex, "Error while adding Application Container.Continuing with rest of the feature activation.", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticCategoryName);
				}

				return lstWebParts;
			}
		}

		/// <summary>
		/// Returns a list of standard web parts created for Right WebPart Zone.
		/// </summary>
		/// <remarks>
		/// Although WebParts have been intialized here, they haven’t been craeted in the collection yet. They will be created as part of feature acitvation, based on this list of WebParts
		/// </remarks> 
		protected override List<WebPart> CompanyOnZoneWebParts
		{
			get
			{
				// Parts are added in a fixed order: map, favorites, translator, currency
				// converter, documentation. If one fails, it is left out and the others keep their
				// relative order.
				var lstWebParts = new List<WebPart>();

				// Each part has its own try block. A failure in one, such as a missing resource
				// key, drops only that part instead of emptying the whole zone.
				try
				{
					var mapWebPart = new MapWebPart
										 {
											 AllowConnect = true,
											 Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", "Dorveren.CompanyOn", new object[] { }),
											 Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", "Dorveren.CompanyOn", new object[] { }),
											 HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", "Dorveren.CompanyOn", new object[] { }),
											 HelpMode = WebPartHelpMode.Modal
										 };

					lstWebParts.Add(mapWebPart);
				}
				catch (Exception ex)
				{
					Logger.LogToOperations(ex, "Exception while creating an instance of Map Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticCategoryName);
				}
				// If this fails, the favorites part is left out. The next parts are still built.
				try
				{
					var favoritesWebPart = new FavoritesWebPart
											   {
												   Title = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Title", "Dorveren.CompanyOn", new object[] { }),
												   Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", "Dorveren.CompanyOn", new object[] { }),
												   HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", "Dorveren.CompanyOn", new object[] { }),
												   HelpMode = WebPartHelpMode.Modal
											   };
					lstWebParts.Add(favoritesWebPart);
				}
				catch (Exception ex)
				{
					Logger.LogToOperations(ex, "Exception while creating an instance of ShortCut Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticCategoryName);
				}
				// If this fails, the translator part is left out. The currency converter and
				// documentation parts are still built.
				try
				{
					var languageTranslator = new LanguageTranslator
												 {
													 Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", "Dorveren.CompanyOn", new object[] { }),
													 Description = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", "Dorveren.CompanyOn", new object[] { }),
													 HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", "Dorveren.CompanyOn", new object[] { }),
													 HelpMode = WebPartHelpMode.Modal
												 };

					lstWebParts.Add(languageTranslator);
				}
				catch (Exception ex)
				{
					Logger.LogToOperations(ex, "Exception while creating an instance of Language Translator Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticCategoryName);
				}
				// If this fails, the currency converter part is left out. The documentation part
				// is still built.
				try
				{
					var currencyConverter = new CurrencyConverterWebPart
												{
													AllowConnect = true,
													Title = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Title", "Dorveren.CompanyOn", new object[] { }),
													Description = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Description", "Dorveren.CompanyOn", new object[] { }),
													HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_CurrencyConverter_Help_URL", "Dorveren.CompanyOn", new object[] { }),
													HelpMode = WebPartHelpMode.Modal
												};


					lstWebParts.Add(currencyConverter);
				}
				catch (Exception ex)
				{
					Logger.LogToOperations(ex, "Exception while creating an instance of Currency Converter Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticCategoryName);
				}
				// If this fails, the documentation part is left out. The list returned below may
				// then hold anywhere from zero to four parts.
				try
				{
					var documentation = new DocumentationWebPart
					{
						AllowConnect = true,
						Title = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Title", "Dorveren.CompanyOn", new object[] { }),
						Description = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Description", "Dorveren.CompanyOn", new object[] { }),
						HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Help_URL", "Dorveren.CompanyOn", new object[] { }),
						HelpMode = WebPartHelpMode.Modal
					};


					lstWebParts.Add(documentation);
				}
				catch (Exception ex)
				{
					Logger.LogToOperations(ex, "Exception while creating an instance of Documenatation Web Part, initializing its attributes and adding it to the list. Continuing with rest of the feature activation.", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticCategoryName);
				}

				return lstWebParts;
			}
		}

		/// <summary>
		/// Occurs when a Feature is activated.
		/// In this method, we create a Shared Group Specific to SmartStream Assets and associate a Claim to it.
		/// This will ensure that, as part of Permissions Rationalization, a Role can be created in CompanyGate which will be mapped to this group.
		/// This will ensure that users get write access as well.
		/// If we don't create a group and associated the claim, the role will neither show up in the group where we can associate it, nor will we be able to
		/// assign the role to users.
		/// </summary>
		/// <param name="properties">Properties of the Feature being Activated.</param>
		public override void FeatureActivated(SPFeatureReceiverProperties properties)
		{
			// The base call runs first and sits outside the try below. The page setup therefore
			// happens before the group is created. If the base call throws, activation fails and
			// no group is made.
			base.FeatureActivated(properties);

			// Everything in this block is best effort. Any exception is logged as a warning and
			// activation still succeeds, so the site can be left without the group.
			try
			{
				// Here we set System Defined SharePoint Permission Levels which we need for our SharePoint Group.
				var web = properties.Feature.Parent as SPWeb;
				// Reader and Contributor are always granted. If the web is null, because the
				// parent is not an SPWeb, or if either lookup throws, control jumps to the catch
				// below and no group is created.
				var permissionLevels = new List<SPRoleDefinition>
										   {
											   web.RoleDefinitions.GetByType(SPRoleType.Reader),
											   web.RoleDefinitions.GetByType(SPRoleType.Contributor)
										   };

				// The custom role is optional. It is looked up by name in this web only.
				var roleDefinitionByNameInWeb = Utilities.GetRoleDefinitionByNameInWeb(web, Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName);
				// If the custom role is missing, the group is still created, but with only Reader
				// and Contributor.
				if (roleDefinitionByNameInWeb != null)
				{
					permissionLevels.Add(roleDefinitionByNameInWeb);
				}
				else
				{
					// Logged as a warning only. Activation goes on and the group gets the two
					// built-in levels.
					Logger.LogToOperations("The permission - " + Dorveren.CompanyOn.Core.Constants.DorverenCustomUserRoleName + " - is not defined. This can have implications on the permission levels of users working on Dorveren Applications", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsWebFeatureReceiverIssue, EventSeverity.Warning, Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
				}

				// The group and its claim are created in a single call. If that call throws, the
				// catch below logs it and activation is not failed.
				Utilities.CreateSharePointGroupAndAssociateClaim(   web,
																	Constants.SmartStreamAssetsSharePointGroupName,
																	Constants.SmartStreamAssetsSharePointGroupDescription,
																	permissionLevels,
																	Constants.SmartStreamAssetsClaimType,
																	Constants.SmartStreamAssetsClaimName,
																	Constants.SmartStreamAssetsClaimNote);
			}
			catch (Exception ex)
			{
				// Logged as a warning rather than an error, which matches the choice not to fail
				// activation.
				Logger.LogToOperations(ex, "Exception while creating a SharePoint Group specific to SmartStream Assets and associating it with a claim", (int)SmartStreamAssetsLoggingEvents.SmartStreamAssetsWebFeatureReceiverIssue, EventSeverity.Warning, Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
			}
		}
	}
}
