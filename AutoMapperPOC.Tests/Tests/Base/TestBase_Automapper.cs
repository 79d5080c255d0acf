/*
 * Exercises a generic AutoMapper copy helper: the base class keeps a fixed SourceObject and wraps
 * AutoMapperUtils.AutoMapTSourceTDest with a debug trace of the type names, and the derived test
 * class calls it. One test casts the result to DestObject and compares all three properties with
 * the source. The other pushes string and int values through both the helper and the utility
 * directly, checking only that no call throws.
 */
using AutoMapperPOC.Tests.Objects;
using AutoMapperPOC.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Diagnostics;

namespace AutoMapperPOC.Tests.Tests.Base
{
    [TestClass()]
    public class TestBase_Automapper_Mocking
    {
        /// <summary>
        /// The reference is readonly and holds Name "source1", Id 1 and IsCorrect true; the copy
        /// test compares its destination against exactly these values.
        /// </summary>
        protected readonly SourceObject _source = new SourceObject() { Name = "source1", Id = 1, IsCorrect = true };
        protected DestObject _dest;


        /// <summary>
        /// Returns object, so callers must cast to TDest; source.GetType() in the trace throws
        /// NullReferenceException when source is null, before any mapping runs.
        /// </summary>
        protected object AutoMapperCopyObjects<TSource, TDest>(object source)
        {
            Debug.WriteLine($"TESTBASE::AutoMapping Objects: TSOURCE:[{typeof(TSource).Name}] :: TDEST:[{typeof(TDest).Name}] :: SOURCEOBJTYPE:[{source.GetType().Name}]");
            return AutoMapperUtils.AutoMapTSourceTDest<TSource, TDest>(source);

        }

    }

    // Sample Objects
    public class SourceObject
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public bool IsCorrect { get; set; }
        
    }

    public class DestObject
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public bool IsCorrect { get; set; }

    }

    [TestClass()]
    public class TestBase_Automapper_MockingTests : TestBase_Automapper_Mocking
    {
        [TestMethod()]
        public void AutoMapperCopyObjectsTest()
        {

            // The cast throws InvalidCastException if the helper returns anything other than a
            // DestObject.
            _dest = (DestObject)AutoMapperCopyObjects<SourceObject, DestObject>(_source);
            Debug.WriteLine($"AutoMapResult:SRC : [{_source.Name}, {_source.Id}, {_source.IsCorrect}]");
            Debug.WriteLine($"AutoMapResult:DEST: [{_dest.Name}, {_dest.Id}, {_dest.IsCorrect}]");
            Assert.AreEqual(_source.Name, _dest.Name);
            Assert.AreEqual(_source.Id, _dest.Id);
            Assert.AreEqual(_source.IsCorrect, _dest.IsCorrect);
        }

        #region AutoMapper Code Examples
        string stringSource = "";
        string stringDest = "";

        int intSource = 0;
        int intDest = 0;

        double doubleSource = 1.02;
        double doubleDest = 1.02;

        /// <summary>
        /// Has no asserts: it passes when none of its six mapping calls throws.
        /// </summary>
        [TestMethod()]
        public void AutoMapperSetupExamplesTest()
        {
            #region String Source
            // String TEST SRC==DEST
            AutoMapperUtils.AutoMapTSourceTDest<string, string>(stringSource);
            AutoMapperCopyObjects<string, string>(stringSource);
            #endregion

            #region Int32 TEST - Source to string Dest
            // Int32 TEST - Source to string Dest
            AutoMapperUtils.AutoMapTSourceTDest<int, string>(intSource);
            AutoMapperCopyObjects<int, string>(intSource);
            #endregion
            #region Int32 TEST - Source to Double Dest
            // Int32 TEST - Source to Double Dest
            AutoMapperUtils.AutoMapTSourceTDest<int, double>(intSource);
            AutoMapperCopyObjects<int, double>(intSource);
            #endregion

        }

        #endregion
    }

}
