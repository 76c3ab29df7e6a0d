// The output writers, the Excel, BIS and writeback-command parsers and the string constant compiled in from 107_DorverenReportingExpressionParse
// stand in namespace Dorveren.Reporting.ExpressionParser and work on this part's expression classes (namespace Ixritra.PM).
global using Dorveren.Reporting.ExpressionParser;
global using Expression = Ixritra.PM.Expression;
global using ExpressionElement = Ixritra.PM.ExpressionElement;
global using ExpressionOperator = Ixritra.PM.ExpressionOperator;
global using ExpressionNumericConstant = Ixritra.PM.ExpressionNumericConstant;
global using ExpressionReferenceConstant = Ixritra.PM.ExpressionReferenceConstant;
global using ExpressionVariable = Ixritra.PM.ExpressionVariable;
global using ExpressionInternalElement = Ixritra.PM.ExpressionInternalElement;
global using ParseBase = Ixritra.PM.ParseBase;
