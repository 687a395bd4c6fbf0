namespace VelnoLia.TunnelRush
{
    using UnityEngine;
    using UnityEngine.UI;

// The heads-up display during a run: the distance flown and the record
public class HUD : MenuScreen
{
    [Tooltip("Text showing the distance and the record")]
    public Text text;

    [Tooltip("Time to fade the HUD in and out")]
    public float fadeTime = 0.3f;

    private bool newRecord;

    public void Show()
    {
        Show(fadeTime);
    }

    public void Hide()
    {
        Hide(fadeTime, TransitionDirection.Back);
    }

    // The record is being beaten right now: mark it until a run falls behind the record again
    public void OnNewRecord()
    {
        newRecord = true;
    }

    void Update()
    {
        float distance = GameManager.LevelManager.TotalDistance;
        if (distance < GameManager.RecordDistance)
            newRecord = false;

        text.text = "Distance " + distance.ToString("F0") + "m  " + (newRecord ? "NEW RECORD " : "Record ") + GameManager.RecordDistance.ToString("F0") + "m";
    }
}

}
