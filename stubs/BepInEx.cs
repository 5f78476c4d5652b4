// Stand-in for the BepInEx plug-in loader: only the attribute and base class that Plugin uses.
namespace BepInEx
{
    public class BepInPlugin : System.Attribute
    {
        public BepInPlugin(string guid, string name, string version) { }
    }

    public class BaseUnityPlugin { }
}
