namespace VelnoLia.TunnelRush
{
    using UnityEngine;

public abstract class Interactable : MonoBehaviour
{
    // Called when this object is collected by the player
    public void OnCollected ()
    {
        Apply ();
        Destroy (this);
    }

    protected abstract void Apply ();


    }
}
