/*
 * Runs a flat demo job on the thread pool with no sub tasks. For each file name it reports the
 * start, records a Process1Model stamped with the current time, pauses 100 ms and reports the end,
 * so twelve names take about 1.2 s. Null or empty input configures progress with 0 and returns an
 * empty list. Passing taskMain's token to Task.Run lets a cancellation made before the work starts
 * keep it from running.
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
    public class Task3Service
    {
        public Task3Service()
        {

        }

        public Task<List<Process1Model>> DoTaskAsync(ITaskManagement<string[], List<Process1Model>, string> taskMain, string[] fileNames)
        {
            return Task.Run(() =>
            {
                List<Process1Model> result = new List<Process1Model>();
                if (fileNames != null && fileNames.Length > 0)
                {
                    var max = fileNames.Length;
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        taskMain.RunProgressReportStart(i + 1, "Task3Service.DoTaskAsync - " + fileNames[i], fileNames[i]);
                        Process1Model fd = new Process1Model(fileNames[i], DateTime.Now);
                        result.Add(fd);

                        Thread.Sleep(100);

                        taskMain.RunProgressReportEnd(i + 1, "Task3Service.DoTaskAsync - " + fileNames[i], fileNames[i]);
                    }
                }
                else
                {
                    taskMain.RunProgressConfig(0);
                }
                return result;
            }, taskMain.CancelToken.Token);
        }

    }
}
