namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using UnityEngine.UI;

// Pops up a short message to the player (e.g. "NEW RECORD!") and clears it again after a while
public class InfoPopup : MonoBehaviour
{
    [Tooltip("Text showing the message")]
    public Text text;

    private float hideTime;

    public void ShowMessage(string msg, float duration)
    {
        text.text = msg;
        hideTime = Time.time + duration;
    }

    void Update()
    {
        if (Time.time >= hideTime)
            text.text = string.Empty;
    }
}

}
