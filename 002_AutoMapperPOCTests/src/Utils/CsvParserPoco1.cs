using AutoMapperPOC.Tests.Objects;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace AutoMapperPOC.Tests.Utils
{
    /// <summary>
    /// Reads a comma-separated file whose first line holds headers and maps each later line onto a
    /// CsvPoco1 by matching header text to property names.
    /// </summary>
    [TestClass]
    public class CsvParserPoco1
    {
        [TestMethod]
        public void GetFileContentsTest()
        {
            string _filePath = "TestData/filedata.csv";
            string[] lines = File.ReadAllLines(_filePath);

            // Header names must match property names exactly, case included, or GetProperty
            // returns null and that column is skipped.
            string[] headers = lines[0].Split(',');
            string[] values;
            List<CsvPoco1> listOfData = new List<CsvPoco1>();

            CsvPoco1 dataObj;

            for (int i = 1; i < lines.Length; i++)
            {
                dataObj = new CsvPoco1();
                // Plain Split does not handle quoted commas; a row with fewer fields than headers
                // throws IndexOutOfRangeException on values[j].
                values = lines[i].Split(',');

                for (int j = 0; j < headers.Length; j++)
                {

                    string column = headers[j];

                    // propInfo is null for headers with no matching property, hence the
                    // null-conditional in the log line and the check below.
                    var propInfo = dataObj.GetType().GetProperty(column);

                    Console.WriteLine($"HEADER NAME: {column}:: PROP NAME: {propInfo?.PropertyType.Name} :: VALUE: {values[j]}");

                    if (propInfo != null)
                    {
                        // Do your type conversion here to match the data
                        ParseType(column, propInfo.PropertyType, values[j], dataObj);
                    }
                }   
                
                listOfData.Add(dataObj);
            }

            PrintDataObjects(listOfData);
        }

        /// <summary>
        /// Only int, double and string properties are set; any other property type is left at its
        /// default. int.Parse and double.Parse use the current culture and throw on empty or
        /// malformed text.
        /// </summary>
        private void ParseType(string column, Type type, string value, CsvPoco1 data)
        {
            if (type == typeof(int))
            {
                data.GetType().GetProperty(column).SetValue(data, int.Parse(value));
            } else if(type == typeof(double))
            {
                data.GetType().GetProperty(column).SetValue(data, double.Parse(value));
            } else if (type == typeof(string))
            {
                data.GetType().GetProperty(column).SetValue(data, value);
            }
        }

        private void PrintDataObjects(List<CsvPoco1> datalist)
        {

            foreach (CsvPoco1 csvPoco1 in datalist)
            {
                // GetRuntimeProperties also returns non-public properties, so output order follows
                // the reflection order, not the file's column order.
                foreach (var prop in typeof(CsvPoco1).GetRuntimeProperties())
                {
                    var propType = prop.PropertyType;
                    Console.WriteLine(prop.GetValue(csvPoco1));
                }

                Console.WriteLine("=======================");
            }
        }
    }
}
