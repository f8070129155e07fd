/*
 * The sort choice that SortFilterDialogFragment hands on: the field and the direction.
 */
namespace TelveZa.Models
{
    public class SortFilterModel
    {
        public SortFieldType FieldType { get; set; }
        public SortByType Type { get; set; }
    }
}
