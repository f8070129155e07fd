/*
 * Data for one settings option: an id, a title text and two int image values.
 */
namespace TelveZa.Models
{
    public class SettingsOptionsModel
    {
        public int Id { get; set; }
        public string OptionTitle { get; set; }
        public int MainImage { get; set; }
        public int SettingImage { get; set; }
    }
}
