/*
 * Runs a date-driven demo job on the thread pool. DoTaskAsync records a Process2Model for each
 * date, numbered by its position. For each date it builds a fresh TaskManagement around one of two
 * simulated sub task bodies, registers it with SetSubTask, starts it and blocks until it ends.
 * Every sub task is built with taskMain.CancelToken, the same source the main job uses.
 * SubDoTask1Async and SubDoTask2Async differ only in step length. Null or empty input configures
 * progress with 0 and returns an empty list.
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
    public class Task2Service
    {
        public Task2Service()
        {

        }

        public Task<List<Process2Model>> DoTaskAsync(ITaskManagement<List<DateTime>, List<Process2Model>, string> taskMain, List<DateTime> listDates)
        {
            return Task.Run(() =>
            {
                Func<ITaskManagement<Process2Model, string, string>, Process2Model, Task> methodSubTask;
                ITaskManagement<Process2Model, string, string> subTaskMain;
                Task t;
                List<Process2Model> result = new List<Process2Model>();
                if (listDates != null && listDates.Count > 0)
                {
                    var max = listDates.Count;
                    taskMain.RunProgressConfig(max);
                    for (int i = 0; i < listDates.Count; i++)
                    {
                        taskMain.RunProgressReportStart(i + 1, "Task2Service.DoTaskAsync - " + listDates[i].ToString("yyyy-MM-dd"), listDates[i].ToString("yyyy-MM-dd"));
                        Process2Model fd = new Process2Model(listDates[i], i);
                        result.Add(fd);

                        // Even positions use the longer SubDoTask2Async and odd ones
                        // SubDoTask1Async; with five dates, items 0, 2 and 4 take the long body
                        // and items 1 and 3 the short one.
                        if (i % 2 == 0)
                        {
                            methodSubTask = this.SubDoTask2Async;
                        }
                        else
                        {
                            methodSubTask = this.SubDoTask1Async;
                        }

                        // A new sub task object is made per date, so each run starts from a fresh
                        // instance rather than restarting the previous one.
                        subTaskMain = new TaskManagement<Process2Model, string, string>(methodSubTask, taskMain.CancelToken);
                        taskMain.SetSubTask<Process2Model, string, string>(subTaskMain);
                        // Polls every 10 ms until RunAsync returns a task while the sub task
                        // status is still Created.
                        do
                        {
                            Thread.Sleep(10);
                            t = subTaskMain.RunAsync(fd);
                        }
                        while (!(t != null && subTaskMain.Status == TaskStatus.Created));
                        // Waiting with the main token means a cancellation throws
                        // OperationCanceledException here instead of waiting out the current sub
                        // task.
                        t.Wait(taskMain.CancelToken.Token);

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
                    var max = 5;
                    Random rndNum = new Random(DateTime.Now.Millisecond);
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task2Service.SubDoTask1Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                        // Next(1, 11) gives 1 to 10, so each of the five steps sleeps between 550
                        // and 1000 ms.
                        Thread.Sleep(500 + rndNum.Next(1, 11) * 50);
                        subTaskMain.RunProgressReportEnd(i + 1, "Task2Service.SubDoTask1Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                    }
                }
                else
                {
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
                    var max = 5;
                    Random rndNum = new Random(DateTime.Now.Millisecond);
                    subTaskMain.RunProgressConfig(max);
                    for (int i = 0; i < max; i++)
                    {
                        subTaskMain.RunProgressReportStart(i + 1, "Task2Service.SubDoTask2Async - " + (i + 1).ToString(), "Item: " + (i + 1).ToString());
                        // Next(11, 21) gives 11 to 20, so each step sleeps between 1050 and 1500
                        // ms, always longer than a step in SubDoTask1Async.
                        Thread.Sleep(500 + rndNum.Next(11, 21) * 50);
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
