// Stand-in for Unity's UI package (UnityEngine.UI): the game only names it in using lines.
namespace UnityEngine.UI
{
    internal static class Namespace { }
}
