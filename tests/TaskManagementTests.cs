/*
 * Checks TaskManagement, which wraps a job delegate, runs it through RunAsync or RunResultAsync,
 * and forwards its progress to the callbacks set with SetMethodsCallback. The job receives its own
 * ITaskManagement. It calls RunProgressConfig once, then RunProgressReportStart and
 * RunProgressReportEnd for each item. Those calls record item times in DateRangeItem, honour pause
 * and cancel, and raise the matching callbacks. Callbacks can arrive after the returned task has
 * its result, so the tests wait on queues or TaskCompletionSource objects. Sub-jobs hang off a
 * parent through SetSubTask and report through the parent's sub-job callbacks, on the context that
 * was current when those callbacks were registered.
 */
using Bridenia.FW.AsynTask.TaskRun;
using Bridenia.FW.MvvmTask;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    public class TaskManagementTests
    {
        /// <summary>
        /// Runs Count on the thread pool, so the job hands back a Task as TaskManagement expects.
        /// </summary>
        private static Task<string> CountAsync(ITaskManagement<int, string, string> task, int count)
        {
            return Task.Run(() => Count(task, count));
        }

        private static string Count(ITaskManagement<int, string, string> task, int count)
        {
            // Sets the item count first, because the start and end reports below take their
            // percentage from it.
            task.RunProgressConfig(count);
            for (int i = 1; i <= count; i++)
            {
                task.RunProgressReportStart(i, "item " + i, "start " + i);
                task.RunProgressReportEnd(i, "item " + i, "end " + i);
            }
            return "done " + count;
        }

        [Fact]
        public void JobWithArgumentAndResult_ReportsConfigProgressAndResult()
        {
            var task = new TaskManagement<int, string, string>(CountAsync);
            var configs = new ConcurrentQueue<int>();
            var starts = new ConcurrentQueue<TaskProgressChangedEventArgs<string>>();
            var ends = new ConcurrentQueue<TaskProgressChangedEventArgs<string>>();
            var completed = new TaskCompletionSource<TaskCompletedEventArgs<string>>();
            // The first callback takes TaskCompletedEventArgs without a result type and is unused
            // here. The rest are the typed completion, config, item start and item end.
            task.SetMethodsCallback(null, e => completed.SetResult(e), e => configs.Enqueue(e.ItemMax),
                e => starts.Enqueue(e), e => ends.Enqueue(e));

            // Result returns before every progress callback has run, hence the waits below.
            Assert.Equal("done 4", task.RunResultAsync(4).Result);
            var result = Wait(completed.Task);
            TestHelper.WaitFor(() => starts.Count == 4 && ends.Count == 4);

            Assert.True(result.Sucess);
            Assert.Equal("done 4", result.Result);
            Assert.Equal(new[] { 4 }, configs);
            // Each start reports its item times 100 over the count: item 1 of 4 gives 25, up to
            // item 4 at 100.
            Assert.Equal(new[] { 25, 50, 75, 100 }, starts.OrderBy(e => e.ItemId).Select(e => e.ProgressPercentage));
            Assert.Equal(new[] { "end 1", "end 2", "end 3", "end 4" }, ends.OrderBy(e => e.ItemId).Select(e => e.userState));
            Assert.Equal(TaskStatus.RanToCompletion, task.Status);
            Assert.False(task.IsBusy);
            // There is one time range per item, and each closes no earlier than it opened.
            Assert.Equal(4, task.DateRangeItem.Count);
            Assert.All(task.DateRangeItem.Values, r => Assert.True(r.DateEnd >= r.DateStart));
        }

        [Fact]
        public void AwaitedRun_HasEndedItsCompletionAndCanRunAgain()
        {
            var completions = 0;
            var task = new TaskManagement<int, string, string>((t, a) => Task.FromResult("run " + a));
            // The completion callback sleeps before counting. A count of 1 right after Result
            // therefore shows the run's task ends only once the callback is done.
            task.SetMethodsCallback(null, e =>
            {
                Thread.Sleep(100);
                Interlocked.Increment(ref completions);
            }, null, null, null);

            Assert.Equal("run 1", task.RunResultAsync(1).Result);

            Assert.Equal(1, completions);
            Assert.False(task.IsBusy);
            Assert.Equal(TaskStatus.RanToCompletion, task.Status);
            // The finished job accepts a second run with a new argument.
            Assert.Equal("run 2", task.RunResultAsync(2).Result);
        }

        [Fact]
        public void ParallelJob_KeepsTheTimesOfItemsReportedFromSeveralThreads()
        {
            // Four threads are released together by one gate and report interleaved items, thread
            // 1 taking 1, 5, 9 and so on. Item times are therefore written from several threads at
            // once.
            var task = new TaskManagement<int, string, string>((t, a) => Task.Run(() =>
            {
                t.RunProgressConfig(a);
                var go = new ManualResetEventSlim();
                var workers = Enumerable.Range(1, 4).Select(first => new Thread(() =>
                {
                    go.Wait();
                    for (int i = first; i <= a; i += 4)
                    {
                        t.RunProgressReportStart(i, "item", "s");
                        t.RunProgressReportEnd(i, "item", "e");
                    }
                })).ToList();
                workers.ForEach(w => w.Start());
                go.Set();
                workers.ForEach(w => w.Join());
                return "done";
            }));
            task.IsParallel = true;
            task.SetMethodsCallback(null, null, null, null, null);

            Assert.Equal("done", task.RunResultAsync(20000).Result);

            // None of the 20000 entries is lost, and each one has been closed.
            Assert.Equal(20000, task.DateRangeItem.Count);
            Assert.All(task.DateRangeItem.Values, r => Assert.NotNull(r.DateEnd));
        }

        [Fact]
        public void EachKindOfJob_RunsItsOwnDelegateAndCompletes()
        {
            var seen = new ConcurrentQueue<string>();
            // There is one job per constructor overload: with or without an argument, and with or
            // without a result. TaskType names each kind.
            var jobs = new ITaskManagement<int, int, string>[]
            {
                new TaskManagement<int, int, string>((t, a) => Task.Run(() => seen.Enqueue("arg " + a))),
                new TaskManagement<int, int, string>(t => Task.Run(() => seen.Enqueue("no arg"))),
                new TaskManagement<int, int, string>((t, a) => Task.FromResult(a * 2)),
                new TaskManagement<int, int, string>(t => Task.FromResult(7)),
            };
            // Each job signals once through whichever completion callback it raises, so four
            // signals are expected in all.
            var completions = new CountdownEvent(4);
            foreach (var job in jobs)
                job.SetMethodsCallback(e => completions.Signal(), e => completions.Signal(), null, null, null);

            // The argument is passed as object. The job with a result doubles 5 to 10.
            jobs[0].RunAsync((object)3).Wait();
            jobs[1].RunAsync().Wait();
            Assert.Equal(10, jobs[2].RunResultAsync((object)5).Result);
            Assert.Equal(7, jobs[3].RunResultAsync().Result);

            Assert.True(completions.Wait(5000));
            // Only the two jobs without a result write to the queue, in the order they were run.
            Assert.Equal(new[] { "arg 3", "no arg" }, seen);
            Assert.Equal("TaskWithParameter TaskWithouParameter TaskResultWithParameter TaskResultWithouParameter",
                string.Join(" ", jobs.Select(j => j.TaskType)));
        }

        [Fact]
        public void Reports_ClampItemAndPercentage_AndSecondRunWhileBusyIsRefused()
        {
            var gate = new ManualResetEventSlim();
            var starts = new ConcurrentQueue<TaskProgressChangedEventArgs<string>>();
            var task = new TaskManagement<int, string, string>((t, a) => Task.Run(() =>
            {
                // Four items are configured, then item 9 is reported past the end.
                t.RunProgressConfig(4);
                t.RunProgressReportStart(9, "past the end", "x");
                // This overload takes 150 and 0, and the report comes out as item 1 at 100
                // percent.
                t.RunProgressReportStart(150, 0, "below the start", "y");
                gate.Wait();
                return "ok";
            }));
            task.SetMethodsCallback(null, null, null, e => starts.Enqueue(e), null);

            var run = task.RunResultAsync(1);
            // The job is now held on the gate after both reports, so it is still busy.
            TestHelper.WaitFor(() => starts.Count == 2);
            // A run requested while the job is busy returns null instead of a task.
            Assert.Null(task.RunResultAsync(1));
            gate.Set();
            Assert.Equal("ok", run.Result);

            var byName = starts.ToDictionary(e => e.Name);
            // Item 9 becomes item 4, the last one, at 100 percent.
            Assert.Equal(4, byName["past the end"].ItemId);
            Assert.Equal(100, byName["past the end"].ProgressPercentage);
            Assert.Equal(1, byName["below the start"].ItemId);
            Assert.Equal(100, byName["below the start"].ProgressPercentage);
        }

        [Fact]
        public void Cancel_EndsJobAtNextItemAsCancelled_AndClosesStartedItems()
        {
            var firstItem = new ManualResetEventSlim();
            TaskManagement<int, string, string> task = null;
            // The job's token is also passed to Task.Run. Each item sleeps 50 ms, so the cancel
            // lands in the middle of the run.
            task = new TaskManagement<int, string, string>((t, a) => Task.Run(() =>
            {
                t.RunProgressConfig(a);
                for (int i = 1; i <= a; i++)
                {
                    t.RunProgressReportStart(i, "item", "s");
                    firstItem.Set();
                    Thread.Sleep(50);
                }
                return "never";
            }, t.CancelToken.Token));
            var completed = new TaskCompletionSource<TaskCompletedEventArgs>();
            task.SetMethodsCallback(e => completed.SetResult(e), null, null, null, null);

            // The returned task is not awaited; the outcome is read from the completion callback.
            task.RunResultAsync(1000);
            Assert.True(firstItem.Wait(5000));
            // After Cancel the next item report ends the run, and the run is marked Canceled.
            task.Cancel();
            var result = Wait(completed.Task);

            Assert.True(result.Cancelled);
            Assert.False(result.Sucess);
            Assert.Equal(TaskStatus.Canceled, task.Status);
            // Not all 1000 items were reached, and every started item was closed at the end.
            Assert.True(task.DateRangeItem.Count < 1000);
            Assert.All(task.DateRangeItem.Values, r => Assert.NotNull(r.DateEnd));
        }

        [Fact]
        public void Fault_IsReportedWithItsError()
        {
            // The Func cast picks the Task.Run overload that returns a string, so the lambda can
            // consist only of a throw.
            var task = new TaskManagement<int, string, string>((t, a) => Task.Run(new Func<string>(() =>
            {
                throw new InvalidOperationException("broken " + a);
            })));
            var completed = new TaskCompletionSource<TaskCompletedEventArgs>();
            task.SetMethodsCallback(e => completed.SetResult(e), null, null, null, null);

            task.RunResultAsync(3);
            var result = Wait(completed.Task);

            Assert.False(result.Cancelled);
            Assert.False(result.Sucess);
            // Error wraps the thrown exception, whose message is read from InnerException.
            Assert.Equal("broken 3", result.Error.InnerException.Message);
            Assert.Equal(TaskStatus.Faulted, task.Status);
        }

        [Fact]
        public void Pause_HoldsTheNextItemUntilResumed()
        {
            var gate = new ManualResetEventSlim();
            var starts = new ConcurrentQueue<int>();
            var task = new TaskManagement<int, string, string>((t, a) => Task.Run(() =>
            {
                // The gate keeps the job from reporting until Pause has been set.
                gate.Wait();
                return Count(t, a);
            }));
            task.SetMethodsCallback(null, null, null, e => starts.Enqueue(e.ItemId), null);

            var run = task.RunResultAsync(2);
            // A new run clears Pause, so it is set once the run is under way.
            task.Pause = true;
            gate.Set();
            // 1.5 seconds with Pause set give the job time to reach its first start report, and
            // none arrives.
            Thread.Sleep(1500);
            int seenWhilePaused = starts.Count;
            task.Pause = false;

            // Clearing Pause lets both items run and the job finish.
            Assert.Equal("done 2", run.Result);
            Assert.Equal(0, seenWhilePaused);
        }

        [Fact]
        public void SubJob_ReportsThroughTheParentSubJobCallbacks()
        {
            var parent = new TaskManagement<int, string, string>((t, a) => Task.Run(() =>
            {
                // Inside the job, the typed getter returns the child that was set below with
                // SetSubTask before the run.
                var sub = t.GetSubTask<string, int, string>();
                sub.RunAsync("abc").Wait();
                return "parent done";
            }));
            var started = new ConcurrentQueue<DateTime>();
            var configs = new ConcurrentQueue<int>();
            var subStarts = new ConcurrentQueue<TaskProgressChangedEventArgs<object>>();
            var subEnds = new ConcurrentQueue<TaskProgressChangedEventArgs<object>>();
            var subCompleted = new TaskCompletionSource<TaskCompletedEventArgs>();
            // The sub-job callbacks are, in order: started, completed, an unused one, config, item
            // start and item end. Progress arrives with object user state.
            parent.SetSubTaskMethodsCallback(started.Enqueue, e => subCompleted.SetResult(e), null,
                e => configs.Enqueue(e.ItemMax), subStarts.Enqueue, subEnds.Enqueue);
            var child = new TaskManagement<string, int, string>((t, text) => Task.Run(() =>
            {
                t.RunProgressConfig(text.Length);
                for (int i = 1; i <= text.Length; i++)
                {
                    t.RunProgressReportStart(i, "char " + i, text[i - 1].ToString());
                    t.RunProgressReportEnd(i, "char " + i, text[i - 1].ToString());
                }
            }));
            // The child is set before the parent runs, so the parent's job can fetch it with
            // GetSubTask.
            parent.SetSubTask(child);

            Assert.Equal("parent done", parent.RunResultAsync(0).Result);
            var completed = Wait(subCompleted.Task);
            TestHelper.WaitFor(() => subStarts.Count == 3 && subEnds.Count == 3);

            // SetSubTask marks the child as a sub-job. Asking for it with other type arguments
            // gives null.
            Assert.True(child.IsSubTask);
            Assert.Same(child, parent.GetSubTask());
            Assert.Null(parent.GetSubTask<int, int, int>());
            Assert.Single(started);
            // The child configures one item per character, so "abc" gives 3.
            Assert.Equal(new[] { 3 }, configs);
            Assert.Equal("a b c", string.Join(" ", subStarts.OrderBy(e => e.ItemId).Select(e => e.userState)));
            Assert.Equal(100, subEnds.Max(e => e.ProgressPercentage));
            Assert.True(completed.Sucess);
        }

        [Fact]
        public void SubJobSetFromTheJobThread_ReportsInOrderOnTheParentContext()
        {
            // Here the child is created and set from the job's own thread while the parent runs.
            var parent = new TaskManagement<int, string, string>((t, a) => Task.Run(() =>
            {
                var child = new TaskManagement<int, string, string>(CountAsync);
                t.SetSubTask(child);
                child.RunResultAsync(a).Wait();
                return "parent done";
            }));
            var seen = new ConcurrentQueue<string>();
            var testContext = SynchronizationContext.Current;
            // The callbacks are registered while OrderedContext is current, and the test's own
            // context is restored right after.
            SynchronizationContext.SetSynchronizationContext(new OrderedContext());
            parent.SetSubTaskMethodsCallback(null, null, null, null,
                e => seen.Enqueue("start " + e.ItemId + (SynchronizationContext.Current is OrderedContext ? "" : " off")),
                e => seen.Enqueue("end " + e.ItemId + (SynchronizationContext.Current is OrderedContext ? "" : " off")));
            SynchronizationContext.SetSynchronizationContext(testContext);

            Assert.Equal("parent done", parent.RunResultAsync(200).Result);
            // 200 items give 200 starts and 200 ends.
            TestHelper.WaitFor(() => seen.Count == 400);

            // Each report ran on OrderedContext, since no " off" suffix appears. They also came in
            // strict start, end order, item after item.
            Assert.Equal(Enumerable.Range(1, 200).SelectMany(i => new[] { "start " + i, "end " + i }), seen);
        }

        /// <summary>
        /// Runs what is posted to it one at a time, in order, as a UI thread does.
        /// </summary>
        private sealed class OrderedContext : SynchronizationContext
        {
            /// <summary>
            /// Posted actions waiting to run, taken by the worker thread in the order they were
            /// added.
            /// </summary>
            private readonly BlockingCollection<Action> m_posted = new BlockingCollection<Action>();

            public OrderedContext()
            {
                // One background thread makes this context current for itself, then runs the
                // queued actions one by one. The thread never leaves the loop, because adding is
                // never marked complete.
                new Thread(() =>
                {
                    SetSynchronizationContext(this);
                    foreach (var action in m_posted.GetConsumingEnumerable())
                        action();
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Post only queues the callback, which runs later on the worker thread.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                m_posted.Add(() => callback(state));
            }
        }

        [Fact]
        public void SubJobProperty_IsReadAndSetByExpression()
        {
            var parent = new TaskManagement<int, string, string>((t, a) => Task.FromResult(""));
            object value = "unset";

            // With no sub-job set, the read fails and sets the value to null.
            Assert.False(parent.TryGetPropertyValueSubTask(t => t.ItemMax, ref value));
            Assert.Null(value);
            // Setting also fails when no sub-job is set.
            Assert.False(parent.TrySetPropertyValueSubTask(t => t.Pause, true));

            var child = new TaskManagement<string, int, string>((t, s) => Task.Run(() =>
            {
                t.RunProgressConfig(2);
                t.RunProgressReportStart(1, "one", "1");
                t.RunProgressReportEnd(1, "one", "1");
            }));
            parent.SetSubTask(child);
            // The child runs on its own and reports only item 1 of 2.
            child.RunAsync("x").Wait();

            Assert.True(parent.TryGetPropertyValueSubTask(t => t.ItemMax, ref value));
            Assert.Equal(2, value);
            // For DateRangeItem the extra argument picks the item, and the start time is returned
            // by default.
            Assert.True(parent.TryGetPropertyValueSubTask(t => t.DateRangeItem, ref value, 1));
            Assert.Equal(child.DateRangeItem[1].DateStart, value);
            // false returns the end time instead.
            Assert.True(parent.TryGetPropertyValueSubTask(t => t.DateRangeItem, ref value, 1, false));
            Assert.Equal(child.DateRangeItem[1].DateEnd, value);
            // Item 2 was never reported, so there is no entry to read.
            Assert.False(parent.TryGetPropertyValueSubTask(t => t.DateRangeItem, ref value, 2));

            Assert.True(parent.TrySetPropertyValueSubTask(t => t.Pause, true));
            Assert.True(child.Pause);
            // Setting ItemMax this way is refused and leaves the child's value at 2.
            Assert.False(parent.TrySetPropertyValueSubTask(t => t.ItemMax, 9));
            Assert.Equal(2, child.ItemMax);
        }

        /// <summary>
        /// Waits up to 20 seconds for a task completed from a callback, and fails with a message if
        /// it never completes.
        /// </summary>
        private static T Wait<T>(Task<T> task)
        {
            Assert.True(task.Wait(20000), "no completion callback");
            return task.Result;
        }
    }
}
