/*
 * Supplies fixed sample data held in memory: two arrays of text-file names and a list of recent
 * dates. The methods share no state, and each call builds a new array or list, so a caller can
 * change what it gets back without affecting later calls.
 */
using System;
using System.Collections.Generic;

namespace Bridenia.FW.AsynTask.WpfTest.Model
{
    public static class MockTest
    {
        public static string[] GetListFiles()
        {
            // Returns 48 names in four groups of twelve, each group with its own letter prefix
            // from A to D.
            return new string[]{
                "A20100101.txt", "A20100201.txt", "A20100301.txt", "A20100401.txt", "A20100501.txt", "A20100601.txt", "A20100701.txt", "A20100801.txt", "A20100901.txt", "A20101001.txt", "A20101101.txt", "A20101201.txt",
                "B20110101.txt", "B20110201.txt", "B20110301.txt", "B20110401.txt", "B20110501.txt", "B20110601.txt", "B20110701.txt", "B20110801.txt", "B20110901.txt", "B20111001.txt", "B20111101.txt", "B20111201.txt",
                "C20120101.txt", "C20120201.txt", "C20120301.txt", "C20120401.txt", "C20120501.txt", "C20120601.txt", "C20120701.txt", "C20120801.txt", "C20120901.txt", "C20121001.txt", "C20121101.txt", "C20121201.txt",
                "D20130101.txt", "D20130201.txt", "D20130301.txt", "D20130401.txt", "D20130501.txt", "D20130601.txt", "D20130701.txt", "D20130801.txt", "D20130901.txt", "D20131001.txt", "D20131101.txt", "D20131201.txt" };
        }

        public static List<DateTime> GetListDates()
        {
            // The count sets both the number of entries and the starting offset, so changing it
            // still keeps the range ending at yesterday.
            int count = 30;
            List<DateTime> lstDates = new List<DateTime>();
            // Date drops the time of day from local now, so every entry has a midnight time.
            DateTime date = DateTime.Now.Date.AddDays(-(count + 1));
            for (int i = 0; i < count; i++)
            {
                // The day is added before storing. With a count of 30, the start is today minus
                // 31, so the list runs from today minus 30 through yesterday and leaves out today.
                date = date.AddDays(1);
                lstDates.Add(date);
            }
            return lstDates;
        }

        public static string[] GetListFiles2()
        {
            // Returns 130 names: letters A to Z with suffixes _1 to _5, grouped by suffix in rows
            // of 26.
            return new string[]{
                "A_1.txt", "B_1.txt", "C_1.txt", "D_1.txt", "E_1.txt", "F_1.txt", "G_1.txt", "H_1.txt", "I_1.txt", "J_1.txt", "K_1.txt", "L_1.txt", "M_1.txt", "N_1.txt", "O_1.txt", "P_1.txt", "Q_1.txt", "R_1.txt", "S_1.txt", "T_1.txt", "U_1.txt", "V_1.txt", "W_1.txt", "X_1.txt", "Y_1.txt", "Z_1.txt",
                "A_2.txt", "B_2.txt", "C_2.txt", "D_2.txt", "E_2.txt", "F_2.txt", "G_2.txt", "H_2.txt", "I_2.txt", "J_2.txt", "K_2.txt", "L_2.txt", "M_2.txt", "N_2.txt", "O_2.txt", "P_2.txt", "Q_2.txt", "R_2.txt", "S_2.txt", "T_2.txt", "U_2.txt", "V_2.txt", "W_2.txt", "X_2.txt", "Y_2.txt", "Z_2.txt",
                "A_3.txt", "B_3.txt", "C_3.txt", "D_3.txt", "E_3.txt", "F_3.txt", "G_3.txt", "H_3.txt", "I_3.txt", "J_3.txt", "K_3.txt", "L_3.txt", "M_3.txt", "N_3.txt", "O_3.txt", "P_3.txt", "Q_3.txt", "R_3.txt", "S_3.txt", "T_3.txt", "U_3.txt", "V_3.txt", "W_3.txt", "X_3.txt", "Y_3.txt", "Z_3.txt",
                "A_4.txt", "B_4.txt", "C_4.txt", "D_4.txt", "E_4.txt", "F_4.txt", "G_4.txt", "H_4.txt", "I_4.txt", "J_4.txt", "K_4.txt", "L_4.txt", "M_4.txt", "N_4.txt", "O_4.txt", "P_4.txt", "Q_4.txt", "R_4.txt", "S_4.txt", "T_4.txt", "U_4.txt", "V_4.txt", "W_4.txt", "X_4.txt", "Y_4.txt", "Z_4.txt",
                "A_5.txt", "B_5.txt", "C_5.txt", "D_5.txt", "E_5.txt", "F_5.txt", "G_5.txt", "H_5.txt", "I_5.txt", "J_5.txt", "K_5.txt", "L_5.txt", "M_5.txt", "N_5.txt", "O_5.txt", "P_5.txt", "Q_5.txt", "R_5.txt", "S_5.txt", "T_5.txt", "U_5.txt", "V_5.txt", "W_5.txt", "X_5.txt", "Y_5.txt", "Z_5.txt" };
        }

    }
}
