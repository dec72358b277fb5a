// Stand-in for UnityEngine's Screen: the screen size in pixels (a portrait phone by default).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
    }
}
