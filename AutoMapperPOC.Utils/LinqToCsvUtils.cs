namespace AutoMapperPOC.Utils
{
    /// <summary>
    /// Holds no members yet; nothing refers to this class.
    /// </summary>
    public class LinqToCsvUtils
    {

    }
}
