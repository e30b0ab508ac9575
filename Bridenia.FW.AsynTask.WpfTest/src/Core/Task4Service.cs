/*
 * Runs a job on a pool thread that walks a string one character at a time, adds each character to
 * the result and reports start and end progress for each one. For each character it builds a fresh
 * sub-task manager that shares the main cancellation token and registers it with SetSubTask. It
 * then runs the manager on that character as a one-letter string and waits for it. Even positions
 * run SubDoTask2Async and odd positions run SubDoTask1Async. The two sub-task methods differ only
 * in their pause lengths.
 */
namespace Bridenia.FW.AsynTask.WpfTest.Core
{
    using Bridenia.FW.AsynTask.TaskRun;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class Task4Service
    {
        public Task4Service() { }

        public Task<string> DoTaskAsync(ITaskManagement<string, string, string> taskMain, string sText)
        {
            return Task.Run(() =>
            {
                // The result stays null for null or empty input. Otherwise appending to null acts
                // like appending to an empty string, so "abc" builds "a", then "ab", then "abc",
                // and the job returns a copy of the input.
                string result = null;

                if (!string.IsNullOrEmpty(sText))
                {
                    var max = sText.Length;
                    // The progress total is the character count, so "abc" reports items 1 to 3.
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        taskMain.RunProgressReportStart(i + 1, "Task4Service.DoTaskAsync - " + sText[i].ToString(), sText[i].ToString());

                        // Do Process
                        result += sText[i];

                        Func<ITaskManagement<string, string, string>, string, Task> methodSubTask;
                        // Position 0 is even, so for "abc" the characters 'a' and 'c' use
                        // SubDoTask2Async and 'b' uses SubDoTask1Async.
                        if (i % 2 == 0)
                        {
                            methodSubTask = SubDoTask2Async;
                        }
                        else
                        {
                            methodSubTask = SubDoTask1Async;
                        }
                        // A new manager is made for each character and shares
                        // taskMain.CancelToken, so cancelling the main job reaches the sub-task
                        // too.
                        var subTaskMain = new TaskManagement<string, string, string>(methodSubTask, taskMain.CancelToken);
                        taskMain.SetSubTask<string, string, string>(subTaskMain);


                        Task subTask;
                        // Polls every 10 ms until RunAsync returns a task while the manager's
                        // status reads Created; the loop has no other exit.
                        do
                        {
                            Thread.Sleep(10);
                            // The argument is always a one-character string, so the sub-task's
                            // empty check always passes and it runs all five steps.
                            subTask = subTaskMain.RunAsync(sText[i].ToString());
                            if (subTask != null && subTaskMain.Status == TaskStatus.Created)
                            {
                                break;
                            }
                        }
                        while (true);

                        // Waiting with the main token makes cancellation throw
                        // OperationCanceledException here, which ends the main job.
                        subTask.Wait(taskMain.CancelToken.Token);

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
                if (!string.IsNullOrEmpty(sText))
                {
                    // Do sub Process
                    var rndNum = new Random(DateTime.Now.Millisecond);
                    var max = 5;
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task4Service.SubDoTask1Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());

                        // Each step pauses 50 + n*50 ms with n from 1 to 10, so 100 to 550 ms.
                        Thread.Sleep(50 + (rndNum.Next(1, 11) * 50));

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
                    // Do sub Process
                    var rndNum = new Random(DateTime.Now.Millisecond);
                    var max = 5;
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task4Service.SubDoTask2Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());

                        // Each step pauses 50 + n*100 ms with n from 1 to 10, so 150 to 1050 ms.
                        Thread.Sleep(50 + (rndNum.Next(1, 11) * 100));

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
