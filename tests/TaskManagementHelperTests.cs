/*
 * Checks three static helpers of TaskManagementHelper. They are the pause and cancel check that
 * runs inside a job, the text dump of an exception chain, and the id generator.
 */
using Bridenia.FW.AsynTask.TaskRun;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    public class TaskManagementHelperTests
    {
        [Fact]
        public void CheckTaskPauseCancel_ThrowsOnCancelledToken_UnlessCancelIsNotChecked()
        {
            var task = new TaskManagement<int>((t, a) => Task.FromResult(a));
            task.CancelToken.Cancel();

            // A cancelled token makes the check throw OperationCanceledException.
            Assert.Throws<OperationCanceledException>(() => TaskManagementHelper.CheckTaskPauseCancel(task));
            // false as the third argument skips the cancel check, so the same cancelled job
            // passes.
            TaskManagementHelper.CheckTaskPauseCancel(task, 0, false);
            // A null job returns without throwing.
            TaskManagementHelper.CheckTaskPauseCancel<int, int, int>(null);
        }

        [Fact]
        public void ToStringException_WritesEachNestedException()
        {
            // The chain holds three exceptions: the aggregate, its inner
            // InvalidOperationException, and that one's inner ArgumentException. They are numbered
            // 1 to 3, outermost first.
            var ex = new AggregateException(new InvalidOperationException("outer", new ArgumentException("inner")));

            string text = TaskManagementHelper.ToStringException("While testing", ex).ToString();

            Assert.StartsWith("********** Start Exception **********", text);
            Assert.Contains("While testing", text);
            Assert.Contains("Exception No.: 1", text);
            Assert.Contains("Exception No.: 3", text);
            Assert.True(text.IndexOf("outer") < text.IndexOf("inner"));
            Assert.Contains("Type:   System.ArgumentException", text);
            Assert.EndsWith("*********** End Exception ***********" + Environment.NewLine, text);

            // With no exception and false, only a fixed line followed by a blank line is written.
            string without = TaskManagementHelper.ToStringException(null, null, false).ToString();
            Assert.Equal("Without exception information" + Environment.NewLine + Environment.NewLine, without);
        }

        [Fact]
        public void GenerateId_GivesDifferentHexTexts()
        {
            string first = TaskManagementHelper.GenerateId();
            string second = TaskManagementHelper.GenerateId();

            // Ids are lowercase hex of at most 16 digits, and two calls in a row differ.
            Assert.Matches(new Regex("^[0-9a-f]{1,16}$"), first);
            Assert.NotEqual(first, second);
        }
    }
}
