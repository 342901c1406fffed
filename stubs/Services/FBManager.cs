// Stand-in for the Facebook analytics events, which cannot be sent from here: it logs them.
using System.Collections.Generic;
using UnityEngine;

public class FBManager : SingletonGame<FBManager>
{
    public void PutEventFB(string name, float value, Dictionary<string, object> parameters = null)
    {
        Debug.Log("FBManager.PutEventFB " + name + " " + value);
    }
}
