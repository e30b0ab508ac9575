/*
 * Runs five asynchronous test tasks, each exposed by a view model from the single
 * MainTestViewModel instance, and shows their progress and results in this form. frmMain_Load
 * captures a scheduler for the UI thread and subscribes to the view model events and to the
 * embedded taskProgress3 control. Toolbar clicks initialize each test: tests 1 and 2 open a
 * separate progress window whose start, pause, cancel and close events are routed back to their
 * view model, while tests 3 to 5 start at once. Every view model event handler posts its work to
 * the UI scheduler and picks its target controls by comparing the sender with each view model.
 * Completion handlers store the result in the matching Model property, fill a list box and show a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

using Bridenia.FW.AsynTask.WinTest.ViewModel;
using Bridenia.FW.AsynTask.ViewModel;
using Bridenia.FW.AsynTask.TaskRun;
using Bridenia.FW.AsynTaskWin.View;
using Bridenia.FW.AsynTask.WinTest.Model;

namespace Bridenia.FW.AsynTask.WinTest
{
	public class frmMain : Form
	{
        #region Private Attributes

        /// <summary>
        /// The shared MainTestViewModel instance, set in frmMain_Load; it holds ViewModel1 to
        /// ViewModel5 and the Model1 to Model5 results that the handlers read and write.
        /// </summary>
        MainTestViewModel m_mainTestViewModel;

        /// <summary>
        /// Progress window for test 1, created on each Test 1 click and stays null until the first
        /// click, which is why the window event handlers check it for null before comparing
        /// senders.
        /// </summary>
        frmTaskProgressWindow m_frmTP1;
        /// <summary>
        /// Progress window for test 2, created on each Test 2 click; it starts out null like
        /// m_frmTP1 and is checked the same way.
        /// </summary>
        frmTaskProgressWindow m_frmTP2;

        /// <summary>
        /// Scheduler bound to the UI thread's synchronization context. It is assigned only in
        /// frmMain_Load, and every Task.Factory.StartNew in the handlers passes it so their bodies
        /// run on the UI thread and may touch controls.
        /// </summary>
        TaskScheduler m_scheduler = null;
        
        #endregion

        #region Controls

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbTest1;
        private System.Windows.Forms.ToolStripButton tsbTest2;
        private System.Windows.Forms.ToolStripButton tsbTest3;
        private System.Windows.Forms.ToolStripButton tsbTest4;
        private System.Windows.Forms.ToolStripButton tsbTest5;
        private System.Windows.Forms.ToolStripSeparator tsSeparator1;
        private System.Windows.Forms.ToolStripButton tsbParallel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox txtTest1;
        private System.Windows.Forms.ListBox lstTest1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RichTextBox txtTest3;
        private System.Windows.Forms.ListBox lstTest3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RichTextBox txtTest4;
        private System.Windows.Forms.ListBox lstTest4;
        private System.Windows.Forms.ToolStripSeparator tsSeparator2;
        private System.Windows.Forms.ToolStripButton tsbClose;
        /// <summary>
        /// Embedded progress control for test 3; it exists from InitializeComponent on, so handlers
        /// compare senders against it without a null check.
        /// </summary>
        private TaskProgressWindow taskProgress3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RichTextBox txtTest2;
        private System.Windows.Forms.ListBox lstTest2;
        private System.Windows.Forms.Panel panel5;
        /// <summary>
        /// Plain progress bar for test 5, which has no progress window; it is configured in the
        /// TaskStarted and TaskProgressConfig handlers and advanced in the TaskProgressStart and
        /// TaskProgressEnd handlers.
        /// </summary>
        private System.Windows.Forms.ProgressBar prgTask5;
        private System.Windows.Forms.ListBox lstTest5;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor Form1

        /// <summary>
        /// Only builds the controls; InitializeComponent also hooks Load, and all view model and
        /// control subscriptions wait until frmMain_Load.
        /// </summary>
        public frmMain()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			
			InitializeComponent();

		}
		
		#endregion

        #region Form1 Events
        
        #region frmMain_Load

        /// <summary>
        /// Subscribes the shared handlers to each view model and to taskProgress3. Every handler
        /// tells its sources apart by the sender, so one method serves several view models.
        /// Subscriptions are added once per Load and never removed in the code shown.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Must run on the UI thread, which Load does; the scheduler captured here is what lets
            // handlers raised on worker threads update controls safely through StartNew.
            m_scheduler = TaskScheduler.FromCurrentSynchronizationContext();

            //-------------------------
                
            m_mainTestViewModel = MainTestViewModel.GetInstance();
            
            // ViewModel1
            m_mainTestViewModel.ViewModel1.SubTaskCompleted += new EventHandler<TaskProgressChangedEventArgs>(MainTestViewModel_SubTaskCompleted);
            m_mainTestViewModel.ViewModel1.SubTaskProgressConfig += new EventHandler(MainTestViewModel_SubTaskProgressConfig);
            m_mainTestViewModel.ViewModel1.SubTaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<object>>(MainTestViewModel_SubTaskProgressEnd);
            m_mainTestViewModel.ViewModel1.SubTaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<object>>(MainTestViewModel_SubTaskProgressStart);

            // ViewModel1's completion goes to MainTestViewModel1_TaskCompleted, the handler for
            // List<Process1Model> results, which ViewModel3 and ViewModel5 also use.
            m_mainTestViewModel.ViewModel1.TaskCompleted += MainTestViewModel1_TaskCompleted;
            m_mainTestViewModel.ViewModel1.TaskProgressConfig += new EventHandler(MainTestViewModel_TaskProgressConfig);
            m_mainTestViewModel.ViewModel1.TaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressEnd);
            m_mainTestViewModel.ViewModel1.TaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressStart);
            m_mainTestViewModel.ViewModel1.TaskStarted += new EventHandler<EventArgs>(MainTestViewModel_TaskStarted);

            // ViewModel2
            m_mainTestViewModel.ViewModel2.SubTaskCompleted += new EventHandler<TaskProgressChangedEventArgs>(MainTestViewModel_SubTaskCompleted);
            m_mainTestViewModel.ViewModel2.SubTaskProgressConfig += new EventHandler(MainTestViewModel_SubTaskProgressConfig);
            m_mainTestViewModel.ViewModel2.SubTaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<object>>(MainTestViewModel_SubTaskProgressEnd);
            m_mainTestViewModel.ViewModel2.SubTaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<object>>(MainTestViewModel_SubTaskProgressStart);

            // ViewModel2 returns List<Process2Model>, so it needs its own completion handler with
            // that argument type.
            m_mainTestViewModel.ViewModel2.TaskCompleted += MainTestViewModel2_TaskCompleted;
            m_mainTestViewModel.ViewModel2.TaskProgressConfig += new EventHandler(MainTestViewModel_TaskProgressConfig);
            m_mainTestViewModel.ViewModel2.TaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressEnd);
            m_mainTestViewModel.ViewModel2.TaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressStart);
            m_mainTestViewModel.ViewModel2.TaskStarted += new EventHandler<EventArgs>(MainTestViewModel_TaskStarted);

            // ViewModel3
            m_mainTestViewModel.ViewModel3.SubTaskCompleted += new EventHandler<TaskProgressChangedEventArgs>(MainTestViewModel_SubTaskCompleted);
            m_mainTestViewModel.ViewModel3.SubTaskProgressConfig += new EventHandler(MainTestViewModel_SubTaskProgressConfig);
            m_mainTestViewModel.ViewModel3.SubTaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<object>>(MainTestViewModel_SubTaskProgressEnd);
            m_mainTestViewModel.ViewModel3.SubTaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<object>>(MainTestViewModel_SubTaskProgressStart);

            m_mainTestViewModel.ViewModel3.TaskCompleted += MainTestViewModel1_TaskCompleted;
            m_mainTestViewModel.ViewModel3.TaskProgressConfig += new EventHandler(MainTestViewModel_TaskProgressConfig);
            m_mainTestViewModel.ViewModel3.TaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressEnd);
            m_mainTestViewModel.ViewModel3.TaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressStart);
            m_mainTestViewModel.ViewModel3.TaskStarted += new EventHandler<EventArgs>(MainTestViewModel_TaskStarted);

            // ViewModel4
            m_mainTestViewModel.ViewModel4.TaskCompleted += MainTestViewModel4_TaskCompleted;
            m_mainTestViewModel.ViewModel4.TaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressEnd);
            m_mainTestViewModel.ViewModel4.TaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressStart);
            m_mainTestViewModel.ViewModel4.TaskStarted += new EventHandler<EventArgs>(MainTestViewModel_TaskStarted);

            // ViewModel5
            m_mainTestViewModel.ViewModel5.TaskCompleted += MainTestViewModel1_TaskCompleted;
            m_mainTestViewModel.ViewModel5.TaskProgressConfig += new EventHandler(MainTestViewModel_TaskProgressConfig);
            m_mainTestViewModel.ViewModel5.TaskProgressEnd += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressEnd);
            m_mainTestViewModel.ViewModel5.TaskProgressStart += new EventHandler<TaskProgressChangedEventArgs<string>>(MainTestViewModel_TaskProgressStart);
            m_mainTestViewModel.ViewModel5.TaskStarted += new EventHandler<EventArgs>(MainTestViewModel_TaskStarted);

            // The embedded control's buttons reach the same four handlers as the pop-up windows;
            // the handlers recognise it by comparing the sender with taskProgress3.
            taskProgress3.StartTask += this.TaskProgressWindow_StartTask;
            taskProgress3.CancelTask += this.TaskProgressWindow_CancelTask;
            taskProgress3.CloseTask += this.TaskProgressWindow_CloseTask;
            taskProgress3.PauseTask += this.TaskProgressWindow_PauseTask;
        }

        #endregion

        #region tsMain_ItemClicked

        /// <summary>
        /// Dispatches toolbar clicks by comparing the clicked item with each button. Tests 1 and 2
        /// only prepare a window and wait for its StartTask event, while tests 3 to 5 initialize
        /// and start their task directly.
        /// </summary>
        private void tsMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Equals(tsbTest1))
            {
                // Disabling the button stops a second window for test 1 from being opened;
                // TaskProgressWindow_CloseTask enables it again when that window raises CloseTask.
                tsbTest1.Enabled = false;

                // Initialize runs before the window is bound, so SetContext receives
                // ViewModel1.DataProgress as it stands after initialization.
                m_mainTestViewModel.ViewModel1.Initialize();

                // A new window replaces m_frmTP1 on every click, and the window handlers
                // subscribed below identify test 1 by comparing the sender with this window's
                // TaskProgressWindow.
                m_frmTP1 = new frmTaskProgressWindow();
                m_frmTP1.Owner = this;
                m_frmTP1.TaskProgressWindow.SetContext(m_mainTestViewModel.ViewModel1.DataProgress);
                m_frmTP1.TaskProgressWindow.StartTask += TaskProgressWindow_StartTask;
                m_frmTP1.TaskProgressWindow.CancelTask += TaskProgressWindow_CancelTask;
                m_frmTP1.TaskProgressWindow.PauseTask += TaskProgressWindow_PauseTask;
                m_frmTP1.TaskProgressWindow.CloseTask += TaskProgressWindow_CloseTask;
                // Shown non-modally with this form as Owner; the task does not start here but when
                // the window raises StartTask.
                m_frmTP1.Show();
            }
            else if (e.ClickedItem.Equals(tsbTest2))
            {
                // Same flow as test 1, for ViewModel2 and m_frmTP2.
                tsbTest2.Enabled = false;

                m_mainTestViewModel.ViewModel2.Initialize();

                m_frmTP2 = new frmTaskProgressWindow();
                m_frmTP2.Owner = this;
                m_frmTP2.TaskProgressWindow.SetContext(m_mainTestViewModel.ViewModel2.DataProgress);
                m_frmTP2.TaskProgressWindow.StartTask += TaskProgressWindow_StartTask;
                m_frmTP2.TaskProgressWindow.CancelTask += TaskProgressWindow_CancelTask;
                m_frmTP2.TaskProgressWindow.PauseTask += TaskProgressWindow_PauseTask;
                m_frmTP2.TaskProgressWindow.CloseTask += TaskProgressWindow_CloseTask;
                m_frmTP2.Show();
            }
            else if (e.ClickedItem.Equals(tsbTest3))
            {
                // Test 3 starts immediately using its own TaskArgument; its progress goes to the
                // embedded taskProgress3 control rather than to a new window.
                m_mainTestViewModel.ViewModel3.Initialize();

                m_mainTestViewModel.ViewModel3.OnStart(m_mainTestViewModel.ViewModel3.TaskArgument);
            }
            else if (e.ClickedItem.Equals(tsbTest4))
            {
                // Test 4 starts immediately; its progress goes only to txtTest4 and its string
                // result to lstTest4.
                m_mainTestViewModel.ViewModel4.Initialize();

                m_mainTestViewModel.ViewModel4.OnStart(m_mainTestViewModel.ViewModel4.TaskArgument);
            }
            else if (e.ClickedItem.Equals(tsbTest5))
            {
                // Test 5 starts immediately; its progress goes to prgTask5 and its result to
                // lstTest5.
                m_mainTestViewModel.ViewModel5.Initialize();

                m_mainTestViewModel.ViewModel5.OnStart(m_mainTestViewModel.ViewModel5.TaskArgument);
            }
            else if (e.ClickedItem.Equals(tsbParallel))
            {
                // A click on the Parallel button does nothing here.
                return;
            }
            else if (e.ClickedItem.Equals(tsbClose))
            {
                // Closing the form from the toolbar.
                this.Close();
            }
        }

        #endregion

        #region TaskProgressWindow_PauseTask

        /// <summary>
        /// Pauses the view model whose window raised the event. The null checks cover windows not
        /// yet created; tests 4 and 5 have no pause path.
        /// </summary>
        private void TaskProgressWindow_PauseTask(object sender, EventArgs e)
        {
            if (m_frmTP1 != null && sender.Equals(m_frmTP1.TaskProgressWindow))
            {
                m_mainTestViewModel.ViewModel1.OnPause();
            }
            else if (m_frmTP2 != null && sender.Equals(m_frmTP2.TaskProgressWindow))
            {
                m_mainTestViewModel.ViewModel2.OnPause();
            }
            else if (sender.Equals(this.taskProgress3))
            {
                m_mainTestViewModel.ViewModel3.OnPause();
            }
        }

        #endregion

        #region TaskProgressWindow_CloseTask

        /// <summary>
        /// For tests 1 and 2 closing only enables the toolbar button again so a fresh window can be
        /// opened; for test 3 it asks the embedded control to cancel.
        /// </summary>
        private void TaskProgressWindow_CloseTask(object sender, EventArgs e)
        {
            if (m_frmTP1 != null && sender.Equals(m_frmTP1.TaskProgressWindow))
            {
                tsbTest1.Enabled = true;
            }
            else if (m_frmTP2 != null && sender.Equals(m_frmTP2.TaskProgressWindow))
            {
                tsbTest2.Enabled = true;
            }
            else if (sender.Equals(this.taskProgress3))
            {
                this.taskProgress3.OnCancel();
            }
        }

        #endregion

        #region TaskProgressWindow_CancelTask

        /// <summary>
        /// Posted to the UI scheduler because the window writes are UI updates. For tests 1 and 2
        /// the view model is cancelled first and the window then shows the final state from
        /// DataProgress; for test 3 only OnCancel is called.
        /// </summary>
        private void TaskProgressWindow_CancelTask(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                if (m_frmTP1 != null && sender.Equals(m_frmTP1.TaskProgressWindow))
                {
                    m_mainTestViewModel.ViewModel1.OnCancel();

                    m_frmTP1.TaskProgressWindow.WriteTaskCompleted(m_mainTestViewModel.ViewModel1.DataProgress);
                }
                else if (m_frmTP2 != null && sender.Equals(m_frmTP2.TaskProgressWindow))
                {
                    m_mainTestViewModel.ViewModel2.OnCancel();

                    m_frmTP2.TaskProgressWindow.WriteTaskCompleted(m_mainTestViewModel.ViewModel2.DataProgress);
                }
                else if (sender.Equals(this.taskProgress3))
                {
                    m_mainTestViewModel.ViewModel3.OnCancel();
                }

            }, CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region TaskProgressWindow_StartTask

        /// <summary>
        /// Starts the view model whose window raised StartTask, passing its own TaskArgument. This
        /// is the only place ViewModel1 and ViewModel2 are started, so their later events arrive
        /// only after m_frmTP1 or m_frmTP2 exists.
        /// </summary>
        private void TaskProgressWindow_StartTask(object sender, EventArgs e)
        {
            if (m_frmTP1 != null && sender.Equals(m_frmTP1.TaskProgressWindow))
            {
                m_mainTestViewModel.ViewModel1.OnStart(m_mainTestViewModel.ViewModel1.TaskArgument);
            }
            else if (m_frmTP2 != null && sender.Equals(m_frmTP2.TaskProgressWindow))
            {
                m_mainTestViewModel.ViewModel2.OnStart(m_mainTestViewModel.ViewModel2.TaskArgument);
            }
            else if (sender.Equals(this.taskProgress3))
            {
                m_mainTestViewModel.ViewModel3.OnStart(m_mainTestViewModel.ViewModel3.TaskArgument);
            }
        }

        #endregion

        #endregion

        #region MainTestViewModel Events

        #region MainTestViewModel_SubTaskCompleted

        /// <summary>
        /// Refreshes the sub-task completion display from the sender's DataProgress; the event
        /// arguments are not used. Only ViewModel1 to ViewModel3 subscribe to this event.
        /// </summary>
        private void MainTestViewModel_SubTaskCompleted(object sender, TaskProgressChangedEventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    m_frmTP1.TaskProgressWindow.WriteSubTaskCompleted(m_mainTestViewModel.ViewModel1.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    m_frmTP2.TaskProgressWindow.WriteSubTaskCompleted(m_mainTestViewModel.ViewModel2.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    taskProgress3.WriteSubTaskCompleted(m_mainTestViewModel.ViewModel3.DataProgress);
                }
            }, 
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region MainTestViewModel_SubTaskProgressConfig

        /// <summary>
        /// Passes the sender's DataProgress to its window so the sub-task progress display can be
        /// set up, on the UI thread.
        /// </summary>
        private void MainTestViewModel_SubTaskProgressConfig(object sender, EventArgs e)
		{
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    m_frmTP1.TaskProgressWindow.WriteSubTaskProgressConfig(m_mainTestViewModel.ViewModel1.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    m_frmTP2.TaskProgressWindow.WriteSubTaskProgressConfig(m_mainTestViewModel.ViewModel2.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    taskProgress3.WriteSubTaskProgressConfig(m_mainTestViewModel.ViewModel3.DataProgress);
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

		#endregion

        #region MainTestViewModel_SubTaskProgressEnd

        /// <summary>
        /// Marks the end of the sub-task item given by e.ItemId in the sender's window, together
        /// with its current DataProgress.
        /// </summary>
        private void MainTestViewModel_SubTaskProgressEnd(object sender, TaskProgressChangedEventArgs<object> e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    m_frmTP1.TaskProgressWindow.WriteSubTaskProgressEnd(e.ItemId, m_mainTestViewModel.ViewModel1.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    m_frmTP2.TaskProgressWindow.WriteSubTaskProgressEnd(e.ItemId, m_mainTestViewModel.ViewModel2.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    taskProgress3.WriteSubTaskProgressEnd(e.ItemId, m_mainTestViewModel.ViewModel3.DataProgress);
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region MainTestViewModel_SubTaskProgressStart

        /// <summary>
        /// Marks the start of the sub-task item given by e.ItemId in the sender's window, together
        /// with its current DataProgress.
        /// </summary>
        private void MainTestViewModel_SubTaskProgressStart(object sender, TaskProgressChangedEventArgs<object> e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    m_frmTP1.TaskProgressWindow.WriteSubTaskProgressStart(e.ItemId, m_mainTestViewModel.ViewModel1.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    m_frmTP2.TaskProgressWindow.WriteSubTaskProgressStart(e.ItemId, m_mainTestViewModel.ViewModel2.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    taskProgress3.WriteSubTaskProgressStart(e.ItemId, m_mainTestViewModel.ViewModel3.DataProgress);
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region MainTestViewModel_TaskCompleted

        /// <summary>
        /// Handles completion for ViewModel1, ViewModel3 and ViewModel5, which all return
        /// List&lt;Process1Model&gt;. Only on success are the window updated, the result stored and
        /// the list filled; the message box is shown in every case, including cancel and error.
        /// </summary>
        private void MainTestViewModel1_TaskCompleted(object sender, TaskCompletedEventArgs<List<Process1Model>> e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    if (e.Sucess)
                    {
                        m_frmTP1.TaskProgressWindow.WriteTaskCompleted(m_mainTestViewModel.ViewModel1.DataProgress);

                        // The result is kept in the shared MainTestViewModel, then turned into the
                        // list box data by Process1Model.GetList.
                        m_mainTestViewModel.Model1 = e.Result;
                        lstTest1.DataSource = Model.Process1Model.GetList(m_mainTestViewModel.Model1);
                    }

                    ShowMessage(
                        e.Cancelled,
                        e.Sucess,
                        m_mainTestViewModel.ViewModel1.DataProgress.DataTask.Name,
                        m_mainTestViewModel.ViewModel1.DataProgress.StatusMessage);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    // Same as test 1 but written to the embedded taskProgress3 and stored as
                    // Model3.
                    if (e.Sucess)
                    {
                        taskProgress3.WriteTaskCompleted(m_mainTestViewModel.ViewModel3.DataProgress);

                        m_mainTestViewModel.Model3 = e.Result;
                        lstTest3.DataSource = Model.Process1Model.GetList(m_mainTestViewModel.Model3);
                    }

                    ShowMessage(
                        e.Cancelled,
                        e.Sucess,
                        m_mainTestViewModel.ViewModel3.DataProgress.DataTask.Name,
                        m_mainTestViewModel.ViewModel3.DataProgress.StatusMessage);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel5))
                {
                    // Test 5 has no progress window, so success only stores the result and fills
                    // lstTest5.
                    if (e.Sucess)
                    {
                        m_mainTestViewModel.Model5 = e.Result;
                        lstTest5.DataSource = Model.Process1Model.GetList(m_mainTestViewModel.Model5);
                    }

                    ShowMessage(
                        e.Cancelled,
                        e.Sucess,
                        m_mainTestViewModel.ViewModel5.DataProgress.DataTask.Name,
                        m_mainTestViewModel.ViewModel5.DataProgress.StatusMessage);
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        /// <summary>
        /// Completion for ViewModel2 with List&lt;Process2Model&gt; results; it follows the same
        /// steps as test 1, using Process2Model.GetList to fill lstTest2.
        /// </summary>
        private void MainTestViewModel2_TaskCompleted(object sender, TaskCompletedEventArgs<List<Process2Model>> e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    if (e.Sucess)
                    {
                        m_frmTP2.TaskProgressWindow.WriteTaskCompleted(m_mainTestViewModel.ViewModel2.DataProgress);

                        m_mainTestViewModel.Model2 = e.Result;
                        lstTest2.DataSource = Model.Process2Model.GetList(m_mainTestViewModel.Model2);
                    }

                    ShowMessage(
                        e.Cancelled,
                        e.Sucess,
                        m_mainTestViewModel.ViewModel2.DataProgress.DataTask.Name,
                        m_mainTestViewModel.ViewModel2.DataProgress.StatusMessage);
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        /// <summary>
        /// Completion for ViewModel4, whose result is a single string.
        /// </summary>
        private void MainTestViewModel4_TaskCompleted(object sender, TaskCompletedEventArgs<string> e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel4))
                {
                    if (e.Sucess)
                    {
                        m_mainTestViewModel.Model4 = e.Result;
                        // ListBox binding needs a list, so the string is wrapped in a one-element
                        // list; for example a result "done" shows as one row "done".
                        lstTest4.DataSource = new List<string>() { m_mainTestViewModel.Model4 };
                    }

                    ShowMessage(
                        e.Cancelled,
                        e.Sucess,
                        m_mainTestViewModel.ViewModel4.DataProgress.DataTask.Name,
                        m_mainTestViewModel.ViewModel4.DataProgress.StatusMessage);
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region MainTestViewModel_TaskProgressConfig

        /// <summary>
        /// Sets up progress display for a new task: the sender's window for tests 1 to 3, and the
        /// prgTask5 bar for test 5. ViewModel4 does not subscribe to this event.
        /// </summary>
        private void MainTestViewModel_TaskProgressConfig(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    m_frmTP1.TaskProgressWindow.WriteTaskProgressConfig(m_mainTestViewModel.ViewModel1.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    m_frmTP2.TaskProgressWindow.WriteTaskProgressConfig(m_mainTestViewModel.ViewModel2.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    taskProgress3.WriteTaskProgressConfig(m_mainTestViewModel.ViewModel3.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel5))
                {
                    // Marquee style is used when the task has an indeterminate length; otherwise a
                    // continuous bar shows CurrentItem against ItemMax.
                    if (m_mainTestViewModel.ViewModel5.DataProgress.DataTask.IsIndeterminate)
                    {
                        prgTask5.Style = ProgressBarStyle.Marquee;
                    }
                    else
                    {
                        prgTask5.Style = ProgressBarStyle.Continuous;
                    }

                    // Range is 0 to ItemMax and the bar restarts at 0; for ItemMax 10, later
                    // CurrentItem values 0 to 10 fill the bar.
                    prgTask5.Minimum = 0;
                    prgTask5.Maximum = m_mainTestViewModel.ViewModel5.DataProgress.DataTask.ItemMax;
                    prgTask5.Value = 0;
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region MainTestViewModel_TaskProgressEnd

        /// <summary>
        /// Records the end of a task item. For tests 1 to 3 it updates the window and appends a
        /// line to the text box, for test 4 only the text box, and for test 5 it moves the progress
        /// bar.
        /// </summary>
        private void MainTestViewModel_TaskProgressEnd(object sender, TaskProgressChangedEventArgs<string> e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    m_frmTP1.TaskProgressWindow.WriteTaskProgressEnd(e.ItemId, m_mainTestViewModel.ViewModel1.DataProgress);
                    
                    // The line shows UserState when it is set, otherwise the item Name; with a
                    // null UserState and Name "A", it appends "Task1 - End: A".
                    txtTest1.AppendText("Task1 - End: " + (e.UserState == null? e.Name: e.UserState.ToString()));
                    txtTest1.AppendText(Environment.NewLine);
                    // Scrolls so the newest appended line stays visible.
                    txtTest1.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    m_frmTP2.TaskProgressWindow.WriteTaskProgressEnd(e.ItemId, m_mainTestViewModel.ViewModel2.DataProgress);
                    
                    txtTest2.AppendText("Task2 - End: " + (e.UserState == null ? e.Name : e.UserState.ToString()));
                    txtTest2.AppendText(Environment.NewLine);
                    txtTest2.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    taskProgress3.WriteTaskProgressEnd(e.ItemId, m_mainTestViewModel.ViewModel3.DataProgress);
                    
                    txtTest3.AppendText("Task3 - End: " + (e.UserState == null ? e.Name : e.UserState.ToString()));
                    txtTest3.AppendText(Environment.NewLine);
                    txtTest3.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel4))
                {
                    txtTest4.AppendText("Task4 - End: " + (e.UserState == null ? e.Name : e.UserState.ToString()));
                    txtTest4.AppendText(Environment.NewLine);
                    txtTest4.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel5))
                {
                    // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum to
                    // Maximum, so CurrentItem must lie between 0 and the ItemMax set at
                    // configuration.
                    prgTask5.Value = m_mainTestViewModel.ViewModel5.DataProgress.DataTask.CurrentItem;
                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region MainTestViewModel_TaskProgressStart

        /// <summary>
        /// Mirror of MainTestViewModel_TaskProgressEnd for the start of an item: window update for
        /// tests 1 to 3, a "Start:" line in the text box, and the bar position for test 5.
        /// </summary>
        private void MainTestViewModel_TaskProgressStart(object sender, TaskProgressChangedEventArgs<string> e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    m_frmTP1.TaskProgressWindow.WriteTaskProgressStart(e.ItemId, m_mainTestViewModel.ViewModel1.DataProgress);

                    // UserState takes precedence over Name here too; for UserState "row 2" the
                    // line reads "Task1 - Start: row 2".
                    txtTest1.AppendText("Task1 - Start: " + (e.UserState == null ? e.Name : e.UserState.ToString()));
                    txtTest1.AppendText(Environment.NewLine);
                    txtTest1.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    m_frmTP2.TaskProgressWindow.WriteTaskProgressStart(e.ItemId, m_mainTestViewModel.ViewModel2.DataProgress);

                    txtTest2.AppendText("Task2 - Start: " + (e.UserState == null ? e.Name : e.UserState.ToString()));
                    txtTest2.AppendText(Environment.NewLine);
                    txtTest2.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    taskProgress3.WriteTaskProgressStart(e.ItemId, m_mainTestViewModel.ViewModel3.DataProgress);
                    
                    txtTest3.AppendText("Task3 - Start: " + (e.UserState == null ? e.Name : e.UserState.ToString()));
                    txtTest3.AppendText(Environment.NewLine);
                    txtTest3.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel4))
                {
                    txtTest4.AppendText("Task4 - Start: " + (e.UserState == null ? e.Name : e.UserState.ToString()));
                    txtTest4.AppendText(Environment.NewLine);
                    txtTest4.ScrollToCaret();
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel5))
                {
                    // Same range rule as in the end handler: CurrentItem must lie within the bar's
                    // configured range.
                    prgTask5.Value = m_mainTestViewModel.ViewModel5.DataProgress.DataTask.CurrentItem;
                }
               
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #region MainTestViewModel_TaskStarted

        /// <summary>
        /// Resets a test's display when its task starts: clears the list and, except for test 5,
        /// the log; replaces the stored model; and configures the progress view. This keeps results
        /// from a previous run from showing alongside the new one.
        /// </summary>
        private void MainTestViewModel_TaskStarted(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                if (sender.Equals(m_mainTestViewModel.ViewModel1))
                {
                    // The data source is cleared before the model is replaced, so the list stops
                    // showing the old result list.
                    lstTest1.DataSource = null;
                    txtTest1.Clear();

                    m_mainTestViewModel.Model1 = new List<Process1Model>();

                    // ConfigureTask prepares the window from DataProgress before any progress
                    // events for this run are drawn.
                    m_frmTP1.TaskProgressWindow.ConfigureTask(m_mainTestViewModel.ViewModel1.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel2))
                {
                    lstTest2.DataSource = null;
                    txtTest2.Clear();

                    m_mainTestViewModel.Model2 = new List<Process2Model>();

                    m_frmTP2.TaskProgressWindow.ConfigureTask(m_mainTestViewModel.ViewModel2.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel3))
                {
                    lstTest3.DataSource = null;
                    txtTest3.Clear();

                    m_mainTestViewModel.Model3 = new List<Process1Model>();

                    this.taskProgress3.ConfigureTask(m_mainTestViewModel.ViewModel3.DataProgress);
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel4))
                {
                    lstTest4.DataSource = null;
                    txtTest4.Clear();

                    // Test 4's model is a string, so it is reset to null instead of a new list.
                    m_mainTestViewModel.Model4 = null;
                }
                else if (sender.Equals(m_mainTestViewModel.ViewModel5))
                {
                    lstTest5.DataSource = null;

                    m_mainTestViewModel.Model5 = new List<Process1Model>();

                    // Same bar setup as in MainTestViewModel_TaskProgressConfig, so the bar is
                    // ready even before a config event arrives.
                    if (m_mainTestViewModel.ViewModel5.DataProgress.DataTask.IsIndeterminate)
                    {
                        prgTask5.Style = ProgressBarStyle.Marquee;
                    }
                    else
                    {
                        prgTask5.Style = ProgressBarStyle.Continuous;
                    }

                    prgTask5.Minimum = 0;
                    prgTask5.Maximum = m_mainTestViewModel.ViewModel5.DataProgress.DataTask.ItemMax;
                    prgTask5.Value = 0;

                }
            },
            CancellationToken.None, TaskCreationOptions.None, m_scheduler);
        }

        #endregion

        #endregion

        #region ShowMessage

        /// <summary>
        /// Picks the message and icon from the task outcome, where success wins over cancel and
        /// cancel wins over error. An empty or whitespace message is replaced by a default text for
        /// that outcome; for example cancel true, success false and message "" show "Tarea
        /// cancelada" with a Warning icon, titled with the task name.
        /// </summary>
        private void ShowMessage(bool cancel, bool sucess, string taskName, string message)
        {           
            // This starting value is overwritten in every branch below.
            MessageBoxIcon icon = MessageBoxIcon.Information;

            if (sucess == true)
            {
                if (string.IsNullOrWhiteSpace(message))
                {
                    message = "Tarea completada satisfactoriamente";
                }

                icon = MessageBoxIcon.Information;
            }
            else if (cancel == true)
            {
                if (string.IsNullOrWhiteSpace(message))
                {
                    message = "Tarea cancelada";
                }

                icon = MessageBoxIcon.Warning;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(message))
                {
                    message = "Tarea error";
                }

                icon = MessageBoxIcon.Error;
            }

            MessageBox.Show(message, taskName, MessageBoxButtons.OK, icon);
        }

		#endregion

		#region Dispose

		/// <summary>
		/// Limpiar los recursos que se estén usando.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer,
			// following the standard dispose pattern.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		
		#endregion

		#region InitializeComponent

		/// <summary>
		/// Método necesario para admitir el Diseñador, no se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbTest1 = new System.Windows.Forms.ToolStripButton();
            this.tsbTest2 = new System.Windows.Forms.ToolStripButton();
            this.tsbTest3 = new System.Windows.Forms.ToolStripButton();
            this.tsbTest4 = new System.Windows.Forms.ToolStripButton();
            this.tsbTest5 = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbParallel = new System.Windows.Forms.ToolStripButton();
            this.tsSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtTest2 = new System.Windows.Forms.RichTextBox();
            this.lstTest2 = new System.Windows.Forms.ListBox();
            this.txtTest1 = new System.Windows.Forms.RichTextBox();
            this.lstTest1 = new System.Windows.Forms.ListBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.taskProgress3 = new Bridenia.FW.AsynTaskWin.View.TaskProgressWindow();
            this.txtTest3 = new System.Windows.Forms.RichTextBox();
            this.lstTest3 = new System.Windows.Forms.ListBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.prgTask5 = new System.Windows.Forms.ProgressBar();
            this.lstTest5 = new System.Windows.Forms.ListBox();
            this.txtTest4 = new System.Windows.Forms.RichTextBox();
            this.lstTest4 = new System.Windows.Forms.ListBox();
            this.tsMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTest1,
            this.tsbTest2,
            this.tsbTest3,
            this.tsbTest4,
            this.tsbTest5,
            this.tsSeparator1,
            this.tsbParallel,
            this.tsSeparator2,
            this.tsbClose});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(1046, 25);
            this.tsMain.TabIndex = 2;
            this.tsMain.Text = "toolStrip1";
            this.tsMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsMain_ItemClicked);
            // 
            // tsbTest1
            // 
            this.tsbTest1.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.tsbTest1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTest1.Image = ((System.Drawing.Image)(resources.GetObject("tsbTest1.Image")));
            this.tsbTest1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTest1.Name = "tsbTest1";
            this.tsbTest1.Size = new System.Drawing.Size(42, 22);
            this.tsbTest1.Text = "Test 1";
            // 
            // tsbTest2
            // 
            this.tsbTest2.BackColor = System.Drawing.Color.Firebrick;
            this.tsbTest2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTest2.Image = ((System.Drawing.Image)(resources.GetObject("tsbTest2.Image")));
            this.tsbTest2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTest2.Name = "tsbTest2";
            this.tsbTest2.Size = new System.Drawing.Size(42, 22);
            this.tsbTest2.Text = "Test 2";
            // 
            // tsbTest3
            // 
            this.tsbTest3.BackColor = System.Drawing.Color.DarkOrange;
            this.tsbTest3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTest3.Image = ((System.Drawing.Image)(resources.GetObject("tsbTest3.Image")));
            this.tsbTest3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTest3.Name = "tsbTest3";
            this.tsbTest3.Size = new System.Drawing.Size(42, 22);
            this.tsbTest3.Text = "Test 3";
            // 
            // tsbTest4
            // 
            this.tsbTest4.BackColor = System.Drawing.Color.YellowGreen;
            this.tsbTest4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTest4.Image = ((System.Drawing.Image)(resources.GetObject("tsbTest4.Image")));
            this.tsbTest4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTest4.Name = "tsbTest4";
            this.tsbTest4.Size = new System.Drawing.Size(42, 22);
            this.tsbTest4.Text = "Test 4";
            // 
            // tsbTest5
            // 
            this.tsbTest5.BackColor = System.Drawing.Color.Violet;
            this.tsbTest5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTest5.Image = ((System.Drawing.Image)(resources.GetObject("tsbTest5.Image")));
            this.tsbTest5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTest5.Name = "tsbTest5";
            this.tsbTest5.Size = new System.Drawing.Size(42, 22);
            this.tsbTest5.Text = "Test 5";
            this.tsbTest5.ToolTipText = "Test 5";
            // 
            // tsSeparator1
            // 
            this.tsSeparator1.Name = "tsSeparator1";
            this.tsSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbParallel
            // 
            this.tsbParallel.Checked = true;
            this.tsbParallel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbParallel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbParallel.Image = ((System.Drawing.Image)(resources.GetObject("tsbParallel.Image")));
            this.tsbParallel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbParallel.Name = "tsbParallel";
            this.tsbParallel.Size = new System.Drawing.Size(49, 22);
            this.tsbParallel.Text = "Parallel";
            // 
            // tsSeparator2
            // 
            this.tsSeparator2.Name = "tsSeparator2";
            this.tsSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbClose.Image = ((System.Drawing.Image)(resources.GetObject("tsbClose.Image")));
            this.tsbClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Size = new System.Drawing.Size(43, 22);
            this.tsbClose.Text = "Cerrar";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.txtTest1);
            this.panel1.Controls.Add(this.lstTest1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1046, 109);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.Firebrick;
            this.panel2.Controls.Add(this.txtTest2);
            this.panel2.Controls.Add(this.lstTest2);
            this.panel2.Location = new System.Drawing.Point(522, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(524, 109);
            this.panel2.TabIndex = 6;
            // 
            // txtTest2
            // 
            this.txtTest2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTest2.Location = new System.Drawing.Point(268, 7);
            this.txtTest2.Name = "txtTest2";
            this.txtTest2.Size = new System.Drawing.Size(250, 95);
            this.txtTest2.TabIndex = 1;
            this.txtTest2.Text = "";
            // 
            // lstTest2
            // 
            this.lstTest2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTest2.FormattingEnabled = true;
            this.lstTest2.Location = new System.Drawing.Point(11, 7);
            this.lstTest2.Name = "lstTest2";
            this.lstTest2.Size = new System.Drawing.Size(250, 95);
            this.lstTest2.TabIndex = 0;
            // 
            // txtTest1
            // 
            this.txtTest1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTest1.Location = new System.Drawing.Point(257, 7);
            this.txtTest1.Name = "txtTest1";
            this.txtTest1.Size = new System.Drawing.Size(250, 95);
            this.txtTest1.TabIndex = 1;
            this.txtTest1.Text = "";
            // 
            // lstTest1
            // 
            this.lstTest1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTest1.FormattingEnabled = true;
            this.lstTest1.Location = new System.Drawing.Point(3, 7);
            this.lstTest1.Name = "lstTest1";
            this.lstTest1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstTest1.Size = new System.Drawing.Size(250, 95);
            this.lstTest1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.DarkOrange;
            this.panel3.Controls.Add(this.taskProgress3);
            this.panel3.Controls.Add(this.txtTest3);
            this.panel3.Controls.Add(this.lstTest3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 134);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1046, 301);
            this.panel3.TabIndex = 5;
            // 
            // taskProgress3
            // 
            this.taskProgress3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskProgress3.BackColor = System.Drawing.Color.DodgerBlue;
            this.taskProgress3.Id = null;
            this.taskProgress3.Location = new System.Drawing.Point(522, 9);
            this.taskProgress3.Name = "taskProgress3";
            this.taskProgress3.Size = new System.Drawing.Size(504, 285);
            this.taskProgress3.TabIndex = 2;
            // 
            // txtTest3
            // 
            this.txtTest3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTest3.Location = new System.Drawing.Point(3, 160);
            this.txtTest3.Name = "txtTest3";
            this.txtTest3.Size = new System.Drawing.Size(504, 134);
            this.txtTest3.TabIndex = 1;
            this.txtTest3.Text = "";
            // 
            // lstTest3
            // 
            this.lstTest3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTest3.FormattingEnabled = true;
            this.lstTest3.Location = new System.Drawing.Point(3, 9);
            this.lstTest3.Name = "lstTest3";
            this.lstTest3.Size = new System.Drawing.Size(504, 134);
            this.lstTest3.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.YellowGreen;
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.txtTest4);
            this.panel4.Controls.Add(this.lstTest4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 435);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1046, 138);
            this.panel4.TabIndex = 6;
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.BackColor = System.Drawing.Color.Violet;
            this.panel5.Controls.Add(this.prgTask5);
            this.panel5.Controls.Add(this.lstTest5);
            this.panel5.Location = new System.Drawing.Point(522, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(524, 138);
            this.panel5.TabIndex = 8;
            // 
            // prgTask5
            // 
            this.prgTask5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgTask5.Location = new System.Drawing.Point(11, 104);
            this.prgTask5.Name = "prgTask5";
            this.prgTask5.Size = new System.Drawing.Size(496, 23);
            this.prgTask5.TabIndex = 1;
            // 
            // lstTest5
            // 
            this.lstTest5.FormattingEnabled = true;
            this.lstTest5.Location = new System.Drawing.Point(11, 6);
            this.lstTest5.Name = "lstTest5";
            this.lstTest5.Size = new System.Drawing.Size(496, 95);
            this.lstTest5.TabIndex = 0;
            // 
            // txtTest4
            // 
            this.txtTest4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTest4.Location = new System.Drawing.Point(259, 6);
            this.txtTest4.Name = "txtTest4";
            this.txtTest4.Size = new System.Drawing.Size(245, 121);
            this.txtTest4.TabIndex = 1;
            this.txtTest4.Text = "";
            // 
            // lstTest4
            // 
            this.lstTest4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstTest4.FormattingEnabled = true;
            this.lstTest4.Location = new System.Drawing.Point(3, 6);
            this.lstTest4.Name = "lstTest4";
            this.lstTest4.Size = new System.Drawing.Size(250, 121);
            this.lstTest4.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1046, 574);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Task Async - Parallel";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		
		#endregion
    }
}
