/*
 * Checks the progress view models that a window binds to. DataTaskProgressViewModel clamps the
 * current item, derives the count and percentage texts, and keeps start and end times per item.
 * DataProgressViewModel ties the busy state, the pause wording and two named item sets together.
 * Each test builds a fresh instance, drives it through its setters, and reads back the derived
 * texts and the PropertyChanged names.
 */
using Bridenia.FW.AsynTask.ViewModel;
using Bridenia.FW.MvvmTask;
using System;
using System.Collections.Generic;
using Xunit;

namespace Bridenia.FW.AsynTask.Tests
{
    public class DataProgressViewModelTests
    {
        [Fact]
        public void CurrentItem_IsClampedAndGivesNumberOfTotalAndPercentage()
        {
            var data = new DataTaskProgressViewModel("Items");
            var changed = new List<string>();
            data.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            data.ItemMax = 8;

            // 3 of 8 is 37.5 percent and comes out as 37, so the percentage is truncated rather
            // than rounded.
            data.CurrentItem = 3;
            Assert.Equal("3/8", data.NumberOfTotal);
            Assert.Equal(37, data.Percentage);
            Assert.Equal("37%", data.PercentageText);
            Assert.Contains("PercentageText", changed);

            // A value past ItemMax is stored as ItemMax, here 8, which gives 100 percent.
            data.CurrentItem = 20;
            Assert.Equal(8, data.CurrentItem);
            Assert.Equal(100, data.Percentage);

            data.CurrentItem = -2;
            Assert.Equal(0, data.CurrentItem);

            // With ItemMax at zero the percentage stays 0 instead of dividing by zero.
            data.ItemMax = 0;
            data.CurrentItem = 5;
            Assert.Equal(0, data.Percentage);

            // An empty name is replaced with a fixed placeholder text.
            data.ItemName = "";
            Assert.Equal("Task ...", data.ItemName);
        }

        [Fact]
        public void ItemTimes_AreListedAndOpenItemsClosedAtTheEnd()
        {
            var start = new DateTime(2026, 1, 1, 10, 0, 0);
            var data = new DataTaskProgressViewModel("Items");
            data.ItemMax = 4;
            data.SetDateStartItem(1, start);
            data.SetDateEndItem(1, start.AddSeconds(5));
            data.SetDateStartItem(2, start.AddSeconds(5));
            data.SetDateStartItem(4, start.AddSeconds(9));
            // The overall range ends 62 seconds after the start, and open items take that end time
            // when they are closed.
            data.DateRange = new TaskDateRange(start, start.AddMinutes(1).AddSeconds(2));

            // Item 1 is already closed. Item 2 is closed at the range end, 62 minus 5 giving 57
            // seconds. Item 3 was never started, so it stops the sequential pass.
            data.SetDateEndItemsStarted();

            Assert.Equal("Start: 2026-01-01 10:00:00", data.DateStartText);
            Assert.Equal("Total time: 00:01:02", data.TotalTimeText);
            Assert.Equal("Item: 1, Start: 2026-01-01 10:00:00", data.GetDateStartItem(1));
            // An item without a start time still gets its label, with nothing after "Start:".
            Assert.Equal("Item: 3, Start:", data.GetDateStartItem(3));
            var times = data.GetTotalTimeAllItems();
            Assert.Equal(3, times.Count);
            Assert.Equal("Item: 1, Total time: 00:00:05", times[0]);
            Assert.Equal("Item: 2, Total time: 00:00:57", times[1]);
            // Sequential items stop at the first one not started, so item 4 stays open.
            Assert.Null(data.DateRangeItem[4].DateEnd);

            // In parallel mode every started item is closed, so item 4 gets 62 minus 9, which is
            // 53 seconds.
            data.IsParallel = true;
            data.SetDateEndItemsStarted();
            Assert.Equal("Item: 4, Total time: 00:00:53", data.GetTotalTimeItem(4));
        }

        [Fact]
        public void IsBusy_SwitchesIsNotBusyAndResetsPauseText()
        {
            var data = new DataProgressViewModel("Job");
            var changed = new List<string>();
            data.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // true selects the "Continuar" wording of PauseText.
            data.SetPauseText(true);
            Assert.Equal("Continuar", data.PauseText);

            // Setting IsBusy also flips IsNotBusy, raises its change, and puts PauseText back to
            // "Pausa".
            data.IsBusy = true;

            Assert.False(data.IsNotBusy);
            Assert.Equal("Pausa", data.PauseText);
            Assert.Contains("IsNotBusy", changed);
            // The name given to the constructor goes to both the task data and the sub-task data.
            Assert.Equal("Job", data.DataTask.Name);
            Assert.Equal("Job", data.DataSubTask.Name);
        }
    }
}
