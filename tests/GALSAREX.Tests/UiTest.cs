using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALSAREX.Tests
{
    /// <summary>
    /// Each test runs in a new working folder, where Setup's .\PGM lies, with the user's
    /// SOFTWARE\GALSAREX_SOFT key set aside; both are put back afterwards.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        private const string Key = "SOFTWARE\\GALSAREX_SOFT";
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly string work = Path.Combine(Path.GetTempPath(), "galsarex-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, List<object[]>> savedValues = new Dictionary<string, List<object[]>>();

        protected UiTest()
        {
            Walk(Key, (path, key) =>
            {
                List<object[]> values = new List<object[]>();
                foreach (string name in key.GetValueNames())
                    values.Add(new object[] { name, key.GetValue(name), key.GetValueKind(name) });
                savedValues[path] = values;
            });
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            Directory.CreateDirectory(Path.Combine(work, "PGM"));
            Environment.CurrentDirectory = work;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(work, true);
            // Mono saves a changed key some seconds later, or at exit: saved now, a deleted key
            // stays deleted.
            Walk(Key, (path, key) => key.Flush());
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            foreach (KeyValuePair<string, List<object[]>> key in savedValues)
            {
                using (RegistryKey created = Registry.CurrentUser.CreateSubKey(key.Key))
                {
                    foreach (object[] value in key.Value)
                        created.SetValue((string)value[0], value[1], (RegistryValueKind)value[2]);
                }
            }
        }

        private static void Walk(string path, Action<string, RegistryKey> visit)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
            {
                if (key == null)
                    return;
                visit(path, key);
                foreach (string sub in key.GetSubKeyNames())
                    Walk(path + "\\" + sub, visit);
            }
        }

        protected static object RegistryValue(string key, string name)
        {
            using (RegistryKey opened = Registry.CurrentUser.OpenSubKey("SOFTWARE\\GALSAREX_SOFT\\" + key))
                return opened == null ? null : opened.GetValue(name);
        }

        protected string DataFile(string name)
        {
            return Path.Combine(work, "PGM", name);
        }

        protected static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Clicks a button that opens a modal screen: the click waits until this step has ended.
        /// </summary>
        protected static void Open(Form form, string button)
        {
            form.BeginInvoke(new MethodInvoker(Field<Button>(form, button).PerformClick));
        }

        protected static void Press(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
        }

        protected static void ClickColumn(Form form, int column)
        {
            ListView list = Field<ListView>(form, "listView1");
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { new ColumnClickEventArgs(column) });
        }

        /// <summary>
        /// The texts of one column of the form's list, top row first.
        /// </summary>
        protected static string[] Column(Form form, int column)
        {
            ListView list = Field<ListView>(form, "listView1");
            string[] texts = new string[list.Items.Count];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = list.Items[i].SubItems[column].Text;
            return texts;
        }

        protected static void EnterLicense(string license)
        {
            Drive(() => { using (Setup setup = new Setup()) setup.ShowDialog(); },
                On<Setup>(setup =>
                {
                    Field<TextBox>(setup, "textBox1").Text = license;
                    Press(setup, "button1");
                }));
        }

        protected class Step
        {
            public Type Type;
            public Action<Form> Act;
        }

        protected static Step On<T>(Action<T> act) where T : Form
        {
            return new Step { Type = typeof(T), Act = form => act((T)form) };
        }

        /// <summary>
        /// Runs start, which shows a form, and runs each step in turn on the topmost visible form
        /// once that form is of the step's type and another than the one the step before ran on.
        /// A failure, or 20 seconds passing, closes every form and fails the test.
        /// </summary>
        protected static void Drive(Action start, params Step[] steps)
        {
            int next = 0;
            Form last = null;
            Exception failure = null;
            DateTime end = DateTime.Now.AddSeconds(20);
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form top = null;
                foreach (Form form in Application.OpenForms)
                    if (form.Visible)
                        top = form;
                // After a failure the forms are closed one a tick, the topmost first, so that
                // each modal loop ends before the form under it closes.
                if (failure != null)
                {
                    if (top != null)
                        top.Close();
                    return;
                }
                try
                {
                    if (DateTime.Now > end)
                        throw new TimeoutException("waiting for step " + next + ", top form " + top);
                    if (top == null || top == last || next == steps.Length || !steps[next].Type.IsInstanceOfType(top))
                        return;
                    last = top;
                    steps[next++].Act(top);
                }
                catch (Exception e)
                {
                    failure = e;
                }
            };
            timer.Start();
            try
            {
                start();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            Assert.Equal(steps.Length, next);
        }
    }
}
