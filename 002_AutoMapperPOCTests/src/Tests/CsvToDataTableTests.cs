using AutoMapperPOC.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Data;
using System.Diagnostics;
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
        public void FileFoundTest()
        {
            try
            {
                message = "An Exception should NOT be thrown for VALID file path:" + _filePath;
                Debug.WriteLine(message);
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
            Debug.WriteLine(DataTableUtils.FetchDataTableContents(dt));

        }

 

    }
}
