/*
 * Turns a dictionary of pen serials and connection states into a two-column DataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace GALBETEC.Integration {
    internal sealed class PenInf {

        /// <summary>
        /// Held by reference, so each call to getPenInfList reflects the dictionary's contents at
        /// that moment.
        /// </summary>
        private Dictionary<string, string> PenConnEventsDict;

        //コンストラクタ
        public PenInf(Dictionary<string, string> penConnEventsDict) {
            PenConnEventsDict = penConnEventsDict;
        }

        /// <summary>
        /// Creates a table of pen serials and their connection states.
        /// </summary>
        public DataTable getPenInfList() {
            DataSet penListSet = new DataSet("PenList");
            DataTable table1 = penListSet.Tables.Add("PenListTable");
            table1.Columns.Add("PenSerial");
            table1.Columns.Add("PenConnectState");

            // Rows follow the dictionary's enumeration order; both columns have the default string
            // type.
            foreach (KeyValuePair<string, string> kvp in PenConnEventsDict) {
                table1.Rows.Add(new Object[] { kvp.Key, kvp.Value });
            }

            return table1;
        }
    }
}
