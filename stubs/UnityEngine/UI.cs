// Stand-in for Unity's UI (not Unity's code), with the members the game's scripts call.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent<object>
        {
            public void AddListener(UnityAction call) => AddListener(_ => call());

            public void Invoke() => Invoke(null);
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
        /// <summary>
        /// This is a plain property that stays null until set, unlike Unity, whose Button.image
        /// reads and writes the button's target graphic.
        /// </summary>
        public Image image { get; set; }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1;
    }

    public class CanvasGroup : Component
    {
        float _alpha = 1;

        public float alpha { get => _alpha; set => _alpha = Math.Clamp(value, 0f, 1f); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
