// Stand-in for the Unity engine: no browser here, so opening a URL prints it.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            System.Console.WriteLine("OpenURL " + url);
        }
    }
}
