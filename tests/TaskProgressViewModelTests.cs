/*
 * Drives TaskProgressViewModel end to end with Task1Service, Task3Service and Task4Service. Each
 * job is configured with ConfigTaskResult, and optionally ConfigSubTask, then started through
 * OnStart or StartCommand and followed through its events. EventLog collects the event names and
 * hands over the TaskCompleted arguments. The assertions then read the figures left in
 * DataProgress, waiting for counts where events can still be arriving.
 */
using Bridenia.FW.AsynTask.TaskRun;
using Bridenia.FW.AsynTask.ViewModel;
using Bridenia.FW.AsynTask.WinTest.Core;
using Bridenia.FW.AsynTask.WinTest.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    public class TaskProgressViewModelTests
    {
        /// <summary>
        /// Records the events of a view model, and its completion.
        /// </summary>
        private class EventLog<TResult>
        {
            /// <summary>
            /// Event names in arrival order, kept in a concurrent queue because events may be
            /// raised from several threads.
            /// </summary>
            public readonly ConcurrentQueue<string> Names = new ConcurrentQueue<string>();
            /// <summary>
            /// Receives the arguments of the first TaskCompleted.
            /// </summary>
            public readonly TaskCompletionSource<TaskCompletedEventArgs<TResult>> Completed = new TaskCompletionSource<TaskCompletedEventArgs<TResult>>();

            /// <summary>
            /// There is one constructor per view model shape used below: all three type arguments
            /// equal, or a string array argument with string progress.
            /// </summary>
            public EventLog(TaskProgressViewModel<TResult, TResult, TResult> viewModel)
            {
                Listen(viewModel);
            }

            public EventLog(TaskProgressViewModel<string[], TResult, string> viewModel)
            {
                Listen(viewModel);
            }

            public TaskCompletedEventArgs<TResult> WaitCompleted(int seconds = 60)
            {
                Assert.True(Completed.Task.Wait(seconds * 1000), "TaskCompleted not raised");
                return Completed.Task.Result;
            }

            /// <summary>
            /// Subscribes to every job and sub-job event, logging each one under its own name.
            /// </summary>
            private void Listen<TArgument, TProgress>(TaskProgressViewModel<TArgument, TResult, TProgress> viewModel)
            {
                viewModel.TaskStarted += (s, e) => Add(viewModel, s, "TaskStarted");
                viewModel.TaskProgressConfig += (s, e) => Add(viewModel, s, "TaskProgressConfig");
                viewModel.TaskProgressStart += (s, e) => Add(viewModel, s, "TaskProgressStart");
                viewModel.TaskProgressEnd += (s, e) => Add(viewModel, s, "TaskProgressEnd");
                viewModel.SubTaskProgressConfig += (s, e) => Add(viewModel, s, "SubTaskProgressConfig");
                viewModel.SubTaskProgressStart += (s, e) => Add(viewModel, s, "SubTaskProgressStart");
                viewModel.SubTaskProgressEnd += (s, e) => Add(viewModel, s, "SubTaskProgressEnd");
                viewModel.SubTaskCompleted += (s, e) => Add(viewModel, s, "SubTaskCompleted");
                viewModel.TaskCompleted += (s, e) =>
                {
                    Add(viewModel, s, "TaskCompleted");
                    // TrySetResult keeps a second TaskCompleted from throwing, and only the first
                    // one's arguments are kept.
                    Completed.TrySetResult(e);
                };
            }

            private void Add(object viewModel, object sender, string name)
            {
                // Every event must be raised with the view model itself as sender.
                Assert.Same(viewModel, sender);
                Names.Enqueue(name);
            }

            public int Count(string name)
            {
                return Names.Count(n => n == name);
            }
        }

        [Fact]
        public void Test1Job_WithConfiguredSubJob_CompletesWithResultAndFigures()
        {
            var service = new Task1Service();
            var viewModel = new TaskProgressViewModel<string[], List<Process1Model>>("Test1", true, true);
            viewModel.ConfigTaskResult("Test1", service.DoTaskAsync, new[] { "A.txt" }, null, null);
            viewModel.ConfigSubTask<Process1Model, string, string>(service.SubDoTaskAsync);
            var log = new EventLog<List<Process1Model>>(viewModel);

            // Initialize runs before OnStart here. The argument given to ConfigTaskResult is read
            // back through TaskArgument.
            viewModel.Initialize();
            viewModel.OnStart(viewModel.TaskArgument);
            // IsBusy is already true when OnStart returns, before the job completes.
            Assert.True(viewModel.DataProgress.IsBusy);
            var result = log.WaitCompleted();

            Assert.True(result.Sucess);
            Assert.Equal("A.txt", result.Result.Single().Filename);
            // The sub-job's completion and the progress reports may come after TaskCompleted.
            TestHelper.WaitFor(() => log.Count("SubTaskProgressEnd") == 5 && log.Count("TaskProgressEnd") == 1
                && log.Count("SubTaskCompleted") == 1);
            // One file gives one main item with a single start, and the sub-job reports five items
            // for it.
            Assert.Equal(1, log.Count("TaskStarted"));
            Assert.Equal(1, log.Count("TaskProgressConfig"));
            Assert.Equal(1, log.Count("TaskProgressStart"));
            Assert.Equal(1, log.Count("SubTaskProgressConfig"));
            Assert.Equal(5, log.Count("SubTaskProgressStart"));

            var data = viewModel.DataProgress;
            Assert.Equal("Test1", viewModel.DisplayName);
            Assert.Equal("Test1", data.DataTask.Name);
            Assert.False(data.IsBusy);
            Assert.Equal(TaskStatus.RanToCompletion, data.Status);
            Assert.Equal(1, data.DataTask.ItemMax);
            Assert.Equal("1/1", data.DataTask.NumberOfTotal);
            Assert.Equal(100, data.DataTask.Percentage);
            // The item name combines the service method and the file name.
            Assert.Equal("Task1Service.DoTaskAsync - A.txt", data.DataTask.ItemName);
            Assert.StartsWith("Start: ", data.DataTask.DateStartText);
            // Only the seconds may vary, so the run must take under a minute.
            Assert.Matches("^Total time: 00:00:[0-9][0-9]$", data.DataTask.TotalTimeText);
            Assert.Single(data.DataTask.GetTotalTimeAllItems());
            Assert.Equal(5, data.DataSubTask.ItemMax);
            Assert.Equal("5/5", data.DataSubTask.NumberOfTotal);
            Assert.Equal(5, data.DataSubTask.GetTotalTimeAllItems().Count);
        }

        [Fact]
        public void Test4Job_SettingNewSubJobsWhileRunning_ReportsEachOfThem()
        {
            var service = new Task4Service();
            var viewModel = new TaskProgressViewModel<string>("Test4", true, true);
            // The argument "ab" gives two items. Each item sets a new sub-job of five items while
            // the job runs.
            viewModel.ConfigTaskResult("Test4", service.DoTaskAsync, "ab", null, null);
            var log = new EventLog<string>(viewModel);

            viewModel.OnStart(viewModel.TaskArgument);
            var result = log.WaitCompleted();

            Assert.True(result.Sucess);
            Assert.Equal("ab", result.Result);
            // Two sub-jobs of five items each give ten sub-job ends, two configs and two
            // completions.
            TestHelper.WaitFor(() => log.Count("SubTaskProgressEnd") == 10 && log.Count("SubTaskCompleted") == 2);
            Assert.Equal(2, log.Count("SubTaskProgressConfig"));
            Assert.Equal("2/2", viewModel.DataProgress.DataTask.NumberOfTotal);
            // DataSubTask keeps the figures of the last sub-job.
            Assert.Equal(5, viewModel.DataProgress.DataSubTask.ItemMax);
        }

        [Fact]
        public void Commands_AsMainWindowConfiguresThem_StartPauseContinueAndComplete()
        {
            var service = new Task3Service();
            var viewModel = new TaskProgressViewModel<string[], List<Process1Model>>();
            var names = MockTest.GetListFiles2().Take(15).ToArray();
            // Here ConfigTaskResult is called with only the name, the delegate and fifteen file
            // names.
            viewModel.ConfigTaskResult("Test3", service.DoTaskAsync, names);
            var log = new EventLog<List<Process1Model>>(viewModel);

            // StartCommand starts the job in the same way as OnStart.
            viewModel.StartCommand.Execute(null);
            TestHelper.WaitFor(() => log.Count("TaskProgressStart") >= 2);
            // The first execution pauses the job, and PauseText changes to "Continuar".
            viewModel.PauseCommand.Execute(null);
            Assert.Equal("Continuar", viewModel.DataProgress.PauseText);
            // One second lets an item already under way finish before counting. The next 1.5
            // seconds must then bring no new start.
            Thread.Sleep(1000);
            int startsWhilePaused = log.Count("TaskProgressStart");
            Thread.Sleep(1500);
            Assert.Equal(startsWhilePaused, log.Count("TaskProgressStart"));
            // A second execution resumes the job, and the text returns to "Pausa".
            viewModel.PauseCommand.Execute(null);
            Assert.Equal("Pausa", viewModel.DataProgress.PauseText);
            var result = log.WaitCompleted();

            Assert.True(result.Sucess);
            // The result holds one model per name, in the order given.
            Assert.Equal(names, result.Result.Select(p => p.Filename).ToArray());
            Assert.Equal("Test3", viewModel.DisplayName);
        }

        [Fact]
        public void CancelCommand_EndsTheJobAsCancelled()
        {
            var service = new Task3Service();
            var viewModel = new TaskProgressViewModel<string[], List<Process1Model>>();
            viewModel.ConfigTaskResult("Test3", service.DoTaskAsync, MockTest.GetListFiles2());
            var log = new EventLog<List<Process1Model>>(viewModel);

            viewModel.StartCommand.Execute(null);
            TestHelper.WaitFor(() => log.Count("TaskProgressStart") >= 2);
            // Cancels once at least two items have started.
            viewModel.CancelCommand.Execute(null);
            var result = log.WaitCompleted();

            Assert.True(result.Cancelled);
            // A cancelled run completes with the default result, which is null here.
            Assert.Null(result.Result);
            Assert.Equal(TaskStatus.Canceled, viewModel.DataProgress.Status);
            Assert.False(viewModel.DataProgress.IsBusy);
            Assert.True(viewModel.DataProgress.DataTask.CurrentItem < 130);
        }

        [Fact]
        public void Cancel_DuringASubJobSharingTheToken_EndsAsCancelledNotFaulted()
        {
            var service = new Task4Service();
            var viewModel = new TaskProgressViewModel<string>("Test4", true, true);
            viewModel.ConfigTaskResult("Test4", service.DoTaskAsync, "Test_Robin", null, null);
            var log = new EventLog<string>(viewModel);

            viewModel.OnStart(viewModel.TaskArgument);
            // The cancel arrives while a sub-job that shares the token is running. The
            // cancellation raised inside that sub-job still ends the parent as cancelled rather
            // than faulted.
            TestHelper.WaitFor(() => log.Count("SubTaskProgressStart") >= 1);
            viewModel.OnCancel();
            var result = log.WaitCompleted();

            Assert.True(result.Cancelled);
            Assert.Equal(TaskStatus.Canceled, viewModel.DataProgress.Status);
        }

        [Fact]
        public void Fault_CompletesWithDefaultResultAndTheErrorText()
        {
            var viewModel = new TaskProgressViewModel<string>("Broken");
            // The job throws on its thread-pool task.
            viewModel.ConfigTaskResult("Broken", (t, text) => Task.Run(new Func<string>(() =>
            {
                throw new InvalidOperationException("bad input " + text);
            })), "x");
            var log = new EventLog<string>(viewModel);

            viewModel.OnStart(viewModel.TaskArgument);
            var result = log.WaitCompleted();

            Assert.False(result.Sucess);
            Assert.False(result.Cancelled);
            Assert.Null(result.Result);
            Assert.Equal(TaskStatus.Faulted, viewModel.DataProgress.Status);
            // Error is text that holds both the exception message and the job name.
            Assert.Contains("bad input x", viewModel.DataProgress.Error);
            Assert.Contains("Broken", viewModel.DataProgress.Error);
        }
    }
}
