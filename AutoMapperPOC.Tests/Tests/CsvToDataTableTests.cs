/*
 * Exercises DataTableUtils end to end: parsing a CSV file into a DataTable, rejecting a missing
 * file or rows with the wrong field count, the text layout of a table dump, converting numbers
 * without regard to the current culture, and the trace text written for a POCO's properties. Most
 * tests read the relative _filePath, and ParseCsvToDataTableProcessingTest pins that file's exact
 * rows and columns, so editing the data file means updating that expected list.
 */
using AutoMapperPOC.Tests.Objects;
using AutoMapperPOC.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AutoMapperPOC.Tests.Tests
{
    [TestClass]
    public class CsvToDataTableTests
    {
        private string _filePath = "TestData/filedata.csv";
        private string _filePathInvalid = @"ZZ:\source\repos\AutoMapperPOC\AutoMapperPOC.Tests\TestData\filedata.csv";
        string message = "";

        [TestMethod]
        public void FileNotFoundTest()
        {
            try
            {
                // The ZZ: drive cannot exist, so this call is expected to throw.
                DataTableUtils.ParseFileToDataTable(_filePathInvalid);
                message = "An Exception should be thrown for invalid file path:[" + _filePathInvalid + "]";
                Debug.WriteLine(message);
                // Assert.Fail throws an exception that the catch below also takes; its message
                // lacks "not found", so the test still fails.
                Assert.Fail(message);
            }

            catch (Exception ex)
            {
                message = "Verify an assertion is thrown containing 'not found'.\n" + ex.Message;
                Debug.WriteLine(message);
                // Passes only if the thrown message contains the lower-case text "not found".
                Assert.IsTrue(ex.Message.Contains("not found"), message);
            }
        }

        [TestMethod]
        public void InconsistentRowsTest()
        {
            string badFilePath = Path.GetTempFileName();
            // The header has five columns but row 1 has three fields and row 3 has two, while row
            // 2 is complete, so the parser must reject the file and name both short rows.
            File.WriteAllText(badFilePath, "Id,Name,Account,Par,Date\n1,a,b\n2,Bob,ACC002,2.5,02/15/2023\n3,c\n");
            try
            {
                // ThrowsExactly also fails when a subclass of ApplicationException is thrown, not
                // only a different type.
                var ex = Assert.ThrowsExactly<ApplicationException>(() => DataTableUtils.ParseFileToDataTable(badFilePath));
                StringAssert.Contains(ex.Message, "File at [" + badFilePath + "] failed ValidationCheck(s)");
                // each bad row stands on a line of its own
                string[] lines = ex.Message.Split('\n');
                // CollectionAssert.Contains compares whole elements, so each bad row must appear
                // as a line with no prefix or trailing text.
                CollectionAssert.Contains(lines, "1,a,b");
                CollectionAssert.Contains(lines, "3,c");
            }
            finally
            {
                // Deleting in finally removes the temp file even when an assertion above throws.
                File.Delete(badFilePath);
            }
        }

        [TestMethod]
        public void FileFoundTest()
        {
            try
            {
                message = "An Exception should NOT be thrown for VALID file path:" + _filePath;
                Debug.WriteLine(message);
                // The returned table is discarded; the test checks only that no exception escapes.
                DataTableUtils.ParseFileToDataTable(_filePath);
            }

            catch (Exception ex)
            {
                // Any exception from parsing a valid path, including a missing file, fails the
                // test with the prepared message.
                Assert.Fail(message);
            }
        }

        [TestMethod]
        public void ParseCsvToDataTableProcessingTest()
        {
            message = "Read CSV at:[" + _filePath + "] to DataTable";
            Debug.WriteLine(message);
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);
            string contents = DataTableUtils.FetchDataTableContents(dt).ToString();
            Debug.WriteLine(contents);

            // RemoveEmptyEntries drops blank lines such as one left by a trailing newline, so only
            // the count line, the COL header and the rows numbered from #1 are compared.
            string[] lines = contents.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            CollectionAssert.AreEqual(new[]
            {
                "ROW COUNT: 3",
                "COL|Id|Name|Account|Par|Date|",
                "#1:|1|Alice|ACC001|1000.25|01/01/2023|",
                "#2:|2|Bob|ACC002|2500.5|02/15/2023|",
                "#3:|3|Carol|ACC003|310.75|03/31/2023|"
            }, lines);
        }

        [TestMethod]
        public void FetchDataTableToPOCOCultureTest()
        {
            // a culture whose decimal separator is ','
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);
                PocoDest1 poco = (PocoDest1)DataTableUtils.FetchDataTableToPOCO(dt, new PocoDest1());
                // Under de-DE a culture-sensitive parse would not read "1000.25" as 1000.25, so
                // equality shows Par is converted independently of the current culture.
                Assert.AreEqual(1000.25, poco.Par);
            }
            finally
            {
                // Restoring in finally keeps de-DE from leaking into later tests on the same
                // thread when the assertion fails.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [TestMethod]
        public void OutputPOCOPropValuesTest()
        {
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            // The listener captures only text written through the Trace listener collection, which
            // is where the assertions below look.
            Trace.Listeners.Add(listener);
            try
            {
                // Name is null so the output for an unset string property is checked as well.
                DataTableUtils.OutputPOCOPropValues(new PocoSource1() { Id = 7, Name = null, Account = "account", Par = 10001.02, Date = "01/01/2023" });
                // Flush pushes any buffered text into the StringWriter before it is read.
                listener.Flush();
            }
            finally
            {
                // Removing the listener in finally stops it from capturing output of other tests.
                Trace.Listeners.Remove(listener);
            }

            string output = writer.ToString();
            StringAssert.Contains(output, "OUTPUT for object: PocoSource1...");
            StringAssert.Contains(output, "PROPERTY:[Id]: TYPE:[Int32] VALUE:[7]");
            StringAssert.Contains(output, "PROPERTY:[Par]: TYPE:[Double] VALUE:[10001.02]");
            StringAssert.Contains(output, "PROPERTY:[Account]: TYPE:[String] VALUE:[account]");
            StringAssert.Contains(output, "PROPERTY:[Name]: TYPE:[String] VALUE:[NULL]");
        }

 

    }
}
