// Stand-in for Unity's scene loading and UI components.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            // Objects are destroyed at once here; Unity completes a LoadScene in the next frame.
            Application.loadedLevel = sceneBuildIndex;
            foreach (var gameObject in GameObject.all.Where(g => !g.kept).ToList())
            {
                Object.Destroy(gameObject);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
    }
}
