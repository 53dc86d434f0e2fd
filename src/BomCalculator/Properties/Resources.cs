using System.Resources;

namespace BomCalculator.Properties
{
    /// <summary>
    /// The texts of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            // Built on first use, from the resources named after this class.
            get { return _resourceManager ?? (_resourceManager = new ResourceManager(typeof(Resources))); }
        }
    }
}
