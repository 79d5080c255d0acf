using AutoMapperPOC.Tests.Objects;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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
                // A blank line holds no record.
                if (string.IsNullOrWhiteSpace(lines[i]))
                    continue;

                dataObj = new CsvPoco1();
                // Plain Split does not handle quoted commas; the properties of fields missing from
                // a short row keep their default values.
                values = lines[i].Split(',');

                for (int j = 0; j < headers.Length && j < values.Length; j++)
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

        [TestMethod]
        public void GetFileContentsShortRowsAndCultureTest()
        {
            // GetFileContentsTest reads TestData/filedata.csv under the current folder
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "TestData"));
            File.WriteAllText(Path.Combine(folder, "TestData", "filedata.csv"), "Id,Name,Account,Par,Date\n1,Alice,ACC001,1000.25,01/01/2023\n\n2,Bob\n");
            string currentDirectory = Environment.CurrentDirectory;
            CultureInfo culture = CultureInfo.CurrentCulture;
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter(CultureInfo.InvariantCulture);
            try
            {
                Environment.CurrentDirectory = folder;
                // a culture whose decimal separator is ','
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Console.SetOut(output);
                GetFileContentsTest();
            }
            finally
            {
                Console.SetOut(console);
                CultureInfo.CurrentCulture = culture;
                Environment.CurrentDirectory = currentDirectory;
                Directory.Delete(folder, true);
            }

            // two records, the short one kept, and Par read as 1000.25
            string[] lines = output.ToString().Split(Environment.NewLine);
            Assert.AreEqual(2, lines.Count(line => line == "======================="));
            CollectionAssert.Contains(lines, "Bob");
            CollectionAssert.Contains(lines, "1000.25");
        }

        /// <summary>
        /// Only int, double and string properties are set; any other property type is left at its
        /// default. int.Parse and double.Parse read the invariant culture, so '.' is the decimal
        /// separator on any machine, and throw on empty or malformed text.
        /// </summary>
        private void ParseType(string column, Type type, string value, CsvPoco1 data)
        {
            if (type == typeof(int))
            {
                data.GetType().GetProperty(column).SetValue(data, int.Parse(value, CultureInfo.InvariantCulture));
            } else if(type == typeof(double))
            {
                data.GetType().GetProperty(column).SetValue(data, double.Parse(value, CultureInfo.InvariantCulture));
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
                    Console.WriteLine(prop.GetValue(csvPoco1));
                }

                Console.WriteLine("=======================");
            }
        }
    }
}
