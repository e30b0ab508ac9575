/*
 * Shows the progress of a task and of an optional subtask, each with a bar, item name, "n of
 * total" text, percentage, start and total time, and a combo of per-item times. A host pushes
 * state from a DataProgressViewModel: ConfigureTask (or SetContext) first, then
 * WriteTaskProgressConfig, a Start/End pair per item, and the Completed methods. Each of these
 * reads from the view model and writes into the controls. Button clicks raise the four events for
 * the host and switch the buttons' Enabled states locally. The two Move helpers clamp bar values
 * into range.
 */
using Bridenia.FW.AsynTask.ViewModel;
using System;
using System.Windows.Forms;

namespace Bridenia.FW.AsynTaskWin.View
{
    public partial class TaskProgressWindow : UserControl
    {
        /// <summary>
        /// The handlers are invoked directly from the click methods, so they run before the click
        /// method goes on to its next lines.
        /// </summary>
        public event EventHandler<EventArgs> StartTask;
        public event EventHandler<EventArgs> PauseTask;
        public event EventHandler<EventArgs> CancelTask;
        public event EventHandler<EventArgs> CloseTask;
        

        /// <summary>
        /// Set in this class only by ConfigureTask, from dataP.Id; the events pass this control as
        /// sender, so a handler can read it there.
        /// </summary>
        private string m_Id;
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public TaskProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both combos are cleared first, even when dataP is null, so per-item times from an
        /// earlier run disappear. With a null dataP, only the task start and total labels below are
        /// reset. When IsSubTaskActive is false, the subtask panel is hidden and its controls are
        /// left as they were.
        /// </summary>
        public void ConfigureTask(DataProgressViewModel dataP)
        {
            cmbTaskTime.DataSource = null;
            cmbSubTaskTime.DataSource = null;

            if (dataP != null)
            {
                Id = dataP.Id;

                lblTaskName.Text = dataP.DataTask.Name;
                lblTaskItemName.Text = dataP.DataTask.ItemName;
                lblTaskNumberOfTotal.Text = dataP.DataTask.NumberOfTotal;
                lblTaskPercentage.Text = dataP.DataTask.PercentageText;
                if (dataP.DataTask.IsIndeterminate)
                {
                    this.prgTask.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    this.prgTask.Style = ProgressBarStyle.Continuous;
                }
                // The bar is set back to 0 after the new range is applied; Minimum 0 matches the
                // lower bound that MoveTaskProgressBar uses.
                this.prgTask.Minimum = 0;
                this.prgTask.Maximum = dataP.DataTask.ItemMax;
                MoveTaskProgressBar(0);

                this.pnlSubTaskTitle.Visible = dataP.IsSubTaskActive;
                if (dataP.IsSubTaskActive)
                {
                    lblSubTaskName.Text = dataP.DataSubTask.Name;
                    lblSubTaskItemName.Text = dataP.DataSubTask.ItemName;
                    lblSubTaskNumberOfTotal.Text = dataP.DataSubTask.NumberOfTotal;
                    lblSubTaskPercentage.Text = dataP.DataSubTask.PercentageText;
                    lblSubTaskTimeStart.Text = string.Format("Start: {0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    lblSubTaskTime.Text = "Total time: 00:00:00";
                    if (dataP.DataSubTask.IsIndeterminate)
                    {
                        this.prgSubTask.Style = ProgressBarStyle.Marquee;
                    }
                    else
                    {
                        this.prgSubTask.Style = ProgressBarStyle.Continuous;
                    }
                    this.prgSubTask.Minimum = 0;
                    this.prgSubTask.Maximum = dataP.DataSubTask.ItemMax;
                    MoveSubTaskProgressBar(0);
                }

                // Start is enabled from IsNotBusy, and Pause and Cancel from IsBusy, so the
                // buttons reflect a task that may already be running.
                btnStart.Enabled = dataP.IsNotBusy;
                btnPause.Enabled = dataP.IsBusy;
                btnCancel.Enabled = dataP.IsBusy;

                this.btnPause.Text = dataP.PauseText;
            }

            // Runs for a null dataP as well, stamping the current local clock time rather than a
            // time from the view model.
            lblTaskTimeStart.Text = string.Format("Start: {0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            lblTaskTime.Text = "Total time: 00:00:00";

        }
            
        /// <summary>
        /// Raises CancelTask without touching the buttons, unlike btnCancel_Click, which also
        /// resets them.
        /// </summary>
        public void OnCancel()
        {
            if(CancelTask != null)
                CancelTask(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaces the subtask labels with the view model's formatted start and total times;
        /// unlike WriteTaskCompleted, no buttons change.
        /// </summary>
        public void WriteSubTaskCompleted(DataProgressViewModel dataP)
        {
            if (dataP != null)
            {
                lblSubTaskTimeStart.Text = dataP.DataSubTask.DateStartText;
                lblSubTaskTime.Text = dataP.DataSubTask.TotalTimeText;
            }
        }
        /// <summary>
        /// Prepares the subtask display for a new run: the bar is reset to 0, the percentage is
        /// forced to "0%" and the start is the current clock. The item name label and the time
        /// combo are not changed here.
        /// </summary>
        public void WriteSubTaskProgressConfig(DataProgressViewModel dataP)
        {
            if (dataP != null)
            {
                if (dataP.DataSubTask.IsIndeterminate)
                {
                    this.prgSubTask.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    this.prgSubTask.Style = ProgressBarStyle.Continuous;
                }
                this.prgSubTask.Minimum = 0;
                this.prgSubTask.Maximum = dataP.DataSubTask.ItemMax;
                MoveSubTaskProgressBar(0);

                lblSubTaskName.Text = dataP.DataSubTask.Name;
                lblSubTaskNumberOfTotal.Text = dataP.DataSubTask.NumberOfTotal;
                lblSubTaskPercentage.Text = "0%";
                lblSubTaskTimeStart.Text = string.Format("Start: {0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }

        }
        /// <summary>
        /// Called after an item finishes. The bar moves to CurrentItem, clamped to range, the total
        /// label shows that item's time, and the combo is rebound to the list of all item times.
        /// </summary>
        public void WriteSubTaskProgressEnd(int itemId, DataProgressViewModel dataP)
        {
            if (dataP != null)
            {
                MoveSubTaskProgressBar(dataP.DataSubTask.CurrentItem);
                lblSubTaskTime.Text = dataP.DataSubTask.GetTotalTimeItem(itemId);
                cmbSubTaskTime.DataSource = dataP.DataSubTask.GetTotalTimeAllItems();
            }
        }
        /// <summary>
        /// Called when an item begins; the labels are refreshed from the view model and the start
        /// label shows that item's start time.
        /// </summary>
        public void WriteSubTaskProgressStart(int itemId, DataProgressViewModel dataP)
        {
            if (dataP != null)
            {
                lblSubTaskItemName.Text = dataP.DataSubTask.ItemName;
                MoveSubTaskProgressBar(dataP.DataSubTask.CurrentItem);
                lblSubTaskNumberOfTotal.Text = dataP.DataSubTask.NumberOfTotal;
                lblSubTaskPercentage.Text = dataP.DataSubTask.PercentageText;
                lblSubTaskTimeStart.Text = dataP.DataSubTask.GetDateStartItem(itemId);
            }
        }

        /// <summary>
        /// The button reset runs even when dataP is null, so the control always returns to the
        /// startable state.
        /// </summary>
        public void WriteTaskCompleted(DataProgressViewModel dataP)
        {
            if (dataP != null)
            {
                lblTaskTimeStart.Text = dataP.DataTask.DateStartText;
                lblTaskTime.Text = dataP.DataTask.TotalTimeText;
                cmbTaskTime.DataSource = dataP.DataTask.GetTotalTimeAllItems();
            }
            this.btnStart.Enabled = true;
            this.btnPause.Enabled = false;
            this.btnCancel.Enabled = false;

        }

        /// <summary>
        /// Resets the task bar, counters and times for a new run, but not the task name, item name
        /// or buttons. The subtask is reset through WriteSubTaskProgressConfig only when it is
        /// active; otherwise its panel is hidden.
        /// </summary>
        public void WriteTaskProgressConfig(DataProgressViewModel dataP)
        {
            cmbTaskTime.DataSource = null;
            if (dataP != null)
            {
                if (dataP.DataTask.IsIndeterminate)
                {
                    this.prgTask.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    this.prgTask.Style = ProgressBarStyle.Continuous;
                }
                this.prgTask.Minimum = 0;
                this.prgTask.Maximum = dataP.DataTask.ItemMax;
                MoveTaskProgressBar(0);

                lblTaskNumberOfTotal.Text = dataP.DataTask.NumberOfTotal;
                lblTaskPercentage.Text = "0%";
                lblTaskTimeStart.Text = string.Format("Start: {0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                lblTaskTime.Text = "Total time: 00:00:00";
                this.pnlSubTaskTitle.Visible = dataP.IsSubTaskActive;
                if (dataP.IsSubTaskActive)
                {
                    WriteSubTaskProgressConfig(dataP);
                }
            }
        }

        /// <summary>
        /// Same steps as WriteSubTaskProgressEnd, applied to the task controls and dataP.DataTask.
        /// </summary>
        public void WriteTaskProgressEnd(int itemId, DataProgressViewModel dataP)
        {
            if (dataP != null)
            {
                MoveTaskProgressBar(dataP.DataTask.CurrentItem);
                lblTaskTime.Text = dataP.DataTask.GetTotalTimeItem(itemId);
                cmbTaskTime.DataSource = dataP.DataTask.GetTotalTimeAllItems();
            }
        }
        
        /// <summary>
        /// Same steps as WriteSubTaskProgressStart, applied to the task controls and
        /// dataP.DataTask.
        /// </summary>
        public void WriteTaskProgressStart(int itemId, DataProgressViewModel dataP)
        {
            if (dataP != null)
            {
                lblTaskItemName.Text = dataP.DataTask.ItemName;
                MoveTaskProgressBar(dataP.DataTask.CurrentItem); 
                lblTaskNumberOfTotal.Text = dataP.DataTask.NumberOfTotal;
                lblTaskPercentage.Text = dataP.DataTask.PercentageText;
                lblTaskTimeStart.Text = dataP.DataTask.GetDateStartItem(itemId);

            }
        }

        /// <summary>
        /// A null dataP is ignored entirely, so, unlike ConfigureTask(null), the combos and time
        /// labels keep their contents.
        /// </summary>
        public void SetContext(DataProgressViewModel dataP)
        {
            if (dataP == null)
            {
            }
            else
                ConfigureTask(dataP);
        }

        /// <summary>
        /// Start is disabled before the handlers run, and Pause and Cancel are enabled after they
        /// return, whatever the handlers did.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            this.btnStart.Enabled = false;
            if (StartTask != null)
                StartTask(this, EventArgs.Empty);
            this.btnPause.Enabled = true;
            btnCancel.Enabled = true;
        }

        /// <summary>
        /// The caption is changed after the first click and stays changed; this control keeps no
        /// paused flag of its own.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            if (PauseTask != null)
                PauseTask(this, EventArgs.Empty);
            this.btnPause.Text = "Pausa/Continue";
        }

        /// <summary>
        /// After the handlers, the buttons end in the same state that WriteTaskCompleted sets.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel();
            btnStart.Enabled = true;
            btnPause.Enabled = false;
            btnCancel.Enabled = false;
        }

        /// <summary>
        /// Only raises CloseTask; this control neither hides nor disposes itself.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (CloseTask != null)
                CloseTask(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clamps into 0..Maximum before assigning Value. For example, with Maximum 10, a value of
        /// 12 shows as 10 and a value of -3 shows as 0.
        /// </summary>
        private void MoveTaskProgressBar(int value)
        {
            if (value < 0)
                this.prgTask.Value = 0;
            else if (value > this.prgTask.Maximum)
                this.prgTask.Value = this.prgTask.Maximum;
            else
                this.prgTask.Value = value;
        }

        /// <summary>
        /// Same clamp as MoveTaskProgressBar, applied to the subtask bar and its own Maximum.
        /// </summary>
        private void MoveSubTaskProgressBar(int value)
        {
            if (value < 0)
                this.prgSubTask.Value = 0;
            else if (value > this.prgSubTask.Maximum)
                this.prgSubTask.Value = this.prgSubTask.Maximum;
            else
                this.prgSubTask.Value = value;
        }
    }
}
