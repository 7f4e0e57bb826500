// Stand-in for the in-game log viewer: there is no screen to draw it on, so opening it does nothing.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void RequestOpen()
    {
    }
}
