using Bridenia.FW.AsynTaskWin.WinTest;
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

            model.EnabledCommmand.Execute(null);
            Assert.True(model.SumCommmand.CanExecute(null));
            model.SumCommmand.Execute(null);
            Assert.Equal("3 + 4", model.Result);
            model.DifCommmand.Execute(null);
            Assert.Equal("3 - 4", model.Result);

            model.EnabledCommmand.Execute(null);
            Assert.False(model.DifCommmand.CanExecute(null));
        }
    }
}
