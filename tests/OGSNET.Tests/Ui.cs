using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OGSNET.Tests
{
    /// <summary>
    /// Runs test code on one Windows Forms thread, as the program runs, with bin/ as the current
    /// folder (MainForm loads "plugins" from there) and a fresh application-data folder. Message
    /// boxes are answered with OK and their texts kept in Messages; a dialog of a given type can
    /// be driven by OnDialog.
    /// </summary>
    public static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static readonly Dictionary<Type, Action<Form>> dialogs = new Dictionary<Type, Action<Form>>();
        private static Exception dialogError;

        static Ui()
        {
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                foreach (var action in work.GetConsumingEnumerable())
                    action();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static string ProgramFolder
        {
            get { return Path.GetDirectoryName(typeof(Ui).Assembly.Location); }
        }

        /// <summary>Runs the action on the UI thread in a clean state and waits for it.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    Environment.CurrentDirectory = ProgramFolder;
                    var home = Path.Combine(Path.GetTempPath(), "ogsnet-tests-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(home);
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
                    CommandLineOption.GetInstance().PluginDebug = false;
                    Messages.Clear();
                    dialogs.Clear();
                    dialogError = null;
                    action();
                    if (dialogError != null)
                        throw dialogError;
                }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                    done.Set();
                }
            });
            done.Wait();
            if (error != null)
                throw new TargetInvocationException(error);
        }

        /// <summary>Pumps messages until the condition holds; false after the time-out.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void OnDialog<T>(Action<T> drive) where T : Form
        {
            dialogs[typeof(T)] = form => drive((T)form);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = DialogResult.OK;
                }
                else if (dialogs.ContainsKey(form.GetType()) && form.Visible)
                {
                    var drive = dialogs[form.GetType()];
                    dialogs.Remove(form.GetType());
                    // not inside Tick, so that message boxes that it opens are answered too
                    form.BeginInvoke((Action)(() =>
                    {
                        try { drive(form); }
                        catch (Exception e) { dialogError = e; form.Close(); }
                    }));
                }
            }
        }
    }
}
