namespace QuaneRa.Designers.Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuaneRa.Designers.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AddNewValueCaption {
            get {
                return ResourceManager.GetString("AddNewValueCaption", resourceCulture);
            }
        }
        
        internal static string AdvancedCategoryCaption {
            get {
                return ResourceManager.GetString("AdvancedCategoryCaption", resourceCulture);
            }
        }

        internal static string BisParametersEditorCaptionMask {
            get {
                return ResourceManager.GetString("BisParametersEditorCaptionMask", resourceCulture);
            }
        }
        
        internal static string BOOLEAN_FALSE_STRING {
            get {
                return ResourceManager.GetString("BOOLEAN_FALSE_STRING", resourceCulture);
            }
        }
        
        internal static string BOOLEAN_TRUE_STRING {
            get {
                return ResourceManager.GetString("BOOLEAN_TRUE_STRING", resourceCulture);
            }
        }
        
        internal static string CAPTION_ADVANCED_PANEL {
            get {
                return ResourceManager.GetString("CAPTION_ADVANCED_PANEL", resourceCulture);
            }
        }
        
        internal static string CAPTION_CUSTOMDLG_FORMULA {
            get {
                return ResourceManager.GetString("CAPTION_CUSTOMDLG_FORMULA", resourceCulture);
            }
        }
        
        internal static string CAPTION_CUSTOMDLG_MDX {
            get {
                return ResourceManager.GetString("CAPTION_CUSTOMDLG_MDX", resourceCulture);
            }
        }
        
        internal static string CAPTION_FILTER_PANEL {
            get {
                return ResourceManager.GetString("CAPTION_FILTER_PANEL", resourceCulture);
            }
        }
        
        internal static string CAPTION_FILTER_SETTINGS {
            get {
                return ResourceManager.GetString("CAPTION_FILTER_SETTINGS", resourceCulture);
            }
        }
        
        internal static string CAPTION_MEMBER_PROPERTIES_PANEL {
            get {
                return ResourceManager.GetString("CAPTION_MEMBER_PROPERTIES_PANEL", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_CRITERIA_SETTINGS {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_CRITERIA_SETTINGS", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_CUSTOM_MDX {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_CUSTOM_MDX", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_CUT_OFF_TYPE {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_CUT_OFF_TYPE", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_CUT_OFF_VALUE {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_CUT_OFF_VALUE", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_DATA_TYPE {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_DATA_TYPE", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_ORDER {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_ORDER", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_PANEL {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_PANEL", resourceCulture);
            }
        }
        
        internal static string CAPTION_SORTING_TYPE {
            get {
                return ResourceManager.GetString("CAPTION_SORTING_TYPE", resourceCulture);
            }
        }
        
        internal static string CAPTION_STRUCTURE_SELECTION_PANEL {
            get {
                return ResourceManager.GetString("CAPTION_STRUCTURE_SELECTION_PANEL", resourceCulture);
            }
        }
        
        internal static string CaptionAppendixDisabled {
            get {
                return ResourceManager.GetString("CaptionAppendixDisabled", resourceCulture);
            }
        }
        
        internal static string CaptionAppendixEnabledByVariable {
            get {
                return ResourceManager.GetString("CaptionAppendixEnabledByVariable", resourceCulture);
            }
        }
        
        internal static string ColumnsPaneCaption {
            get {
                return ResourceManager.GetString("ColumnsPaneCaption", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionBetween {
            get {
                return ResourceManager.GetString("ConditionCaptionBetween", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionBetweenNonInclusive {
            get {
                return ResourceManager.GetString("ConditionCaptionBetweenNonInclusive", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionEndsWith {
            get {
                return ResourceManager.GetString("ConditionCaptionEndsWith", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionEqual {
            get {
                return ResourceManager.GetString("ConditionCaptionEqual", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionGreaterThan {
            get {
                return ResourceManager.GetString("ConditionCaptionGreaterThan", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionGreaterThanOrEqual {
            get {
                return ResourceManager.GetString("ConditionCaptionGreaterThanOrEqual", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionIncludes {
            get {
                return ResourceManager.GetString("ConditionCaptionIncludes", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionInList {
            get {
                return ResourceManager.GetString("ConditionCaptionInList", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionIsNotNull {
            get {
                return ResourceManager.GetString("ConditionCaptionIsNotNull", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionIsNull {
            get {
                return ResourceManager.GetString("ConditionCaptionIsNull", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionIsTrue {
            get {
                return ResourceManager.GetString("ConditionCaptionIsTrue", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionLessThan {
            get {
                return ResourceManager.GetString("ConditionCaptionLessThan", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionLessThanOrEqual {
            get {
                return ResourceManager.GetString("ConditionCaptionLessThanOrEqual", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionLike {
            get {
                return ResourceManager.GetString("ConditionCaptionLike", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionNotBetweenInclusive {
            get {
                return ResourceManager.GetString("ConditionCaptionNotBetweenInclusive", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionNotBetweenNonInclusive {
            get {
                return ResourceManager.GetString("ConditionCaptionNotBetweenNonInclusive", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionNotEqual {
            get {
                return ResourceManager.GetString("ConditionCaptionNotEqual", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionNotInList {
            get {
                return ResourceManager.GetString("ConditionCaptionNotInList", resourceCulture);
            }
        }
        
        internal static string ConditionCaptionStartsWith {
            get {
                return ResourceManager.GetString("ConditionCaptionStartsWith", resourceCulture);
            }
        }
        
        internal static string CUSTOM_DATA_DIALOG_CAPTION_SELECT_MEMBERS {
            get {
                return ResourceManager.GetString("CUSTOM_DATA_DIALOG_CAPTION_SELECT_MEMBERS", resourceCulture);
            }
        }
        
        internal static string DataspaceElement {
            get {
                return ResourceManager.GetString("DataspaceElement", resourceCulture);
            }
        }
        
        internal static string DataspaceErrorEmptySelection {
            get {
                return ResourceManager.GetString("DataspaceErrorEmptySelection", resourceCulture);
            }
        }
        
        internal static string DataspaceSelectHierarchy {
            get {
                return ResourceManager.GetString("DataspaceSelectHierarchy", resourceCulture);
            }
        }
        
        internal static string DataspaceSet {
            get {
                return ResourceManager.GetString("DataspaceSet", resourceCulture);
            }
        }
        
        internal static string DataspaceTuple {
            get {
                return ResourceManager.GetString("DataspaceTuple", resourceCulture);
            }
        }
        
        internal static string DataTypeCaptionBoolean {
            get {
                return ResourceManager.GetString("DataTypeCaptionBoolean", resourceCulture);
            }
        }
        
        internal static string DataTypeCaptionDate {
            get {
                return ResourceManager.GetString("DataTypeCaptionDate", resourceCulture);
            }
        }
        
        internal static string DataTypeCaptionDecimal {
            get {
                return ResourceManager.GetString("DataTypeCaptionDecimal", resourceCulture);
            }
        }
        
        internal static string DataTypeCaptionHierarchy {
            get {
                return ResourceManager.GetString("DataTypeCaptionHierarchy", resourceCulture);
            }
        }
        
        internal static string DataTypeCaptionInteger {
            get {
                return ResourceManager.GetString("DataTypeCaptionInteger", resourceCulture);
            }
        }
        
        internal static string DataTypeCaptionText {
            get {
                return ResourceManager.GetString("DataTypeCaptionText", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_AGGREGATION_FUNCTION {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_AGGREGATION_FUNCTION", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_AGGREGATION_FUNCTION_AVERAGE {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_AGGREGATION_FUNCTION_AVERAGE", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_AGGREGATION_FUNCTION_MAXIMUM {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_AGGREGATION_FUNCTION_MAXIMUM", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_AGGREGATION_FUNCTION_MINIMUM {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_AGGREGATION_FUNCTION_MINIMUM", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_AGGREGATION_FUNCTION_SUM {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_AGGREGATION_FUNCTION_SUM", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_CURRENT_MEMBER {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_CURRENT_MEMBER", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_FILL {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_FILL", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_MEMBER_SELECTION {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_MEMBER_SELECTION", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_RANGE {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_RANGE", resourceCulture);
            }
        }
        
        internal static string DEFINE_DATASPACE_SELECTDIM {
            get {
                return ResourceManager.GetString("DEFINE_DATASPACE_SELECTDIM", resourceCulture);
            }
        }
        
        internal static string EditorColumnFrom {
            get {
                return ResourceManager.GetString("EditorColumnFrom", resourceCulture);
            }
        }
        
        internal static string EditorColumnTo {
            get {
                return ResourceManager.GetString("EditorColumnTo", resourceCulture);
            }
        }
        
        internal static string EditorColumnValue {
            get {
                return ResourceManager.GetString("EditorColumnValue", resourceCulture);
            }
        }
        
        internal static string EditorColumnValues {
            get {
                return ResourceManager.GetString("EditorColumnValues", resourceCulture);
            }
        }
        
        internal static string EmptyValueText {
            get {
                return ResourceManager.GetString("EmptyValueText", resourceCulture);
            }
        }
        
        internal static string EnablePagingProperty {
            get {
                return ResourceManager.GetString("EnablePagingProperty", resourceCulture);
            }
        }
        
        internal static string ERROR_ALIAS_NOT_CONNECTED {
            get {
                return ResourceManager.GetString("ERROR_ALIAS_NOT_CONNECTED", resourceCulture);
            }
        }
        
        internal static string ERROR_ALIAS_NOT_EXIST {
            get {
                return ResourceManager.GetString("ERROR_ALIAS_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string ERROR_ALIAS_NOT_EXIST_EX {
            get {
                return ResourceManager.GetString("ERROR_ALIAS_NOT_EXIST_EX", resourceCulture);
            }
        }
        
        internal static string ERROR_CUBE_NOT_EXIST {
            get {
                return ResourceManager.GetString("ERROR_CUBE_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string ERROR_CUBE_NOT_EXIST_NAME {
            get {
                return ResourceManager.GetString("ERROR_CUBE_NOT_EXIST_NAME", resourceCulture);
            }
        }
        
        internal static string ERROR_DETAILS {
            get {
                return ResourceManager.GetString("ERROR_DETAILS", resourceCulture);
            }
        }
        
        internal static string ERROR_DIMENSION_NOT_EXIST {
            get {
                return ResourceManager.GetString("ERROR_DIMENSION_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string ERROR_DIMENSION_NOT_EXIST_NAME {
            get {
                return ResourceManager.GetString("ERROR_DIMENSION_NOT_EXIST_NAME", resourceCulture);
            }
        }
        
        internal static string ERROR_EMPTY_MDX {
            get {
                return ResourceManager.GetString("ERROR_EMPTY_MDX", resourceCulture);
            }
        }
        
        internal static string ERROR_EMPTY_VALUE {
            get {
                return ResourceManager.GetString("ERROR_EMPTY_VALUE", resourceCulture);
            }
        }
        
        internal static string ERROR_HIERARCHY_NOT_EXIST {
            get {
                return ResourceManager.GetString("ERROR_HIERARCHY_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string ERROR_HIERARCHY_NOT_EXIST_NAME {
            get {
                return ResourceManager.GetString("ERROR_HIERARCHY_NOT_EXIST_NAME", resourceCulture);
            }
        }
        
        internal static string ERROR_INVALID_FORMULA_IN_MDX {
            get {
                return ResourceManager.GetString("ERROR_INVALID_FORMULA_IN_MDX", resourceCulture);
            }
        }
        
        internal static string ERROR_LIST_INITIALIZATION_FAILED {
            get {
                return ResourceManager.GetString("ERROR_LIST_INITIALIZATION_FAILED", resourceCulture);
            }
        }
        
        internal static string ERROR_NODIMENSION {
            get {
                return ResourceManager.GetString("ERROR_NODIMENSION", resourceCulture);
            }
        }
        
        internal static string ERROR_NOHIERARCHY {
            get {
                return ResourceManager.GetString("ERROR_NOHIERARCHY", resourceCulture);
            }
        }
        
        internal static string ERROR_SAVING_LIST {
            get {
                return ResourceManager.GetString("ERROR_SAVING_LIST", resourceCulture);
            }
        }
        
        internal static string ERROR_SHOWING_HELP {
            get {
                return ResourceManager.GetString("ERROR_SHOWING_HELP", resourceCulture);
            }
        }
        
        internal static string ERROR_SHOWING_LIST {
            get {
                return ResourceManager.GetString("ERROR_SHOWING_LIST", resourceCulture);
            }
        }
        
        internal static string ErrorValueIsEmpty {
            get {
                return ResourceManager.GetString("ErrorValueIsEmpty", resourceCulture);
            }
        }
        
        internal static string ExportServiceProperty {
            get {
                return ResourceManager.GetString("ExportServiceProperty", resourceCulture);
            }
        }
        
        internal static string FILTER_CAPTION_FILTER_BY {
            get {
                return ResourceManager.GetString("FILTER_CAPTION_FILTER_BY", resourceCulture);
            }
        }
        
        internal static string FILTER_CAPTION_FILTER_CONDITION {
            get {
                return ResourceManager.GetString("FILTER_CAPTION_FILTER_CONDITION", resourceCulture);
            }
        }
        
        internal static string FILTER_CONDITION_EQUAL {
            get {
                return ResourceManager.GetString("FILTER_CONDITION_EQUAL", resourceCulture);
            }
        }
        
        internal static string FILTER_CONDITION_GREATER {
            get {
                return ResourceManager.GetString("FILTER_CONDITION_GREATER", resourceCulture);
            }
        }
        
        internal static string FILTER_CONDITION_GREATER_EQUAL {
            get {
                return ResourceManager.GetString("FILTER_CONDITION_GREATER_EQUAL", resourceCulture);
            }
        }
        
        internal static string FILTER_CONDITION_LESS {
            get {
                return ResourceManager.GetString("FILTER_CONDITION_LESS", resourceCulture);
            }
        }
        
        internal static string FILTER_CONDITION_LESS_EQUAL {
            get {
                return ResourceManager.GetString("FILTER_CONDITION_LESS_EQUAL", resourceCulture);
            }
        }
        
        internal static string FILTER_CONDITION_NOT_EQUAL {
            get {
                return ResourceManager.GetString("FILTER_CONDITION_NOT_EQUAL", resourceCulture);
            }
        }
        
        internal static string FILTER_ERROR_CUSTOM_MDX {
            get {
                return ResourceManager.GetString("FILTER_ERROR_CUSTOM_MDX", resourceCulture);
            }
        }
        
        internal static string FILTER_ERROR_INVALID_STRING_FORMAT {
            get {
                return ResourceManager.GetString("FILTER_ERROR_INVALID_STRING_FORMAT", resourceCulture);
            }
        }
        
        internal static string FILTER_ERROR_SETVARIABLE_HIER {
            get {
                return ResourceManager.GetString("FILTER_ERROR_SETVARIABLE_HIER", resourceCulture);
            }
        }
        
        internal static string FILTER_ERROR_SETVARIABLE_MEMBER {
            get {
                return ResourceManager.GetString("FILTER_ERROR_SETVARIABLE_MEMBER", resourceCulture);
            }
        }
        
        internal static string FILTER_ERROR_VALUE {
            get {
                return ResourceManager.GetString("FILTER_ERROR_VALUE", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_CAPTION {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_CAPTION", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_MDX_FILTER {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_MDX_FILTER", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_NAME {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_NAME", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_PROPERTY_DATE {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_PROPERTY_DATE", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_PROPERTY_NUMBER {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_PROPERTY_NUMBER", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_PROPERTY_STRING {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_PROPERTY_STRING", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_UNIQUE_NAME {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_UNIQUE_NAME", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_VALUE_FILTER_NO_CONDITION {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_VALUE_FILTER_NO_CONDITION", resourceCulture);
            }
        }
        
        internal static string FILTER_INFO_TEXT_VALUE_FILTER_SECOND_CONDITION {
            get {
                return ResourceManager.GetString("FILTER_INFO_TEXT_VALUE_FILTER_SECOND_CONDITION", resourceCulture);
            }
        }
        
        internal static string FILTER_TREE_TEXT_AND {
            get {
                return ResourceManager.GetString("FILTER_TREE_TEXT_AND", resourceCulture);
            }
        }
        
        internal static string FILTER_TREE_TEXT_NOT {
            get {
                return ResourceManager.GetString("FILTER_TREE_TEXT_NOT", resourceCulture);
            }
        }
        
        internal static string FILTER_TREE_TEXT_OR {
            get {
                return ResourceManager.GetString("FILTER_TREE_TEXT_OR", resourceCulture);
            }
        }
        
        internal static string FilterConditionContains {
            get {
                return ResourceManager.GetString("FilterConditionContains", resourceCulture);
            }
        }
        
        internal static string FilterConditionContainsNot {
            get {
                return ResourceManager.GetString("FilterConditionContainsNot", resourceCulture);
            }
        }
        
        internal static string GLOBAL_CAPTION {
            get {
                return ResourceManager.GetString("GLOBAL_CAPTION", resourceCulture);
            }
        }
        
        internal static string GLOBAL_CUSTOMMDX {
            get {
                return ResourceManager.GetString("GLOBAL_CUSTOMMDX", resourceCulture);
            }
        }
        
        internal static string GLOBAL_DATASPACE {
            get {
                return ResourceManager.GetString("GLOBAL_DATASPACE", resourceCulture);
            }
        }
        
        internal static string GLOBAL_DATE {
            get {
                return ResourceManager.GetString("GLOBAL_DATE", resourceCulture);
            }
        }
        
        internal static string GLOBAL_DESCENDANTS_ON_LEVEL {
            get {
                return ResourceManager.GetString("GLOBAL_DESCENDANTS_ON_LEVEL", resourceCulture);
            }
        }
        
        internal static string GLOBAL_DIMENSION {
            get {
                return ResourceManager.GetString("GLOBAL_DIMENSION", resourceCulture);
            }
        }
        
        internal static string GLOBAL_DOWN {
            get {
                return ResourceManager.GetString("GLOBAL_DOWN", resourceCulture);
            }
        }
        
        internal static string GLOBAL_EXCLUDING_PARENT {
            get {
                return ResourceManager.GetString("GLOBAL_EXCLUDING_PARENT", resourceCulture);
            }
        }
        
        internal static string GLOBAL_FILTER_TYPE {
            get {
                return ResourceManager.GetString("GLOBAL_FILTER_TYPE", resourceCulture);
            }
        }
        
        internal static string GLOBAL_HIERARCHY {
            get {
                return ResourceManager.GetString("GLOBAL_HIERARCHY", resourceCulture);
            }
        }
        
        internal static string GLOBAL_INCLUDING_PARENT {
            get {
                return ResourceManager.GetString("GLOBAL_INCLUDING_PARENT", resourceCulture);
            }
        }
        
        internal static string GLOBAL_LEAVES {
            get {
                return ResourceManager.GetString("GLOBAL_LEAVES", resourceCulture);
            }
        }
        
        internal static string GLOBAL_NAME {
            get {
                return ResourceManager.GetString("GLOBAL_NAME", resourceCulture);
            }
        }
        
        internal static string GLOBAL_NEW_FILTER {
            get {
                return ResourceManager.GetString("GLOBAL_NEW_FILTER", resourceCulture);
            }
        }
        
        internal static string GLOBAL_NEWOPER_AND {
            get {
                return ResourceManager.GetString("GLOBAL_NEWOPER_AND", resourceCulture);
            }
        }
        
        internal static string GLOBAL_NEWOPER_NOT {
            get {
                return ResourceManager.GetString("GLOBAL_NEWOPER_NOT", resourceCulture);
            }
        }
        
        internal static string GLOBAL_NEWOPER_OR {
            get {
                return ResourceManager.GetString("GLOBAL_NEWOPER_OR", resourceCulture);
            }
        }
        
        internal static string GLOBAL_NUMBER {
            get {
                return ResourceManager.GetString("GLOBAL_NUMBER", resourceCulture);
            }
        }
        
        internal static string GLOBAL_PARENT {
            get {
                return ResourceManager.GetString("GLOBAL_PARENT", resourceCulture);
            }
        }
        
        internal static string GLOBAL_PROPERTY {
            get {
                return ResourceManager.GetString("GLOBAL_PROPERTY", resourceCulture);
            }
        }
        
        internal static string GLOBAL_REGULAR_EXPRESION {
            get {
                return ResourceManager.GetString("GLOBAL_REGULAR_EXPRESION", resourceCulture);
            }
        }
        
        internal static string GLOBAL_REMOVE {
            get {
                return ResourceManager.GetString("GLOBAL_REMOVE", resourceCulture);
            }
        }
        
        internal static string GLOBAL_STRING {
            get {
                return ResourceManager.GetString("GLOBAL_STRING", resourceCulture);
            }
        }
        
        internal static string GLOBAL_UNIQUE_NAME {
            get {
                return ResourceManager.GetString("GLOBAL_UNIQUE_NAME", resourceCulture);
            }
        }
        
        internal static string GLOBAL_UP {
            get {
                return ResourceManager.GetString("GLOBAL_UP", resourceCulture);
            }
        }
        
        internal static string GLOBAL_VALUE {
            get {
                return ResourceManager.GetString("GLOBAL_VALUE", resourceCulture);
            }
        }
        
        internal static string GLOBAL_WILDCARD {
            get {
                return ResourceManager.GetString("GLOBAL_WILDCARD", resourceCulture);
            }
        }
        
        internal static string HierarchyParameterValueCaption {
            get {
                return ResourceManager.GetString("HierarchyParameterValueCaption", resourceCulture);
            }
        }
        
        internal static string ID_FILTER_MENU_OPERATOR {
            get {
                return ResourceManager.GetString("ID_FILTER_MENU_OPERATOR", resourceCulture);
            }
        }

        internal static string InvalidParameterMessageForDialog {
            get {
                return ResourceManager.GetString("InvalidParameterMessageForDialog", resourceCulture);
            }
        }

        internal static string InvalidAliasErrorMessage {
            get {
                return ResourceManager.GetString("InvalidAliasErrorMessage", resourceCulture);
            }
        }
        
        internal static string InvalidColumnDefinition {
            get {
                return ResourceManager.GetString("InvalidColumnDefinition", resourceCulture);
            }
        }
        
        internal static string InvalidExportServiceErrorMessage {
            get {
                return ResourceManager.GetString("InvalidExportServiceErrorMessage", resourceCulture);
            }
        }
        
        internal static string InvalidMemberProperty {
            get {
                return ResourceManager.GetString("InvalidMemberProperty", resourceCulture);
            }
        }
        
        internal static string InvalidPageSizeMessage {
            get {
                return ResourceManager.GetString("InvalidPageSizeMessage", resourceCulture);
            }
        }
       
        internal static string InvalidParameterValue {
            get {
                return ResourceManager.GetString("InvalidParameterValue", resourceCulture);
            }
        }
        
        internal static string InvalidRowLimitMessage {
            get {
                return ResourceManager.GetString("InvalidRowLimitMessage", resourceCulture);
            }
        }
        
        internal static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        internal static string InvalidValueMessage {
            get {
                return ResourceManager.GetString("InvalidValueMessage", resourceCulture);
            }
        }
        
        internal static string LevelsFolder {
            get {
                return ResourceManager.GetString("LevelsFolder", resourceCulture);
            }
        }
        
        internal static string LIST_CATEGORY_GENERAL {
            get {
                return ResourceManager.GetString("LIST_CATEGORY_GENERAL", resourceCulture);
            }
        }
        
        internal static string LIST_CATEGORY_HIERARCHY {
            get {
                return ResourceManager.GetString("LIST_CATEGORY_HIERARCHY", resourceCulture);
            }
        }
        
        internal static string LIST_CATEGORY_LIST {
            get {
                return ResourceManager.GetString("LIST_CATEGORY_LIST", resourceCulture);
            }
        }
        
        internal static string LIST_CATEGORY_MDX {
            get {
                return ResourceManager.GetString("LIST_CATEGORY_MDX", resourceCulture);
            }
        }
        
        internal static string LIST_CATEGORY_SUBSETS {
            get {
                return ResourceManager.GetString("LIST_CATEGORY_SUBSETS", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_ALIAS {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_ALIAS", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_BASEMEMBER {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_BASEMEMBER", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_CACHEABLE {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_CACHEABLE", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_COMMENT {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_COMMENT", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_COUNT {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_COUNT", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_CUBE {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_CUBE", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_CUSTOM_MDX {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_CUSTOM_MDX", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_DIMENSION {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_DIMENSION", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_DISTINCT {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_DISTINCT", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_ENABLE {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_ENABLE", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_FALSE {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_FALSE", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_HIERARCHY {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_HIERARCHY", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_HIERARCHYZED {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_HIERARCHYZED", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_INVERT {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_INVERT", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_MDX_TYPE {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_MDX_TYPE", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_PATTERN {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_PATTERN", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_SECURE {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_SECURE", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_START {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_START", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_TRUE {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_TRUE", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_USELISTDEF {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_USELISTDEF", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_USEMDX {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_USEMDX", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_USESUBSET {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_USESUBSET", resourceCulture);
            }
        }
        
        internal static string LIST_PROPERTY_VERSION {
            get {
                return ResourceManager.GetString("LIST_PROPERTY_VERSION", resourceCulture);
            }
        }
        
        internal static string NoCaption {
            get {
                return ResourceManager.GetString("NoCaption", resourceCulture);
            }
        }
        
        internal static string NoComboValue {
            get {
                return ResourceManager.GetString("NoComboValue", resourceCulture);
            }
        }
        
        internal static string OpenCalendar {
            get {
                return ResourceManager.GetString("OpenCalendar", resourceCulture);
            }
        }
        
        internal static string PageSizeProperty {
            get {
                return ResourceManager.GetString("PageSizeProperty", resourceCulture);
            }
        }
        
        internal static string PANEL_COMBOBOX_TEXT_ENABLED {
            get {
                return ResourceManager.GetString("PANEL_COMBOBOX_TEXT_ENABLED", resourceCulture);
            }
        }
        
        internal static string ParametersColumnCondition {
            get {
                return ResourceManager.GetString("ParametersColumnCondition", resourceCulture);
            }
        }
        
        internal static string ParametersColumnDataType {
            get {
                return ResourceManager.GetString("ParametersColumnDataType", resourceCulture);
            }
        }
        
        internal static string ParametersColumnDefaultValue {
            get {
                return ResourceManager.GetString("ParametersColumnDefaultValue", resourceCulture);
            }
        }
        
        internal static string ParametersColumnDescription {
            get {
                return ResourceManager.GetString("ParametersColumnDescription", resourceCulture);
            }
        }
        
        internal static string ParametersColumnFixed {
            get {
                return ResourceManager.GetString("ParametersColumnFixed", resourceCulture);
            }
        }
        
        internal static string ParametersColumnMandatory {
            get {
                return ResourceManager.GetString("ParametersColumnMandatory", resourceCulture);
            }
        }
        
        internal static string ParametersColumnName {
            get {
                return ResourceManager.GetString("ParametersColumnName", resourceCulture);
            }
        }
        
        internal static string ParametersColumnUniqueName {
            get {
                return ResourceManager.GetString("ParametersColumnUniqueName", resourceCulture);
            }
        }
        
        internal static string ParametersColumnUse {
            get {
                return ResourceManager.GetString("ParametersColumnUse", resourceCulture);
            }
        }
        
        internal static string ParametersColumnValue {
            get {
                return ResourceManager.GetString("ParametersColumnValue", resourceCulture);
            }
        }
        
        internal static string ParametersContextMenuShowAll {
            get {
                return ResourceManager.GetString("ParametersContextMenuShowAll", resourceCulture);
            }
        }
        
        internal static string ParametersContextMenuShowOnlyParameterName {
            get {
                return ResourceManager.GetString("ParametersContextMenuShowOnlyParameterName", resourceCulture);
            }
        }
        
        internal static string ParametrsPaneCaption {
            get {
                return ResourceManager.GetString("ParametrsPaneCaption", resourceCulture);
            }
        }
        
        internal static string QUESTION_APPLYCHANGES {
            get {
                return ResourceManager.GetString("QUESTION_APPLYCHANGES", resourceCulture);
            }
        }
        
        internal static string QuestionSavingInvalidList {
            get {
                return ResourceManager.GetString("QuestionSavingInvalidList", resourceCulture);
            }
        }
        
        internal static string RowLimitProperty {
            get {
                return ResourceManager.GetString("RowLimitProperty", resourceCulture);
            }
        }
        
        internal static string RowNumberAsIndexProperty {
            get {
                return ResourceManager.GetString("RowNumberAsIndexProperty", resourceCulture);
            }
        }
        
        internal static string SelectColumnCaption {
            get {
                return ResourceManager.GetString("SelectColumnCaption", resourceCulture);
            }
        }
        
        internal static string SelectLevel {
            get {
                return ResourceManager.GetString("SelectLevel", resourceCulture);
            }
        }
        
        internal static string SelectSet {
            get {
                return ResourceManager.GetString("SelectSet", resourceCulture);
            }
        }
        
        internal static string ShowColumnsNamesProperty {
            get {
                return ResourceManager.GetString("ShowColumnsNamesProperty", resourceCulture);
            }
        }
        
        internal static string SINGLE_CONDITION_TEXT_EQUAL {
            get {
                return ResourceManager.GetString("SINGLE_CONDITION_TEXT_EQUAL", resourceCulture);
            }
        }
        
        internal static string SINGLE_CONDITION_TEXT_GREATER {
            get {
                return ResourceManager.GetString("SINGLE_CONDITION_TEXT_GREATER", resourceCulture);
            }
        }
        
        internal static string SINGLE_CONDITION_TEXT_GREATER_EQUAL {
            get {
                return ResourceManager.GetString("SINGLE_CONDITION_TEXT_GREATER_EQUAL", resourceCulture);
            }
        }
        
        internal static string SINGLE_CONDITION_TEXT_LESS {
            get {
                return ResourceManager.GetString("SINGLE_CONDITION_TEXT_LESS", resourceCulture);
            }
        }
        
        internal static string SINGLE_CONDITION_TEXT_LESS_EQUAL {
            get {
                return ResourceManager.GetString("SINGLE_CONDITION_TEXT_LESS_EQUAL", resourceCulture);
            }
        }
        
        internal static string SINGLE_CONDITION_TEXT_NONE {
            get {
                return ResourceManager.GetString("SINGLE_CONDITION_TEXT_NONE", resourceCulture);
            }
        }
        
        internal static string SINGLE_CONDITION_TEXT_NOT_EQUAL {
            get {
                return ResourceManager.GetString("SINGLE_CONDITION_TEXT_NOT_EQUAL", resourceCulture);
            }
        }
        
        internal static string SORTING_CUT_OFF_TYPE_BOTTOM_COUNT {
            get {
                return ResourceManager.GetString("SORTING_CUT_OFF_TYPE_BOTTOM_COUNT", resourceCulture);
            }
        }
        
        internal static string SORTING_CUT_OFF_TYPE_BOTTOM_PERCENT {
            get {
                return ResourceManager.GetString("SORTING_CUT_OFF_TYPE_BOTTOM_PERCENT", resourceCulture);
            }
        }
        
        internal static string SORTING_CUT_OFF_TYPE_BOTTOM_SUM {
            get {
                return ResourceManager.GetString("SORTING_CUT_OFF_TYPE_BOTTOM_SUM", resourceCulture);
            }
        }
        
        internal static string SORTING_CUT_OFF_TYPE_NONE {
            get {
                return ResourceManager.GetString("SORTING_CUT_OFF_TYPE_NONE", resourceCulture);
            }
        }
        
        internal static string SORTING_CUT_OFF_TYPE_TOP_COUNT {
            get {
                return ResourceManager.GetString("SORTING_CUT_OFF_TYPE_TOP_COUNT", resourceCulture);
            }
        }
        
        internal static string SORTING_CUT_OFF_TYPE_TOP_PERCENT {
            get {
                return ResourceManager.GetString("SORTING_CUT_OFF_TYPE_TOP_PERCENT", resourceCulture);
            }
        }
        
        internal static string SORTING_CUT_OFF_TYPE_TOP_SUM {
            get {
                return ResourceManager.GetString("SORTING_CUT_OFF_TYPE_TOP_SUM", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_AS_DATE {
            get {
                return ResourceManager.GetString("SORTING_INFO_AS_DATE", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_AS_NUMBER {
            get {
                return ResourceManager.GetString("SORTING_INFO_AS_NUMBER", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_AS_STRING {
            get {
                return ResourceManager.GetString("SORTING_INFO_AS_STRING", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_BOTTOM_COUNT {
            get {
                return ResourceManager.GetString("SORTING_INFO_BOTTOM_COUNT", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_BOTTOM_PERCENT {
            get {
                return ResourceManager.GetString("SORTING_INFO_BOTTOM_PERCENT", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_BOTTOM_SUM {
            get {
                return ResourceManager.GetString("SORTING_INFO_BOTTOM_SUM", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_CAPTION {
            get {
                return ResourceManager.GetString("SORTING_INFO_CAPTION", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_CUSTOM_MDX {
            get {
                return ResourceManager.GetString("SORTING_INFO_CUSTOM_MDX", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_NAME {
            get {
                return ResourceManager.GetString("SORTING_INFO_NAME", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_PROPERTY {
            get {
                return ResourceManager.GetString("SORTING_INFO_PROPERTY", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_TOP_COUNT {
            get {
                return ResourceManager.GetString("SORTING_INFO_TOP_COUNT", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_TOP_PERCENT {
            get {
                return ResourceManager.GetString("SORTING_INFO_TOP_PERCENT", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_TOP_SUM {
            get {
                return ResourceManager.GetString("SORTING_INFO_TOP_SUM", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_UNIQUE_NAME {
            get {
                return ResourceManager.GetString("SORTING_INFO_UNIQUE_NAME", resourceCulture);
            }
        }
        
        internal static string SORTING_INFO_VALUE {
            get {
                return ResourceManager.GetString("SORTING_INFO_VALUE", resourceCulture);
            }
        }
        
        internal static string SORTING_ORDER_ASCENDING {
            get {
                return ResourceManager.GetString("SORTING_ORDER_ASCENDING", resourceCulture);
            }
        }
        
        internal static string SORTING_ORDER_DESCENDING {
            get {
                return ResourceManager.GetString("SORTING_ORDER_DESCENDING", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_ALLMEMBERS {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_ALLMEMBERS", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_FLAG {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_FLAG", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_FROM {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_FROM", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_INDEX {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_INDEX", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_LEVEL {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_LEVEL", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_LEVEL_DISTANCE {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_LEVEL_DISTANCE", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_METHOD {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_METHOD", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_REPORT_VARIABLES {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_REPORT_VARIABLES", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CAPTION_TO {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CAPTION_TO", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_CHILDREN_OF {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_CHILDREN_OF", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_AFTER {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_AFTER", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_BEFOR_AND_AFTER {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_BEFOR_AND_AFTER", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_BEFORE {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_BEFORE", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_LEAVES {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_LEAVES", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_SELF {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_SELF", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_SELF_AND_AFTER {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_SELF_AND_AFTER", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_SELF_AND_BEFORE {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_SELF_AND_BEFORE", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_SELF_BEFORE_AFTER {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_SELF_BEFORE_AFTER", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_COMBOBOX_VARIABLES {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_COMBOBOX_VARIABLES", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_DESCENDANTS_OF {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_DESCENDANTS_OF", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_EDITLABEL {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_EDITLABEL", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_ERROR {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_ERROR", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_LAST_PERIODS {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_LAST_PERIODS", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_LEVELSELECTION {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_LEVELSELECTION", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MEMBER {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MEMBER", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MEMBERS_BELOW_EXC {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MEMBERS_BELOW_EXC", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MEMBERS_BELOW_INC {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MEMBERS_BELOW_INC", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MEMBERS_BELOW_LEAVES {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MEMBERS_BELOW_LEAVES", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MEMBERS_BELOW_METHOD {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MEMBERS_BELOW_METHOD", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MEMBERS_BELOW_ONLEV {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MEMBERS_BELOW_ONLEV", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_CHILDREN {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_CHILDREN", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_DELETE {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_DELETE", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_DESCENDANTS {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_DESCENDANTS", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_ELEMENT {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_ELEMENT", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_LAST_PERIODS {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_LAST_PERIODS", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_LEVEL {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_LEVEL", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_MEMBERS {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_MEMBERS", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_MOVEDOWN {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_MOVEDOWN", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_MOVEUP {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_MOVEUP", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_PERIODS_TO_DATE {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_PERIODS_TO_DATE", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_RANGE {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_RANGE", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_SELECTLEVEL {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_SELECTLEVEL", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_SELECTMEMBER {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_SELECTMEMBER", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_SET {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_SET", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_MENU_SIBLINGS {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_MENU_SIBLINGS", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_PARENT_OF {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_PARENT_OF", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_PERIODS_TO_DATE {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_PERIODS_TO_DATE", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_RANGE_FROM_TO {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_RANGE_FROM_TO", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_SELECTLEVEL {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_SELECTLEVEL", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_SELECTMEMBER {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_SELECTMEMBER", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_SETS {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_SETS", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_SETSELECTION {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_SETSELECTION", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_SIBLINGS_OF {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_SIBLINGS_OF", resourceCulture);
            }
        }
        
        internal static string STRUCTURE_SELECTION_SIMPLE_CHILDREN_OF {
            get {
                return ResourceManager.GetString("STRUCTURE_SELECTION_SIMPLE_CHILDREN_OF", resourceCulture);
            }
        }
        
        internal static string StructureSelectionPaneCheckboxCaption {
            get {
                return ResourceManager.GetString("StructureSelectionPaneCheckboxCaption", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_DESIGNER_APPLY {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_DESIGNER_APPLY", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_DESIGNER_DISCARD {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_DESIGNER_DISCARD", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_DESIGNER_HELP {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_DESIGNER_HELP", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_DESIGNER_PREVIEW {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_DESIGNER_PREVIEW", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_FILTER_OPERATOR {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_FILTER_OPERATOR", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_MEMBER_PROPERTIES_ADD_CUSTOMIZABLE_PROPERTY {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_MEMBER_PROPERTIES_ADD_CUSTOMIZABLE_PROPERTY", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_SORTING_CRITERIA_BREAK_HIERARCHY {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_SORTING_CRITERIA_BREAK_HIERARCHY", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_SORTING_CRITERIA_NEW_SORTING_CRITERIA {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_SORTING_CRITERIA_NEW_SORTING_CRITERIA", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_DELETE {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_DELETE", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_FUNCTIONS {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_FUNCTIONS", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SEARCH {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SEARCH", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_CHILDREN {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_CHILDREN", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_ELEMENT {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_ELEMENT", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_LEVEL {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_LEVEL", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_PARENT {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_PARENT", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_SIBLINGS {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_SIBLINGS", resourceCulture);
            }
        }
        
        internal static string TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SUPRESS_EMPTY_ELEMENTS {
            get {
                return ResourceManager.GetString("TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SUPRESS_EMPTY_ELEMENTS", resourceCulture);
            }
        }
        
        internal static string TooManyMembersInStructureSelectionWarning {
            get {
                return ResourceManager.GetString("TooManyMembersInStructureSelectionWarning", resourceCulture);
            }
        }
        
        internal static string UseRowLimitProperty {
            get {
                return ResourceManager.GetString("UseRowLimitProperty", resourceCulture);
            }
        }
        
        internal static string UsingDefaultValueCaption {
            get {
                return ResourceManager.GetString("UsingDefaultValueCaption", resourceCulture);
            }
        }
        
        internal static string ValueCaption {
            get {
                return ResourceManager.GetString("ValueCaption", resourceCulture);
            }
        }
        
        internal static string ValuesCaption {
            get {
                return ResourceManager.GetString("ValuesCaption", resourceCulture);
            }
        }
        
        internal static string YesCaption {
            get {
                return ResourceManager.GetString("YesCaption", resourceCulture);
            }
        }
        
        internal static string YesComboValue {
            get {
                return ResourceManager.GetString("YesComboValue", resourceCulture);
            }
        }
    }
}
