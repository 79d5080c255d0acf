using AutoMapper;
using AutoMapperPOC.Tests.Objects;
using AutoMapperPOC.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace AutoMapperPOC.Tests.Tests
{
    /// <summary>
    /// Most tests read the shipped TestData/filedata.csv from the test output folder.
    /// </summary>
    [TestClass()]
    public class AutomapPoco1Tests
    {
        /// <summary>
        /// Shared data file for every test below; its header names must match PocoSource1 and
        /// PocoDest1 property names.
        /// </summary>
        private string _filePath = "TestData/filedata.csv";
        private string _filePathInvalid = @"ZZ:\source\repos\AutoMapperPOC\AutoMapperPOC.Tests\TestData\filedata.csv";
        string message = "";
        string linebreak = "-------------------------------";
        // POCO 1 Properties
        private PocoSource1 ps1 = new PocoSource1()
        {
            Account = "account",
            Name = "name",
            Id = 123,
            Date = "01/01/2023",
            Par = 10001.02
        };       

        [TestMethod()]
        [Description("Automapper from one class to antoher - working")]
        public void AutomapPoco1Test()
        {
            // configure map: SRC -> DEST
            var dmap_poco1 = new MapperConfiguration(cfg =>
            {
                // AutoMapper matches members by name, so every PocoDest1 property is filled
                // because PocoSource1 has the same names and types.
                cfg.CreateMap<PocoSource1, PocoDest1>();
            });

            // instantiate Mapper
            var mapper = new Mapper(dmap_poco1);

            // instantiate DEST
            var poco_dest1 = mapper.Map<PocoDest1>(ps1);

            // Output Values of "DEST"
            DataTableUtils.OutputPOCOPropValues(poco_dest1);

            // verify that no properties values in poco_dest1 are null or 0
            CheckObjectPropertiesForNullValues(poco_dest1);

        }

        [TestMethod()]
        [Description("Working functionality to read from CSV and assign POCO properties from any passed Class")]
        public void CSVToTPocoTest()
        {
            // Takes the first row of data from the STRING[][] and maps it to an object duplicating the object passed in
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);
            Debug.WriteLine(DataTableUtils.FetchDataTableContents(dt).ToString());

            // GENERATES DataTable columns from the T Class object - WORKING
            var objGenericRetrieved = DataTableUtils.FetchDataTableToPOCO(dt, new PocoDest1());

            // The cast holds because FetchDataTableToPOCO is given a PocoDest1 instance; passing
            // another type here throws InvalidCastException.
            PocoDest1 gpoco2 = (PocoDest1)objGenericRetrieved;

            // Output Values of "retPoco1"
            DataTableUtils.OutputPOCOPropValues(gpoco2);

            // verify that no properties values in retPoco1 are null or 0
            CheckObjectPropertiesForNullValues(gpoco2);
        }

        [TestMethod()]
        [Description("EndToEnd Test: Read CSV to POCO, Use Automapper to copy from from one POCO to antoher - working")]
        public void CsvToMultiPocoTest()
        {
            #region DT to POCO - Working
            // GENERATES DataTable columns from the T Class object - USING LINQ WORKING TOO
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);
            Debug.WriteLine(DataTableUtils.FetchDataTableContents(dt).ToString());
            
            // list of object to be returned
            List<object>objList = DataTableUtils.FetchDataTableToPOCO_MultiRow(dt, new PocoSource1());

           // Display the contents of the List<PocoSource1>
            int counter = 0;
            // The foreach casts every list item to PocoSource1, so the list must hold only that
            // type.
            foreach (PocoSource1 poco1 in objList)
            {
                Debug.WriteLine($"================================\n#{++counter}");
                DataTableUtils.OutputPOCOPropValues(poco1);
                
                // verify that no properties values in retPoco1 are null or 0
                CheckObjectPropertiesForNullValues(poco1);
            }
            #endregion DT to POCO - Working

        }


        [TestMethod()]
        [Description("EndToEnd Test: Read CSV to POCO, Use Automapper to copy from from one POCO to antoher - working")]
        public void CsvToMultiPocoToAutomapPocoDest1Test()
        {
            #region DT to POCO 1 - Working
            // GENERATES DataTable columns from the T Class object - USING LINQ WORKING TOO
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);
            Debug.WriteLine(DataTableUtils.FetchDataTableContents(dt).ToString());

            // list of object to be returned
            List<object> objList = DataTableUtils.FetchDataTableToPOCO_MultiRow(dt, new PocoSource1());


            #region output list of PocoSource1
            // output the results
            int counter = 0;
            foreach (PocoSource1 poco1 in objList)
            {
                Debug.WriteLine($"DT>POCO ================================\n#{++counter}");
                DataTableUtils.OutputPOCOPropValues(poco1);

                // verify that no properties values in retPoco1 are null or 0
                CheckObjectPropertiesForNullValues(poco1);
            }

            #endregion 


            #endregion DT to POCO - Working

            #region AUTOMAP POCO1 to POCODEST1

            // reset counter
            counter = 0;
            // loop through ISourceObject  > AutoMap to IDestObject
            foreach (PocoSource1 pocoSource1 in objList)
            {
                Debug.WriteLine($"SRC>MAP>DEST ================================\n#{++counter}");

                // configure map > SRC -> DEST
                var dmap_poco1 = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PocoSource1, PocoDest1>();
                });

                // instantiate Mapper
                var mapper = new Mapper(dmap_poco1);

                // instantiate DEST
                var poco_dest1 = mapper.Map<PocoDest1>(pocoSource1);

                // Output Values of "DEST"
                DataTableUtils.OutputPOCOPropValues(poco_dest1);

                // verify that no properties values in poco_dest1 are null or 0
                CheckObjectPropertiesForNullValues(poco_dest1);

            }

            #endregion AUTOMAP POCO1 to POCODEST1



        }

        [TestMethod()]
        [Description("Automapper POC attempt from DataTable WITH TYPED COLUMNS to POCO - FAIL")]
        [ExpectedException(typeof(AssertFailedException))]
        public void AutomapCSVToPoco1Test()
        {
            // takes the file, reads it, splits line by delimiter ","
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);

            // make a copy of the datatable to strip columns from
            DataTable dt2 = dt.Clone();

            // DataType can only be changed on a column while the table has no rows, so the types
            // are set on the empty clone before ImportRow.
            foreach (var prop in ps1.GetType().GetProperties())
            {
                var propType = prop.PropertyType;
                var propName = prop.Name;
                // Indexing Columns by a missing name returns null rather than throwing, which is
                // what the check relies on.
                var colCheck = dt2.Columns[propName];

                // only change cols that EXIST in BOTH dt2 & ps1/P1
                if (colCheck != null)
                    dt2.Columns[propName].DataType = propType;
            }

            // import the same data back into the cloned table
            DataRow dr = dt.Rows[0];
            // ImportRow converts each value into the new column type; text that cannot convert
            // throws here.
            dt2.ImportRow(dr);

            // configure map > SRC -> DEST
            var _m2 = new MapperConfiguration(cfg =>
            {
                // A DataTable has no members named like PocoDest1's properties, so name matching
                // alone leaves the destination unfilled and the null check fails.
                cfg.CreateMap<DataTable, PocoDest1>();
            });

            // instantiate Mapper
            var mapper = new Mapper(_m2);

            // instantiate DEST
            var retObj = mapper.Map<PocoDest1>(dt2);

            // Output Values of "retPoco1"
            DataTableUtils.OutputPOCOPropValues(retObj);

            // verify that no properties values in retPoco1 are null or 0
            CheckObjectPropertiesForNullValues(retObj);

        }

        [TestMethod()]
        [Description("This doesn't throw exception, but AutoMapper needs CustomResolver or Profile to work with DataTable/DataRow")]
        [ExpectedException(typeof(AssertFailedException))]
        public void AutomapCSVToPoco2Test()
        {       
            // takes the file, reads it, splits line by delimiter ","
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);
            DataRow dr = dt.Rows[0];

            // configure map > SRC -> DEST
            var _autOutputMap = new MapperConfiguration(cfg =>
            {
                // DataRow exposes values only through its indexer, so name matching finds nothing
                // and the destination keeps default values.
                cfg.CreateMap<DataRow, PocoDest1>();
            });

            // instantiate Mapper
            var mapper = new Mapper(_autOutputMap);

            // instantiate DEST
            var retObj = mapper.Map< PocoDest1>(dr);

            // Output Values of "retPoco1"
            DataTableUtils.OutputPOCOPropValues(retObj);

            // verify that no properties values in retPoco1 are null or 0
            CheckObjectPropertiesForNullValues(retObj);
        }


        [TestMethod()]
        [Description("POC Test: Automapper with DataTable")]
        [ExpectedException(typeof(AssertFailedException))]
        public void CSVToPocoDataTableTest()
        {

            // takes the file, reads it, splits line by delimiter ","
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);

            // MAKE SURE NOT THE SAME TABLE USED AS SOURCE AND DESTINATION
            DataTable dt2 = dt.Clone();
            // Clone copies only the schema, so without ImportRow dt2 has no rows.
            dt2.ImportRow(dt.Rows[0]);

            // configure map > SRC -> DEST
            var _autOutputMap = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DataTable, PocoDest1>();
            });

            // instantiate Mapper
            var mapper = new Mapper(_autOutputMap);

            // instantiate DEST
            var retObj = mapper.Map<PocoDest1>(dt2);

            // Output Values of "retPoco1"
            DataTableUtils.OutputPOCOPropValues(retObj);

            // verify that no properties values in retPoco1 are null or 0
            CheckObjectPropertiesForNullValues(retObj);

        }


        [TestMethod()]
        [Description("POC Test: Automapper with DataRow")]
        [ExpectedException(typeof(AssertFailedException))]
        public void CSVToPocoDataRowTest()
        {

            // takes the file, reads it, splits line by delimiter ","
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);

            // MAKE SURE NOT THE SAME TABLE USED AS SOURCE AND DESTINATION
            DataTable dt2 = dt.Clone();
            dt2.ImportRow(dt.Rows[0]);

            // configure map > SRC -> DEST
            var _autOutputMap = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DataRow, PocoDest1>();
            });

            // instantiate Mapper
            var mapper = new Mapper(_autOutputMap);

            // instantiate DEST
            var retObj = mapper.Map<PocoDest1>(dt2.Rows[0]);

            // Output Values of "retPoco1"
            DataTableUtils.OutputPOCOPropValues(retObj);

            // verify that no properties values in retPoco1 are null or 0
            CheckObjectPropertiesForNullValues(retObj);

        }

        [TestMethod()]
        [Description("POC Test: Automapper with DataTable-Duplicate?")]
        [ExpectedException(typeof(AssertFailedException))]
        public void CSVToPocoDataTable2Test()
        {

            // takes the file, reads it, splits line by delimiter ","
            DataTable dt = DataTableUtils.ParseFileToDataTable(_filePath);

            // MAKE SURE NOT THE SAME TABLE USED AS SOURCE AND DESTINATION
            DataTable dt2 = dt.Clone();

            // Same retyping as AutomapCSVToPoco1Test: change column types while the clone is still
            // empty, then import the row.
            foreach (var prop in ps1.GetType().GetProperties())
            {
                var propType = prop.PropertyType;
                var propName = prop.Name;
                var colCheck = dt2.Columns[propName];

                // only change cols that EXIST in BOTH dt2 & ps1/P1
                if (colCheck != null)
                    dt2.Columns[propName].DataType = propType;
            }

            // import the same data back into the cloned table
            DataRow dr = dt.Rows[0];
            dt2.ImportRow(dr);

            // configure map > SRC -> DEST
            var _autOutputMap = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DataTable, PocoDest1>();
            });

            // instantiate Mapper
            var mapper = new Mapper(_autOutputMap);

            // instantiate DEST
            var retObj = mapper.Map<PocoDest1>(dt2);

            // Output Values of "retPoco1"
            DataTableUtils.OutputPOCOPropValues(retObj);

            // verify that no properties values in retPoco1 are null or 0
            CheckObjectPropertiesForNullValues(retObj);

        }


        /// <summary>
        /// Asserts each public property is set: strings must be non-null and int and double must be
        /// non-zero. Any other property type fails the test, so a legitimately zero number counts
        /// as unset.
        /// </summary>
        private void CheckObjectPropertiesForNullValues(object poco)
        {

            Debug.WriteLine(linebreak);
            Debug.WriteLine("NULL CHECK for object: " + poco.GetType().Name + "...");
            var t = poco.GetType();
            var properties = t.GetProperties();

            foreach (var property in properties)
            {
                var pName = property.Name;
                var pValue = property.GetValue(poco);

                Debug.WriteLine("PROPERTY:[" + pName + "] VALUE:[" + DataTableUtils.TranslateStringToTypes(pValue) + "]");

                string nullErrMessage = "Property Value is NULL";

                // test for NULLs upon ValueType
                if (pValue == null || pValue.GetType() == typeof(string))
                {
                    Assert.IsNotNull(pValue, nullErrMessage);
                }
                else if (pValue.GetType() == typeof(Int32))
                {
                    Assert.IsTrue(((Int32)pValue) != 0, nullErrMessage);
                }
                else if (pValue.GetType() == typeof(double))
                {
                    Assert.IsTrue(((double)pValue) != 0, nullErrMessage);
                }
                else
                    Assert.Fail("DataType not supported by this test");

            }
        }

        /// <summary>
        /// Calls itself unconditionally, so any call recurses until the stack overflows.
        /// </summary>
        private List<T> ReadData<T>(DataTable dt)
        {

            var dt2 = new DataTable();



            ReadData<PocoDest1>(dt2);
            return null;
        }



    }
}
