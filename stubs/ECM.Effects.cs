// Stand-in for the effects package's namespace ECM.Effects: the game only names it in a using line.
namespace ECM.Effects
{
    internal static class Namespace { }
}
