// Stand-in for Unity's UnityEngine.UI, not Unity itself: only what src/ calls.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Button : Component
{
}
