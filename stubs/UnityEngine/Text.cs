// Stand-in for the engine's UI text: it keeps the text it is given.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}
