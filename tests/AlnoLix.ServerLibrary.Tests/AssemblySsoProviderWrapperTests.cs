/*
 * Tests the wrappers that call an SSO provider plugin. The plugin classes here implement no
 * interface; their ISsoProvider and ISsoProviderUI properties return objects whose methods only
 * match by name and signature. The checks cover out parameters, which must be copied from the
 * plugin's call back to the wrapper's caller.
 */
using System;
using System.Windows.Forms;
using AlnoLix.SsoProvider;
using Xunit;
using ZalneZa.Repository.Sso;

namespace AlnoLix.ServerLibrary.Tests
{
    public class AssemblySsoProviderWrapperTests
    {
        /// <summary>
        /// Sets the out ticket and returns null, so the test depends only on the out value crossing
        /// the wrapper.
        /// </summary>
        public class TicketProvider
        {
            public object GetCurrentUser(out string ticket)
            {
                ticket = "T-42";
                return null;
            }
        }

        public class Plugin
        {
            /// <summary>
            /// The property carries the interface's name, while the plugin type itself implements
            /// nothing.
            /// </summary>
            public TicketProvider ISsoProvider { get; } = new TicketProvider();
        }

        [Fact]
        public void TheTicketOfTheCurrentUserReachesTheCaller()
        {
            string ticket;
            new AssemblySsoProviderWrapper(new Plugin()).GetCurrentUser(out ticket);

            Assert.Equal("T-42", ticket);
        }

        /// <summary>
        /// Both dialogs return OK without showing anything and fill every out parameter with a
        /// fixed value the test can recognise.
        /// </summary>
        public class DialogsUi
        {
            public DialogResult ShowSettingsDialog(string culture, object providerHelp, out string parametersOut)
            {
                parametersOut = "Server=ldap01";
                return DialogResult.OK;
            }

            public DialogResult ShowAddDialog(SsoMember[] knownMembers, string culture, object providerHelp, out SsoMember[] newMembers, out string parametersOut)
            {
                newMembers = new SsoMember[] { new SsoUser(Guid.Empty, "alice", "", "alice") };
                parametersOut = "Group=staff";
                return DialogResult.OK;
            }
        }

        public class UiPlugin
        {
            public DialogsUi ISsoProviderUI { get; } = new DialogsUi();
        }

        [Fact]
        public void WhatTheUserEntersInTheProviderDialogsReachesTheCaller()
        {
            AssemblySsoProviderUIWrapper ui = new AssemblySsoProviderUIWrapper(new UiPlugin());

            string settings;
            Assert.Equal(DialogResult.OK, ui.ShowSettingsDialog("en-US", null, out settings));
            Assert.Equal("Server=ldap01", settings);

            SsoMember[] members;
            string parameters;
            Assert.Equal(DialogResult.OK, ui.ShowAddDialog(new SsoMember[0], "en-US", null, out members, out parameters));
            // Single also fails if the wrapper hands back more or fewer members than the one the
            // plugin created.
            Assert.Equal("alice", Assert.Single(members).Name);
            Assert.Equal("Group=staff", parameters);
        }
    }
}
