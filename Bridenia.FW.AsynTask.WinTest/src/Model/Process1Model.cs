/*
 * Holds one processed file name with the time it was handled, set once in the constructor and
 * read-only afterwards, and turns lists of these records into display strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Bridenia.FW.AsynTask.WinTest.Model
{
    public class Process1Model
    {
        //Properties
        public string Filename { get; private set; }
        public DateTime Timestamp { get; private set; }

        //Constructor
        public Process1Model(string filename, DateTime timestamp)
        {
            this.Filename = filename;
            this.Timestamp = timestamp;
        }

        //ToString
        public override string ToString()
        {
            return string.Format("File: {0} Date: {1}", this.Filename, this.Timestamp.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        //Function
        public static List<string> GetList(List<Process1Model> list)
        {
            // A null list gives an empty list rather than an exception, so callers can pass a
            // missing result directly.
            if (list == null)
                return new List<string>();
            return list.Select(l => l.ToString()).ToList();
        }

    }
}
