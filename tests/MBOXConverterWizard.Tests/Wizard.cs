/*
 * Opens the program's main window and reaches its private fields, properties and methods through
 * reflection, so the tests can drive the window directly. The static constructor runs before any
 * helper is used; it puts the stubs/bin folder first on PATH. CloseDialogs pumps Windows messages
 * while a timer finds and closes message boxes, collecting their texts. The assembly attribute
 * turns off parallel test runs, because PATH and Application.OpenForms are shared by the whole
 * process and parallel tests would see each other's boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MBOXConverterWizard;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MBOXConverterWizard.Tests
{
    /// <summary>Opens the program's window and reaches its members as the program joins them.</summary>
    internal static class Wizard
    {
        /// <summary>
        /// Public and non-public members, both instance and static, so private fields of the form
        /// can be reached.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static MainWindow Open()
        {
            MainWindow window = new MainWindow();
            // DoEvents runs the messages queued by Show, so the window has finished loading before
            // a test reads it.
            window.Show();
            Application.DoEvents();
            return window;
        }

        public static T Get<T>(object target, string name)
        {
            // A field is tried first and a property second. A name that is neither makes
            // GetProperty return null, and the call then fails with a NullReferenceException.
            FieldInfo field = target.GetType().GetField(name, Members);
            return (T)(field != null ? field.GetValue(target) : target.GetType().GetProperty(name, Members).GetValue(target));
        }

        public static void Set(object target, string name, object value)
        {
            // Only fields can be written this way, not properties.
            target.GetType().GetField(name, Members).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                // The method is looked up by name alone, so an overloaded name raises
                // AmbiguousMatchException.
                return target.GetType().GetMethod(name, Members).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // The inner exception is rethrown so tests see the program's own exception and not
                // the reflection wrapper.
                throw ex.InnerException;
            }
        }

        static Wizard()
        {
            // As the start command does: the text viewer stand-in first on PATH.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up one parent folder at a time from the test binaries' folder until it finds
            // one that contains stubs/bin.
            while (!Directory.Exists(Path.Combine(folder, "stubs", "bin")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Prepending the folder means any program started by name is found there before the
            // rest of PATH is searched.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(folder, "stubs", "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// Runs action, closing each message box that opens (on any thread) after handing its text to
        /// onBox, until done says so (at most 60 s); returns the texts.
        /// </summary>
        public static List<string> CloseDialogs(Action action, Func<List<string>, bool> done = null, Action<string> onBox = null)
        {
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread only while messages are pumped. That
            // happens during DoEvents below, or while a modal box runs its own message loop inside
            // action.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The forms are copied into a list first, because closing a form changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form form in new List<Form>(CollectionOf(Application.OpenForms)))
                    {
                        // Forms are matched by type name. A box that already has a Tag has been
                        // handled, which stops a box that is still closing from being counted
                        // twice.
                        if (form.GetType().Name.Contains("MessageBox") && !form.IsDisposed && form.Visible && form.Tag == null)
                        {
                            form.Tag = texts;
                            texts.Add(MessageText(form));
                            onBox?.Invoke(texts[texts.Count - 1]);
                            // A box created on another thread is closed through BeginInvoke on
                            // that thread.
                            if (form.InvokeRequired) form.BeginInvoke(new MethodInvoker(form.Close)); else form.Close();
                        }
                    }
                };
                timer.Start();
                action();
                DateTime end = DateTime.Now.AddSeconds(60);
                // Without done there is no wait. With done, for example t => t.Count >= 2,
                // messages are pumped every 20 ms until two texts have been collected or 60 s have
                // passed.
                while (done != null && !done(texts) && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
            }
            return texts;
        }

        public static string NewFolder()
        {
            // Each call makes a new, empty folder under the temp path, named with the GUID as 32
            // hex digits. Nothing here deletes it.
            string folder = Path.Combine(Path.GetTempPath(), "mboxwizard-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The Windows form of a path, as the program keeps it.</summary>
        public static string WindowsPath(string path)
        {
            // Only forward slashes are replaced; existing backslashes are left as they are.
            return path.Replace('/', '\\');
        }

        /// <summary>
        /// Turns the non-generic FormCollection into a typed sequence so it can be copied into a
        /// List&lt;Form&gt;.
        /// </summary>
        private static IEnumerable<Form> CollectionOf(FormCollection forms)
        {
            foreach (Form form in forms)
            {
                yield return form;
            }
        }

        private static string MessageText(Form box)
        {
            foreach (FieldInfo field in box.GetType().GetFields(Members))
            {
                // Takes the first string field whose name contains "text" in any letter case, and
                // falls back to the form's Text when there is none.
                if (field.FieldType == typeof(string) && field.Name.ToLower().Contains("text"))
                {
                    return (string)field.GetValue(box);
                }
            }
            return box.Text;
        }
    }
}
