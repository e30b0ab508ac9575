using Bridenia.FW.AsynTask.WinTest;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    /// <summary>
    /// Runs frmMain, as Program.Main does, on a UI thread of its own for the tests of the
    /// Windows Forms collection; at the end the toolbar's Cerrar must end it.
    /// </summary>
    public sealed class WinFormsFixture : IDisposable
    {
        private readonly Thread m_thread;

        public WinFormsFixture()
        {
            var shown = new ManualResetEventSlim();
            m_thread = new Thread(() =>
            {
                Main = new frmMain();
                Main.Shown += (s, e) => shown.Set();
                Application.Run(Main);
            });
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.IsBackground = true;
            m_thread.Start();
            Assert.True(shown.Wait(30000), "frmMain was not shown");
        }

        public frmMain Main { get; private set; }

        public static T Get<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public T OnUi<T>(Func<T> function)
        {
            return (T)Main.Invoke(function);
        }

        public void OnUi(Action action)
        {
            Main.Invoke(action);
        }

        public ToolStripItem ToolbarItem(string name)
        {
            return Get<ToolStrip>(Main, "tsMain").Items[name];
        }

        /// <summary>
        /// Raises the toolbar's ItemClicked, as a mouse click does: under Mono PerformClick
        /// raises only the item's own Click.
        /// </summary>
        public void Click(string toolbarItem)
        {
            OnUi(() => typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<ToolStrip>(Main, "tsMain"), new object[] { new ToolStripItemClickedEventArgs(ToolbarItem(toolbarItem)) }));
        }

        public void Click(Control parent, string button)
        {
            OnUi(() => Get<Button>(parent, button).PerformClick());
        }

        public string Text(Control parent, string name)
        {
            return OnUi(() => Get<Control>(parent, name).Text);
        }

        public void WaitFor(Func<bool> condition, int seconds = 90)
        {
            TestHelper.WaitFor(() => OnUi(condition), seconds);
        }

        /// <summary>
        /// Waits for an open form that matches, such as a progress window or the message box that
        /// ends a job, whose caption is the task name.
        /// </summary>
        public Form WaitForForm(Func<Form, bool> match, int seconds = 90)
        {
            Form form = null;
            WaitFor(() => (form = Application.OpenForms.Cast<Form>().FirstOrDefault(match)) != null, seconds);
            return form;
        }

        public void CloseMessageBox(string caption, int seconds = 90)
        {
            var box = WaitForForm(f => f.Text == caption && f != Main, seconds);
            OnUi(() => box.Close());
            WaitFor(() => !Application.OpenForms.Cast<Form>().Contains(box));
        }

        public void Dispose()
        {
            Click("tsbClose");
            Assert.True(m_thread.Join(20000), "Cerrar did not end the program");
        }
    }

    [CollectionDefinition("Windows Forms")]
    public class WinFormsCollection : ICollectionFixture<WinFormsFixture>
    {
    }
}
