// Stand-in for the MMC console (mmc.exe) that loads the admin snap-in (138_AlnoLixAdminSnapIn): it does the
// console's part and no more. It creates DWCoreSnapin, expands scope nodes, selects them (which shows their
// result pane control), runs their context menu items and draws the console window into a PNG. Messages the
// snap-in raises are collected and printed instead of shown in boxes; a dialog the snap-in opens is printed
// (its caption and texts) and cancelled, as a user reading it and pressing Cancel would.
//
//   AdminSnapIn.Host.exe [register <name> <connection string>] [extension <assembly.dll>] [tree] [select <path>]
//                        [menu <path> <item>] [screenshot <file.png>] ...
//
// register stores a SQL Server registration in the user's configuration before the console starts, as an
// installer leaves one (the snap-in's own dialog stores one only after a successful connection test);
// extension enters an administration extension's assembly under the snap-in's extensions key, as its
// installer does.
// A path names scope nodes by display name from the root's children down, separated by '/'; "/" is the root.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

using AlnoLix.Admin.SnapIn;
using AlnoLix.Tools.Configuration;
using Ironring.Management.MMC;
using QuateTo.Tools;
using MenuItem = Ironring.Management.MMC.MenuItem;

namespace AdminSnapIn.Host
{
    internal static class Program
    {
        private static DWCoreSnapin s_snapin;

        [STAThread]
        private static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "extension")
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SnapinEnvironment.Singleton.AdministrationExtensionsRegistryKey))
                        key.SetValue(Path.GetFileNameWithoutExtension(args[i + 1]), Path.GetFullPath(args[i + 1]));
                }
            }
            SnapinEnvironment.Singleton.Messages.ShowMessages = false;
            Timer dialogWatch = new Timer();
            dialogWatch.Interval = 300;
            dialogWatch.Tick += delegate { CancelDialogs(); };
            dialogWatch.Start();
            s_snapin = new DWCoreSnapin();
            // The repository configuration is read within the snap-in's application context, which it creates.
            for (int i = 0; i + 2 < args.Length; i++)
            {
                if (args[i] == "register" && !DWCoreConfiguration.Singleton.UserConfiguration.Registrations.Any(r => r.Name == args[i + 1]))
                {
                    IRepositoryConfiguration user = DWCoreConfiguration.Singleton.UserConfiguration;
                    user.Registrations.Add(args[i + 1], ConfigurationFactory.CreateDatabase("primary", DatabaseProviderType.SqlServer2000, args[i + 2]));
                    user.Save();
                }
            }
            PrintMessages();
            Console.WriteLine("Snap-in: " + s_snapin.RootNode.DisplayName);
            int exitCode = 0;
            for (int i = 0; i < args.Length; i++)
            {
                try
                {
                    switch (args[i])
                    {
                        case "register":
                            i += 2;
                            break;
                        case "extension":
                            i += 1;
                            break;
                        case "tree":
                            PrintTree(s_snapin.RootNode, 0);
                            break;
                        case "select":
                            Select(Find(args[++i]));
                            break;
                        case "menu":
                            BaseNode node = Find(args[++i]);
                            RunMenuItem(node, args[++i]);
                            break;
                        case "screenshot":
                            Screenshot(args[++i]);
                            break;
                        default:
                            Console.WriteLine("Unknown command: " + args[i]);
                            return 2;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed: " + (e.InnerException ?? e).Message);
                    exitCode = 1;
                }
                PrintMessages();
            }
            s_snapin.Close();
            return exitCode;
        }

        /// <summary>Expands each node as a user opening the whole tree would, and prints it.</summary>
        private static void PrintTree(BaseNode node, int depth)
        {
            node.Expand();
            string menu = string.Join(", ", node.TopMenuItems.Concat(node.TaskMenuItems).Where(m => !m.Separator).Select(m => m.Name).ToArray());
            Console.WriteLine("{0}{1}{2}", new string(' ', depth * 2), node.DisplayName, menu.Length > 0 ? "   [" + menu + "]" : string.Empty);
            foreach (BaseNode child in node.Children)
                PrintTree(child, depth + 1);
        }

        private static BaseNode Find(string path)
        {
            BaseNode node = s_snapin.RootNode;
            foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node.Expand();
                node = node.Children.FirstOrDefault(c => c.DisplayName == name);
                if (node == null)
                    throw new ArgumentException("No scope node " + path);
            }
            node.Expand();
            return node;
        }

        private static void Select(BaseNode node)
        {
            s_snapin.SelectScopeNode(node);
            FormNode form = node as FormNode;
            Console.WriteLine("Selected {0}: {1}", node.DisplayName, form != null && form.UserControl != null ? form.UserControl.GetType().FullName : "(no view)");
        }

        private static void RunMenuItem(BaseNode node, string itemName)
        {
            MenuItem item = node.TopMenuItems.Concat(node.TaskMenuItems).Concat(node.ViewMenuItems).FirstOrDefault(m => m.Name.Replace("&", "").StartsWith(itemName));
            if (item == null)
                throw new ArgumentException("No menu item " + itemName + " on " + node.DisplayName);
            Console.WriteLine("Menu {0} on {1}", item.Name, node.DisplayName);
            item.PerformClick(node);
        }

        /// <summary>The console window: the scope tree on the left, the current node's view on the right.</summary>
        private static void Screenshot(string file)
        {
            using (Form console = new Form())
            {
                console.Text = "Console Root - " + s_snapin.RootNode.DisplayName;
                console.ClientSize = new Size(900, 560);
                TreeView tree = new TreeView();
                tree.Dock = DockStyle.Left;
                tree.Width = 300;
                tree.Nodes.Add(ToTreeNode(s_snapin.RootNode));
                tree.ExpandAll();
                FormNode current = s_snapin.CurrentScopeNode as FormNode;
                if (current != null && current.UserControl != null)
                {
                    current.UserControl.Dock = DockStyle.Fill;
                    console.Controls.Add(current.UserControl);
                }
                console.Controls.Add(tree);
                console.StartPosition = FormStartPosition.Manual;
                console.Location = new Point(0, 0);
                console.Show();
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Rectangle area = console.RectangleToScreen(console.ClientRectangle);
                using (Bitmap bitmap = new Bitmap(area.Width, area.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                        graphics.CopyFromScreen(area.Location, Point.Empty, area.Size);
                    bitmap.Save(file, ImageFormat.Png);
                }
                if (current != null && current.UserControl != null)
                    console.Controls.Remove(current.UserControl);
            }
            Console.WriteLine("Screenshot: " + file);
        }

        private static TreeNode ToTreeNode(BaseNode node)
        {
            TreeNode treeNode = new TreeNode(node.DisplayName);
            foreach (BaseNode child in node.Children.Where(c => c.HScopeItem != 0))
                treeNode.Nodes.Add(ToTreeNode(child));
            return treeNode;
        }

        private static void CancelDialogs()
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                Console.WriteLine("Dialog \"{0}\": {1}", dialog.Text, string.Join(" | ", Texts(dialog).ToArray()));
                dialog.DialogResult = DialogResult.Cancel;
            }
        }

        private static System.Collections.Generic.IEnumerable<string> Texts(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if ((control is Label || control is TextBoxBase) && control.Visible && control.Text.Trim().Length > 0)
                    yield return control.Text.Trim();
                foreach (string text in Texts(control))
                    yield return text;
            }
        }

        private static void PrintMessages()
        {
            IMessageStack stack = SnapinEnvironment.Singleton.MessageStack;
            foreach (IMessage message in stack)
                Console.WriteLine("  {0}: {1}", message.Level, message.Text);
            stack.Clear();
        }
    }
}
