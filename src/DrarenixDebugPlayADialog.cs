/*
 * Runs an Articy flow player that sits on the same GameObject, as a debug aid. Start begins
 * playback. Each pause logs the paused object and resumes play one second later, and each branch
 * update logs every branch target. Every logged line goes to the Unity console and to a list that
 * OnGUI draws on screen; the list keeps growing while this object lives.
 */
using UnityEngine;
using System.Collections.Generic;
using Articy.Unity;
using Articy.Pelvebex;

public class DrarenixDebugPlayADialog : MonoBehaviour, IArticyFlowPlayerCallbacks {

    ArticyFlowPlayer platyr;
    List <string> loggeds = new List <string>();

    private void Update()
    {
        // More than three simultaneous touches or pressing the A key removes this debugger.
        if (Input.touchCount > 3 || Input.GetKeyDown (KeyCode.A))
            Destroy (gameObject);
    }

    void Start () {
        platyr = GetComponent<ArticyFlowPlayer>();
        platyr.Play ();    
	}
	
    public void OnFlowPlayerPaused(IFlowObject aObject) {
        Log ("OnFlowPlayerPaused "+IFlowThingToString(aObject) );

        // Invoke looks the method up by its name string, so renaming Continuetinh makes the
        // auto-advance stop without any error.
        Invoke ("Continuetinh", 1f);
    }

    string IFlowThingToString (IFlowObject inobj)
    {
        // DialogueFragment is tested before FlowFragment. An object that matches neither is shown
        // as "CANT:" followed by its ToString text.
        DialogueFragment asdf = inobj as DialogueFragment;
        if (asdf != null)
            return asdf.Text;
        else {
            FlowFragment qwer = inobj as FlowFragment;
            if (qwer != null)
                return qwer.Text;
            else
                return "CANT:" + inobj;
        }
    }

    void Continuetinh()
    {
        platyr.Play ();
    }

    //---------------------------------------------------
    // callback for the ArticyFlowPlayer: OnBranchesUpdated
    // is called whenever the available branches change
    //---------------------------------------------------
    public void OnBranchesUpdated(IList<Branch> aBranches)
    {
        Log ("OnBranchesUpdated");
        foreach (var branch in aBranches)
        {
            Log ("\ttarg:"+IFlowThingToString(branch.Target));
        }
        Log ("");
    }

    void Log (string inStr)
    {
        Debug.Log ("DrarenixDebugPlayADialog "+inStr);
        loggeds.Add (inStr);
    }

    void OnGUI()
    {
        foreach (var log in loggeds)
        {
            GUILayout.Label (log);
        }
    }

}
