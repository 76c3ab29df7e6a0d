using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CompanyOn.Host;
using Microsoft.SharePoint;
using Xunit;

namespace Dorveren.CompanyOn.WebParts.Tests
{
    /// <summary>
    /// The web parts' editors in the tool pane, driven as the editor zone drives them (Mono's System.Web has no
    /// EditorZone): the part to edit is handed to the editor, then ApplyChanges or SyncChanges and the rendering.
    /// </summary>
    public class EditorPartTests
    {
        private static SPSite NewSite()
        {
            SPSite site = Program.CreateWorkspace("/sites/w" + Guid.NewGuid().ToString("N"));
            WebPartHost.SignIn(site.RootWeb);
            return site;
        }

        private static void Edit(EditorPart editor, WebPart webPart)
        {
            FieldInfo field = typeof(EditorPart).GetField("webPartToEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                              ?? typeof(EditorPart).GetField("_webPartToEdit", BindingFlags.NonPublic | BindingFlags.Instance);
            field.SetValue(editor, webPart);
        }

        [Fact]
        public void CurrencyConverterEditorKeepsTheStoredCurrenciesWhenTheRatesCannotBeFetched()
        {
            SPSite site = NewSite();
            site.RootWeb.AllProperties["Dorveren_WebParts_CurrencyConverter_RatesUrl"] = "http://localhost:1/stats/eurofxref/eurofxref-daily.xml";
            var part = new CurrencyConverterWebPart { DefaultBaseCurrency = "GBP", DefaultTargetCurrency = "JPY" };
            // Called through reflection: Mono's WebPart has no CreateEditorParts for the override to stand on.
            var parts = (EditorPartCollection)typeof(CurrencyConverterWebPart).GetMethod("CreateEditorParts").Invoke(part, null);
            EditorPart editor = parts.Cast<EditorPart>().Single();
            Edit(editor, part);

            Assert.False(editor.ApplyChanges());
            Assert.Equal("GBP", part.DefaultBaseCurrency);
            Assert.Equal("JPY", part.DefaultTargetCurrency);
        }

        [Fact]
        public void LanguageTranslatorEditorShowsTheStoredLanguagesAfterAPostBackWithAnotherChoice()
        {
            NewSite();
            var part = new LanguageTranslator { FromLanguage = "en", ToLanguage = "fr" };
            var editor = new LanguageTranslatorEditorPart(new[] { "en", "fr" }, new[] { "English", "French" }, null);
            Edit(editor, part);
            typeof(Control).GetMethod("EnsureChildControls", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, null);
            // The posted choices (the user picked other languages, then cancelled).
            DropDownList[] lists = editor.Controls.OfType<DropDownList>().ToArray();
            lists[0].SelectedValue = "fr";
            lists[1].SelectedValue = "en";

            editor.SyncChanges();
            var html = new StringWriter();
            editor.RenderControl(new HtmlTextWriter(html));

            Assert.Equal("en", lists[0].SelectedValue);
            Assert.Equal("fr", lists[1].SelectedValue);
            Assert.Contains("<option selected=\"selected\" value=\"en\">English</option>", html.ToString());
        }
    }
}
