/*
 * Shows one text box with the custom connection properties of the user settings, fills it from
 * IAuthenticationInfo when the page is built, and writes the text back when the box loses focus.
 * If the user settings reject the text with an ArgumentException, the error is reported through
 * the application's message service and does not escape the Leave handler.
 */
using System;
using System.Windows.Forms;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>
    /// The authentication page of the BIS, MPC, relational, SAP and TM1 aliases: the custom
    /// connection properties of the user settings, saved when the box loses focus.
    /// </summary>
    internal class AuthenticationDatabase : UserControl
    {
        private readonly Common.IApplicationConnection _appConnection;
        private readonly IAuthenticationInfo _authenticationInfo;
        private readonly TextBox tbProperties;

        public AuthenticationDatabase(Common.IApplicationConnection appConnection, IAuthenticationInfo authenticationInfo)
        {
            _appConnection = appConnection;
            _authenticationInfo = authenticationInfo;

            Label lblProperties = new Label { Text = Strings.EDA_Settings_CustomProperties, AutoSize = true, Location = new System.Drawing.Point(3, 6) };
            tbProperties = new TextBox { Name = "tbProperties", Location = new System.Drawing.Point(3, 24), Width = 300, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            tbProperties.Leave += tbProperties_Leave;
            Controls.Add(lblProperties);
            Controls.Add(tbProperties);
            Name = "AuthenticationDatabase";
            Size = new System.Drawing.Size(310, 50);

            // Leave is the only event wired, and setting Text does not raise it, so loading the
            // stored value writes nothing back.
            tbProperties.Text = _authenticationInfo.GetUserSettings().CustomProperties;
        }

        private void tbProperties_Leave(object sender, EventArgs e)
        {
            try
            {
                // GetUserSettings is called again here rather than kept from the constructor, so
                // the write goes to whatever settings object it returns when focus leaves.
                _authenticationInfo.GetUserSettings().CustomProperties = tbProperties.Text;
            }
            catch (ArgumentException exception)
            {
                // The rejected text stays in the box, so the next Leave tries the same save again.
                _appConnection.Parent.Messages.Error(Strings.EDA_WrongUserSettings, exception);
            }
        }
    }
}
