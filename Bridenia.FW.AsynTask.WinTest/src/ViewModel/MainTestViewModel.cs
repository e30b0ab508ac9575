/*
 * Builds five task progress view models for a test window. Each one is paired with a service whose
 * DoTaskAsync is the work to run and with input data from MockTest. The first also gets a sub-task
 * step. Five result properties hold task output: four lazily created lists and one string.
 * GetInstance keeps one shared instance behind a lock, but the public constructor still lets
 * callers create others.
 */
using Bridenia.FW.AsynTask.WinTest.Core;
using Bridenia.FW.AsynTask.WinTest.Model;
using Bridenia.FW.AsynTask.ViewModel;
using Bridenia.FW.MvvmTask.ViewModel;
using System;
using System.Collections.Generic;

namespace Bridenia.FW.AsynTask.WinTest.ViewModel
{
    public class MainTestViewModel : AbstractViewModel
    {
        /// <summary>
        /// A static lock object, shared by every caller of GetInstance, that serialises creation of
        /// the single instance.
        /// </summary>
        private static object m_sincronizer = new object();

        private static MainTestViewModel m_instance;

        private List<Process1Model> m_model1;

        private List<Process2Model> m_model2;

        private List<Process1Model> m_model3;

        /// <summary>
        /// Unlike the list-backed models, this string has no lazy default, so Model4 reads null
        /// until it is set.
        /// </summary>
        private string m_model4;

        private List<Process1Model> m_model5;

        public MainTestViewModel()
        {
            Task1 = new Task1Service();
            // The generic arguments give the input type (file names as a string array) and the
            // result type (a list of Process1Model). These must match the delegate and the data
            // passed to ConfigTaskResult on the next line.
            ViewModel1 = new TaskProgressViewModel<string[], List<Process1Model>>("Test1", true, true);
            ViewModel1.ConfigTaskResult("Test1", Task1.DoTaskAsync, MockTest.GetListFiles(), null, null);
            // Only ViewModel1 gets a sub-task. Its type arguments tie each sub-step to
            // Process1Model items and string values, and it runs through the same Task1 service.
            ViewModel1.ConfigSubTask<Process1Model, string, string>(Task1.SubDoTaskAsync);

            Task2 = new Task2Service();
            ViewModel2 = new TaskProgressViewModel<List<DateTime>, List<Process2Model>>("Test2", true, true);
            ViewModel2.ConfigTaskResult("Test2", Task2.DoTaskAsync, MockTest.GetListDates(), null, null);

            Task3 = new Task3Service();
            ViewModel3 = new TaskProgressViewModel<string[], List<Process1Model>>("Test3", true, true);
            ViewModel3.ConfigTaskResult("Test3", Task3.DoTaskAsync, MockTest.GetListFiles2(), null, null);

            Task4 = new Task4Service();
            ViewModel4 = new TaskProgressViewModel<string>("Test4", true, true);
            ViewModel4.ConfigTaskResult("Test4", Task4.DoTaskAsync, "Test_Robin", null, null);

            // Task5 is a second, separate Task3Service, and ViewModel5 is set up the same way as
            // ViewModel3 with the same input source. The two therefore run the same kind of work
            // independently.
            Task5 = new Task3Service();
            ViewModel5 = new TaskProgressViewModel<string[], List<Process1Model>>("Test5", true, true);
            ViewModel5.ConfigTaskResult("Test5", Task5.DoTaskAsync, MockTest.GetListFiles2(), null, null);
        }

        public List<Process1Model> Model1
        {
            get
            {
                // The getter creates and stores an empty list on first read, so Model1 never
                // returns null. This creation goes straight to the field and does not go through
                // SetProperty, unlike the setter.
                if (m_model1 == null)
                {
                    m_model1 = new List<Process1Model>();
                }

                return m_model1;
            }

            set
            {
                SetProperty(ref m_model1, value, "Model1");
            }
        }

        public List<Process2Model> Model2
        {
            get
            {
                if (m_model2 == null)
                {
                    m_model2 = new List<Process2Model>();
                }

                return m_model2;
            }

            set
            {
                SetProperty(ref m_model2, value, "Model2");
            }
        }

        public List<Process1Model> Model3
        {
            get
            {
                if (m_model3 == null)
                {
                    m_model3 = new List<Process1Model>();
                }

                return m_model3;
            }

            set
            {
                SetProperty(ref m_model3, value, "Model3");
            }
        }

        public string Model4
        {
            get
            {
                return m_model4;
            }

            set
            {
                SetProperty(ref m_model4, value, "Model4");
            }
        }

        public List<Process1Model> Model5
        {
            get
            {
                if (m_model5 == null)
                {
                    m_model5 = new List<Process1Model>();
                }

                return m_model5;
            }

            set
            {
                SetProperty(ref m_model5, value, "Model5");
            }
        }

        public Task1Service Task1 { get; private set; }

        public Task2Service Task2 { get; private set; }

        public Task3Service Task3 { get; private set; }

        public Task4Service Task4 { get; private set; }

        /// <summary>
        /// Typed as Task3Service rather than a service of its own, matching the object assigned in
        /// the constructor.
        /// </summary>
        public Task3Service Task5 { get; private set; }

        public TaskProgressViewModel<string[], List<Process1Model>> ViewModel1 { get; private set; }

        public TaskProgressViewModel<List<DateTime>, List<Process2Model>> ViewModel2 { get; private set; }

        public TaskProgressViewModel<string[], List<Process1Model>> ViewModel3 { get; private set; }

        public TaskProgressViewModel<string> ViewModel4 { get; private set; }

        public TaskProgressViewModel<string[], List<Process1Model>> ViewModel5 { get; private set; }

        public override AbstractViewModel GetThisSelf()
        {
            return this;
        }

        /// <summary>
        /// Double-checked creation. The unlocked outer test skips the lock once an instance exists.
        /// The inner test stops a second thread that was waiting on the lock from building another
        /// one.
        /// </summary>
        public static MainTestViewModel GetInstance()
        {
            if (m_instance == null)
            {
                // Two threads that both find the field null on first use queue here, and only the
                // first of them builds and publishes the instance.
                lock (m_sincronizer)
                {
                    if (m_instance == null)
                    {
                        // The field is set only after Initialize has run, so a thread passing the
                        // unlocked outer check never receives an instance that is not ready.
                        var instance = new MainTestViewModel();
                        instance.Initialize();
                        m_instance = instance;
                    }
                }
            }

            return m_instance;
        }
    }
}
