/*
 * Runs a job on a pool thread that turns each date into a Process2Model built from the date and
 * its index, and reports start and end progress for each item. For each model it builds a fresh
 * sub-task manager that shares the main cancellation token and registers it on the main manager
 * with SetSubTask. It then runs the manager on the model and waits for it before reporting the
 * item as done. Even-indexed dates run SubDoTask2Async and odd-indexed ones run SubDoTask1Async.
 * These two differ only in how long their pauses last. Null or empty input sets the progress total
 * to zero and returns an empty list.
 */
namespace Bridenia.FW.AsynTask.WpfTest.Core
{
    using Bridenia.FW.AsynTask.TaskRun;
    using Bridenia.FW.AsynTask.WpfTest.Model;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class Task2Service
    {
        public Task2Service() { }

        public Task<System.Collections.Generic.List<Process2Model>> DoTaskAsync(ITaskManagement<System.Collections.Generic.List<DateTime>, System.Collections.Generic.List<Process2Model>, string> taskMain, System.Collections.Generic.List<DateTime> listDates)
        {
            return Task.Run(() =>
            {
                var result = new System.Collections.Generic.List<Process2Model>();

                if (listDates != null && listDates.Count > 0)
                {
                    var max = listDates.Count;
                    // The total is the number of dates, and item numbers are 1-based.
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < listDates.Count; i++)
                    {
                        // The date in yyyy-MM-dd form serves as both the message suffix and the
                        // item text.
                        taskMain.RunProgressReportStart(i + 1, "Task2Service.DoTaskAsync - " + listDates[i].ToString("yyyy-MM-dd"), listDates[i].ToString("yyyy-MM-dd"));

                        // Do Process
                        var fd = new Process2Model(listDates[i], i);

                        // Another Process
                        result.Add(fd);


                        Func<ITaskManagement<Process2Model, string, string>, Process2Model, Task> methodSubTask;
                        // Index 0 is even, so the sequence starts with the slower SubDoTask2Async
                        // and then alternates: 2, 1, 2, 1 and so on.
                        if (i % 2 == 0)
                        {
                            methodSubTask = SubDoTask2Async;
                        }
                        else
                        {
                            methodSubTask = SubDoTask1Async;
                        }
                        // A new manager is made for every date, and it is handed
                        // taskMain.CancelToken, so cancelling the main job also reaches the
                        // sub-task.
                        var subTaskMain = new TaskManagement<Process2Model, string, string>(methodSubTask, taskMain.CancelToken);
                        // The manager is registered on taskMain before it is started.
                        taskMain.SetSubTask<Process2Model, string, string>(subTaskMain);


                        Task subTask;
                        // Polls every 10 ms until RunAsync returns a task while the manager's
                        // status reads Created; the loop has no other exit.
                        do
                        {
                            Thread.Sleep(10);
                            subTask = subTaskMain.RunAsync(fd);
                            if (subTask != null && subTaskMain.Status == TaskStatus.Created)
                            {
                                break;
                            }
                        }
                        while (true);

                        // Waiting with the main token means cancellation makes Wait throw
                        // OperationCanceledException, which ends the main job instead of blocking
                        // until the sub-task finishes.
                        subTask.Wait(taskMain.CancelToken.Token);

                        taskMain.RunProgressReportEnd(i + 1, "Task2Service.DoTaskAsync - " + listDates[i].ToString("yyyy-MM-dd"), listDates[i].ToString("yyyy-MM-dd"));
                    }
                }
                else
                {
                    taskMain.RunProgressConfig(0);
                }

                return result;
            }, taskMain.CancelToken.Token);
        }

        public Task SubDoTask1Async(ITaskManagement<Process2Model, string, string> subTaskMain, Process2Model fd)
        {

            return Task.Run(() =>
            {
                if (fd != null)
                {
                    // Do sub Process
                    var rndNum = new Random(DateTime.Now.Millisecond);
                    var max = 5;
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task2Service.SubDoTask1Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());

                        // Each step pauses 500 + n*50 ms with n from 1 to 10, so 550 to 1000 ms.
                        Thread.Sleep(500 + (rndNum.Next(1, 11) * 50));

                        subTaskMain.RunProgressReportEnd(i + 1, "Task2Service.SubDoTask1Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                    }
                }
                else
                {
                    // A null model sets the sub-task's progress total to zero and does no steps.
                    subTaskMain.RunProgressConfig(0);
                }

            }, subTaskMain.CancelToken.Token);
        }

        public Task SubDoTask2Async(ITaskManagement<Process2Model, string, string> subTaskMain, Process2Model fd)
        {
            return Task.Run(() =>
            {
                if (fd != null)
                {
                    // Do sub Process
                    var rndNum = new Random(DateTime.Now.Millisecond);
                    var max = 5;
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task2Service.SubDoTask2Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());

                        // n runs from 11 to 20 here, so each step pauses 1050 to 1500 ms; this is
                        // always longer than any pause in SubDoTask1Async.
                        Thread.Sleep(500 + (rndNum.Next(11, 21) * 50));

                        subTaskMain.RunProgressReportEnd(i + 1, "Task2Service.SubDoTask2Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                    }
                }
                else
                {
                    subTaskMain.RunProgressConfig(0);
                }

            }, subTaskMain.CancelToken.Token);
        }
    }
}
