/*
 * Exercises TestViewModel without any form. The first test checks that the Sum and Dif commands
 * stay disabled until EnabledCommmand runs, and that running it again disables them. The second
 * test counts Progress change notifications after ProgressCommmand starts.
 */
using Bridenia.FW.AsynTaskWin.WinTest;
using System.Threading.Tasks;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    public class TestViewModelTests
    {
        [Fact]
        public void SumAndDif_RunOnlyAfterEnabled()
        {
            var model = new TestViewModel { Number1 = "3", Number2 = "4" };

            Assert.False(model.SumCommmand.CanExecute(null));
            Assert.False(model.DifCommmand.CanExecute(null));
            Assert.True(model.EnabledCommmand.CanExecute(null));

            // EnabledCommmand works as a toggle: this first call turns Sum and Dif on, and the
            // later call turns them off again.
            model.EnabledCommmand.Execute(null);
            Assert.True(model.SumCommmand.CanExecute(null));
            model.SumCommmand.Execute(null);
            Assert.Equal("3 + 4", model.Result);
            model.DifCommmand.Execute(null);
            Assert.Equal("3 - 4", model.Result);

            model.EnabledCommmand.Execute(null);
            Assert.False(model.DifCommmand.CanExecute(null));
        }

        [Fact]
        public void Progress_RisesOneStepASecond()
        {
            var model = new TestViewModel();
            var changed = 0;
            model.PropertyChanged += (s, e) => changed += e.PropertyName == "Progress" ? 1 : 0;

            Assert.True(model.ProgressCommmand.CanExecute(null));
            // The steps go on for 101 seconds; the command returns long before, leaving the caller
            // (the UI thread) free, and the test watches the first steps only.
            Assert.True(Task.Run(() => model.ProgressCommmand.Execute(null)).Wait(5000));
            // Two steps are enough to show the counter moving without waiting out the whole run.
            TestHelper.WaitFor(() => model.Progress >= 2, 10);

            Assert.True(changed >= 2);
        }
    }
}
