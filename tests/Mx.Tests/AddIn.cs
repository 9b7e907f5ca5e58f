using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.Mx;
using Autodesk.CVE.Data.Mx;
using Microsoft.Win32;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Timer = System.Windows.Forms.Timer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Mx.Tests
{
    /// <summary>
    /// Test session of the add-in: a fresh drawing in a fresh folder, no saved options, the editor's
    /// output captured, and a timer that answers the modal dialogs the add-in opens, in order: a
    /// DialogResult for a message box, a path (or DialogResult.Cancel) for a file or folder dialog, an
    /// Action&lt;MxImportForm&gt; for the import dialog (run, then the dialog is closed).
    /// </summary>
    sealed class AddIn : IDisposable
    {
        public static readonly string OptionsKey = HostApplicationServices.Current.MachineRegistryProductRootKey + @"\Extension for GENIO\Model File Import";

        /// <summary>
        /// The user's own saved options stay as they are: Mono keeps HKCU under the home folder
        /// (MONO_REGISTRY_PATH moves only HKLM), so this run's HKCU is moved to the test output folder
        /// before any key is opened.
        /// </summary>
        static AddIn() => typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler")?.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic)
            ?.SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "mx-addin-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Output = new StringWriter();
        /// <summary>The text of each message box answered.</summary>
        public readonly List<string> Messages = new List<string>();
        readonly Queue<object> answers = new Queue<object>();
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly List<string> unanswered = new List<string>();
        readonly Timer timer = new Timer { Interval = 20 };
        readonly string oldDirectory = Environment.CurrentDirectory;

        public AddIn()
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            Application.DocumentManager.Add("");
            Editor.Output = Output;
            Registry.CurrentUser.DeleteSubKeyTree(OptionsKey, false);
            Gio.MxPath = string.Empty;
            Gio.FileName = string.Empty;
            timer.Tick += Answer;
            timer.Start();
        }

        static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();

        /// <summary>
        /// Runs a test body on the one thread that all the tests' windows live on; Mono's window
        /// system does not survive windows made on the test runner's changing threads. A body that has
        /// not ended after two minutes fails, and so does every test after it.
        /// </summary>
        public static void Run(Action<AddIn> body)
        {
            Assert.False(uiThreadStopped, "An earlier test stopped the UI thread.");
            if (uiThread == null)
            {
                uiThread = new Thread(() => { foreach (Action work in uiWork.GetConsumingEnumerable()) work(); }) { IsBackground = true };
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Start();
            }
            Exception failure = null;
            var done = new ManualResetEventSlim();
            uiWork.Add(() =>
            {
                try
                {
                    using (var addIn = new AddIn())
                    {
                        try
                        {
                            body(addIn);
                        }
                        finally
                        {
                            Assert.True(addIn.unanswered.Count == 0, "Unanswered dialog: " + string.Join(" / ", addIn.unanswered));
                        }
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
                done.Set();
            });
            uiThreadStopped = !done.Wait(TimeSpan.FromMinutes(2));
            Assert.False(uiThreadStopped, "The UI thread stopped responding.");
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure is TargetInvocationException t ? t.InnerException : failure).Throw();
        }

        static bool uiThreadStopped;
        static Thread uiThread;

        public void Dispose()
        {
            timer.Dispose();
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(Dir, true);
        }

        public AddIn Expect(params object[] dialogAnswers)
        {
            foreach (object answer in dialogAnswers)
                answers.Enqueue(answer);
            return this;
        }

        public int PendingAnswers => answers.Count;

        /// <summary>
        /// Answers each modal dialog once, without opening another inside the tick, so that the timer
        /// goes on answering. A modal dialog with no answer queued is closed with every other modal
        /// dialog, and the test fails with its text.
        /// </summary>
        void Answer(object sender, EventArgs e)
        {
            foreach (Form form in new ArrayList(System.Windows.Forms.Application.OpenForms))
            {
                if (!form.Visible || !form.Modal || answered.Contains(form))
                    continue;
                answered.Add(form);
                object owner = Field(form, "owner");
                string text = Field(form, "msgbox_text") as string;
                if (answers.Count == 0 || !(form is MxImportForm || text != null || owner is CommonDialog))
                {
                    unanswered.Add(text ?? TextOf(form));
                    foreach (Form open in new ArrayList(System.Windows.Forms.Application.OpenForms))
                        if (open.Modal)
                            open.DialogResult = DialogResult.Cancel;
                    return;
                }
                if (form is MxImportForm importForm)
                {
                    var script = (Action<MxImportForm>)answers.Dequeue();
                    var once = new Timer { Interval = 1 };
                    once.Tick += (s, a) => { once.Dispose(); script(importForm); importForm.Close(); };
                    once.Start();
                }
                else if (text != null)
                {
                    Messages.Add(text);
                    form.DialogResult = (DialogResult)answers.Dequeue();
                }
                else
                {
                    object answer = answers.Dequeue();
                    if (answer is DialogResult result)
                        form.DialogResult = result;
                    else if (owner is FolderBrowserDialog folderDialog)
                    {
                        folderDialog.SelectedPath = (string)answer;
                        form.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Without Mono's saved settings the dialog may show its virtual Desktop folder,
                        // whose real folder need not exist; the answer is a full path, so that folder
                        // is not checked. Open runs after the tick, since it may show a message box.
                        ((FileDialog)owner).CheckPathExists = false;
                        ((Control)Field(owner, "fileNameComboBox")).Text = (string)answer;
                        form.BeginInvoke((Action)(() => Call(owner, "OnClickOpenSaveButton", null, EventArgs.Empty)));
                    }
                }
            }
        }

        static string TextOf(Control control) =>
            string.Join(" ", new[] { control.Text }.Concat(control.Controls.Cast<Control>().Select(TextOf)).Where(t => t.Length > 0));

        /// <summary>A model file written by the writer into the session's folder.</summary>
        public string Write(MxFileWriter writer, string name = "model.fil")
        {
            string path = Path.Combine(Dir, name);
            writer.Save(path);
            return path;
        }

        /// <summary>The import dialog as Commands.MxImport makes it, shown but not modal.</summary>
        public MxImportForm OpenDialog()
        {
            Assert.True(Gio.Initialize());
            var reader = new MxReader { BuildTarget = MxBuildTarget.Native, KeepDataInMemory = Gio.KeepDataInMemory, SkipNullTriangles = Gio.SkipNullTriangles };
            var form = new MxImportForm(reader, new MxImport());
            form.Show();
            return form;
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
                if (type.GetField(name, Any) is FieldInfo field)
                    return field.GetValue(target);
            return null;
        }

        public static T Control<T>(object form, string name) => (T)Field(form, name);

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            while (type.GetMethod(method, Any) == null)
                type = type.BaseType;
            return type.GetMethod(method, Any).Invoke(target, args);
        }

        /// <summary>Clicks a button or menu item of the dialog through its own handler.</summary>
        public static void Click(MxImportForm form, string handler) => Call(form, handler, form, EventArgs.Empty);

        public CivilDatabase Civil => CivilDatabase.Of(HostApplicationServices.WorkingDatabase);
    }
}
