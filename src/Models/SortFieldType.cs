namespace TelveZa.Models
{
    /// <summary>
    /// Sorting field type.
    ///<para>
    ///None - Not sorted.
    ///</para>
    ///<para>
    ///Size
    ///</para>
    ///<para>
    ///Name Length
    ///</para>
    ///<para>
    ///Name Alphabetical
    ///</para>
    ///<para>
    ///Path
    ///</para>
    ///<para>
    ///Date Created
    ///</para>
    /// </summary>
    public enum SortFieldType
    {
        None,
        Size,
        NameLength,
        NameAlphabetical,
        Path,
        DateCreated
    }
}
