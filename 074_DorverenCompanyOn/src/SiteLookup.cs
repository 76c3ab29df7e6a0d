/*
 * A text field type whose form rendering is handed to SiteLookupControl, so its stored value is
 * whatever text that control produces.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn
{
    public class SiteLookup : SPFieldText
    {
        public SiteLookup(SPFieldCollection fields, string fieldName) : base(fields, fieldName)
        {
        }

        public SiteLookup(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
        }

        public override BaseFieldControl FieldRenderingControl
        {
            get
            {
                // A new control is built on every get. Setting FieldName ties it to this field's
                // internal name for reading and writing item values.
                BaseFieldControl fieldControl = new SiteLookupControl(this);

                fieldControl.FieldName = InternalName;
                return fieldControl;
            }
        }
    }
}
