/*
 * Describes a spreadsheet variable by its ID, its type and where it is placed. Placement comes
 * from either a parent variable ID or a parent unique name, depending on which constructor is
 * used. All values are set only in the constructors and exposed through getters.
 */
namespace EvroLix.Forms
{
    public class SpreadsheetVariableObject
    {
        EltaNor.Common.ContextObjectID _varID;
        SpreadsheetVariableObjectType _varType;
        EltaNor.Common.ContextObjectID _parentVarID;
        /// <summary>
        /// Assigned only by the string-parent constructor; it stays null otherwise.
        /// </summary>
        string _altParentUniqueName;

        public EltaNor.Common.ContextObjectID VariableID
        {
            get { return _varID; }
        }

        public EltaNor.Common.ContextObjectID ParentVariableID
        {
            get { return _parentVarID; }
        }

        public SpreadsheetVariableObjectType VariableType
        {
            get { return _varType; }
        }

        /// <summary>
        /// This is set if this variable is placed using by somebody who is not the direct parent.  Such cases are rare but does occur.
        /// </summary>
        public string AlternativeParent
        {
            get { return _altParentUniqueName; }
        }

        /// <summary>
        /// Places the variable under its parent by ID, leaving AlternativeParent null.
        /// </summary>
        public SpreadsheetVariableObject(EltaNor.Common.ContextObjectID varID, SpreadsheetVariableObjectType type, EltaNor.Common.ContextObjectID parent)
        {
            _varID = varID;
            _varType = type;
            _parentVarID = parent;
        }

        /// <summary>
        /// Places the variable by the parent's unique name instead, so ParentVariableID keeps the
        /// field's default value.
        /// </summary>
        public SpreadsheetVariableObject(EltaNor.Common.ContextObjectID varID, SpreadsheetVariableObjectType type, string parentUniqueName)
        {
            _varID = varID;
            _varType = type;
            _altParentUniqueName = parentUniqueName;
        }
    }
}
