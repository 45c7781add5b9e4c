/*
 * Plays a dialogue event whose programmer sound is chosen by a key string, using FMOD event
 * callbacks. PlayDialogue creates the instance, pins the key with a GCHandle, passes that handle
 * as user data, then starts and releases the instance. DialogueEventCallback recovers the key,
 * creates the sound when FMOD asks for one, releases it when told to, and frees the pin once the
 * instance is destroyed. Start builds the callback delegate, so it must run before PlayDialogue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;

//  This class demonstrates how to use Programmer Sounds.
// Replacement sounds are loaded from strings beginning with "0x" + soundName as 64bit hex, or the filename.
// Key handles to sounds can also be used e.g. "{e452da000c6f084da65afead53194a14}"

class ScriptUsageProgrammerSounds : MonoBehaviour
{   
    /// <summary>
    /// Kept in a field so the delegate handed to native FMOD stays referenced for as long as this
    /// component exists.
    /// </summary>
    private FMOD.Studio.EVENT_CALLBACK dialogueCallback;

    [FMODUnity.BankRef]
    public List<string> Banks;    

    void Start()
    {        
        dialogueCallback = new FMOD.Studio.EVENT_CALLBACK( DialogueEventCallback );
    }

    void PlayDialogue( string key )
    {
        FMOD.Studio.EventInstance instance = FMODUnity.RuntimeManager.CreateInstance("event:/Events/Dialogue_Events/NPC_Master_Dialogue_Event");

        // Pin the key string in memory and pass a pointer through the user data
        GCHandle stringHandle = GCHandle.Alloc(key, GCHandleType.Pinned);
        instance.setUserData(GCHandle.ToIntPtr(stringHandle));
        instance.setCallback(dialogueCallback, FMOD.Studio.EVENT_CALLBACK_TYPE.ALL);

        instance.start();
        // Releasing right after start lets FMOD destroy the instance once it stops. That
        // destruction fires the DESTROYED callback, which frees the pinned key.
        instance.release();
    }

    /// <summary>
    /// Static, and reads all per-play data from the instance's user data rather than from component
    /// fields.
    /// </summary>
    static FMOD.RESULT DialogueEventCallback( FMOD.Studio.EVENT_CALLBACK_TYPE type, FMOD.Studio.EventInstance instance, IntPtr parameterPtr )
    {
        IntPtr stringPtr;
        instance.getUserData(out stringPtr);

        GCHandle stringHandle = GCHandle.FromIntPtr(stringPtr);
        String key = stringHandle.Target as String;

        switch (type)
        {
            case FMOD.Studio.EVENT_CALLBACK_TYPE.CREATE_PROGRAMMER_SOUND:
                {
                    // Compressed sample, looping, loaded asynchronously so the callback does not
                    // wait on it.
                    var mode = FMOD.MODE.CREATECOMPRESSEDSAMPLE | FMOD.MODE.LOOP_NORMAL | FMOD.MODE.NONBLOCKING;
                    var parameter = (FMOD.Studio.PROGRAMMER_SOUND_PROPERTIES)Marshal.PtrToStructure(parameterPtr, typeof(FMOD.Studio.PROGRAMMER_SOUND_PROPERTIES));

                    // A key containing a dot is taken as a file under StreamingAssets. Subsound
                    // index -1 makes FMOD use that sound itself rather than a subsound.
                    if( key.Contains( "." ) ) // Load by filename
                    {
                        FMOD.Sound newSound = new FMOD.Sound();
                        FMOD.RESULT createResult = FMODUnity.RuntimeManager.LowlevelSystem.createSound(Application.streamingAssetsPath + "/" + key, mode, out newSound);
                        if (createResult == FMOD.RESULT.OK)
                        {
                            parameter.sound = newSound.handle;
                            parameter.subsoundIndex = -1;
                            // Copies the filled struct back to native memory so FMOD sees the new
                            // sound; if creation fails, nothing is written back.
                            Marshal.StructureToPtr(parameter, parameterPtr, false);
                        }
                    }
                    else if (key.StartsWith("0x")) // Load from FSB
                    {
                        FMOD.Studio.SOUND_INFO soundInfo = new FMOD.Studio.SOUND_INFO();
                        FMOD.RESULT infoResult = FMODUnity.RuntimeManager.StudioSystem.getSoundInfo(key, out soundInfo);
                        if (infoResult == FMOD.RESULT.OK)
                        {
                            FMOD.Sound newSound = new FMOD.Sound();
                            // The sound info from the loaded banks supplies the data source, extra
                            // mode flags and subsound index; its mode is ORed with the callback's
                            // own.
                            FMOD.RESULT createResult = FMODUnity.RuntimeManager.LowlevelSystem.createSound(soundInfo.name_or_data, mode | soundInfo.mode, ref soundInfo.exinfo, out newSound);
                            if (createResult == FMOD.RESULT.OK)
                            {
                                parameter.sound = newSound.handle;
                                parameter.subsoundIndex = soundInfo.subsoundindex;
                                Marshal.StructureToPtr(parameter, parameterPtr, false);
                            }
                        }
                    }              
                }
                break;

            case FMOD.Studio.EVENT_CALLBACK_TYPE.DESTROY_PROGRAMMER_SOUND:
                {
                    var parameter = (FMOD.Studio.PROGRAMMER_SOUND_PROPERTIES)Marshal.PtrToStructure(parameterPtr, typeof(FMOD.Studio.PROGRAMMER_SOUND_PROPERTIES));
                    var sound = new FMOD.Sound();
                    sound.handle = parameter.sound;
                    // Rebuilds a Sound around the native handle set in the CREATE case so it can
                    // be released.
                    sound.release();
                }
                break;

            case FMOD.Studio.EVENT_CALLBACK_TYPE.DESTROYED:
                {
                    // Now the event has been destroyed, unpin the string memory so it can be garbage collected
                    stringHandle.Free();
                }
                break; 
        }

        // Returns OK for every callback type, including ones not handled.
        return FMOD.RESULT.OK;
    }

    void Update()
    {

        // Each number key plays one fixed key string, which takes the "0x" branch of the callback.
        if( Input.GetKeyDown( KeyCode.Alpha1 ) )
            PlayDialogue( "0x100003F000001B4" );

        if ( Input.GetKeyDown( KeyCode.Alpha2 ) )
            PlayDialogue( "0x100003F000001BB" );

        if ( Input.GetKeyDown( KeyCode.Alpha3 ) )
            PlayDialogue( "0x100003F000001C4" );

        if ( Input.GetKeyDown( KeyCode.Alpha4 ) )
            PlayDialogue( "0x100003F000001CA" );


    }
}
