/*
 * Drives the running Windows Forms program through the shared WinFormsFixture, clicking buttons by
 * control name and reading labels, lists and bars back through ui.OnUi. Tests 1 and 2 open a
 * separate progress window, Test 3 uses the panel on the main form, and Tests 4 and 5 run straight
 * from the toolbar. Each test waits for the message box its run shows, then checks the final
 * state, including task statuses held by MainTestViewModel.GetInstance(), which outlives each
 * test.
 */
using Bridenia.FW.AsynTask.WinTest.ViewModel;
using Bridenia.FW.AsynTaskWin.View;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    /// <summary>
    /// The collection gives all these tests one fixture and stops xUnit from running them in
    /// parallel, because they share one main form.
    /// </summary>
    [Collection("Windows Forms")]
    public class WinFormsProgramTests
    {
        private readonly WinFormsFixture ui;

        public WinFormsProgramTests(WinFormsFixture ui)
        {
            this.ui = ui;
        }

        private string[] ListItems(string name)
        {
            return ui.OnUi(() => WinFormsFixture.Get<ListBox>(ui.Main, name).Items.Cast<object>().Select(i => i.ToString()).ToArray());
        }

        /// <summary>
        /// The toolbar item stays disabled while its window is open. CloseProgressWindow waits for
        /// the window to be disposed and the item re-enabled, so the next test starts from the same
        /// state.
        /// </summary>
        private frmTaskProgressWindow OpenProgressWindow(string toolbarItem)
        {
            ui.Click(toolbarItem);
            Assert.False(ui.OnUi(() => ui.ToolbarItem(toolbarItem).Enabled));
            return (frmTaskProgressWindow)ui.WaitForForm(f => f is frmTaskProgressWindow, 10);
        }

        private void CloseProgressWindow(frmTaskProgressWindow window, string toolbarItem)
        {
            ui.Click(window, "btnClose");
            ui.WaitFor(() => window.IsDisposed && ui.ToolbarItem(toolbarItem).Enabled, 10);
        }

        [Fact]
        public void Test1_RunsFilesWithSubJobsInItsWindow_CancelAndCerrar()
        {
            var window = OpenProgressWindow("tsbTest1");
            ui.Click(window, "btnStart");
            ui.WaitFor(() => WinFormsFixture.Get<Label>(window, "lblTaskNumberOfTotal").Text == "2/12");

            Assert.Equal("Test1", ui.Text(window, "lblTaskName"));
            Assert.Equal("Task1Service.DoTaskAsync - A20100201.txt", ui.Text(window, "lblTaskItemName"));
            // 2 of 12 files is 16.67 percent, and the label shows 16%, so the fraction is dropped.
            Assert.Equal("16%", ui.Text(window, "lblTaskPercentage"));
            // The expected text is exactly 28 characters long, so the characters after it, which
            // change as time passes, are not compared.
            Assert.Equal("Item: 1, Total time: 00:00:0", ui.Text(window, "lblTaskTime").Substring(0, 28));
            Assert.Equal(new[] { 12, 2 }, ui.OnUi(() =>
            {
                var bar = WinFormsFixture.Get<ProgressBar>(window, "prgTask");
                return new[] { bar.Maximum, bar.Value };
            }));
            Assert.Equal(5, ui.OnUi(() => WinFormsFixture.Get<ProgressBar>(window, "prgSubTask").Maximum));
            Assert.StartsWith("Task1Service.SubDoTaskAsync - ", ui.Text(window, "lblSubTaskItemName"));
            Assert.Contains("Task1 - End: A20100101.txt", ui.Text(ui.Main, "txtTest1"));

            ui.Click(window, "btnCancel");
            ui.CloseMessageBox("Test1");
            Assert.Equal(TaskStatus.Canceled, MainTestViewModel.GetInstance().ViewModel1.DataProgress.Status);
            // Cancelling leaves lstTest1 empty, even though txtTest1 above has already logged the
            // end of the first file.
            Assert.Empty(ListItems("lstTest1"));
            CloseProgressWindow(window, "tsbTest1");
        }

        [Fact]
        public void Test2_RunsFiveDatesWithANewSubJobEach()
        {
            var window = OpenProgressWindow("tsbTest2");
            ui.Click(window, "btnStart");
            // Test2 and Test4 pass 120 to CloseMessageBox, while the other tests rely on its
            // default.
            ui.CloseMessageBox("Test2", 120);

            var items = ListItems("lstTest2");
            Assert.Equal(5, items.Length);
            Assert.StartsWith("Date process: ", items[4]);
            // Index 4 is the fifth and last date, and cmbTaskTime below holds one entry per date.
            Assert.EndsWith("Result: 4", items[4]);
            Assert.Equal("5/5", ui.Text(window, "lblTaskNumberOfTotal"));
            Assert.Equal("5/5", ui.Text(window, "lblSubTaskNumberOfTotal"));
            Assert.Equal(5, ui.OnUi(() => WinFormsFixture.Get<ComboBox>(window, "cmbTaskTime").Items.Count));
            CloseProgressWindow(window, "tsbTest2");
        }

        [Fact]
        public void Test3_RunsAtOnceInThePanel_PausaContinuar_ThenIniciarAndCerrar()
        {
            var panel = WinFormsFixture.Get<TaskProgressWindow>(ui.Main, "taskProgress3");
            ui.Click("tsbTest3");
            // Test3 starts at once, with no btnStart click, so the test waits for at least three
            // finished items before pausing.
            ui.WaitFor(() => MainTestViewModel.GetInstance().ViewModel3.DataProgress.DataTask.CurrentItem >= 3);

            ui.Click(panel, "btnPause");
            // The first second lets the pause take hold. The label must then stay the same for two
            // more seconds, and the second btnPause click resumes the run.
            Thread.Sleep(1000);
            string whilePaused = ui.Text(panel, "lblTaskNumberOfTotal");
            Thread.Sleep(2000);
            Assert.Equal(whilePaused, ui.Text(panel, "lblTaskNumberOfTotal"));
            ui.Click(panel, "btnPause");
            ui.CloseMessageBox("Test3");

            Assert.Equal(130, ListItems("lstTest3").Length);
            Assert.Equal("130/130", ui.Text(panel, "lblTaskNumberOfTotal"));
            Assert.Equal("100%", ui.Text(panel, "lblTaskPercentage"));

            // btnStart begins a new run in the same panel, and btnClose during that run cancels
            // it, which the status check confirms.
            ui.Click(panel, "btnStart");
            ui.WaitFor(() => MainTestViewModel.GetInstance().ViewModel3.DataProgress.DataTask.CurrentItem >= 2);
            ui.Click(panel, "btnClose");
            ui.CloseMessageBox("Test3");
            Assert.Equal(TaskStatus.Canceled, MainTestViewModel.GetInstance().ViewModel3.DataProgress.Status);
        }

        [Fact]
        public void Test4_RebuildsTheTextOneCharacterAtATime()
        {
            ui.Click("tsbTest4");
            ui.CloseMessageBox("Test4", 120);

            Assert.Equal(new[] { "Test_Robin" }, ListItems("lstTest4"));
            var log = ui.Text(ui.Main, "txtTest4").Split('\n').Where(l => l.Length > 0).ToArray();
            // The ten-character text gives twenty lines, a start and an end line for each
            // character: the first for T, the last for n.
            Assert.Equal(20, log.Length);
            Assert.Equal("Task4 - Start: T", log[0]);
            Assert.Equal("Task4 - End: n", log[19]);
        }

        [Fact]
        public void Test5_FillsTheVioletBarThenTheList()
        {
            ui.Click("tsbTest5");
            ui.CloseMessageBox("Test5");

            // The list and the prgTask5 bar both end at 130, with the bar full at its maximum.
            Assert.Equal(130, ListItems("lstTest5").Length);
            Assert.Equal(new[] { 130, 130 }, ui.OnUi(() =>
            {
                var bar = WinFormsFixture.Get<ProgressBar>(ui.Main, "prgTask5");
                return new[] { bar.Maximum, bar.Value };
            }));
        }
    }
}
