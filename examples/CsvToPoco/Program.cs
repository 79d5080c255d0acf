using AutoMapperPOC.Tests.Objects;
using AutoMapperPOC.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace AutoMapperPOC.Examples
{
    /// <summary>
    /// Reads the CSV file named by the one argument, prints its table, loads every row into a
    /// PocoSource1, maps each onto a PocoDest1 and prints the result.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // OutputPOCOPropValues and AutoMapTSourceTDest write with Debug.WriteLine
            Trace.Listeners.Add(new ConsoleTraceListener());

            DataTable dt = DataTableUtils.ParseFileToDataTable(args[0]);
            Console.WriteLine(DataTableUtils.FetchDataTableContents(dt).ToString());

            List<object> objList = DataTableUtils.FetchDataTableToPOCO_MultiRow(dt, new PocoSource1());
            foreach (PocoSource1 pocoSource1 in objList)
            {
                var pocoDest1 = AutoMapperUtils.AutoMapTSourceTDest<PocoSource1, PocoDest1>(pocoSource1);
                DataTableUtils.OutputPOCOPropValues(pocoDest1);
            }
        }
    }
}
