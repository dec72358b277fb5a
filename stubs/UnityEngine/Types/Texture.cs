// Stand-in for UnityEngine's Texture and Texture2D: image assets that keep no pixels or size.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }
}
