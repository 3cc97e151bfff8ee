// Stand-in for UnityEngine.Assertions (the Unity engine can't be had here). The game only imports the
// namespace and calls none of its checks, so it holds just the (empty) Assert class.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
