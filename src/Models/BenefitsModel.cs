/*
 * One row of the upgrade dialog's benefits list: an int icon value and a title.
 */
namespace TelveZa.Models
{
    public class BenefitsModel
    {
        public int CheckIconImage { get; set; }
        public string Title { get; set; }
    }
}
