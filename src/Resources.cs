using System.Resources;

namespace CaldaTo.My.Resources
{
    internal static class Resources
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager("CaldaTo.Resources", typeof(Resources).Assembly);
    }
}
