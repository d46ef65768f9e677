// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): canvases, texts,
// images, buttons and sliders that hold what the scripts set; a Button's onClick runs when the host
// clicks it. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> ouvintes = new List<UnityAction>();

        public void AddListener(UnityAction call) => ouvintes.Add(call);

        public void Invoke()
        {
            foreach (var ouvinte in ouvintes.ToArray()) ouvinte();
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        private float valor;

        /// <summary>Kept from 0 to 1, Unity's default minValue and maxValue.</summary>
        public float value { get => valor; set => valor = System.Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Scene names are found case-insensitively; the load completes at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);
    }
}
