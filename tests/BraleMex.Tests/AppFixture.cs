/*
 * Sets up one running copy of the program that all tests in the "App" collection share. A local
 * pay server runs on a random port, and its seed file and journal sit in a per-run temp folder.
 * The global settings, both service clients and a background log writer are pointed at that
 * server, and then the main window is logged in. Test parallelization is off for the whole
 * assembly because all state lives in static GlobalVariables and one window. Dialogs answers modal
 * windows by polling on a WinForms timer, and UI gives the reflection helpers that reach private
 * controls and handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Forms;
using BraleMex.ObvenixPayCustomer;
using BraleMex.ObvenixPayServices;
using Sollatro.Logging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraleMex.Tests
{
    /// <summary>
    /// xUnit builds a single AppFixture for every class marked [Collection("App")] and disposes it
    /// once they have all run.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>
    /// Starts the pay-service stand-in and the program the way Program.Main does (settings,
    /// services, log writer, main window), then logs daily01 in through the main window.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public const string User = "daily01", Password = "123456";
        public readonly PayServer.PayServer Server;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "bralemex-tests-" + Guid.NewGuid().ToString("N"));
        public readonly frmMAIN Main;

        public AppFixture()
        {
            Directory.CreateDirectory(Folder);
            // Next(500) yields 0 to 499, so the port falls in 18180 to 18679, which makes clashes
            // with another run less likely; the journal goes in this run's temp folder.
            Server = new PayServer.PayServer(18180 + new Random().Next(500), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.xml"), Path.Combine(Folder, "journal.sql"));
            Server.Start();

            // The test host is not beside the program, so its settings file is named here.
            GlobalVariables.INIFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XPay.ini");
            GlobalVariables.LoadAllParameter();
            GlobalVariables.CALVOTOService = new ObvenixPayService { Url = Server.BaseUrl + "/ObvenixPayService.asmx" };
            GlobalVariables.CALVOTOCustomer = new Customer { Url = Server.BaseUrl + "/Customer.asmx" };
            GlobalVariables.LOGGING = new Write2LogFile { LOG_FOLDER = Path.Combine(Folder, "Log") };
            // The log writer runs on a background thread so that it does not keep the test process
            // alive after the tests end.
            new Thread(GlobalVariables.LOGGING.ExecuteWriteLogFile) { IsBackground = true }.Start();
            // The batch pauses are cut to 10 so that batch runs do not slow the tests down.
            GlobalVariables.SLEEP_FOREACH_SMSBATCH = 10;
            GlobalVariables.SLEEP_FOREACH_TOPUPBATCH = 10;
            GlobalVariables.SLEEP_TIME_TOPUPBATCH_ERROR = 10;

            // MAIN_FORM is set so that code which reaches the main window through GlobalVariables
            // finds this instance.
            Main = GlobalVariables.MAIN_FORM = new frmMAIN();
            // Dialogs is created before Show so that the login InputBoxes are answered with the
            // user name first and then the password.
            using (Dialogs dialogs = new Dialogs(User, Password))
            {
                Main.Show();
                // Waits up to 30000 ms while pumping messages so the Dialogs timer can fire; it
                // stops early on any message box, which the next line then reports as the failure
                // text.
                UI.WaitUntil(() => GlobalVariables.ALREADY_LOGIN || dialogs.Messages.Count > 0, 30000);
                Assert.True(GlobalVariables.ALREADY_LOGIN, dialogs.AllMessages);
            }
        }

        public void Dispose()
        {
            // Only the server is stopped; the main window and the log thread stay as they are.
            Server.Stop();
        }
    }

    /// <summary>
    /// Answers the program's modal dialogs while a test runs: InputBoxes with the given texts in
    /// turn, message boxes with Answer (their texts are kept), file dialogs with FilePath, and the
    /// history detail dialog (its text is kept).
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Details = new List<string>();
        /// <summary>
        /// Every message box is closed with this result, which is Yes unless a test changes it.
        /// </summary>
        public DialogResult Answer = DialogResult.Yes;
        /// <summary>
        /// While this is null, file dialogs are left open and not answered.
        /// </summary>
        public string FilePath;
        private readonly Queue<string> inputs;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Stops a nested tick from working on forms while a tick is still running, since closing a
        /// dialog or clicking a button can run code that pumps messages.
        /// </summary>
        private bool busy;

        public Dialogs(params string[] inputs)
        {
            this.inputs = new Queue<string>(inputs);
            timer.Tick += Tick;
            timer.Start();
        }

        public string AllMessages { get { lock (Messages) return string.Join("\n", Messages); } }

        private void Tick(object sender, EventArgs e)
        {
            if (busy) return;
            busy = true;
            // The visible forms are copied to a list first, because closing dialogs changes
            // OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                string type = form.GetType().Name;
                if (form.Name == "InputBox")
                {
                    // Texts are taken from the queue in order; once it is empty, an empty string
                    // is entered.
                    UI.Find<TextBox>(form).First().Text = inputs.Count > 0 ? inputs.Dequeue() : "";
                    // Setting DialogResult on a modal form closes it, and ShowDialog returns this
                    // value.
                    form.DialogResult = DialogResult.OK;
                }
                else if (type == "MessageBoxForm")
                {
                    // The message text is read from the form's field msgbox_text by reflection and
                    // stored under the same lock that AllMessages uses.
                    lock (Messages) Messages.Add((string)UI.Field(form, "msgbox_text"));
                    form.DialogResult = Answer;
                }
                else if (type == "frmHistoryDetail")
                {
                    Details.Add(UI.Find<TextBox>(form).First().Text);
                    form.DialogResult = DialogResult.Cancel;
                }
                else if (type == "DialogForm" && FilePath != null)
                {
                    // The file name box is the editable ComboBox whose exact type is ComboBox, so
                    // subclasses are skipped.
                    UI.Find<ComboBox>(form).First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = FilePath;
                    UI.Find<Button>(form).First(b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
                }
            }
            busy = false;
        }

        public void Dispose()
        {
            // Once the timer stops, no more dialogs are answered after the using block ends.
            timer.Stop();
            timer.Dispose();
        }
    }

    public static class UI
    {
        /// <summary>
        /// Checks the condition before the first wait, so a condition that is already true returns
        /// at once; otherwise it pumps messages every 20 ms and throws once the elapsed time passes
        /// the limit.
        /// </summary>
        public static void WaitUntil(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) throw new TimeoutException("Condition not met in " + milliseconds + " ms");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Walks the control tree depth first, yielding a parent before its children, and also
        /// searches inside controls that match.
        /// </summary>
        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in Find<T>(c)) yield return inner;
            }
        }

        public static object Field(object target, string name)
        {
            // Climbs through the base types because private fields declared on a base class are
            // not returned by GetField on the derived type.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static T Control<T>(object form, string name) { return (T)Field(form, name); }

        /// <summary>
        /// Calls one of a screen's private handlers, e.g. a button's Click, as the button would.
        /// </summary>
        public static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                // With no extra arguments, the handler gets (target, EventArgs.Empty) as its
                // sender and e, the way an event would call it.
                m.Invoke(target, args.Length == 0 ? new object[] { target, EventArgs.Empty } : args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the handler's own exception so that tests see its real type instead of
                // TargetInvocationException.
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Opens a screen from the main window's menu and returns it.
        /// </summary>
        public static T Open<T>(frmMAIN main, string menuHandler) where T : Form
        {
            Call(main, menuHandler);
            // Pumps messages so that the new MDI child is created and loaded before it is looked
            // up.
            Application.DoEvents();
            // Single throws if no screen of that type is open or if more than one is, so opening
            // the same screen twice fails here.
            return main.MdiChildren.OfType<T>().Single();
        }

        public static string[] Row(ListView list, int index)
        {
            // Index 0 holds the item's own text, and the rest are its subitem columns.
            return list.Items[index].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }
    }
}
