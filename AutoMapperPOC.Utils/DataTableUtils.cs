/*
 * Reads a comma-separated file into a DataTable of text columns after checking that every line has
 * as many values as the header line, then copies rows into objects whose property names match
 * column names. The check leaves its mismatch text in a static field shared by all calls, which
 * parsing puts into its exception. Copying clones the table, retypes matching columns, imports
 * rows so values convert, and sets properties by reflection; the other methods write a table or an
 * object to debug output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace AutoMapperPOC.Utils
{
    public class DataTableUtils
    {
        /// <summary>
        /// Rebuilt by each IsFileDataConsistent call and appended to the exception message in
        /// ParseFileToDataTable.
        /// </summary>
        private static string _csvFileValidationErrorCondition = "";
        private static readonly string _linebreak = "-------------------------------";

        public static DataTable ParseFileToDataTable(string filepath)
        {
            if (IsFileDataConsistent(filepath))
            {
                string[] csvrows = File.ReadAllLines(filepath);
                // Duplicate header names make Columns.Add throw a DuplicateNameException; every
                // column keeps the default string type.
                string[] fields = csvrows[0].Split(new char[] { ',' }); //---> HEADERS ARE IN PROPOSED ORDER

                DataTable csvdt = new DataTable("csvfile");
                // The file's numbers use '.' whatever the machine's culture; clones keep this locale.
                csvdt.Locale = CultureInfo.InvariantCulture;
                foreach (var header in fields)
                {
                    csvdt.Columns.Add(header);
                }

                // Starts at 1 to skip the header; a file with only a header line yields an empty
                // table.
                for (Int32 i = 1; i < csvrows.Length; i++)
                {
                    csvdt.Rows.Add(csvrows[i].Split(new char[] { ',' }));
                }

                return csvdt;
            }
            else
            {

                throw new ApplicationException("File at [" + filepath + "] failed ValidationCheck(s)\n" + _csvFileValidationErrorCondition);
            }
        }

        //---> IMPLEMENTS METHOD TO MAP OBJECT (POCO) properties with DayTable column datatypes followed by DAtaTable Column values to POCO properties values
        public static object FetchDataTableToPOCO(DataTable datatable, object poco)
        {
            // Columns are retyped on an empty clone because a DataColumn's DataType cannot change
            // once the column holds data.
            DataTable dt_string = SetDataTableColumnTypesByPOCOPropertyType(datatable, poco); //---> SET STRING TYPES TO BE TRANSLATED TO OBJECT TYPES

            // Importing into the typed clone converts each text value to its column type, e.g.
            // "42" into an int column becomes 42; an empty table throws here because Rows[0] does
            // not exist.
            dt_string.ImportRow(datatable.Rows[0]);
            poco = AssignDataTableValuesToPOCOProperties_1Row(dt_string, poco);



            return poco;
        }

        /// <summary>
        /// The poco argument only supplies the type; each row becomes a new instance, so the list
        /// has one object per table row.
        /// </summary>
        public static List<object> FetchDataTableToPOCO_MultiRow(DataTable datatable, object poco)
        {
            DataTable dt_string = SetDataTableColumnTypesByPOCOPropertyType(datatable, poco); //---> SET STRING TYPES TO BE TRANSLATED TO OBJECT TYPES



            foreach (DataRow row in datatable.Rows)
            {
                dt_string.ImportRow(row);
            }

            var list = AssignDataTableValuesToPOCOProperties_MultiRow(dt_string, poco);


            return list;
        }

        /// <summary>
        /// Only properties whose names match a column are retyped; other columns stay strings and
        /// other properties are ignored. A property type that DataColumn refuses, such as
        /// Nullable&lt;int&gt;, throws when assigned.
        /// </summary>
        private static DataTable SetDataTableColumnTypesByPOCOPropertyType(DataTable datatable, object poco)
        {
            DataTable dt = datatable.Clone();

            var properties = poco.GetType().GetProperties();

            foreach (var property in properties)
            {
                string name = property.Name;
                Type type = property.PropertyType;


                DataColumn dc = dt.Columns[name];
                //-----------------------------------> SET STRING TYPES TO BE TRANSLATED TO OBJECT TYPES
                if (dc != null)
                {
                    dt.Columns[name].DataType = type;
                }

            }

            return dt;
        }

        private static object AssignDataTableValuesToPOCOProperties_1Row(DataTable datatable, object poco, int rowId = 0)
        {
            var properties = poco.GetType().GetProperties();

            foreach (var property in properties)
            {
                string name = property.Name;

                DataColumn dc = datatable.Columns[name];
                if (dc != null)
                {
                    // The value is assigned as stored, so the earlier retyping is what makes it
                    // fit the property; a DBNull cell throws for a property that cannot hold
                    // DBNull.
                    DataRow row = datatable.Rows[rowId];

                    property.SetValue(poco, row[datatable.Columns[name]]);
                }
            }

            return poco;
        }

        private static List<object> AssignDataTableValuesToPOCOProperties_MultiRow(DataTable datatable, object poco)
        {
            List<object> result = new List<object>();
            Type pocotype = poco.GetType();
            for (int rowIdx = 0; rowIdx < datatable.Rows.Count; rowIdx++)
            {
                // Requires a public parameterless constructor; without one GetConstructor returns
                // null and Invoke throws NullReferenceException.
                var obj = pocotype.GetConstructor(Type.EmptyTypes).Invoke(null);
                result.Add(AssignDataTableValuesToPOCOProperties_1Row(datatable, obj, rowIdx));
            }



            return result;
        }

        private static bool IsFileExists(string filepath)
        {
            if (!File.Exists(filepath))
            {
                throw new FileNotFoundException("FILE PATH:[" + filepath + "] not found");
            }
            return true;
        }

        private static bool IsFileDataConsistent(string filepath)
        {
            // Cleared first so the message lists only this file's mismatches; an empty file throws
            // when the header line is read below.
            _csvFileValidationErrorCondition = "";

            if (IsFileExists(filepath))
            {
                //papulate csv file to string rows
                string[] csvrows = File.ReadAllLines(filepath);

                //parse split rows to creat datatable
                string[] fields = csvrows[0].Split(new char[] { ',' });

                int columnCountFm_Row1 = fields.Length;

                bool isConsistent = true;
                for (Int32 i = 1; i < csvrows.Length; i++)
                {
                    fields = csvrows[i].Split(new char[] { ',' });
                    // Every mismatching line is recorded, not just the first: with header "A,B,C"
                    // (3 fields), a line "1,2" (2 fields) is reported, and so is a trailing blank
                    // line, which splits into 1 field.
                    if (fields.Length != columnCountFm_Row1)
                    {
                        _csvFileValidationErrorCondition += "Number of values in row does not match number of headers:\n" + csvrows[i] + "\n";

                        isConsistent = false;
                    }

                }

                return isConsistent;
            }
            else
            {
                return false;
            }
        }



        //DATATABLE FUNCTIONS

        public static StringBuilder FetchDataTableContents(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("ROW COUNT: " + dt.Rows.Count.ToString());

            //CONSTRUCT HEADER
            string dataline = "";
            int rownum = 0;
            dataline += "COL" + "|";
            foreach (DataColumn column in dt.Columns)
            {
                dataline += column.ColumnName + "|";
            }
            sb.AppendLine(dataline);




            foreach (DataRow row in dt.Rows)
            {
                rownum++;
                dataline = String.Format("#{0}:" + "|", rownum);

                // Each value is cast to string, so the table must hold only text, as the parsed
                // file's table does; a typed or DBNull value throws InvalidCastException.
                foreach (string item in row.ItemArray)
                {
                    dataline += item + "|";
                }
                sb.AppendLine(dataline);
            }

            return sb;
        }



        public static string TranslateStringToTypes(object value)
        {


            // Switches on the runtime type's simple name; a null value throws here.
            string valueType = value.GetType().Name;

            switch (valueType)
            {
                case "Int32":
                    return ((Int32)value).ToString();
                case "Double":
                    // Formats with the current culture, so 3.5 prints as "3,5" where the decimal
                    // separator is a comma.
                    return ((Double)value).ToString();
                case "String":
                    return (string)value;
                default:
                    // Any other type, e.g. bool or DateTime, yields null, which prints as empty
                    // text in OutputPOCOPropValues.
                    return null;
            }
        }

        public static void OutputPOCOPropValues(object poco)
        {
            System.Diagnostics.Debug.WriteLine(_linebreak);
            System.Diagnostics.Debug.WriteLine("OUTPUT for object: " + poco.GetType().Name + "...");

            var properties = poco.GetType().GetProperties();
            foreach (var property in properties)
            {

                string name = property.Name;
                object pocovalue = property.GetValue(poco);
                // Null is replaced with the text "NULL" so TranslateStringToTypes gets a string
                // instead of throwing on GetType.
                if (pocovalue == null)
                {
                    pocovalue = "NULL";
                }

                System.Diagnostics.Debug.WriteLine("PROPERTY:[" + name + "]: TYPE:[" + property.PropertyType.Name + "] VALUE:[" + TranslateStringToTypes(pocovalue) + "]");
            }
        }
    }
}
