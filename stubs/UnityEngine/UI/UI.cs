// Stand-in for the Unity engine's UI: texts, images, sliders and buttons, without drawing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public bool resizeTextForBestFit;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>
        /// Changing minValue or maxValue leaves value unclamped here, unlike Unity.
        /// </summary>
        public float minValue, maxValue = 1;

        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
