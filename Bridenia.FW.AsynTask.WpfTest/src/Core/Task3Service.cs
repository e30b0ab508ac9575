/*
 * Runs the same file-name-to-Process1Model job as the first service, but with no sub-tasks. Each
 * item gets a start report, a fixed pause and an end report, all on one pool thread that is given
 * the manager's cancellation token. Null or empty input sets the progress total to zero and
 * returns an empty list.
 */
namespace Bridenia.FW.AsynTask.WpfTest.Core
{
    using Bridenia.FW.AsynTask.TaskRun;
    using Bridenia.FW.AsynTask.WpfTest.Model;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class Task3Service
    {
        public Task3Service() { }

        public Task<System.Collections.Generic.List<Process1Model>> DoTaskAsync(ITaskManagement<string[], System.Collections.Generic.List<Process1Model>, string> taskMain, string[] fileNames)
        {
            return Task.Run(() =>
            {
                var result = new System.Collections.Generic.List<Process1Model>();

                if (fileNames != null && fileNames.Length > 0)
                {
                    var max = fileNames.Length;
                    // The progress total equals the file count, and the loop reports items 1
                    // through that count.
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        taskMain.RunProgressReportStart(i + 1, "Task3Service.DoTaskAsync - " + fileNames[i], fileNames[i]);

                        // Do Process
                        var fd = new Process1Model(fileNames[i], DateTime.Now);

                        // Another Process
                        result.Add(fd);

                        // Each file takes a fixed 100 ms, so ten files take about one second plus
                        // reporting time.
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
