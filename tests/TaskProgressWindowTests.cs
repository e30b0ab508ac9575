/*
 * Shows frmTaskProgressWindow on the UI thread of WinFormsFixture and binds it to a
 * DataProgressViewModel with SetContext. It checks that each Write method copies the view model's
 * figures into the named labels, bars and combo box. It then clicks the buttons through the
 * fixture and records which TaskProgressWindow events they raise. Every control access goes
 * through ui.OnUi, because WinForms controls belong to the thread that created them.
 */
using Bridenia.FW.AsynTask.ViewModel;
using Bridenia.FW.AsynTaskWin.View;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel with each other.
    /// </summary>
    [Collection("Windows Forms")]
    public class TaskProgressWindowTests
    {
        private readonly WinFormsFixture ui;

        public TaskProgressWindowTests(WinFormsFixture ui)
        {
            this.ui = ui;
        }

        [Fact]
        public void ShowsTheDataProgress_ButtonsRaiseTheirEvents_AndClosingCancels()
        {
            var start = new DateTime(2026, 3, 1, 9, 0, 0);
            var data = new DataProgressViewModel("Job");
            data.DataTask.ItemMax = 4;
            data.DataSubTask.ItemMax = 2;
            var raised = new List<string>();
            // The form is created, subscribed and shown on the UI thread, then returned for use
            // below.
            var form = ui.OnUi(() =>
            {
                var f = new frmTaskProgressWindow();
                f.TaskProgressWindow.StartTask += (s, e) => raised.Add("Start");
                f.TaskProgressWindow.PauseTask += (s, e) => raised.Add("Pause");
                f.TaskProgressWindow.CancelTask += (s, e) => raised.Add("Cancel");
                f.TaskProgressWindow.CloseTask += (s, e) => raised.Add("Close");
                f.TaskProgressWindow.SetContext(data);
                f.Show();
                return f;
            });
            Func<string, string> text = name => WinFormsFixture.Get<Control>(form, name).Text;
            Func<string, ProgressBar> bar = name => WinFormsFixture.Get<ProgressBar>(form, name);

            ui.OnUi(() =>
            {
                Assert.Equal("Job", text("lblTaskName"));
                Assert.Equal(4, bar("prgTask").Maximum);
                // Before any start, Start is enabled and Pause is disabled.
                Assert.True(WinFormsFixture.Get<Button>(form, "btnStart").Enabled);
                Assert.False(WinFormsFixture.Get<Button>(form, "btnPause").Enabled);

                data.DataTask.ItemName = "second";
                data.DataTask.CurrentItem = 2;
                data.DataTask.SetDateStartItem(2, start);
                // The Write methods read the current figures from data, and item 2 of 4 gives 50
                // percent.
                form.TaskProgressWindow.WriteTaskProgressStart(2, data);
                Assert.Equal("second", text("lblTaskItemName"));
                Assert.Equal(2, bar("prgTask").Value);
                Assert.Equal("2/4", text("lblTaskNumberOfTotal"));
                Assert.Equal("50%", text("lblTaskPercentage"));
                Assert.Equal("Item: 2, Start: 2026-03-01 09:00:00", text("lblTaskTimeStart"));

                // 9 is clamped to ItemMax 4, so the bar ends full.
                data.DataTask.CurrentItem = 9;
                data.DataTask.SetDateEndItem(2, start.AddSeconds(3));
                form.TaskProgressWindow.WriteTaskProgressEnd(2, data);
                Assert.Equal(4, bar("prgTask").Value);
                // The end write shows the item's total time of 3 seconds and adds one entry to the
                // time list.
                Assert.Equal("Item: 2, Total time: 00:00:03", text("lblTaskTime"));
                Assert.Single(WinFormsFixture.Get<ComboBox>(form, "cmbTaskTime").Items);

                data.DataSubTask.ItemMax = 5;
                // The config write carries the new maximum of 5 to the sub-task bar, and item 1 of
                // 5 then gives 20 percent.
                form.TaskProgressWindow.WriteSubTaskProgressConfig(data);
                data.DataSubTask.CurrentItem = 1;
                form.TaskProgressWindow.WriteSubTaskProgressStart(1, data);
                Assert.Equal(5, bar("prgSubTask").Maximum);
                Assert.Equal(1, bar("prgSubTask").Value);
                Assert.Equal("1/5", text("lblSubTaskNumberOfTotal"));
                Assert.Equal("20%", text("lblSubTaskPercentage"));
            });

            // Clicking Start raises StartTask and enables Pause.
            ui.Click(form, "btnStart");
            Assert.True(ui.OnUi(() => WinFormsFixture.Get<Button>(form, "btnPause").Enabled));
            ui.Click(form, "btnPause");
            ui.Click(form, "btnCancel");
            // After Cancel the Cancel button is disabled.
            Assert.False(ui.OnUi(() => WinFormsFixture.Get<Button>(form, "btnCancel").Enabled));
            ui.Click(form, "btnClose");

            // Clicking Close leads to the form being disposed, and this waits for that.
            ui.WaitFor(() => form.IsDisposed, 10);
            // The form closes itself on CloseTask before later handlers run, and closing cancels.
            Assert.Equal(new[] { "Start", "Pause", "Cancel", "Cancel", "Close" }, raised);
        }
    }
}
