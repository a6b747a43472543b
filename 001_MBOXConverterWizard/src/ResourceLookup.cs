using System.Resources;

namespace MBOXConverterWizard
{
    /// <summary>Reads the program's own strings (Strings.resx).</summary>
    internal class ResourceLookup
    {
        private readonly ResourceManager resources = new ResourceManager("MBOXConverterWizard.Strings", typeof(ResourceLookup).Assembly);

        internal string GetResource(string key)
        {
            // A key that is missing from the resources gives null.
            return resources.GetString(key);
        }
    }
}
