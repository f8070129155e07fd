namespace TelveZa.Models
{
    /// <summary>
    /// Sorting type, Ascending or Descending.
    ///<para>
    ///None - Not sorted by.
    ///</para>
    ///<para>
    ///Ascending - Sorted by ascending.
    ///</para>
    ///<para>
    ///Descending - Sorted by descending.
    ///</para>
    /// </summary>
    public enum SortByType
    {
        None,
        Ascending,
        Descending
    }
}
