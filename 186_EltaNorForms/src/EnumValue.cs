/*
 * Gathers shared form types: enums for authorization nodes, browser kinds, format types and error
 * alignment flags. It also holds the wizard page contract, with navigation, button, caption and
 * error members plus activation hooks, and delegates for member browser and alias registration
 * events.
 */
using System;

namespace EltaNor.Forms
{
	internal enum AuthorizationNodeType
	{
		User,
		Role,
		Group
	}

	public enum BrowserType
	{
		PanePreviewControl,
		PickCube,
		PickDatabase,
		PickDimension,
		PickHierarchy,
		PickCalculation,
		PickLevel,
		PickList,
		PickMember,
		PickProperty,
		PickReport,
		PickServer,
		PickSlices,
		SelectOneMember
	}

	public enum FormatType
	{
		/// <summary>
		/// undefined is 0, so an unset FormatType field defaults to it.
		/// </summary>
		undefined,

		caption,

		uniqueName,

		attribute1,

		attribute2,

		attribute3,

		userDefined,

		customAttribute,

		customFormulaAttribute
	}

	/// <summary>
	/// Each value is a single bit, so values can be combined; for example, Top | Right gives 0x44.
	/// </summary>
	[Flags]
	internal enum ErrorAlignment
	{
		Left = 0x1,
		VCenter = 0x2,
		Right = 0x4,
		Bottom = 0x10,
		HCenter = 0x20,
		Top = 0x40,
		Inner = 0x100,
		Outer = 0x200
	}

	public interface IWizardPage : IDisposable
	{
		int PreviousPage
		{
			get;
		}

		int NextPage
		{
			get;
		}

		bool ShowHelpButton
		{
			get;
		}

		bool ShowFinishButton
		{
			get;
		}

		string Caption
		{
			get;
		}

		string Description
		{
			get;
		}

		string ErrorText
		{
			get;
		}

		bool ErrorInBox
		{
			get;
		}

		void OnHelp();

		void Activate(bool firstTime, object previousPageData);

		/// <summary>
		/// Returns a bool and hands an object out through nextPageData.
		/// </summary>
		bool Deactivate(bool advancing, out object nextPageData);

		void ForEachAction(object parameter, bool isActive);
	}

	public delegate void MemberBrowserBoolEvent(object sender, bool value);

	public delegate void MemberBrowserMultipleSelectionChangedEvent(object sender);

	public delegate void MemberBrowserSelectionMode(object sender, System.Windows.Forms.SelectionMode selectionMode);

	public delegate void RegisterAliasEventHandler(object sender, EventArgs args);
}
