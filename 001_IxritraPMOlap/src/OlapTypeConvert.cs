/*
 * Translates values between the string codes kept on the SQL side and the Olap enums, in matched
 * pairs of static methods: one parses a string into an enum and the other writes the enum back as
 * a string. The dimension-type, shape and attribute-type parsers match exactly, including case,
 * and throw InvalidEnumValueException for anything else. The role-location, read-definition and
 * calculation parsers lower-case their input first. The writers for role location, permission
 * level, read definition and calculation type never throw, and send any value they do not list to
 * a fallback string.
 */
using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Converts between the Olap and sql (MAS) Types defined in Ixritra.PM.Olap.Constants
	/// </summary>
	public class OlapTypeConvert
	{
		/// <summary>
		/// DimensionType (sql mas type) to Olap Dimension type
		/// </summary>
		static public OlapDimensionType ConvertToOlapDimensionType( string dimensionType )
		{
			// Matching is case-sensitive and untrimmed, so "period" or "Period " reaches default
			// and throws. The sixteen accepted strings are the ones ConvertToDimensionType writes,
			// so the two methods round-trip.
			switch ( dimensionType )
			{
				case "Period":
					return OlapDimensionType.DIMTYPE_PERIOD;
				case "Year":
					return OlapDimensionType.DIMTYPE_YEAR;
				case "ExchangeRate":
					return OlapDimensionType.DIMTYPE_EXCHANGE_RATE;
				case "Schedule":
					return OlapDimensionType.DIMTYPE_SCHEDULE;
				case "Currency":
					return OlapDimensionType.DIMTYPE_CURRENCY;
				case "OrganizationStructure":
					return OlapDimensionType.DIMTYPE_ORGSTRUCT;
				case "Version":
					return OlapDimensionType.DIMTYPE_VERSION;
				case "ExchangeRateSet":
					return OlapDimensionType.DIMTYPE_EXCHANGE_RATE_SET;
				case "AccumulationMethod":
					return OlapDimensionType.DIMTYPE_ACCUMULATION_METHOD;
				case "Category":
					return OlapDimensionType.DIMTYPE_CATEGORY;
				case "Other":
					return OlapDimensionType.DIMTYPE_OTHER;
				case "AdjustedState":
					return OlapDimensionType.DIMTYPE_ADJSTATE;
				case "Measure":
					return OlapDimensionType.DIMTYPE_MEASURE;
				case "Scenario":
					return OlapDimensionType.DIMTYPE_SCENARIO;
				case "PlanObject":
					return OlapDimensionType.DIMTYPE_PLAN_OBJECT;
				case "Variable":
					return OlapDimensionType.DIMTYPE_VARIABLE;
				default:
					// The exception names Constants.DimensionType, the string-side type, while the
					// reverse method names OlapDimensionType.
					throw ( new InvalidEnumValueException( "dimensionType", dimensionType.ToString() , typeof( Constants.DimensionType ) ) );
			}
		}


		static public string ConvertToDimensionType( OlapDimensionType olapDimensionType )
		{
			// Inverse of ConvertToOlapDimensionType: for example, DIMTYPE_ORGSTRUCT gives
			// "OrganizationStructure", which parses back to DIMTYPE_ORGSTRUCT. Default is reached
			// by any OlapDimensionType value not listed here, such as an integer cast to the enum.
			switch (olapDimensionType)
			{				
				case OlapDimensionType.DIMTYPE_PERIOD:
					return "Period";
				case OlapDimensionType.DIMTYPE_YEAR:
					return "Year";					
				case OlapDimensionType.DIMTYPE_EXCHANGE_RATE:
					return "ExchangeRate";					
				case OlapDimensionType.DIMTYPE_SCHEDULE:
					return "Schedule";					
				case OlapDimensionType.DIMTYPE_CURRENCY:
					return "Currency";					
				case OlapDimensionType.DIMTYPE_ORGSTRUCT:
					return "OrganizationStructure";					
				case OlapDimensionType.DIMTYPE_VERSION:
					return "Version";					
				case OlapDimensionType.DIMTYPE_EXCHANGE_RATE_SET:
					return "ExchangeRateSet";					
				case OlapDimensionType.DIMTYPE_ACCUMULATION_METHOD:
					return "AccumulationMethod";					
				case OlapDimensionType.DIMTYPE_CATEGORY:
					return "Category";
				case OlapDimensionType.DIMTYPE_OTHER:
					return "Other";
				case OlapDimensionType.DIMTYPE_ADJSTATE:
					return "AdjustedState";					
				case OlapDimensionType.DIMTYPE_MEASURE:
					return "Measure";					
				case OlapDimensionType.DIMTYPE_SCENARIO:
					return "Scenario";					
				case OlapDimensionType.DIMTYPE_PLAN_OBJECT:
					return "PlanObject";					
				case OlapDimensionType.DIMTYPE_VARIABLE:
					return "Variable";					
				default:
					throw ( new InvalidEnumValueException( "olapDimensionType", olapDimensionType.ToString() , typeof( OlapDimensionType ) ) );					
			}
		}

		/// <summary>
		/// Olap Datatype conversions
		/// string (sql DimShape) to OlapDimensionShape
		/// </summary>
		static public OlapDimensionShape ConvertToOlapDimensionShape( string dimensionShape )
		{
			// The SQL side stores shape as a single upper-case letter: "F" is flat, "P" is
			// parent-child and "M" is multilevel. Lower-case "f" or a whole word such as "Flat"
			// throws.
			switch (dimensionShape)
			{				
				case "F":
					return OlapDimensionShape.DIMSHAPE_FLAT;					
				case "P":
					return OlapDimensionShape.DIMSHAPE_PARENT_CHILD;					
				case "M":
					return OlapDimensionShape.DIMSHAPE_MULTILEVEL;					
				default:
					throw ( new InvalidEnumValueException( "dimensionShape", dimensionShape.ToString(), typeof( Constants.DimensionShape ) ) );
			}
		}
		
		/// <summary>
		/// Sql conversions
		/// </summary>
		static public string ConvertToDimensionShape( OlapDimensionShape olapDimensionShape )
		{
			// Writes the same single letters that ConvertToOlapDimensionShape reads, so a shape
			// survives a round trip through both methods.
			switch (olapDimensionShape)
			{				
				case OlapDimensionShape.DIMSHAPE_FLAT:
					return "F";					
				case OlapDimensionShape.DIMSHAPE_PARENT_CHILD:
					return "P";					
				case OlapDimensionShape.DIMSHAPE_MULTILEVEL:
					return "M";					
				default:
					throw ( new InvalidEnumValueException( "olapDimensionShape", olapDimensionShape.ToString() , typeof( OlapDimensionShape ) ) );
			}
		}

		/// <summary>
		/// Sql Attribute types (MAS) AttributeType (Olap) conversion
		/// </summary>
		static public OlapAttributeType ConvertToOlapAttributeType( string attributeType )
		{
			// Each of the 34 accepted strings is spelled exactly like its OlapAttributeType
			// member, including DIM_MEMBERS. Desc and Description are separate strings that map to
			// two different members. Case counts: "Name" gives OlapAttributeType.Name, while
			// "name" throws.
			switch (attributeType)
			{				
				case "AccountType":
					return OlapAttributeType.AccountType;					
				case "AccountSign":
					return OlapAttributeType.AccountSign;					
				case "AllLevel":
					return OlapAttributeType.AllLevel;					
				case "CurrencySymbol":
					return OlapAttributeType.CurrencySymbol;					
				case "Desc":
					return OlapAttributeType.Desc;
				case "Description":
					return OlapAttributeType.Description;					
				case "DefaultCurrency":
					return OlapAttributeType.DefaultCurrency;					
				case "DIM_MEMBERS":
					return OlapAttributeType.DIM_MEMBERS;					
				case "DimShape":
					return OlapAttributeType.DimShape;					
				case "DimTable":
					return OlapAttributeType.DimTable;					
				case "DimType":
					return OlapAttributeType.DimType;					
				case "FactTableCol":
					return OlapAttributeType.FactTableCol;					
				case "Formula":
					return OlapAttributeType.Formula;					
				case "FormulaType":
					return OlapAttributeType.FormulaType;					
				case "HierName":
					return OlapAttributeType.HierName;					
				case "ID":
					return OlapAttributeType.ID;					
				case "Integer":
					return OlapAttributeType.Integer;					
				case "LevelNameTemplate":
					return OlapAttributeType.LevelNameTemplate;					
				case "MemberOptions":
					return OlapAttributeType.MemberOptions;					
				case "Name":
					return OlapAttributeType.Name;					
				case "Order":
					return OlapAttributeType.Order;					
				case "OriginalMember":
					return OlapAttributeType.OriginalMember;					
				case "PRFormat":
					return OlapAttributeType.PRFormat;					
				case "Periodicity":
					return OlapAttributeType.Periodicity;					
				case "RateID":
					return OlapAttributeType.RateID;					
				case "RateSetType":
					return OlapAttributeType.RateSetType;					
				case "RateType":
					return OlapAttributeType.RateType;					
				case "RollupFormula":
					return OlapAttributeType.RollupFormula;					
				case "RollupInAllDims":
					return OlapAttributeType.RollupInAllDims;					
				case "RollupOperator":
					return OlapAttributeType.RollupOperator;					
				case "TranslationType":
					return OlapAttributeType.TranslationType;					
				case "String":
					return OlapAttributeType.String;					
				case "UnaryRollups":
					return OlapAttributeType.UnaryRollups;					
				case "VarianceType":
					return OlapAttributeType.VarianceType;					
				default:
					throw ( new InvalidEnumValueException( "attributeType", attributeType.ToString() , typeof( Constants.AttributeType ) ) );
			}
		}
		
		/// <summary>
		/// Sql Attribute types (MAS) AttributeType (Olap) conversion
		/// </summary>
		static public string ConvertToAttributeType( OlapAttributeType olapAttributeType )
		{
			// Mirrors ConvertToOlapAttributeType with the same 34 spellings. An enum value without
			// a case here throws instead of returning a string.
			switch ( olapAttributeType )
			{				
				case OlapAttributeType.AccountType:
					return "AccountType";					
				case OlapAttributeType.AccountSign:
					return "AccountSign";						
				case OlapAttributeType.AllLevel:
					return "AllLevel";					
				case OlapAttributeType.CurrencySymbol:
					return "CurrencySymbol";					
				case OlapAttributeType.Desc:
					return "Desc";
				case OlapAttributeType.Description:
					return "Description";
				case OlapAttributeType.DefaultCurrency:
					return "DefaultCurrency";					
				case OlapAttributeType.DIM_MEMBERS:
					return "DIM_MEMBERS";					
				case OlapAttributeType.DimShape:
					return "DimShape";					
				case OlapAttributeType.DimTable:
					return "DimTable";					
				case OlapAttributeType.DimType:
					return "DimType";					
				case OlapAttributeType.FactTableCol:
					return "FactTableCol";					
				case OlapAttributeType.Formula:
					return "Formula";					
				case OlapAttributeType.FormulaType:
					return "FormulaType";					
				case OlapAttributeType.HierName:
					return "HierName";									
				case OlapAttributeType.ID:
					return "ID";					
				case OlapAttributeType.Integer:
					return "Integer";					
				case OlapAttributeType.LevelNameTemplate:
					return "LevelNameTemplate";					
				case OlapAttributeType.MemberOptions:
					return "MemberOptions";					
				case OlapAttributeType.Name:
					return "Name";					
				case OlapAttributeType.Order:
					return "Order";					
				case OlapAttributeType.OriginalMember:
					return "OriginalMember";					
				case OlapAttributeType.PRFormat:
					return "PRFormat";					
				case OlapAttributeType.Periodicity:
					return "Periodicity";					
				case OlapAttributeType.RateID:
					return "RateID";					
				case OlapAttributeType.RateSetType:
					return "RateSetType";					
				case OlapAttributeType.RateType:
					return "RateType";					
				case OlapAttributeType.RollupFormula:
					return "RollupFormula";					
				case OlapAttributeType.RollupInAllDims:
					return "RollupInAllDims";					
				case OlapAttributeType.RollupOperator:
					return "RollupOperator";					
				case OlapAttributeType.TranslationType:
					return "TranslationType";					
				case OlapAttributeType.String:
					return "String";					
				case OlapAttributeType.UnaryRollups:
					return "UnaryRollups";					
				case OlapAttributeType.VarianceType:
					return "VarianceType";					
				default:
					throw ( new InvalidEnumValueException( "olapAttributeType", olapAttributeType.ToString() , typeof( OlapAttributeType ) ) );					
			}
		}

		#region RoleEnforcementLocation
		/// <summary>
		/// converts a string type to a RoleEnforcmentLocation
		/// may throw a InvalidEnumValueException if you don't use 'client' or 'server'
		/// </summary>
		/// <param name="roleEnforcementLocationValue"></param>
		/// <returns></returns>
		static public RoleEnforcementLocation ConvertFromRoleEnforcementLocation( string roleEnforcementLocationValue )
		{
			// Null or empty is treated as an unset value and yields Client instead of throwing.
			// Any other text must be "client" or "server" after lower-casing.
			if ( roleEnforcementLocationValue == null || roleEnforcementLocationValue == "" )
			{
				// default
				return RoleEnforcementLocation.Client;
			}

			// ToLower makes the match case-insensitive, so "SERVER" gives Server. Surrounding
			// spaces are not trimmed, so " server" throws.
			switch ( roleEnforcementLocationValue.ToLower() )
			{
				case "client":
					return RoleEnforcementLocation.Client;

				case "server":
					return RoleEnforcementLocation.Server;

				default:
					// Reached by any other non-empty text, for example "both".
					throw ( new InvalidEnumValueException( "roleEnforcementLocationValue", roleEnforcementLocationValue, typeof( RoleEnforcementLocation ) ) );
			}
		}

		/// <summary>
		/// Only Client maps to "client"; every other value yields "server". Both outputs are
		/// lower-case strings that ConvertFromRoleEnforcementLocation accepts, so the pair
		/// round-trips.
		/// </summary>
		static public string ConvertToRoleEnforcementLocation( RoleEnforcementLocation roleEnforcementLocationValue )
		{
			if ( roleEnforcementLocationValue == RoleEnforcementLocation.Client )
			{
				return "client";
			}
			else
			{
				return "server";
			}
		} 
		#endregion

		#region RolePermissionLevel
		/// <summary>
		/// converts a RolePermissionLevel to a string for creating roles
		/// </summary>
		/// <param name="rolePermissionValue"></param>
		/// <returns></returns>
		static public string ConvertToRolePermissionLevel( RolePermissionLevel rolePermissionValue )
		{
			// Any value other than ReadAccess, including a number outside the enum's named
			// members, is written as "rw".
			if ( rolePermissionValue == RolePermissionLevel.ReadAccess )
			{
				return "r";
			}
			else
			{
				return "rw";
			}
		}

		/// <summary>
		/// converts a string to a RolePermissionLevel for retrieving roles
		/// </summary>
		/// <param name="accessValue"></param>
		/// <returns></returns>
		static public RolePermissionLevel ConvertFromRolePermissionLevel( string accessValue )
		{
			// Callers must pass a non-null string, because ToLower is called without a null check.
			// Only "rw" in any case, such as "RW", gives ReadWriteAccess. Every other string, such
			// as "r", "w" or "", falls to ReadAccess without an exception, unlike the other
			// parsers here.
			if ( "rw" == accessValue.ToLower() )
			{
				return RolePermissionLevel.ReadWriteAccess;
			}
			else
			{
				return RolePermissionLevel.ReadAccess;
			}
		} 
		#endregion


		#region ReadDefinitionType
		/// <summary>
		/// converts a string to a ReadDefinitionType enum for retrieving roles
		/// </summary>
		/// <param name="readDefinitionTypeValue"></param>
		/// <returns></returns>
		static public ReadDefinitionType ConvertFromReadDefinitionType( string readDefinitionTypeValue )
		{
			// An empty string is rejected with ArgumentNullException as well as null. Unlike
			// ConvertFromRoleEnforcementLocation, there is no default for a missing value.
			if ( readDefinitionTypeValue == null || readDefinitionTypeValue == "" )
			{
				throw new ArgumentNullException( "readDefinitionTypeValue", "You must specify the ReadDefinitionType type string value." );
			}

			// The match is case-insensitive on the three names, so "Basic" gives
			// ReadDefinitionType.Basic. Anything else, such as "full", throws
			// InvalidEnumValueException.
			switch ( readDefinitionTypeValue.ToLower() )
			{
				case "none":
					return ReadDefinitionType.None;

				case "basic":
					return ReadDefinitionType.Basic;

				case "allowed":
					return ReadDefinitionType.Allowed;
				default:
					throw ( new InvalidEnumValueException( "readDefinitionTypeValue", readDefinitionTypeValue, typeof( ReadDefinitionType ) ) );
			}
		}

		/// <summary>
		/// converts a ReadDefinitionType to a string for creating roles
		/// </summary>
		/// <param name="readType"></param>
		/// <returns></returns>
		static public string ConvertToReadDefinitionType( ReadDefinitionType readType )
		{
			// Checks Allowed first, then Basic. None and any other value are written as "none",
			// which parses back to None.
			if ( readType == ReadDefinitionType.Allowed )
			{
				return "allowed";
			}
			else if ( readType == ReadDefinitionType.Basic )
			{
				return "basic";
			}
			else
			{
				return "none";
			}
		} 
		#endregion

		#region CalculationType
		/// <summary>
		/// converts a string to a CalculationType for retrieving calculation info
		/// </summary>
		/// <param name="calculationTypeValue"></param>
		/// <returns></returns>
		static public CalculationType ConvertFromCalculationType( string calculationTypeValue )
		{
			// Null or empty is rejected the same way as in ConvertFromReadDefinitionType.
			if ( calculationTypeValue == null || calculationTypeValue == "" )
			{
				throw new ArgumentNullException( "calculationTypeValue", "You must specify the CalculationTypeValue type string value." );
			}

			switch ( calculationTypeValue.ToLower() )
			{
				case "cellcalculation":
					return CalculationType.CellCalculation;

				case "set":
					return CalculationType.Set;

				case "member":
					return CalculationType.Member;

				// Three source strings collapse into Other, so the mapping loses information:
				// "uselibrary" parses to Other, and ConvertToCalculationType then writes "other",
				// not "uselibrary".
				case "other":
				case "uselibrary":
				case "unknown":
					return CalculationType.Other;

				default:
					throw ( new InvalidEnumValueException( "calculationTypeValue", calculationTypeValue, typeof( CalculationType ) ) );
			}
		}

		/// <summary>
		/// converts a CalculationType to a string for creating calculations
		/// </summary>
		/// <param name="calcType"></param>
		/// <returns></returns>
		static public string ConvertToCalculationType( CalculationType calcType )
		{
			// Writes only lower-case forms, which the reverse parser accepts because it
			// lower-cases its input. Any value other than CellCalculation, Member or Set becomes
			// "other".
			if ( calcType == CalculationType.CellCalculation )
			{
				return "cellcalculation";
			}
			else if ( calcType == CalculationType.Member )
			{
				return "member";
			}
			else if ( calcType == CalculationType.Set )
			{
				return "set";
			}
			else
			{
				return "other";
			}
		} 
		#endregion
	}
}
