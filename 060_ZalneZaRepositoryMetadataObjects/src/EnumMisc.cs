/*
 * Maps five enum types one-to-one onto fixed ObjectId values and back, with one static class per
 * enum. In each class the public extension method Id turns an enum member into its ObjectId, and
 * the internal Convert method turns an ObjectId back into a member. Both methods read the same
 * private static readonly fields, so the field holding a member's id is the single place that ties
 * the two directions together. The fields are built once when the class is first used, and every
 * call after that returns the same instances. Id returns null for any value it does not list.
 * Convert returns Unknown for any id it does not recognise.
 */
using System;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
    /// The execute result type for ReportingSchedule's execution. This will be assigned to
    /// ReportingScheduleProduceResult.
    /// [Attached to objectid]
    /// </summary>

	public static class ExtenderEReportingScheduleResultType
	{
		
		/// <summary>
		/// Gets and returns the ObjectId for the Enum item
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		
		public static ObjectId Id(this EReportingScheduleResultType type)
		{
			// Each listed member returns the shared static field for that member, so repeated
			// calls for one member give the same ObjectId instance. For example,
			// Id(EReportingScheduleResultType.Failed) returns the Failed field, and Convert of
			// that field gives Failed back.
			switch (type)
			{
			 case EReportingScheduleResultType.Unknown:
				return Unknown;
			 case EReportingScheduleResultType.Success:
				return Success;
			 case EReportingScheduleResultType.Failed:
				return Failed;
			 case EReportingScheduleResultType.Terminated:
				return Terminated;
				// A value not named in a case lands here and gets null, for example an integer
				// cast to the enum. Callers have to handle a null id. A member added to the enum
				// without a case here also returns null.
				default:
				return null;
			}
		}
		
		/// <summary>
		/// The four ids are fixed and must stay unchanged, because Convert can only recognise ids
		/// that equal these fields. Changing one of the strings would turn any id stored under the
		/// old string into Unknown when it is read back. These initialisers run before the type's
		/// methods are first used, even though the fields are declared after Id.
		/// </summary>
		static readonly ObjectId Unknown = new ObjectId("6f1d531d-0f15-463c-9113-5dd4ddc4b063");
		static readonly ObjectId Success = new ObjectId("02b32186-69f2-4ba9-b094-aeb4cff1b0f0");
		static readonly ObjectId Failed = new ObjectId("a88f0e27-7a4a-4f4b-8d39-399287a76095");
		static readonly ObjectId Terminated = new ObjectId("474cfc49-1068-4fd3-9f2f-efd799714ea5");
		
		/// <summary>
		/// Convert is the inverse of Id. It compares the given id against the fields in declaration
		/// order with ObjectId's == operator and returns the member of the first field that
		/// matches. Because the four id strings are distinct, at most one field matches, so the
		/// order only affects how many comparisons run. For example, Terminated is found on the
		/// fourth comparison.
		/// </summary>
		internal static EReportingScheduleResultType Convert(ObjectId id)
		{
			// The Unknown field is tested on its own first. It gives the same result as the final
			// else, so an unrecognised id cannot be told apart from a stored Unknown.
			if (id == Unknown)
			{
				return EReportingScheduleResultType.Unknown;
			}
			else if (id == Success)
			{
				return EReportingScheduleResultType.Success;
			}
			else if (id == Failed)
			{
				return EReportingScheduleResultType.Failed;
			}
			else if (id == Terminated)
			{
				return EReportingScheduleResultType.Terminated;
			}
			else
			{
		  		// Any id that equals none of the four fields falls through to here and becomes
		  		// Unknown rather than causing an error. So Convert always returns one of the
		  		// listed members, while Id can return null.
		  		return EReportingScheduleResultType.Unknown;
			}
		}
	}
	/// <summary>
    /// Shared string types of a project.
    /// </summary>

	public static class ExtenderEProjectSharedStringType
	{
		
		/// <summary>
		/// Gets and returns the ObjectId for the Enum item
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		
		public static ObjectId Id(this EProjectSharedStringType type)
		{
			// There is one case per shared string member. To add a member, it needs a case here, a
			// field below and a branch in Convert; otherwise Id returns null for it and Convert
			// maps its id to Unknown.
			switch (type)
			{
			 case EProjectSharedStringType.Unknown:
				return Unknown;
			 case EProjectSharedStringType.Reportname:
				return Reportname;
			 case EProjectSharedStringType.Foldername:
				return Foldername;
			 case EProjectSharedStringType.POVname:
				return POVname;
			 case EProjectSharedStringType.VisualFrameworkString:
				return VisualFrameworkString;
			 case EProjectSharedStringType.BookFolderName:
				return BookFolderName;
			 case EProjectSharedStringType.BookName:
				return BookName;
			 case EProjectSharedStringType.ScheduleName:
				return ScheduleName;
			 case EProjectSharedStringType.ObjectDescription:
				return ObjectDescription;
			 case EProjectSharedStringType.DashboardFolderName:
				return DashboardFolderName;
			 case EProjectSharedStringType.DashboardName:
				return DashboardName;
			 case EProjectSharedStringType.DashboardThemeName:
				return DashboardThemeName;
			 case EProjectSharedStringType.DashboardWidgetName:
				return DashboardWidgetName;
			 case EProjectSharedStringType.ContentConnectionName:
				return ContentConnectionName;
			 case EProjectSharedStringType.ApplicationProcessName:
				return ApplicationProcessName;
			 case EProjectSharedStringType.StringHierarchyMember:
				return StringHierarchyMember;
			 case EProjectSharedStringType.ModelName:
				return ModelName;
			 case EProjectSharedStringType.CubeName:
				return CubeName;
			 case EProjectSharedStringType.DimensionName:
				return DimensionName;
			 case EProjectSharedStringType.DimensionAttributeName:
				return DimensionAttributeName;
			 case EProjectSharedStringType.HierarchyViewName:
				return HierarchyViewName;
			 case EProjectSharedStringType.PropertyListName:
				return PropertyListName;
			 case EProjectSharedStringType.PropertyListValue:
				return PropertyListValue;
			 case EProjectSharedStringType.HierarchyName:
				return HierarchyName;
			 case EProjectSharedStringType.HierarchyDescription:
				return HierarchyDescription;
			 case EProjectSharedStringType.DimensionDescription:
				return DimensionDescription;
			 case EProjectSharedStringType.DimensionAttributeDescription:
				return DimensionAttributeDescription;
			 case EProjectSharedStringType.CubeDescription:
				return CubeDescription;
			 case EProjectSharedStringType.ReportDescription:
				return ReportDescription;
			 case EProjectSharedStringType.FolderDescription:
				return FolderDescription;
			 case EProjectSharedStringType.BookDescription:
				return BookDescription;
			 case EProjectSharedStringType.BookFolderDescription:
				return BookFolderDescription;
			 case EProjectSharedStringType.ScheduleDescription:
				return ScheduleDescription;
			 case EProjectSharedStringType.DashboardDescription:
				return DashboardDescription;
			 case EProjectSharedStringType.DashboardFolderDescription:
				return DashboardFolderDescription;
			 case EProjectSharedStringType.ContentConnectionDescription:
				return ContentConnectionDescription;
			 case EProjectSharedStringType.DashboardThemeDescription:
				return DashboardThemeDescription;
			 case EProjectSharedStringType.DashboardWidgetDescription:
				return DashboardWidgetDescription;
			 case EProjectSharedStringType.ApplicationProcessDescription:
				return ApplicationProcessDescription;
			 case EProjectSharedStringType.DashboardWidgetTemplateDescription:
				return DashboardWidgetTemplateDescription;
			 case EProjectSharedStringType.DashboardWidgetNetworkName:
				return DashboardWidgetNetworkName;
			 case EProjectSharedStringType.DashboardWidgetTemplateName:
				return DashboardWidgetTemplateName;
				// This is reached by any value not listed above, and the caller receives null
				// instead of an id.
				default:
				return null;
			}
		}
		
		/// <summary>
		/// The class declares 42 fixed ids, one for each member handled by Id and Convert. Each
		/// string must stay distinct and unchanged, because Convert tells the members apart only by
		/// comparing ids against these fields.
		/// </summary>
		static readonly ObjectId Unknown = new ObjectId("d995fd01-757f-44b4-ad0f-fba2d973ee55");
		static readonly ObjectId Reportname = new ObjectId("b751f37b-a4fd-490a-86fa-12fcc48a65ba");
		static readonly ObjectId Foldername = new ObjectId("ce625efd-d58b-4adc-a818-18049343f871");
		static readonly ObjectId POVname = new ObjectId("f5e8d3eb-6ac9-4600-a651-5aeb61312f5c");
		static readonly ObjectId VisualFrameworkString = new ObjectId("01b8c6f6-aaf9-45da-b35c-e369eb25d760");
		static readonly ObjectId BookFolderName = new ObjectId("eb6e1709-16b9-4799-a84c-6b4b3de9eac6");
		static readonly ObjectId BookName = new ObjectId("7dce17a1-bd56-43ab-b633-4d14a3b24afd");
		static readonly ObjectId ScheduleName = new ObjectId("f18d0336-1fbb-4cfa-a29b-cc405aba9d13");
		static readonly ObjectId ObjectDescription = new ObjectId("7ba2856e-c4eb-4cfe-8483-02060888e2b8");
		static readonly ObjectId DashboardFolderName = new ObjectId("988ce709-7976-45cc-8f3f-d765c9c76153");
		static readonly ObjectId DashboardName = new ObjectId("f442cc87-8a33-4e62-8baf-f0f6b8b7561d");
		static readonly ObjectId DashboardThemeName = new ObjectId("6e7f57e0-aedc-4c48-9719-01ffbac834aa");
		static readonly ObjectId DashboardWidgetName = new ObjectId("497c4de7-c830-4f16-8d9d-55478ab41ce6");
		static readonly ObjectId ContentConnectionName = new ObjectId("e40a7b98-910c-47cf-a0c9-9a164d6ef22d");
		static readonly ObjectId ApplicationProcessName = new ObjectId("f397ae2b-ecf3-49ed-81c7-0b09eb3a1e9e");
		static readonly ObjectId StringHierarchyMember = new ObjectId("6112ccec-c26e-4d16-8e40-2d449245cd2d");
		static readonly ObjectId ModelName = new ObjectId("c8a22ebe-1b1c-4c9d-889a-53914a32f094");
		static readonly ObjectId CubeName = new ObjectId("ef7753ac-142d-4d58-9481-6730f91fb43a");
		static readonly ObjectId DimensionName = new ObjectId("86356427-0a61-4f55-8761-aa82eff07456");
		static readonly ObjectId DimensionAttributeName = new ObjectId("024c0f80-b08b-4a03-9c44-8bee6859abef");
		static readonly ObjectId HierarchyViewName = new ObjectId("f8d5ffc2-71d3-4b54-b561-898576c25f62");
		static readonly ObjectId PropertyListName = new ObjectId("c3d36b1a-4ba4-4bc6-885e-475695a6dd15");
		static readonly ObjectId PropertyListValue = new ObjectId("fb4d7c43-8afc-46d1-9710-431ee55efb70");
		static readonly ObjectId HierarchyName = new ObjectId("b09ee196-8e8d-4801-b88d-035607cf9e88");
		static readonly ObjectId HierarchyDescription = new ObjectId("f05f9527-03aa-4e70-a79b-89d6cc31515e");
		static readonly ObjectId DimensionDescription = new ObjectId("c7855f5c-7c29-4ce5-ab43-20f47ad04939");
		static readonly ObjectId DimensionAttributeDescription = new ObjectId("7fe8b727-dfa0-4f64-b05f-80f4814d7ce8");
		static readonly ObjectId CubeDescription = new ObjectId("1a66d21d-3930-4b0e-80b6-07e08234f624");
		static readonly ObjectId ReportDescription = new ObjectId("cf4e9a21-4e4d-42dc-b009-0f0e56697131");
		static readonly ObjectId FolderDescription = new ObjectId("f2dd155e-a0b5-418b-a1d7-ab5f481c64d4");
		static readonly ObjectId BookDescription = new ObjectId("0557e21d-5254-4c10-9dcd-25b6a0a0cce9");
		static readonly ObjectId BookFolderDescription = new ObjectId("68169dd5-27d7-47d4-a835-91ea97e9a036");
		static readonly ObjectId ScheduleDescription = new ObjectId("3c21f47f-9c2f-49cf-9c75-13257124c5d8");
		static readonly ObjectId DashboardDescription = new ObjectId("e5c69980-c757-4380-921a-7414951adc67");
		static readonly ObjectId DashboardFolderDescription = new ObjectId("a8ee8195-1bdd-4524-af6c-21de8a4f9a64");
		static readonly ObjectId ContentConnectionDescription = new ObjectId("b480b1ad-bdf2-4926-9f63-5e854fd40543");
		static readonly ObjectId DashboardThemeDescription = new ObjectId("a7cacbe8-bea5-4481-bdb1-47fdb92e14f8");
		static readonly ObjectId DashboardWidgetDescription = new ObjectId("0af04e28-08f0-4242-bd1e-28fe3bad0a3b");
		static readonly ObjectId ApplicationProcessDescription = new ObjectId("0e08bd9c-baff-46a0-af4d-b4872cd6879c");
		static readonly ObjectId DashboardWidgetTemplateDescription = new ObjectId("0d5beec3-e8ad-4eb2-9881-826b0b671957");
		static readonly ObjectId DashboardWidgetNetworkName = new ObjectId("107971ca-fd32-46bc-bb9c-74b38ec8ea6f");
		static readonly ObjectId DashboardWidgetTemplateName = new ObjectId("3c5c16c7-1e17-412a-a880-654da20caa51");
		
		/// <summary>
		/// The id is checked against the 42 fields one by one, in declaration order, and the first
		/// match decides the result. An id matching the last field, DashboardWidgetTemplateName,
		/// needs 42 comparisons, and an unrecognised id also runs all 42 before falling to Unknown.
		/// </summary>
		internal static EProjectSharedStringType Convert(ObjectId id)
		{
			// For example, the id returned by Id(EProjectSharedStringType.Foldername) fails this
			// test and the Reportname test, then matches on the third comparison and comes back as
			// Foldername.
			if (id == Unknown)
			{
				return EProjectSharedStringType.Unknown;
			}
			else if (id == Reportname)
			{
				return EProjectSharedStringType.Reportname;
			}
			else if (id == Foldername)
			{
				return EProjectSharedStringType.Foldername;
			}
			else if (id == POVname)
			{
				return EProjectSharedStringType.POVname;
			}
			else if (id == VisualFrameworkString)
			{
				return EProjectSharedStringType.VisualFrameworkString;
			}
			else if (id == BookFolderName)
			{
				return EProjectSharedStringType.BookFolderName;
			}
			else if (id == BookName)
			{
				return EProjectSharedStringType.BookName;
			}
			else if (id == ScheduleName)
			{
				return EProjectSharedStringType.ScheduleName;
			}
			else if (id == ObjectDescription)
			{
				return EProjectSharedStringType.ObjectDescription;
			}
			else if (id == DashboardFolderName)
			{
				return EProjectSharedStringType.DashboardFolderName;
			}
			else if (id == DashboardName)
			{
				return EProjectSharedStringType.DashboardName;
			}
			else if (id == DashboardThemeName)
			{
				return EProjectSharedStringType.DashboardThemeName;
			}
			else if (id == DashboardWidgetName)
			{
				return EProjectSharedStringType.DashboardWidgetName;
			}
			else if (id == ContentConnectionName)
			{
				return EProjectSharedStringType.ContentConnectionName;
			}
			else if (id == ApplicationProcessName)
			{
				return EProjectSharedStringType.ApplicationProcessName;
			}
			else if (id == StringHierarchyMember)
			{
				return EProjectSharedStringType.StringHierarchyMember;
			}
			else if (id == ModelName)
			{
				return EProjectSharedStringType.ModelName;
			}
			else if (id == CubeName)
			{
				return EProjectSharedStringType.CubeName;
			}
			else if (id == DimensionName)
			{
				return EProjectSharedStringType.DimensionName;
			}
			else if (id == DimensionAttributeName)
			{
				return EProjectSharedStringType.DimensionAttributeName;
			}
			else if (id == HierarchyViewName)
			{
				return EProjectSharedStringType.HierarchyViewName;
			}
			else if (id == PropertyListName)
			{
				return EProjectSharedStringType.PropertyListName;
			}
			else if (id == PropertyListValue)
			{
				return EProjectSharedStringType.PropertyListValue;
			}
			else if (id == HierarchyName)
			{
				return EProjectSharedStringType.HierarchyName;
			}
			else if (id == HierarchyDescription)
			{
				return EProjectSharedStringType.HierarchyDescription;
			}
			else if (id == DimensionDescription)
			{
				return EProjectSharedStringType.DimensionDescription;
			}
			else if (id == DimensionAttributeDescription)
			{
				return EProjectSharedStringType.DimensionAttributeDescription;
			}
			else if (id == CubeDescription)
			{
				return EProjectSharedStringType.CubeDescription;
			}
			else if (id == ReportDescription)
			{
				return EProjectSharedStringType.ReportDescription;
			}
			else if (id == FolderDescription)
			{
				return EProjectSharedStringType.FolderDescription;
			}
			else if (id == BookDescription)
			{
				return EProjectSharedStringType.BookDescription;
			}
			else if (id == BookFolderDescription)
			{
				return EProjectSharedStringType.BookFolderDescription;
			}
			else if (id == ScheduleDescription)
			{
				return EProjectSharedStringType.ScheduleDescription;
			}
			else if (id == DashboardDescription)
			{
				return EProjectSharedStringType.DashboardDescription;
			}
			else if (id == DashboardFolderDescription)
			{
				return EProjectSharedStringType.DashboardFolderDescription;
			}
			else if (id == ContentConnectionDescription)
			{
				return EProjectSharedStringType.ContentConnectionDescription;
			}
			else if (id == DashboardThemeDescription)
			{
				return EProjectSharedStringType.DashboardThemeDescription;
			}
			else if (id == DashboardWidgetDescription)
			{
				return EProjectSharedStringType.DashboardWidgetDescription;
			}
			else if (id == ApplicationProcessDescription)
			{
				return EProjectSharedStringType.ApplicationProcessDescription;
			}
			else if (id == DashboardWidgetTemplateDescription)
			{
				return EProjectSharedStringType.DashboardWidgetTemplateDescription;
			}
			else if (id == DashboardWidgetNetworkName)
			{
				return EProjectSharedStringType.DashboardWidgetNetworkName;
			}
			else if (id == DashboardWidgetTemplateName)
			{
				return EProjectSharedStringType.DashboardWidgetTemplateName;
			}
			else
			{
		  		// An id that equals none of the fields becomes Unknown, so a stored Unknown and an
		  		// unrecognised id both read back the same way.
		  		return EProjectSharedStringType.Unknown;
			}
		}
	}
	/// <summary>
    /// [Attached to objectid]
    /// </summary>

	public static class ExtenderEReportingScheduleDeliveryType
	{
		
		/// <summary>
		/// Gets and returns the ObjectId for the Enum item
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		
		public static ObjectId Id(this EReportingScheduleDeliveryType type)
		{
			// Each of the four delivery members maps to its own field below. There is no case for
			// any other value, which then reaches the default branch.
			switch (type)
			{
			 case EReportingScheduleDeliveryType.Unknown:
				return Unknown;
			 case EReportingScheduleDeliveryType.Email:
				return Email;
			 case EReportingScheduleDeliveryType.Print:
				return Print;
			 case EReportingScheduleDeliveryType.FileSystem:
				return FileSystem;
				// Values outside the four cases return null, so callers must check for a null id.
				default:
				return null;
			}
		}
		
		/// <summary>
		/// The four fixed ids are shared by Id and Convert. Changing a string means an id stored
		/// under the old string reads back as Unknown.
		/// </summary>
		static readonly ObjectId Unknown = new ObjectId("dbec46f2-f823-4895-b9f0-ccb9f37145de");
		static readonly ObjectId Email = new ObjectId("cc8efa3c-036b-4725-a156-7c9df49a49e3");
		static readonly ObjectId Print = new ObjectId("6b82052a-7fff-4886-ad00-c8acccf2df26");
		static readonly ObjectId FileSystem = new ObjectId("728a82b7-84ca-4223-8184-150dc35bbce7");
		
		/// <summary>
		/// The id is compared with Unknown, Email, Print and FileSystem in that order, and the
		/// first match wins. For example, the id from Id(EReportingScheduleDeliveryType.Print)
		/// matches on the third comparison.
		/// </summary>
		internal static EReportingScheduleDeliveryType Convert(ObjectId id)
		{
			if (id == Unknown)
			{
				return EReportingScheduleDeliveryType.Unknown;
			}
			else if (id == Email)
			{
				return EReportingScheduleDeliveryType.Email;
			}
			else if (id == Print)
			{
				return EReportingScheduleDeliveryType.Print;
			}
			else if (id == FileSystem)
			{
				return EReportingScheduleDeliveryType.FileSystem;
			}
			else
			{
		  		// Anything that is not one of the four ids, including ids from another enum's
		  		// class, comes back as Unknown.
		  		return EReportingScheduleDeliveryType.Unknown;
			}
		}
	}
	/// <summary>
    /// Booking types of an application process.
    /// </summary>

	public static class ExtenderEApplicationBookingType
	{
		
		/// <summary>
		/// Gets and returns the ObjectId for the Enum item
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		
		public static ObjectId Id(this EApplicationBookingType type)
		{
			// The switch covers twelve booking members, each returning its own field. The combined
			// members such as CompanySegment have their own ids and are not built from the Company
			// and Segment ids.
			switch (type)
			{
			 case EApplicationBookingType.Unknown:
				return Unknown;
			 case EApplicationBookingType.Company:
				return Company;
			 case EApplicationBookingType.Group:
				return Group;
			 case EApplicationBookingType.Segment:
				return Segment;
			 case EApplicationBookingType.Template:
				return Template;
			 case EApplicationBookingType.CompanySegment:
				return CompanySegment;
			 case EApplicationBookingType.GroupSegment:
				return GroupSegment;
			 case EApplicationBookingType.CarryForward:
				return CarryForward;
			 case EApplicationBookingType.TemplateGroup:
				return TemplateGroup;
			 case EApplicationBookingType.TemplateCompany:
				return TemplateCompany;
			 case EApplicationBookingType.RecurringCompany:
				return RecurringCompany;
			 case EApplicationBookingType.RecurringGroup:
				return RecurringGroup;
				// Any value not named above returns null.
				default:
				return null;
			}
		}
		
		/// <summary>
		/// There are twelve fixed ids, one for each booking member, and they must stay distinct and
		/// unchanged for Convert to find the matching member.
		/// </summary>
		static readonly ObjectId Unknown = new ObjectId("4ce20e46-3b6d-4537-bb7f-9d5031481c7c");
		static readonly ObjectId Company = new ObjectId("5527a20b-5e02-4994-a2ed-16ffbfe96e9b");
		static readonly ObjectId Group = new ObjectId("cbbb0e66-95e4-42d6-b332-1f06758c30ec");
		static readonly ObjectId Segment = new ObjectId("b15f3fd2-6cdb-43ae-84f9-46bb8597b069");
		static readonly ObjectId Template = new ObjectId("a5944812-396d-4825-a696-3549a957cb93");
		static readonly ObjectId CompanySegment = new ObjectId("56fa023b-1b85-4343-bbc5-b561f8ba04a0");
		static readonly ObjectId GroupSegment = new ObjectId("d610f149-cd1f-4db4-b707-d85bdc5868ff");
		static readonly ObjectId CarryForward = new ObjectId("80b70b1e-a4a8-4598-bed6-57831e672a38");
		static readonly ObjectId TemplateGroup = new ObjectId("f0e95683-7a15-456b-a01f-b8ca2d3163a0");
		static readonly ObjectId TemplateCompany = new ObjectId("9f5e9098-81c8-442f-89db-67f5b98775d6");
		static readonly ObjectId RecurringCompany = new ObjectId("a15c23e6-2b27-4ccc-a0a7-1f1686f427ec");
		static readonly ObjectId RecurringGroup = new ObjectId("184ff46a-9589-41b1-87fd-838ee050f11c");
		
		/// <summary>
		/// The fields are tested in declaration order with ObjectId's == operator. For example,
		/// RecurringGroup is found only on the twelfth comparison, and an unmatched id also runs
		/// all twelve tests before returning Unknown.
		/// </summary>
		internal static EApplicationBookingType Convert(ObjectId id)
		{
			if (id == Unknown)
			{
				return EApplicationBookingType.Unknown;
			}
			else if (id == Company)
			{
				return EApplicationBookingType.Company;
			}
			else if (id == Group)
			{
				return EApplicationBookingType.Group;
			}
			else if (id == Segment)
			{
				return EApplicationBookingType.Segment;
			}
			else if (id == Template)
			{
				return EApplicationBookingType.Template;
			}
			else if (id == CompanySegment)
			{
				return EApplicationBookingType.CompanySegment;
			}
			else if (id == GroupSegment)
			{
				return EApplicationBookingType.GroupSegment;
			}
			else if (id == CarryForward)
			{
				return EApplicationBookingType.CarryForward;
			}
			else if (id == TemplateGroup)
			{
				return EApplicationBookingType.TemplateGroup;
			}
			else if (id == TemplateCompany)
			{
				return EApplicationBookingType.TemplateCompany;
			}
			else if (id == RecurringCompany)
			{
				return EApplicationBookingType.RecurringCompany;
			}
			else if (id == RecurringGroup)
			{
				return EApplicationBookingType.RecurringGroup;
			}
			else
			{
		  		// An id matching none of the twelve fields maps to Unknown, the same result as a
		  		// stored Unknown id.
		  		return EApplicationBookingType.Unknown;
			}
		}
	}
	/// <summary>
    /// Output formats of a reporting schedule.
    /// </summary>

	public static class ExtenderEReportingScheduleFormatType
	{
		
		/// <summary>
		/// Gets and returns the ObjectId for the Enum item
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		
		public static ObjectId Id(this EReportingScheduleFormatType type)
		{
			// There are nine format members here. The spreadsheet variants Xls, XlsValue, Xls2007
			// and Xls2007Value each map to a separate id, so they stay distinct when stored.
			switch (type)
			{
			 case EReportingScheduleFormatType.Unknown:
				return Unknown;
			 case EReportingScheduleFormatType.Html:
				return Html;
			 case EReportingScheduleFormatType.Pdf:
				return Pdf;
			 case EReportingScheduleFormatType.Xls:
				return Xls;
			 case EReportingScheduleFormatType.XlsValue:
				return XlsValue;
			 case EReportingScheduleFormatType.Xls2007:
				return Xls2007;
			 case EReportingScheduleFormatType.Xls2007Value:
				return Xls2007Value;
			 case EReportingScheduleFormatType.PowerPoint:
				return PowerPoint;
			 case EReportingScheduleFormatType.Image:
				return Image;
				// Values outside the nine cases return null.
				default:
				return null;
			}
		}
		
		/// <summary>
		/// These nine fixed ids are used by both Id and Convert. Editing one breaks the read-back
		/// of ids already stored under it.
		/// </summary>
		static readonly ObjectId Unknown = new ObjectId("43ff07be-6202-4334-a27f-652a0adeb675");
		static readonly ObjectId Html = new ObjectId("f99e83aa-8d95-4d50-81af-8faae6642332");
		static readonly ObjectId Pdf = new ObjectId("0e8131c9-f74a-40a3-9ac7-3b5e4624105a");
		static readonly ObjectId Xls = new ObjectId("ada859bc-bc4b-4b52-b01c-29f3a82955cf");
		static readonly ObjectId XlsValue = new ObjectId("a4cdab34-895c-451c-af5d-74d8bf4b3f2a");
		static readonly ObjectId Xls2007 = new ObjectId("295542a5-e1fb-49e6-9a11-8150b2a5cb97");
		static readonly ObjectId Xls2007Value = new ObjectId("d90fc8a2-afea-4dfa-b392-9c582f2fd9e1");
		static readonly ObjectId PowerPoint = new ObjectId("f04e7981-ce99-40de-9c5e-2ed650bc206f");
		static readonly ObjectId Image = new ObjectId("a25e3466-a3bd-47f6-8d0a-aca698c169e4");
		
		/// <summary>
		/// The given id is compared with the nine fields in declaration order. For example, the id
		/// returned by Id(EReportingScheduleFormatType.Pdf) fails the Unknown and Html tests and
		/// matches on the third, returning Pdf.
		/// </summary>
		internal static EReportingScheduleFormatType Convert(ObjectId id)
		{
			if (id == Unknown)
			{
				return EReportingScheduleFormatType.Unknown;
			}
			else if (id == Html)
			{
				return EReportingScheduleFormatType.Html;
			}
			else if (id == Pdf)
			{
				return EReportingScheduleFormatType.Pdf;
			}
			else if (id == Xls)
			{
				return EReportingScheduleFormatType.Xls;
			}
			else if (id == XlsValue)
			{
				return EReportingScheduleFormatType.XlsValue;
			}
			else if (id == Xls2007)
			{
				return EReportingScheduleFormatType.Xls2007;
			}
			else if (id == Xls2007Value)
			{
				return EReportingScheduleFormatType.Xls2007Value;
			}
			else if (id == PowerPoint)
			{
				return EReportingScheduleFormatType.PowerPoint;
			}
			else if (id == Image)
			{
				return EReportingScheduleFormatType.Image;
			}
			else
			{
		  		// An id that does not match any format field comes back as Unknown.
		  		return EReportingScheduleFormatType.Unknown;
			}
		}
	}
}
