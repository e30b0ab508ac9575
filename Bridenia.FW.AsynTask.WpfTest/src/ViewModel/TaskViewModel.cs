/*
 * Holds the result lists and the string that the task services produce, as properties that raise
 * change notifications through the base class's SetProperty. The shared instance comes from
 * GetInstance, which builds it under a lock, runs Initialize on it once and only then publishes
 * it. The list getters create an empty list the first time they are read, so readers never get
 * null from them. Model4 has no such default and is null until it is set.
 */
namespace Bridenia.FW.AsynTask.WpfTest.ViewModel
{
    using Bridenia.FW.AsynTask.WpfTest.Model;
    using Bridenia.FW.MvvmTask.ViewModel;
    using System.Collections.Generic;

    public class TaskViewModel : AbstractViewModel
    {
        /// <summary>
        /// Holds the shared instance. It is written only inside the lock in GetInstance, after the
        /// instance has been initialized.
        /// </summary>
        private static TaskViewModel m_instance;
        private List<Process1Model> m_model1;
        private List<Process2Model> m_model2;
        private List<Process1Model> m_model3;
        private string m_model4;
        private List<Process1Model> m_model5;
        /// <summary>
        /// A static lock object. It is used only to serialize the creation of the shared instance.
        /// </summary>
        private static object m_sincronizer = new object();

        #region propiedades

        public List<Process1Model> Model1
        {
            get
            {
                // If the field is null, for example after null is assigned, the getter stores a
                // new empty list. It does this directly, without going through SetProperty, so no
                // change notification is raised.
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
                // Unlike the list properties, this one returns null until a value is set.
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


        #endregion propiedades

        #region constructor
        /// <summary>
        /// The constructor is public, so instances can be made without GetInstance; those are not
        /// initialized by GetInstance and are not the shared one.
        /// </summary>
        public TaskViewModel()
            : base()
        {

        }
        #endregion constructor

        /// <summary>
        /// Metodo que devuelve la propia instancia del ViewModel
        /// </summary>
        public override AbstractViewModel GetThisSelf()
        {
            // Returns this same object, not a copy.
            return this;
        }

        #region METODOS

        #region Patron Singleton
        /// <summary>
        /// Metodo request el objeto instancia de esta clase.<br/>
        /// Si no se ha instanciado de manera previa se instancia en ese preciso instante
        /// </summary>
        /// <returns>TaskViewModel</returns>
        public static TaskViewModel GetInstance()
        {
            // The unlocked check skips the lock once the instance exists. The second check, inside
            // the lock, stops two threads that both passed the first check from each creating an
            // instance.
            if (m_instance == null)
            {
                lock (m_sincronizer)
                {
                    if (m_instance == null)
                    {
                        var instance = new TaskViewModel();
                        // Initialize runs once, only on the instance created here, and inside the
                        // lock; the instance is published only after it, so the unlocked outer
                        // test never hands out one that is not ready.
                        instance.Initialize();
                        m_instance = instance;
                    }
                }
            }
            return m_instance;
        }

        #endregion Patron Singleton

        #endregion METODOS
    }
}
