/*
 * A click on the helicopter raises onHelicopterDown for any subscribers; with no subscriber the
 * click does nothing.
 */
using UnityEngine;

public class HelicopterScript:  MonoBehaviour {
    
	void Start () {
	
	}

    public delegate void MethodContainer();
    public event MethodContainer onHelicopterDown;

    void OnMouseDown()
    {
        if (onHelicopterDown != null)
            onHelicopterDown.Invoke();
    }

	
	void Update () {
	
	}

}
