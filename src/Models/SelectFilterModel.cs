/*
 * One option of the select filter dialog: its id, its title and whether it is marked.
 */
namespace TelveZa.Models
{
    public class SelectFilterModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public bool IsSelected { get; set; }
    }
}
