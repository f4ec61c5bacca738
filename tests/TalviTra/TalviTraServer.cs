/*
 * Provides a throwaway database server process and UI helpers for driving talviTra forms in tests.
 * TalviTraServer builds a SQLite file in a unique temp folder and starts the server executable
 * under mono on a free loopback port. It waits until the port accepts connections, then writes the
 * database mode into cdx.ini. Dispose kills the process and deletes the folder. Dialogs polls the
 * open forms on a WinForms timer, so windows opened modally by form code are answered in queued
 * order while their message loop runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalriTra.Common;
using talviTra;
using Xunit;

namespace GalriTra.Tests.TalviTra
{
    /// <summary>
    /// The SQL Server stand-in on a free 127.0.0.1 port with a temp SQLite database made from the
    /// shipped ImageInfo.sql and the given rows; cdx.ini beside the test host selects SQL Server.
    /// </summary>
    public sealed class TalviTraServer : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each instance gets its own folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "talvitra-" + Guid.NewGuid().ToString("N"));
        public readonly string DbFile;
        public readonly int Port;
        private readonly Process server;

        public string Server { get { return "127.0.0.1," + Port; } }

        public TalviTraServer(string rowsSql)
        {
            string bin = Path.GetDirectoryName(typeof(FrmStatistics).Assembly.Location);
            Directory.CreateDirectory(Dir);
            DbFile = Path.Combine(Dir, "ImageInfo.db");
            // The schema script and the caller's rows go to sqlite3 as one stdin script; rowsSql
            // may be empty, giving just the schema.
            Run("sqlite3", "\"" + DbFile + "\"", File.ReadAllText(Path.Combine(bin, "ImageInfo.sql")) + rowsSql);
            Port = FreePort();
            // The path climbs two levels above the test assembly folder.
            string exe = Path.GetFullPath(Path.Combine(bin, "..", "..", "SqlServer", "bin", "SqlServer.exe"));
            server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + Port + " --db \"" + DbFile + "\" --user sa --password pw --catalog talviTra") { UseShellExecute = false });
            // Up to 100 tries 100 ms apart, about 10 seconds; if the port never opens, the loop
            // just ends and construction goes on.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // The ini file sits in the test host's startup folder and is shared by every instance.
            Ini ini = new Ini(Path.Combine(Application.StartupPath, "cdx.ini"));
            ini.WriteInt("MODE", "Database", 1);
        }

        public static int FreePort()
        {
            // Port 0 lets the OS choose an unused port, which is read back after Start and then
            // released for the server to bind.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string Run(string file, string args, string input)
        {
            // Stdin is closed before stdout is read, so sqlite3 sees the end of its input and
            // exits; stderr is not redirected.
            Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>What sqlite3 prints for a query on the database (rows as a|b lines).</summary>
        public string Query(string sql)
        {
            // The appended ";\n" ends the last statement, and trimming plus dropping "\r" gives
            // lines such as "1|a\n2|b" on any platform.
            return Run("sqlite3", "\"" + DbFile + "\"", sql + ";\n").Trim().Replace("\r", "");
        }

        /// <summary>
        /// Builds FrmStatistics as Program does, answering its login dialog with this server.
        /// </summary>
        public FrmStatistics Open()
        {
            using (Dialogs d = new Dialogs())
            {
                // This is queued before the constructor runs, because construction itself shows
                // the login window; index 0 uses the sa/pw fields.
                d.Expect<FrmSqlLogin>(f => Login(f, Server, 0));
                FrmStatistics form = new FrmStatistics();
                // Fails if the constructor never showed the login window.
                Assert.Empty(d.Pending);
                form.Show();
                return form;
            }
        }

        /// <summary>
        /// All fields are filled whatever the authentication index.
        /// </summary>
        public static void Login(Form f, string server, int authentication)
        {
            Find<TextBox>(f, "textBoxServer").Text = server;
            Find<TextBox>(f, "textBoxDatabase").Text = "talviTra";
            Find<ComboBox>(f, "comboBoxAuthentication").SelectedIndex = authentication;
            Find<TextBox>(f, "textBoxUserID").Text = "sa";
            Find<TextBox>(f, "textBoxPassword").Text = "pw";
            Find<Button>(f, "buttonConnect").PerformClick();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // The search is recursive, and Single throws when the name is missing or appears more
            // than once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static ToolStripItem Menu(Form f, string name)
        {
            // Searches top-level items, their direct children, and the children of submenu items;
            // names must be unique across those three levels.
            return f.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.Cast<ToolStripItem>().Concat(new[] { i }))
                .Concat(f.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).SelectMany(i => i.DropDownItems.Cast<ToolStripItem>()))
                .Single(i => i.Name == name);
        }

        public static object Field(object o, string name)
        {
            // Only fields found on the runtime type are visible here, so private fields declared
            // in a base class are not found.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if the process has already exited, and that is
            // ignored.
            try { server.Kill(); server.WaitForExit(); } catch (InvalidOperationException) { }
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Answers the modal windows the code opens, in order: each expected window type gets its
    /// answer when it is the newest open form. Message boxes have their text recorded and are closed.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// Windows are matched by type name string, so framework dialog types need not be
        /// referenced.
        /// </summary>
        public readonly Queue<KeyValuePair<string, Action<Form>>> Pending = new Queue<KeyValuePair<string, Action<Form>>>();
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread's message loop, which keeps pumping inside a
        /// modal dialog.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Dialogs()
        {
            timer.Interval = 100;
            timer.Tick += Tick;
            timer.Start();
        }

        public void Expect<T>(Action<Form> answer) where T : Form
        {
            Expect(typeof(T).Name, answer);
        }

        public void Expect(string typeName, Action<Form> answer)
        {
            Pending.Enqueue(new KeyValuePair<string, Action<Form>>(typeName, answer));
        }

        /// <summary>Answers a save file dialog with the given full path.</summary>
        public void ExpectSave(string path)
        {
            Expect("DialogForm", f =>
            {
                // Combo boxes whose text starts with "export." hold the proposed file name and are
                // overwritten with the full path.
                foreach (ComboBox c in All(f).OfType<ComboBox>().Where(c => c.Text.StartsWith("export.")))
                {
                    c.Text = path;
                }
                ((IButtonControl)f.AcceptButton).PerformClick();
            });
        }

        /// <summary>Answers a common dialog by its button with the given text.</summary>
        public void ExpectButton(string text)
        {
            Expect("DialogForm", f => All(f).OfType<Button>().First(b => b.Text == text).PerformClick());
        }

        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                // Depth-first, with each control yielded before its descendants.
                foreach (Control x in All(k)) yield return x;
            }
        }

        private void Tick(object sender, EventArgs e)
        {
            if (Application.OpenForms.Count == 0) return;
            Form top = Application.OpenForms[Application.OpenForms.Count - 1];
            // Waits until the newest form is shown, so no answer runs before its controls are
            // ready.
            if (!top.Visible) return;
            // Message boxes are always closed, whatever the queue holds, and their text is taken
            // from a private field.
            if (top.GetType().Name == "MessageBoxForm")
            {
                Messages.Add((string)TalviTraServer.Field(top, "msgbox_text"));
                top.Close();
            }
            else if (Pending.Count > 0 && top.GetType().Name == Pending.Peek().Key)
            {
                Pending.Dequeue().Value(top);
            }
        }

        public void Dispose()
        {
            // Stopped first so no tick runs once the test has moved on.
            timer.Stop();
            timer.Dispose();
        }
    }
}
