// Stand-in for the Unity engine's UI, written from its callers in src/, example/ and tests/: not the engine, nor a port of it.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Image image;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        public float maxValue = 1;
        public float value;
    }
}
