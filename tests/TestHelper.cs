using System;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    internal static class TestHelper
    {
        /// <summary>
        /// Polls until the condition holds; progress handlers run on pool threads in no fixed
        /// order, so tests wait for what they expect.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "condition not met in " + seconds + " s");
                Thread.Sleep(50);
            }
        }
    }
}
