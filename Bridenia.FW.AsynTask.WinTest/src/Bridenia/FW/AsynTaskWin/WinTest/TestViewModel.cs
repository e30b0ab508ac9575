/*
 * A test view model that a window can bind to: two text inputs, a text result, a flag, a progress
 * counter and four commands. The flag decides whether the sum and difference commands may run, and
 * the enable command flips it. The sum and difference commands put the two inputs into Result as
 * an expression with the operator between them. The progress command starts a loop that raises the
 * counter once a second.
 */
using Bridenia.FW.MvvmTask.Command;
using Bridenia.FW.MvvmTask.ViewModel;
using System;

namespace Bridenia.FW.AsynTaskWin.WinTest
{
    public class TestViewModel : Bridenia.FW.MvvmTask.ViewModel.AbstractViewModel
    {
        /// <summary>
        /// Read by OnCanExecute, so it gates SumCommmand and DifCommmand, and it is flipped only
        /// through the IsCancelPossible setter.
        /// </summary>
        private bool m_isCancelPossible;

        private string m_message;

        private string m_number1;

        private string m_number2;

        private int m_Progress;

        private string m_result;

        public TestViewModel()
        {
            // Sum and difference share one predicate: they may run only while IsCancelPossible is
            // true, which starts out false because the field has its default value.
            SumCommmand = new SimpleRelayCommand(() => SumDo(), () => OnCanExecute());
            DifCommmand = new SimpleRelayCommand(() => DifDo(), () => OnCanExecute());
            // No predicate is passed here, unlike the lines around it, so the progress command is
            // given no condition of its own.
            ProgressCommmand = new SimpleRelayCommand(() => ProgressDo());
            EnabledCommmand = new SimpleRelayCommand(() => EnabledDo(), () => true);

            // Change events for the command properties are raised after all four are assigned, so
            // bindings that read them before this point see them filled in.
            OnPropertyChanged("SumCommmand");
            OnPropertyChanged("DifCommmand");
            OnPropertyChanged("ProgressCommmand");
            OnPropertyChanged("EnabledCommmand");
        }

        public bool IsCancelPossible
        {
            get
            {
                return m_isCancelPossible;
            }

            set
            {
                SetProperty(ref m_isCancelPossible, value, "IsCancelPossible");
            }
        }

        public string Message
        {
            get
            {
                return m_message;
            }

            set
            {
                SetProperty(ref m_message, value, "Message");
            }
        }

        public string Number1
        {
            get
            {
                return m_number1;
            }

            set
            {
                SetProperty(ref m_number1, value, "Number1");
            }
        }

        public string Number2
        {
            get
            {
                return m_number2;
            }

            set
            {
                SetProperty(ref m_number2, value, "Number2");
            }
        }

        public int Progress
        {
            get
            {
                return m_Progress;
            }

            set
            {
                SetProperty(ref m_Progress, value, "Progress");
            }
        }

        public string Result
        {
            get
            {
                return m_result;
            }

            set
            {
                SetProperty(ref m_result, value, "Result");
            }
        }

        public SimpleRelayCommand DifCommmand { get; private set; }

        public SimpleRelayCommand EnabledCommmand { get; private set; }

        public SimpleRelayCommand ProgressCommmand { get; private set; }

        public SimpleRelayCommand SumCommmand { get; private set; }

        /// <summary>
        /// Shared by both arithmetic commands, so a change to this rule affects sum and difference
        /// alike.
        /// </summary>
        private bool OnCanExecute()
        {
            return IsCancelPossible;
        }

        private void SumDo()
        {
            // The operands are joined as text and not computed: inputs "3" and "4" give Result "3
            // + 4". A null input becomes an empty string in the concatenation.
            Result = Number1 + " + " + Number2;
        }

        private void DifDo()
        {
            Result = Number1 + " - " + Number2;
        }

        private void EnabledDo()
        {
            // Each run inverts the flag. Starting from false, the first press enables sum and
            // difference and the second disables them again.
            IsCancelPossible = !IsCancelPossible;
        }

        private async void ProgressDo()
        {
            // The loop runs 101 times (0 through 100 inclusive), so Progress rises by 101 from its
            // starting value, and each pass waits one second.
            for (int i = 0; i <= 100; i++)
            {
                // Nothing stops a second press while a loop is still running. Two loops would then
                // each add one per second to the same Progress.
                Progress = Progress + 1;

                // The wait is awaited, so the calling (UI) thread stays free and the steps go on
                // in its context.
                await System.Threading.Tasks.Task.Delay(1000);
            }
        }

        /// <summary>
        /// Satisfies the base class's abstract accessor by returning this same object.
        /// </summary>
        public override AbstractViewModel GetThisSelf()
        {
            return this;
        }
    }
}
