// Stand-in for Unity's UI (UnityEngine.UI): not Unity. Text, Image and Button keep what is set on them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Unity gives targetGraphic instead.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }
}
