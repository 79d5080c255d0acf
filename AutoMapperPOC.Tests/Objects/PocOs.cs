/*
 * Three plain data classes with the same five properties, so AutoMapper can pair them by name and
 * CSV columns can fill them by header.
 */
namespace AutoMapperPOC.Tests.Objects
{
    public class PocoDest1
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Account { get; set; }
        public double Par { get; set; }
        public string Date { get; set; }
    }

    public class PocoSource1
    {
        public PocoSource1() { }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Account { get; set; }
        public double Par { get; set; }
        public string Date { get; set; }
    }


    public class CsvPoco1
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Account { get; set; }
        public double Par { get; set; }
        /// <summary>
        /// Date stays text: the CSV reader stores the field as it is, with no date parsing.
        /// </summary>
        public string Date { get; set; }
    }
}
