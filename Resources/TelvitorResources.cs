using System.Drawing;
using System.IO;
using System.Reflection;

namespace Telvitor.Resources
{
    /// <summary>
    /// The program's images and sounds, embedded from the files folder. The files are blank
    /// placeholders of the size they are drawn at. Each access gives a new object, so a caller
    /// may dispose or animate what it gets.
    /// </summary>
    public static class TelvitorResources
    {
        private static Stream GetStream(string name)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("Telvitor.Resources." + name);
        }

        private static Image GetImage(string name)
        {
            // Image.FromStream needs its stream for the image's lifetime, so it is not disposed.
            return new Bitmap(GetStream(name));
        }

        public static Image Busy_Loader { get { return GetImage("Busy_Loader.gif"); } }
        public static Image Start { get { return GetImage("Start.png"); } }
        public static Image Stop { get { return GetImage("Stop.png"); } }
        public static Image Settings { get { return GetImage("Settings.png"); } }
        public static Image Item_Selected { get { return GetImage("Item_Selected.png"); } }
        public static Image Item_Selected_Hover { get { return GetImage("Item_Selected_Hover.png"); } }
        public static Image Item_Hover { get { return GetImage("Item_Hover.png"); } }
        public static Image Logo_No_Border { get { return GetImage("Logo_No_Border.png"); } }
        public static Image YouTube_Image_Shadow { get { return GetImage("YouTube_Image_Shadow.png"); } }
        public static Stream Success { get { return GetStream("Success.wav"); } }
    }
}
