/*
 * Loads the program's embedded pictures by name through a ResourceManager over this assembly's
 * SrLovNS.Properties.Resources.
 */
using System.Drawing;
using System.Resources;

namespace SrLovNS.Properties {
    /// <summary>The program's pictures, from Resources.resx.</summary>
    internal static class Resources {
        static readonly ResourceManager resourceManager = new ResourceManager("SrLovNS.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Dog => (Bitmap)resourceManager.GetObject("Dog");
    }
}
