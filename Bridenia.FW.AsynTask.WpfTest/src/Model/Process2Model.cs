/*
 * Holds one test 2 result: a processed date and an integer result. Both are fixed by the
 * constructor through private setters, so they are read-only outside the class, and ToString
 * renders them for display.
 */
using System;

namespace Bridenia.FW.AsynTask.WpfTest.Model
{
    //*********************************************
    //*
    //*	Class of the model task to test process 2
    //*
    //********************************************
    public class Process2Model
    {
        #region Properties

        private DateTime _dateProcess;

        public DateTime DateProcess
        {
            get { return _dateProcess; }
            private set { _dateProcess = value; }
        }

        private int _result;

        public int Result
        {
            get { return _result; }
            private set { _result = value; }
        }

        #endregion Properties

        #region Overrides

        //*********************************************
        //*
        //*	Override method
        //*
        //********************************************
        public override string ToString()
        {
            // Only the date part is printed, as a four-digit year, a two-digit month and a
            // two-digit day joined by hyphens, so any time of day in DateProcess is dropped. With
            // Result 7 the text ends in "Result: 7".
            return string.Format("Date process: {0} Result: {1}", this.DateProcess.ToString("yyyy-MM-dd"), this.Result);
        }

        #endregion Overrides

        #region Constructors

        //*********************************************
        //*
        //*	Constructor
        //*
        //********************************************
        public Process2Model(DateTime dateProcess, int result)
        {
            this.DateProcess = dateProcess;
            this.Result = result;
        }

        #endregion Constructors
    }
}
