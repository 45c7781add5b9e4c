/*
 * Counts physics steps and records when the last one happened, in static fields read through
 * static members. tics returns -1 outside play mode, and -2 with a warning when no counter has
 * been registered. OnEnable registers the first enabled instance, and later ones remove
 * themselves. lastFixedDeltaTime, realTimeLastFixed and realDeltaLastFixed hold timing from the
 * most recent FixedUpdate.
 */
using System;
using UnityEngine;

public class FixedTicksCounter : MonoBehaviour
{
    public static int tics
    {
        get
        {

            if (!Application.isPlaying)
                return -1;
            

            if (!haveInstance)
            {
                Debug.LogWarning("No fixed tics counter!");
                return -2;
            }
            else
                return m_tics;

        }
    }

    static int m_tics = 0;

	static float m_lastFixedTicTime;

    static FixedTicksCounter m_instance;
    public static FixedTicksCounter Instance
    {
        get
        {
            if (m_instance == null)
                throw new System.Exception("No fixed tics counter! Need gamewide persistent");
            return m_instance;
        }


    }

    public static float lastFixedDeltaTime;
    public static float realTimeLastFixed;
    public static float realDeltaLastFixed;
    
    static bool haveInstance = false;

    private void OnEnable()
    {
        if (m_instance != null && m_instance != this)
        {
            // Removes only this component; haveInstance is still set afterwards, which is fine
            // because a registered instance exists.
            DestroyImmediate(this);
        }
        else
        {
            m_instance = this;
        }
        haveInstance = true;

	}

    private void OnDestroy()
    {
        if (m_instance == this)
            haveInstance = false;
    }

    private void FixedUpdate()
    {
        m_tics++;
        m_lastFixedTicTime = Time.time;
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep.
        lastFixedDeltaTime = Time.deltaTime;

		realDeltaLastFixed = Time.unscaledTime - realTimeLastFixed;
		realTimeLastFixed = Time.unscaledTime;
    }

    /// <summary>
    /// Time elapsed since the last physics step began.
    /// </summary>
    public static float measuredFixedDelta 
    {
		get
        {
			return Time.time - m_lastFixedTicTime;
		}
    }

}
