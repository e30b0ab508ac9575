using System;

namespace Bridenia.FW.MvvmTask
{
    /// <summary>
    /// Start and end time of a task or of one of its items
    /// </summary>
    public class TaskDateRange
    {
        /// <summary>
        /// Constructor for a range not yet ended
        /// </summary>
        public TaskDateRange(DateTime dateStart)
            : this(dateStart, null)
        {
        }

        /// <summary>
        /// Constructor for a range with its end time
        /// </summary>
        public TaskDateRange(DateTime dateStart, DateTime? dateEnd)
        {
            DateStart = dateStart;
            DateEnd = dateEnd;
        }

        /// <summary>
        /// Time end, null while the range is open
        /// </summary>
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// Time start
        /// </summary>
        public DateTime DateStart { get; set; }

        /// <summary>
        /// Return the elapsed time as "00:00:00", up to now while the range has no end
        /// </summary>
        public string GetTotalTime()
        {
            DateTime dateEnd = DateEnd.HasValue ? DateEnd.Value : DateTime.Now;

            return (dateEnd - DateStart).ToString(@"hh\:mm\:ss");
        }
    }
}
