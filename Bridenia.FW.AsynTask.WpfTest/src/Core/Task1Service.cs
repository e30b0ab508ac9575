/*
 * Runs a job on a pool thread that turns each file name into a Process1Model stamped with the
 * current time, appends it to the result list, and reports start and end progress for each item
 * through the ITaskManagement it is given. For each model it asks the main manager for a sub-task
 * manager, runs that on the model, and waits for it before reporting the item as done.
 * SubDoTaskAsync is work such a sub-task can run: five steps with random pauses. Both methods pass
 * the manager's cancellation token to Task.Run, so a token cancelled before the delegate starts
 * keeps it from running.
 */
namespace Bridenia.FW.AsynTask.WpfTest.Core
{
    using Bridenia.FW.AsynTask.TaskRun;
    using Bridenia.FW.AsynTask.WpfTest.Model;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class Task1Service
    {
        public Task1Service() { }

        public Task<System.Collections.Generic.List<Process1Model>> DoTaskAsync(ITaskManagement<string[], System.Collections.Generic.List<Process1Model>, string> taskMain, string[] fileNames)
        {
            return Task.Run(() =>
            {
                var result = new System.Collections.Generic.List<Process1Model>();

                // The sub-task manager is fetched once, before the loop, and reused for every
                // file; what it runs is whatever taskMain returns for these type arguments.
                var subTaskMain = taskMain.GetSubTask<Process1Model, string, string>();

                if (fileNames != null && fileNames.Length > 0)
                {
                    var max = fileNames.Length;
                    // The progress total is the file count and item numbers are 1-based, so three
                    // files report items 1, 2 and 3.
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        taskMain.RunProgressReportStart(i + 1, "Task1Service.DoTaskAsync - " + fileNames[i], fileNames[i]);

                        // Do Process
                        var fd = new Process1Model(fileNames[i], DateTime.Now);

                        // Another Process
                        result.Add(fd);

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


                        // This Wait takes no token, so the file's end report waits for the
                        // sub-task itself to finish; a faulted sub-task makes Wait throw an
                        // AggregateException here.
                        subTask.Wait();

                        taskMain.RunProgressReportEnd(i + 1, "Task1Service.DoTaskAsync - " + fileNames[i], fileNames[i]);
                    }
                }
                else
                {
                    // Null or empty input still sets the progress total, to zero, and the job
                    // returns an empty list.
                    taskMain.RunProgressConfig(0);
                }

                return result;
            }, taskMain.CancelToken.Token);
        }

        public Task SubDoTaskAsync(ITaskManagement<Process1Model, string, string> subTaskMain, Process1Model fd)
        {
            return Task.Run(() =>
            {
                if (fd != null)
                {
                    // Do sub Process
                    var rndNum = new Random(DateTime.Now.Millisecond);
                    // Each step pauses 500 + n*50 ms with n from 1 to 30, so 550 to 2000 ms; five
                    // steps take about 2.75 to 10 seconds.
                    var max = 5;
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task1Service.SubDoTaskAsync - " + (i+1).ToString(), "Item: " + (i+1).ToString());

                        Thread.Sleep(500 + (rndNum.Next(1, 31) * 50));

                        subTaskMain.RunProgressReportEnd(i + 1, "Task1Service.SubDoTaskAsync - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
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
