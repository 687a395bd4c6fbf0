    namespace VelnoLia.TunnelRush
{
    using UnityEngine;

    // Almost like a 'billboard' for the tunnel...it just adjust positions like a sprite...it's only attached to the panel with the tutorial text,
    // as it needs to be displayed INSIDE the level but not around a bend

public class PositionInTunnel : MonoBehaviour
{
    Vector3 startOffset;

    void Awake ()
    {
        startOffset = transform.localPosition;
        startOffset.z = 0f;
    }

    void Update ()
    {

        if (GameManager.CurrentState == GameManager.GameState.Paused)
        {
            return;
        }

        Vector3 pos = transform.position;
        float z = pos.z;
        pos = startOffset + GameManager.LevelManager.CalcOffset (z) - GameManager.LevelManager.CameraOffset;
        pos.z = z;
        transform.position = pos;
    }
}

}
