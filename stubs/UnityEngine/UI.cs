// Stand-in for Unity UI's Image: only what the game's scripts call; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public bool raycastTarget = true;
    }
}
