/*
 * Runs a two-level demo job on the thread pool. DoTaskAsync walks a list of file names and records
 * a Process1Model for each one. For every name it starts the sub task that GetSubTask returns from
 * taskMain and blocks until that sub task finishes. SubDoTaskAsync is a body such a sub task can
 * run: it simulates five timed steps with progress reports. Progress numbers are 1-based, and
 * progress is configured with the item count before any step is reported, or with 0 when there is
 * nothing to do.
 */
using Bridenia.FW.AsynTask.TaskRun;
using Bridenia.FW.AsynTask.WinTest.Model;
using Bridenia.FW.MvvmTask;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Bridenia.FW.AsynTask.WinTest.Core
{
    public class Task1Service
    {
        public Task1Service()
        {

        }

        public Task<List<Process1Model>> DoTaskAsync(ITaskManagement<string[], List<Process1Model>, string> taskMain, string[] fileNames)
        {
            return Task.Run(() =>
            {
                ITaskManagement<Process1Model, string, string> subTaskMain;
                Task t;
                List<Process1Model> result = new List<Process1Model>();
                // The sub task is fetched once and reused for every file, so the same object is
                // started again on each pass of the loop.
                subTaskMain = taskMain.GetSubTask<Process1Model, string, string>();
                if (fileNames != null && fileNames.Length > 0)
                {
                    var max = fileNames.Length;
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        taskMain.RunProgressReportStart(i + 1, "Task1Service.DoTaskAsync - " + fileNames[i], fileNames[i]);
                        Process1Model fd = new Process1Model(fileNames[i], DateTime.Now);
                        result.Add(fd);
                        // Retries every 10 ms until RunAsync hands back a task and the sub task
                        // reports TaskStatus.Created; only then is that task waited on.
                        do
                        {
                            Thread.Sleep(10);
                            t = subTaskMain.RunAsync(fd);
                        }
                        while (!(t != null && subTaskMain.Status == TaskStatus.Created));
                        t.Wait();

                        taskMain.RunProgressReportEnd(i + 1, "Task1Service.DoTaskAsync - " + fileNames[i], fileNames[i]);
                    }
                }
                else
                {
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
                    var max = 5;
                    Random rndNum = new Random(DateTime.Now.Millisecond);
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task1Service.SubDoTaskAsync - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                        // Next(1, 31) yields 1 to 30, so each of the five steps sleeps between 550
                        // and 2000 ms.
                        Thread.Sleep(500 + rndNum.Next(1, 31) * 50);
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
