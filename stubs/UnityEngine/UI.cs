// Plain stand-in for Unity's UI (UnityEngine.UI): a Text only holds the string it would draw
namespace UnityEngine.UI
{
public class Text : Behaviour
{
    public string text = string.Empty;
}
}
