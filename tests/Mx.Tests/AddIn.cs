using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "mx-addin-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Output = new StringWriter();
        /// <summary>The text of each message box answered.</summary>
        public readonly List<string> Messages = new List<string>();
        readonly Queue<object> answers = new Queue<object>();
        readonly HashSet<Form> answered = new HashSet<Form>();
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
        /// system does not survive windows made on the test runner's changing threads.
        /// </summary>
        public static void Run(Action<AddIn> body)
        {
            if (uiThread == null)
            {
                uiThread = new Thread(() => { foreach (Action work in uiWork.GetConsumingEnumerable()) work(); }) { IsBackground = true };
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Start();
            }
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                uiWork.Add(() =>
                {
                    try
                    {
                        using (var addIn = new AddIn())
                            body(addIn);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure is TargetInvocationException t ? t.InnerException : failure).Throw();
        }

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

        void Answer(object sender, EventArgs e)
        {
            foreach (Form form in new ArrayList(System.Windows.Forms.Application.OpenForms))
            {
                if (!form.Visible || answered.Contains(form) || answers.Count == 0)
                    continue;
                object owner = Field(form, "owner");
                if (form is MxImportForm importForm && form.Modal)
                {
                    answered.Add(form);
                    var script = (Action<MxImportForm>)answers.Dequeue();
                    var once = new Timer { Interval = 1 };
                    once.Tick += (s, a) => { once.Dispose(); script(importForm); importForm.Close(); };
                    once.Start();
                }
                else if (form.Modal && Field(form, "msgbox_text") is string text)
                {
                    answered.Add(form);
                    Messages.Add(text);
                    form.DialogResult = (DialogResult)answers.Dequeue();
                }
                else if (form.Modal && owner is CommonDialog)
                {
                    answered.Add(form);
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
                        ((Control)Field(owner, "fileNameComboBox")).Text = (string)answer;
                        Call(owner, "OnClickOpenSaveButton", null, EventArgs.Empty);
                    }
                }
            }
        }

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
