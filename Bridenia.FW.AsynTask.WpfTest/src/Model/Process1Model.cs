/*
 * Holds one processed file for tests 1, 3 and 5: a file name and a timestamp. Both are set once by
 * the constructor through private setters, so they are read-only outside the class, and ToString
 * renders them on one line.
 */
using System;

namespace Bridenia.FW.AsynTask.WpfTest.Model
{
    //*********************************************
    //*
    //*	Class of the model task to test process 1
    //*
    //********************************************
    public class Process1Model
    {
        #region Properties

        private string _filename;

        public string Filename
        {
            get { return _filename; }
            private set { _filename = value; }
        }

        private DateTime _timestamp;

        public DateTime Timestamp
        {
            get { return _timestamp; }
            private set { _timestamp = value; }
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
            // The timestamp is printed as raw Ticks, counted in 100-nanosecond intervals since the
            // start of year one, not as a formatted date. For example, file "a.txt" with
            // DateTime.MinValue prints "File: a.txt Timestamp: 0".
            return string.Format("File: {0} Timestamp: {1}", this.Filename, this.Timestamp.Ticks);
        }

        #endregion Overrides

        #region Constructors

        //*********************************************
        //*
        //*	Constructor
        //*
        //********************************************
        public Process1Model(string filename, DateTime timestamp)
        {
            this.Filename = filename;
            this.Timestamp = timestamp;
        }

        #endregion Constructors
    }
}
