using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using M = Bridenia.FW.MvvmTask;
using MVM = Bridenia.FW.MvvmTask.ViewModel;
using AS = Bridenia.FW.AsynTask.TaskRun;
using System.ComponentModel;

namespace Bridenia.FW.AsynTask.ViewModel
{
    /// <summary>
    /// Class data progress model for the application UI
    /// </summary>
    public class DataTaskProgressViewModel : MVM.AbstractViewModel
    {
        private M.TaskDateRange m_dateRange;
        /// <summary>
        /// Dictionary witch store date start and date end of each item processed
        /// </summary>
        public Dictionary<int, M.TaskDateRange> m_dateRangeItem;
        private Boolean m_isIndeterminate;
        private String m_numberOfTotal;
        private Int32 m_percentage;
        private Boolean m_isParallel;

        #region attributes
        private int m_currentItem = 0;
        /// <summary>
        /// Text for date start
        /// </summary>
        public String m_dateStartText = "Start:";
        private int m_itemMax = 100;
        private String m_itemName = "Task ...";
        private String m_name = "TASK";
        private String m_totalTimeText = "Total time: 00:00:00";
        #endregion

        /// <summary>
        /// Constructor for data progress model
        /// </summary>
        public DataTaskProgressViewModel()
            : this("Progress task")
        {
        }

        /// <summary>
        /// Constructor for data progress model
        /// </summary>
        public DataTaskProgressViewModel(string name)
        {
            Name = name;
            DisplayName = name;
            Initialize();
        }

        /// <summary>
        /// Actual value of the process task (Read Only)
        /// </summary>
        public int CurrentItem
        {
            get
            {
                return m_currentItem;
            }
            set
            {
                int clampedValue;

                // The value is clamped to 0..ItemMax, so with ItemMax 100, setting 150 stores 100
                // and setting -3 stores 0.
                if (value < 0)
                    clampedValue = 0;
                else if (value > m_itemMax)
                    clampedValue = m_itemMax;
                else
                    clampedValue = value;

                // The text and percentage are recomputed only when the stored value really
                // changes; changing ItemMax alone does not refresh them.
                if (SetProperty(ref m_currentItem, clampedValue, "CurrentItem"))
                {
                    NumberOfTotal = String.Format("{0}/{1}", m_currentItem, m_itemMax);

                    // A zero maximum would divide by zero, so the percentage is forced to 0 then.
                    if (m_itemMax == 0)
                        Percentage = 0;
                    else
                        Percentage = (int)(100 * ((double)clampedValue / m_itemMax));
                }
            }
        }

        /// <summary>
        /// Start and end date task (Read only)
        /// </summary>
        public M.TaskDateRange DateRange
        {
            get
            {
                return m_dateRange;
            }
            set
            {
                SetProperty(ref m_dateRange, value, "DateRange");
            }
        }

        /// <summary>
        /// Dictionary witch store date start and date end of each item processed
        /// </summary>

        public Dictionary<int, M.TaskDateRange> DateRangeItem
        {
            get
            {
                return m_dateRangeItem; 
            }
            set
            {   
                SetProperty(ref m_dateRangeItem, value, "DateRangeItem");
            }
        }
        

        /// <summary>
        /// Text General For date start (Default value)
        /// </summary>
        public string DateStartText
        {
            get
            {
                return m_dateStartText;
            }
            set
            {
                SetProperty(ref m_dateStartText, value, "DateStartText");
            }
        }

        /// <summary>
        /// If <c>true</c>, the task is indeterminate; otherwise, <c>false</c>.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return m_isIndeterminate;
            }
            set
            {
                SetProperty(ref m_isIndeterminate, value, "IsIndeterminate");
            }
        }

        /// <summary>
        /// If <c>true</c>, the task is executed in parallel; otherwise, <c>false</c> sequential (Default value).
        /// </summary>
        /// <value><c>true</c> if is paralell; otherwise, <c>false</c>.</value>
        public bool IsParallel
        {
            get { return m_isParallel; }
            // This setter raises no change notice, unlike the other properties.
            set { m_isParallel = value; }
        }
        
        /// <summary>
        /// Maximum value of the process task (Read Only)
        /// </summary>
        public int ItemMax
        {
            get
            {
                return m_itemMax;
            }
            set
            {
                // CurrentItem is not re-clamped here, so lowering ItemMax can leave CurrentItem
                // above the new maximum until it is set again.
                SetProperty(ref m_itemMax, value, "ItemMax");
            }
        }

        /// <summary>
        /// GET,SET: Name for item to show in view
        /// </summary>
        public string ItemName
        {
            get
            {
                return m_itemName;
            }
            set
            {
                // SetPropertySafe takes "Task ..." as the fallback value, the same text Initialize
                // resets to.
                SetPropertySafe(ref m_itemName, value, "Task ...", "ItemName");
            }
        }

        /// <summary>
        /// Name Id in workspace
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                SetPropertySafe(ref m_name, value, "TASK", "Name");
            } 
        }

        /// <summary>
        /// Number progress total of the process task (Read Only)
        /// </summary>
        public string NumberOfTotal
        {
            get
            {
                return m_numberOfTotal;
            }
            private set
            {
                SetProperty(ref m_numberOfTotal, value, "NumberOfTotal");
            }
        }

        /// <summary>
        /// GET,SET Progress (0 .. 100) of the process task (Read Only)
        /// </summary>
        public int Percentage
        {
            get
            {
                return m_percentage;
            }
            set
            {
                if (SetProperty(ref m_percentage, value, "Percentage"))
                {
                    // PercentageText is derived from m_percentage, so its change notice is raised
                    // by hand whenever the percentage changes.
                    OnPropertyChanged(() => PercentageText);
                }
            }
        }
        
        /// <summary>
        /// Text showing percentage for display
        /// </summary>
        public string PercentageText
        {
            get
            {
                return string.Format("{0}%", m_percentage); 
            }
        }
        
        /// <summary>
        /// Text total time execution
        /// </summary>
        public string TotalTimeText
        {
            get
            {
                return m_totalTimeText;
            }
            set
            {
                SetProperty(ref m_totalTimeText, value, "TotalTimeText");
            }
        }

        /// <summary>
        /// Return information start date for item id
        /// </summary>
        public string GetDateStartItem(int itemId)
        {
            // DateRangeItem is created in Initialize; these lookups assume RestartDateRangeItem
            // has run and the property was not later set to null.
            if (DateRangeItem.ContainsKey(itemId))
                return String.Format("Item: {0}, Start: {1}", itemId, DateRangeItem[itemId].DateStart.ToString("yyyy-MM-dd HH:mm:ss"));
            else
                return String.Format("Item: {0}, Start:", itemId);
        }

        /// <summary>
        /// Return formated total time text
        /// </summary>
        public string GetTotalTime()
        {
            return String.Format("Total time: {0}", DateRange.GetTotalTime());
        }

        /// <summary>
        /// Return a list with all the total time each item end
        /// </summary>
        public List<string> GetTotalTimeAllItems()
        {
            List<string> lista = new List<string>();

            // Item ids are read as 1..ItemMax, so entries with id 0, negative ids or ids above
            // ItemMax are never listed.
            for (Int32 i = 1; i <= ItemMax; i++)
            {
                if (DateRangeItem.ContainsKey(i))
                    lista.Add(GetTotalTimeItem(i));
            }

            return lista;
        }

        /// <summary>
        /// Return formated total time text
        /// </summary>
        public string GetTotalTimeItem(int itemId)
        {
            if (DateRangeItem.ContainsKey(itemId))
                return String.Format("Item: {0}, Total time: {1}", itemId, DateRangeItem[itemId].GetTotalTime());
            else
                return String.Format("Item: {0}, Total time:", itemId);
        }

        /// <summary>
        /// Restart item dictionary
        /// </summary>
        public void RestartDateRangeItem()
        {
            DateRangeItem = new Dictionary<int, M.TaskDateRange>();
        }
        
        /// <summary>
        /// Set date end item id, if not exists, set new entry in dictionary
        /// </summary>
        public void SetDateEndItem(int itemId, DateTime? dateEnd)
        {
            if (DateRangeItem.ContainsKey(itemId))
                DateRangeItem[itemId].DateEnd = dateEnd;
            else
                DateRangeItem.Add(itemId, new M.TaskDateRange(dateEnd.HasValue ? dateEnd.Value : DateTime.Now, dateEnd));
        }

        /// <summary>
        /// Set date end to all items not ended in this list
        /// </summary>
        public void SetDateEndItemsStarted()
        {
            DateTime? dateEnd = DateRange.DateEnd;

            // The texts are refreshed before the early return, so they update even while the
            // overall task has no end date.
            SetDateStartText();
            SetTotalTimeText();
            
            // Without an overall end date, open items are left unfinished.
            if (!dateEnd.HasValue) return;

            for (Int32 i = 1; i <= ItemMax; i++)
            {
                if (DateRangeItem.ContainsKey(i))
                {
                    // Only items still open are closed with the overall end date; items that
                    // already have their own end date keep it.
                    if (!DateRangeItem[i].DateEnd.HasValue) DateRangeItem[i].DateEnd = dateEnd;
                }
                else 
                {
                    //Check if there is an item in the dictionary break loop, no pending tasks to be added
                    if (!IsParallel) break;
                }
            }
        }

        /// <summary>
        /// Set date start item id, if not exists, set new entry in dictionary
        /// </summary>
        public void SetDateStartItem(int itemId, DateTime dateStart)
        {
            if (DateRangeItem.ContainsKey(itemId))
                DateRangeItem[itemId].DateStart = dateStart;
            else
                DateRangeItem.Add(itemId, new M.TaskDateRange(dateStart));
        }

        /// <summary>
        /// Set text date start task
        /// </summary>
        public void SetDateStartText()
        {
            DateStartText = String.Format("Start: {0}", DateRange.DateStart.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// Set value total time execution
        /// </summary>
        public void SetTotalTimeText()
        {
            TotalTimeText = String.Format("Total time: {0}", DateRange.GetTotalTime());
        }

        /// <summary>
        /// Return model
        /// </summary>
        public override MVM.AbstractViewModel GetThisSelf()
        {
            return this;
        }

        /// <summary>
        /// Initialize attributes to initial status
        /// </summary>
        public override void Initialize()
        {
            // The backing fields are written directly so these resets raise no change notices;
            // CurrentItem and DateRange go through their setters and do notify.
            m_itemName = "Task ...";
            m_numberOfTotal = "0/0";
            m_dateStartText = "Start:";
            m_totalTimeText = "Total time: 00:00:00";
            m_percentage = 0;
            // With m_currentItem already 0 no change is seen, so NumberOfTotal stays "0/0" as set
            // above rather than "0/ItemMax".
            CurrentItem = 0;
            RestartDateRangeItem();
            // DateRange must be set after the item dictionary exists, and before any use of
            // GetTotalTime or SetDateStartText, which read it without a null check.
            DateRange = new M.TaskDateRange(DateTime.Now);
        }

        /// <summary>
        /// Event raised when a property is changed on a component.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Class data progress model for the application UI
    /// </summary>
    public class DataProgressViewModel : MVM.AbstractViewModel
    {



        /// <summary>
        /// Constructor for data progress model
        /// </summary>
        public DataProgressViewModel()
            : this("Progress task", true, true)
        {

        }

        /// <summary>
        /// Constructor for data progress model
        /// </summary>
        public DataProgressViewModel(string taskName, bool isCancelPossible = true, bool canShowMessage = true)
        {
            // The id comes from GenerateId, so it is a random hex string and not a sequence
            // number.
            Id = AS.TaskManagementHelper.GenerateId();
            DisplayName = taskName;
            IsCancelPossible = isCancelPossible;
            CanShowMessage = canShowMessage;
            
            // Task and sub-task each get their own progress model, both named after the task, so
            // item and sub-item progress are tracked apart.
            DataTask = new DataTaskProgressViewModel(taskName);
            DataSubTask = new DataTaskProgressViewModel(taskName);
            Title = taskName;

            // The constructor calls Initialize after DataTask and DataSubTask exist, because
            // Initialize resets both of them.
            Initialize();
        }

        #region attributes
        
        private string m_error;
        private string m_id;
        private Boolean m_isBusy;
        private Boolean m_isCancelPossible;
        private bool m_isSubTaskActive = true;
        private String m_pauseText = "Pausa/Continue";
        private DataTaskProgressViewModel m_DataTask;
        private DataTaskProgressViewModel m_DataSubTask;
        private TaskStatus m_status = TaskStatus.WaitingForActivation;
        private string m_statusMessage;
        private String m_title;

        private Boolean m_canShowMessage;
        #endregion

        /// <summary>
        /// Progress item task
        /// </summary>
        public DataTaskProgressViewModel DataTask
        {
            get { return m_DataTask; }
            private set { m_DataTask = value; }
        }

        /// <summary>
        /// Progress subitem task
        /// </summary>
        public DataTaskProgressViewModel DataSubTask
        {
            get { return m_DataSubTask; }
            private set { m_DataSubTask = value; }
        }

        /// <summary>
        /// Property with error message
        /// </summary>
        public string Error
        {
            get
            {
                return m_error;
            }
            set
            {
                SetProperty(ref m_error, value, "Error");
            }
        }

        /// <summary>
        /// id task
        /// </summary>
        public string Id
        {
            get
            {
                return m_id;
            } set
            {
                SetProperty(ref m_id, value, "Id");
            }
        }

        /// <summary>
        /// If true, task is busy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return m_isBusy;
            }
            set
            {
                if (SetProperty(ref m_isBusy, value, "IsBusy"))
                {
                    OnPropertyChanged(() => IsNotBusy);
                    // Any real change of IsBusy resets the pause text to its running state,
                    // "Pausa", so a task that stops or starts never shows the resume label.
                    SetPauseText(false);
                }
            }
        }

        /// <summary>
        /// If true, cancellation is possible
        /// </summary>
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



        /// <summary>
        /// If true, task is NOT busy
        /// </summary>
        public bool IsNotBusy
        {
            get
            {
                return !IsBusy;
            }
        }

        /// <summary>
        /// True for integer subtask 
        /// </summary>
        public bool IsSubTaskActive
        {
            get
            {
                return m_isSubTaskActive;
            }
            set
            {
                SetProperty(ref m_isSubTaskActive, value, "IsSubTaskActive");
            }
        }

        /// <summary>
        /// Property with pause commmand text state
        /// </summary>
        public string PauseText
        {
            get
            {
                return m_pauseText;
            }
            set
            {
                SetPropertySafe(ref m_pauseText, value, "Pausa/Continue", "PauseText");
            } 
        }

        /// <summary>
        /// Property user can show message
        /// </summary>
        public bool CanShowMessage
        {
            get { return m_canShowMessage; }
            set { m_canShowMessage = value; }
        }

        /// <summary>
        /// Property with actual state
        /// </summary>
        public TaskStatus Status
        {
            get
            {
                return m_status;
            }
            set
            {
                SetProperty(ref m_status, value, "Status");
            }
        }

        /// <summary>
        /// Property with status message
        /// </summary>
        public string StatusMessage
        {
            get
            {
                return m_statusMessage;
            }
            set
            {
                SetProperty(ref m_statusMessage, value, "StatusMessage");
            }
        }

        /// <summary>
        /// Property with task label
        /// </summary>
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                SetProperty(ref m_title, value, "Title");
            }
        }

        /// <summary>
        /// Return model 
        /// </summary>
        public override MVM.AbstractViewModel GetThisSelf()
        {
            return this;
        }

        /// <summary>
        /// Initialize attributes to initial status
        /// </summary>
        public override void Initialize()
        {
            StatusMessage = "";
            // The fields are written directly so no notices are raised; StatusMessage goes through
            // its setter and does notify.
            m_isBusy = false;
            m_error = "";
            DataTask.Initialize();
            DataSubTask.Initialize();
        }

        /// <summary>
        ///  Event raised when a property is changed on a component.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Set text pause command
        /// </summary>
        /// <param name="isPause">True is in pause, false continue</param>
        public void SetPauseText(bool isPause)
        {
            // These labels differ from the field default "Pausa/Continue", which is shown only
            // until the first call.
            PauseText = isPause ? "Continuar" : "Pausa";
        }
    }



}
