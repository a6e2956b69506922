// Stand-in for the PlayMaker plug-in: the state machines themselves (their states and actions) live in the
// engine's scenes and are not here; SendEvent writes the object's name and the event.
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public void SendEvent(string eventName) { Debug.Log(name + " FSM: " + eventName); }
}
