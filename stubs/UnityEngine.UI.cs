// Stand-in for Unity's UI (namespace UnityEngine.UI): a text and a slider that only hold their value.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
