/*
 * Holds a processing date with an integer result, set once in the constructor, and turns lists of
 * these records into display strings. Task2Service stores each date's position in the input list
 * as Result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Bridenia.FW.AsynTask.WinTest.Model
{
    public class Process2Model
    {
        //Properties
        public DateTime DateProcess { get; private set; }
        public int Result { get; private set; }

        //Constructor
        public Process2Model(DateTime dateProcess, int result)
        {
            this.DateProcess = dateProcess;
            this.Result = result;
        }

        //ToString
        public override string ToString()
        {
            return string.Format("Date process: {0}, Result: {1}", this.DateProcess.ToString("yyyy-MM-dd HH:mm:ss"), this.Result);
        }

        //Function
        public static List<string> GetList(List<Process2Model> list)
        {
            // A null list yields an empty list, so display code needs no separate null check.
            if (list == null)
                return new List<string>();
            return list.Select(l => l.ToString()).ToList();
        }

    }
}
