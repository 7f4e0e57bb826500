// Stand-in for the in-game log viewer: there is no screen to draw it on, so opening it only sets its shown flag.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public bool show { get; private set; }

    public void RequestOpen()
    {
        show = true;
    }
}
