namespace AutoMapperPOC.Utils
{
    /// <summary>
    /// Holds no members; nothing in the shown code refers to this class.
    /// </summary>
    public class LinqToCsvUtils
    {

    }
}
