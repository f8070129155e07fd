/*
 * Holds one tutorial page as a title plus a drawable resource id, and builds a fixed six-entry
 * list whose order is the page order when the adapter indexes it by position.
 */
using System.Collections.Generic;

namespace TelveZa.DataLayer
{
    public class DemoScreens
    {
        public string Title { get; set; }
        public int Image { get; set; }

        /// <summary>
        /// Returns a new list on every call. The first two entries share a title and differ only in
        /// image, so Title does not identify a page uniquely.
        /// </summary>
        public static List<DemoScreens> GetData()
        {
            var list = new List<DemoScreens>();
            list.Add(new DemoScreens { Title = "Intro Notes", Image = Resource.Drawable.NotesTutorialScreen0 });
            list.Add(new DemoScreens { Title = "Intro Notes", Image = Resource.Drawable.NotesTutorialScreen1 });
            list.Add(new DemoScreens { Title = "Step 1", Image = Resource.Drawable.NotesTutorialScreen2 });
            list.Add(new DemoScreens { Title = "Step 2", Image = Resource.Drawable.NotesTutorialScreen3 });
            list.Add(new DemoScreens { Title = "Step 3", Image = Resource.Drawable.NotesTutorialScreen4 });
            list.Add(new DemoScreens { Title = "Step 4", Image = Resource.Drawable.NotesTutorialScreen5 });

            return list;
        }
    }
}
