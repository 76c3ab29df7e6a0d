/*
 * Runs three client-program dialogs and their support classes under xUnit, standing in for
 * repository objects with transparent proxies made by Fake. Each test instance gets its own
 * temporary folder, points XDG_CONFIG_HOME at it and builds a ClientProgramContext there. Dispose
 * closes the shared application context and removes the designer's registry key and the folder.
 * The designer test shows the form modally and drives it from a WinForms timer tick once it is
 * visible, storing what it saw in locals that are asserted after ShowDialog returns. The other two
 * tests call the support classes directly and check what reached the faked members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Agora.CommonUI;
using Agora.Gateway;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Tests;
using EltaNor.DataLinkDriver;
using QuaneRa.Executor.ListObjectModel;
using QuateTo.ObjectModel;
using Torvodex.Olap.ObjectModel;
using Xunit;
using ZalneZa.Common;
using ApplicationContext = EltaNor.Common.ApplicationContext;
using ApplicationType = EltaNor.Common.ApplicationType;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EltaNor.Forms.Tests
{
    // One client program a process: the test classes run one after the other.
    [Collection("Client program")]
    public class DatalinkListDesignerFormTests : IDisposable
    {
        // The host's formula parser: it knows the report's one variable and refuses any other formula.
        private sealed class ReportParser : IFormulaParser
        {
            /// <summary>
            /// Only the exact text "=Region" maps to a unique name; any other text gives null, even
            /// "=Region" with spaces around it. Null is how this parser refuses a formula.
            /// </summary>
            public string ToUniqueName(string formula, IContextObject context)
            {
                return formula == "=Region" ? "[Variables].[Region]" : null;
            }

            /// <summary>
            /// Applies the single-formula overload to each element, keeping order and count, so a
            /// refused formula becomes a null entry; a null list throws.
            /// </summary>
            public List<string> ToUniqueName(List<string> formulas, IContextObject context)
            {
                return formulas.Select(f => ToUniqueName(f, context)).ToList();
            }

            /// <summary>
            /// Reverses the mapping: the known unique name turns back into "=Region" and any other
            /// text comes back unchanged, so the caption the list's model receives is produced
            /// here.
            /// </summary>
            public string ToCaption(string formula, IContextObject context)
            {
                return formula == "[Variables].[Region]" ? "=Region" : formula;
            }

            public List<string> ToCaption(List<string> formulas, IContextObject context)
            {
                return formulas.Select(f => ToCaption(f, context)).ToList();
            }

            /// <summary>
            /// Leaves the elements as they are: neither delegate is ever called.
            /// </summary>
            public void ToCaption<T>(IEnumerable<T> elements, IContextObject context, GetFormula<T> getFormulaMethod, SetCaption<T> setCaptionMethod)
            {
            }

            /// <summary>
            /// Always null, so no parsed formula object is ever handed back.
            /// </summary>
            public IFormula ParseCaption(string formula, IContextObject context)
            {
                return null;
            }

            public IFormula ParseUniqueName(string formula, IContextObject context)
            {
                return null;
            }
        }

        // The repository objects the form reads (connection, alias, list), answering the members named; others give
        // their type's default.
        private sealed class Fake : RealProxy
        {
            /// <summary>
            /// Keyed by the runtime method name, so properties are looked up as "get_X" or "set_X",
            /// and all overloads of one name share an entry.
            /// </summary>
            private readonly Dictionary<string, Func<object[], object>> _members;

            private Fake(Type type, Dictionary<string, Func<object[], object>> members) : base(type)
            {
                _members = members;
            }

            /// <summary>
            /// The proxy is built for typeof(T), which is why the cast succeeds; RealProxy accepts
            /// only interfaces and MarshalByRefObject types.
            /// </summary>
            public static T Of<T>(Dictionary<string, Func<object[], object>> members)
            {
                return (T)new Fake(typeof(T), members).GetTransparentProxy();
            }

            /// <summary>
            /// Every call on the proxy arrives here: the named handler gives the result, an
            /// unhandled or null value-type result becomes that type's default, and reference
            /// results stay null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)call.MethodBase;
                Func<object[], object> member;
                object result = null;
                // A generic method's handler gets its type arguments rather than its call
                // arguments; this is how "Service" can test whether a[0] is typeof(csAgora).
                if (_members.TryGetValue(method.Name, out member))
                    result = member(method.IsGenericMethod ? method.GetGenericArguments() : call.Args);
                // Without this, an unhandled member with a value-type result, such as get_Count,
                // would return null and fail when unboxed. Void results stay null.
                if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                    result = Activator.CreateInstance(method.ReturnType);
                // The empty out-argument array means ref and out parameters are never written
                // back.
                return new ReturnMessage(result, new object[0], 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// A GUID makes the folder unique to each test instance, so runs share no settings.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "eltanor-forms-" + Guid.NewGuid().ToString("N"));

        public DatalinkListDesignerFormTests()
        {
            // Set before the context is created, so the variable is already in place when
            // ClientProgramContext receives the same folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            // Only constructing it matters; the instance is not kept.
            new ClientProgramContext(_folder);
        }

        public void Dispose()
        {
            // The context is closed before anything is deleted. The registry removal that follows
            // passes false, so a missing key is not an error.
            ZalneZaContext.Close();
            // The designer keeps its layout under the user's registry; the test leaves none behind.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\TORVODEX AG\OlapStudio\Settings\FormSettings\DataLinkListDesigner", false);
            // Recursive delete, guarded because nothing may have created the folder.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Searches every descendant by name; Single throws unless exactly one match has type T, so
        /// a renamed or duplicated control fails at lookup rather than at an assert.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        // The designer a spreadsheet list opens (172): a SQL formula the host's parser refuses keeps it open with the
        // designer's error; a formula it knows is written to the list's model as the parser's unique name on OK.
        [Fact]
        public void ARefusedFormulaKeepsTheDesignerOpenAndAnAcceptedOneIsGivenToTheList()
        {
            ReportParser parser = new ReportParser();
            // The parser reaches the designer through this context, which the connection fake
            // returns from get_Parent.
            ApplicationContext context = new ApplicationContext(ApplicationType.Desktop, parser, null, IntPtr.Zero);
            IDatabaseAlias alias = Fake.Of<IDataLinkDatabaseAlias>(new Dictionary<string, Func<object[], object>>
            {
                { "get_Type", a => DatabaseAliasType.Datalink },
                { "get_UniqueName", a => "Sales" },
                { "get_Name", a => "Sales" },
                { "get_Provider", a => Fake.Of<IDatabaseProvider>(new Dictionary<string, Func<object[], object>>()) },
                // The DataLink driver's services, as its connection gives them.
                { "Service", a => (Type)a[0] == typeof(csAgora) ? (object)new csAgora() : new ReferenceProvider(null, parser) },
            });
            List<IDatabaseAlias> aliases = new List<IDatabaseAlias> { alias };
            // get_Item answers only string keys, matched on UniqueName; an integer index or an
            // unknown name gives null.
            IDatabaseAliases databaseAliases = Fake.Of<IDatabaseAliases>(new Dictionary<string, Func<object[], object>>
            {
                { "GetEnumerator", a => ((IEnumerable<IDatabaseAlias>)aliases).GetEnumerator() },
                { "get_Count", a => aliases.Count },
                { "get_Item", a => aliases.FirstOrDefault(x => a[0] is string && x.UniqueName == (string)a[0]) },
            });
            IOlapSubSystem olap = Fake.Of<IOlapSubSystem>(new Dictionary<string, Func<object[], object>> { { "get_DatabaseAliases", a => databaseAliases } });
            IApplicationConnection connection = Fake.Of<IApplicationConnection>(new Dictionary<string, Func<object[], object>>
            {
                { "get_Parent", a => context },
                { "get_OlapSubSystem", a => olap },
            });
            // The model starts with the alias name and a plain SQL query; the asserts check what
            // Query holds after OK.
            DataLinkListModel model = new DataLinkListModel { Alias = new TypedString("Sales"), DatalinkQuery = new TypedString("SELECT 1") };
            // Counts Update calls on the list. Exactly one is expected, so the refused first OK
            // must not update the list.
            int updates = 0;
            IDataLinkList list = Fake.Of<IDataLinkList>(new Dictionary<string, Func<object[], object>>
            {
                { "get_Model", a => model },
                { "get_Alias", a => alias },
                { "Update", a => { updates++; return null; } },
            });

            using (DatalinkListDesignerForm form = DatalinkListDesignerForm.CreateDatalinkListDesignerForm(connection, list))
            {
                bool keptOpen = false;
                string shown = null;
                // A WinForms timer ticks on the UI thread while ShowDialog's modal loop runs,
                // which lets the handler act on the open form.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // Ticks can arrive before the dialog is shown; the handler acts only once the
                    // form is visible and then stops the timer, so it runs its steps once.
                    if (!form.Visible)
                        return;
                    timer.Stop();
                    Find<TabControl>(form, "tabControl").SelectedTab = Find<TabPage>(form, "tabPageSQL");
                    RichTextBox sql = Find<QuerySqlControl>(form, "querySql").Controls.OfType<RichTextBox>().Single();
                    // The spaces and the unknown name make the parser's exact comparison fail, so
                    // this formula is refused.
                    sql.Text = " =Country ";
                    Find<Button>(form, "btnOK").PerformClick();
                    // PerformClick runs the OK handler synchronously, so Visible read straight
                    // after it tells whether that click closed the dialog.
                    keptOpen = form.Visible;
                    // The designer's error is read from the context's message stack as its last
                    // message, or null if there is none.
                    shown = context.MessageStack.Select(m => m.Text).LastOrDefault();
                    sql.Text = "=Region";
                    // This formula is accepted, so this click closes the dialog and ShowDialog
                    // returns OK.
                    Find<Button>(form, "btnOK").PerformClick();
                };
                DialogResult result = DialogResult.None;
                // The dialog runs inside WithNoMessages, and the refused formula's text is still
                // read from MessageStack.
                context.WithNoMessages(() =>
                {
                    timer.Start();
                    result = form.ShowDialog();
                });

                Assert.True(keptOpen);
                Assert.Equal("Formula is not valid.", shown);
                Assert.Equal(DialogResult.OK, result);
                // On OK the query becomes a formula: its value is the parser's unique name and its
                // caption comes from ToCaption, e.g. "=Region" becomes "[Variables].[Region]" with
                // caption "=Region".
                Assert.Equal(ValueType.Formula, model.Query.Type);
                Assert.Equal("[Variables].[Region]", model.Query.Value);
                Assert.Equal("=Region", model.Query.Caption);
                Assert.Equal(1, updates);
            }
        }

        // The variable-values dialog: a user's value is deleted after the variable was cleared; applying the changes
        // adds no value for that user.
        [Fact]
        public void ADeletedValueThatNoLongerExistsIsNotAddedBack()
        {
            // Records the second argument of every Add call, so any value written back for the
            // user shows up here.
            List<string> added = new List<string>();
            IVariableValues values = Fake.Of<IVariableValues>(new Dictionary<string, Func<object[], object>>
            {
                { "Add", a => { added.Add((string)a[1]); return null; } },
            });
            IVariableBase variable = Fake.Of<IVariableBase>(new Dictionary<string, Func<object[], object>>
            {
                { "get_Values", a => values },
            });
            ISecurityEntity user = Fake.Of<ISecurityEntity>(new Dictionary<string, Func<object[], object>>());

            // The order matters: the variable is cleared first, then a value is added for the
            // user, then the changes are applied.
            ChangeValueVariableSupport support = new ChangeValueVariableSupport();
            support.ClearVariable(variable);
            support.Add(true, variable, user);
            support.RefreshOrUpdateValues(false);

            Assert.Empty(added);
        }

        // The database types dialog: a stored type whose caption alone is edited keeps its description when saved.
        [Fact]
        public void ACaptionEditKeepsTheStoredDescription()
        {
            IDatabaseProvider relational = Fake.Of<IDatabaseProvider>(new Dictionary<string, Func<object[], object>>
            {
                { "get_Type", a => DatabaseAliasType.Relational },
            });
            List<IDatabaseProvider> providers = new List<IDatabaseProvider> { relational };
            IDatabaseProviders databaseProviders = Fake.Of<IDatabaseProviders>(new Dictionary<string, Func<object[], object>>
            {
                { "GetEnumerator", a => ((IEnumerable<IDatabaseProvider>)providers).GetEnumerator() },
            });
            IOlapSubSystem olap = Fake.Of<IOlapSubSystem>(new Dictionary<string, Func<object[], object>> { { "get_Providers", a => databaseProviders } });
            IApplicationConnection connection = Fake.Of<IApplicationConnection>(new Dictionary<string, Func<object[], object>>
            {
                { "get_OlapSubSystem", a => olap },
            });
            // A captured local that set_Description writes, so the assert sees any description the
            // save writes.
            string description = "Orders in EUR";
            IDatabaseProviderType stored = Fake.Of<IDatabaseProviderType>(new Dictionary<string, Func<object[], object>>
            {
                { "get_UniqueName", a => "Sales" },
                { "get_Caption", a => "Sales" },
                { "get_Description", a => description },
                { "set_Description", a => { description = (string)a[0]; return null; } },
            });

            DatabaseTypeDialogSupport support = new DatabaseTypeDialogSupport(connection);
            // Only the caption is changed; the description is never touched before saving.
            support.AddCaption(stored, "Sales DB", 1);
            support.UpdateDataBasesTypes();

            Assert.Equal("Orders in EUR", description);
        }
    }
}
