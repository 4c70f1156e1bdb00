// Stand-in for UnityEngine.UI: the controls that the scripts read and write.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Unity clamps this to the slider's range; this stub stores any value.
        /// </summary>
        public float value;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Dropdown : Behaviour
    {
        public int value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
