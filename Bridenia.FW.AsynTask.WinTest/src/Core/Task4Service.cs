/*
 * Runs a character-driven demo job on the thread pool. DoTaskAsync walks the input text one
 * character at a time, rebuilding it into the result while starting and waiting for a sub task per
 * character. Each sub task is a new TaskManagement built with taskMain's cancellation source and
 * registered through SetSubTask before it is started. The two sub task bodies simulate five timed
 * steps with progress reports and differ only in step length. Empty or null text configures
 * progress with 0 and returns null rather than an empty string.
 */
using Bridenia.FW.AsynTask.TaskRun;
using Bridenia.FW.AsynTask.WinTest.Model;
using Bridenia.FW.MvvmTask;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Bridenia.FW.AsynTask.WinTest.Core
{
    public class Task4Service
    {
        public Task4Service()
        {

        }

        public Task<string> DoTaskAsync(ITaskManagement<string, string, string> taskMain, string sText)
        {
            return Task.Run(() =>
            {
                Func<ITaskManagement<string, string, string>, string, Task> methodSubTask;
                ITaskManagement<string, string, string> subTaskMain;
                Task t;
                // Starts as null; concatenating a char onto null yields that char alone, so the
                // result ends up equal to the input text.
                string result = null;
                if (!string.IsNullOrEmpty(sText))
                {
                    var max = sText.Length;
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < sText.Length; i++)
                    {
                        taskMain.RunProgressReportStart(i + 1, "Task4Service.DoTaskAsync - " + sText[i].ToString(), sText[i].ToString());
                        result = result + sText[i];

                        // For "abc", 'a' and 'c' (even positions) run SubDoTask2Async and 'b' runs
                        // SubDoTask1Async.
                        if (i % 2 == 0)
                        {
                            methodSubTask = this.SubDoTask2Async;
                        }
                        else
                        {
                            methodSubTask = this.SubDoTask1Async;
                        }

                        subTaskMain = new TaskManagement<string, string, string>(methodSubTask, taskMain.CancelToken);
                        taskMain.SetSubTask<string, string, string>(subTaskMain);
                        // Retries every 10 ms until RunAsync returns a task and the sub task
                        // status is Created; the sub task receives the single character as a
                        // string.
                        do
                        {
                            Thread.Sleep(10);
                            t = subTaskMain.RunAsync(sText[i].ToString());
                        }
                        while (!(t != null && subTaskMain.Status == TaskStatus.Created));
                        // Waiting with the main token makes a cancellation throw
                        // OperationCanceledException here rather than block until the sub task
                        // ends.
                        t.Wait(taskMain.CancelToken.Token);

                        taskMain.RunProgressReportEnd(i + 1, "Task4Service.DoTaskAsync - " + sText[i].ToString(), sText[i].ToString());
                    }
                }
                else
                {
                    taskMain.RunProgressConfig(0);
                }
                return result;
            }, taskMain.CancelToken.Token);
        }

        public Task SubDoTask1Async(ITaskManagement<string, string, string> subTaskMain, string sText)
        {
            return Task.Run(() =>
            {
                // DoTaskAsync passes one character, so this check fails only when the body is run
                // with null or empty text, and then progress is configured with 0.
                if (!string.IsNullOrEmpty(sText))
                {
                    var max = 5;
                    Random rndNum = new Random(DateTime.Now.Millisecond);
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task4Service.SubDoTask1Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                        // Next(1, 11) gives 1 to 10, so each step sleeps between 100 and 550 ms.
                        Thread.Sleep(50 + rndNum.Next(1, 11) * 50);
                        subTaskMain.RunProgressReportEnd(i + 1, "Task4Service.SubDoTask1Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                    }
                }
                else
                {
                    subTaskMain.RunProgressConfig(0);
                }
            }, subTaskMain.CancelToken.Token);
        }

        public Task SubDoTask2Async(ITaskManagement<string, string, string> subTaskMain, string sText)
        {
            return Task.Run(() =>
            {
                if (!string.IsNullOrEmpty(sText))
                {
                    var max = 5;
                    Random rndNum = new Random(DateTime.Now.Millisecond);
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task4Service.SubDoTask2Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                        // Same 1 to 10 range multiplied by 100, so each step sleeps between 150
                        // and 1050 ms.
                        Thread.Sleep(50 + rndNum.Next(1, 11) * 100);
                        subTaskMain.RunProgressReportEnd(i + 1, "Task4Service.SubDoTask2Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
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
