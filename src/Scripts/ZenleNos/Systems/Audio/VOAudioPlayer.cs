/*
 * Plays voice-over lines through FMOD Studio programmer-sound events, using an NPC event or a
 * player event. The key is pinned and attached as user data, so the static callback can read it
 * back. The callback then loads either a file under StreamingAssets or an audio-table entry. The
 * instance, the callback and the CurrentKey and Playing state are static, so they are shared by
 * every VOAudioPlayer.
 */
using FMOD;
using FMOD.Studio;
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace TalvaTix
{
    public class VOAudioPlayer : ExtendedBehavior
    {
        private static EVENT_CALLBACK dialogueCallback;
        private static EventInstance _dialogInstance;

        private static string _CurrentKey = string.Empty;
        public static string CurrentKey
        {
            get { return _CurrentKey; }
            private set { _CurrentKey = value; }
        }

        private static bool _playing;
        public static bool Playing
        {
            get { return _playing; }
            private set { _playing = value; }
        }

        public override void Initialize()
        {
            base.Initialize();
            // Keeping the delegate in a static field keeps it referenced while native FMOD code
            // holds it. PlayDialogue passes this field to setCallback, so Initialize must run
            // before the first PlayDialogue.
            dialogueCallback = new EVENT_CALLBACK(DialogueEventCallback);
        }

        [FMODUnity.EventRefAttribute]
        public string NPCEvent = "event:/Events/Dialogue_Events/NPC_Master_Dialogue_Event";
        [FMODUnity.EventRefAttribute]
        public string PlayerEvent = "event:/Events/Dialogue_Events/PC_Master_Dialogue_Event";
        public void PlayDialogue(string key, bool NPC)
        {
            // Create instance of event
            if(NPC)
            {
                _dialogInstance = FMODUnity.RuntimeManager.CreateInstance(NPCEvent);
                Debug.Log(LogText.Audio("Playing Voice-over " + key + " on NPC event instance"));
            }
            else
            {
                _dialogInstance = FMODUnity.RuntimeManager.CreateInstance(PlayerEvent);
                Debug.Log(LogText.Audio("Playing Voice-over " + key + " on Player event instance"));
            }

            // The pinned handle is freed only in the DESTROYED callback, so each call here
            // allocates a handle that lives until FMOD destroys the instance.
            GCHandle stringHandle = GCHandle.Alloc(key, GCHandleType.Pinned);
            _dialogInstance.setUserData(GCHandle.ToIntPtr(stringHandle));

            Debug.Log("vo instance valid: " + _dialogInstance.isValid());

            // Pitch follows the time scale only above 1.1, so normal or slowed time leaves the
            // pitch at its default.
            if(Time.timeScale > 1.1f)
            {
                _dialogInstance.setPitch(Time.timeScale);
            }

            // Set up the event's callback
            _dialogInstance.setCallback(dialogueCallback);
            // Start playing the dialogue event
            _dialogInstance.start();
            // Release the instance as we don't need it anymore
            _dialogInstance.release();

            CurrentKey = key;
            Playing = true;
        }

        public void StopPlaying()
        {
            // Guarded by Playing, so after the callback has marked the line as finished this does
            // nothing.
            if (_dialogInstance.hasHandle() == true && Playing == true)
            {
                _dialogInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
                CurrentKey = string.Empty;
                Playing = false;
            }
        }

        public delegate RESULT fmodCallBack(EVENT_CALLBACK_TYPE type, EventInstance instance, IntPtr parameterPtr);
        /// <summary>
        /// Marks the static method so that native code can call it on ahead-of-time compiled
        /// platforms. The fmodCallBack delegate type exists to be named here.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(fmodCallBack))]
        static RESULT DialogueEventCallback(EVENT_CALLBACK_TYPE type, EventInstance instance, IntPtr parameterPtr)
        {
            IntPtr stringPtr;
            instance.getUserData(out stringPtr);

            GCHandle stringHandle = GCHandle.FromIntPtr(stringPtr);
            String key = stringHandle.Target as String;

            bool finished = false;
            switch (type)
            {
                case EVENT_CALLBACK_TYPE.START_FAILED:
                    {
                        finished = true;
                        break;
                    }
                case EVENT_CALLBACK_TYPE.STOPPED:
                    {
                        finished = true;
                        break;
                    }
                case EVENT_CALLBACK_TYPE.CREATE_PROGRAMMER_SOUND:
                    {
                        MODE soundMode = MODE.LOOP_NORMAL |
                                             MODE.CREATECOMPRESSEDSAMPLE |
                                             MODE.NONBLOCKING;

                        var props = (PROGRAMMER_SOUND_PROPERTIES)Marshal.PtrToStructure(parameterPtr, typeof(PROGRAMMER_SOUND_PROPERTIES));

                        // A dot marks the key as a file name under StreamingAssets. Any other key
                        // is looked up as an audio-table entry with getSoundInfo.
                        if (key.Contains("."))
                        {
                            Sound newSound = new Sound();
                            var result = FMODUnity.RuntimeManager.LowlevelSystem.createSound(Application.streamingAssetsPath + "/" + key, soundMode, out newSound);
                            if (result == RESULT.OK)
                            {
                                props.sound = newSound.handle;
                                // A subsound index of -1 means the whole file is the sound. An
                                // audio-table entry instead supplies its own index below.
                                props.subsoundIndex = -1;
                                Marshal.StructureToPtr(props, parameterPtr, false);
                            }
                        }
                        else
                        {
                            SOUND_INFO soundInfo;
                            RESULT result = FMODUnity.RuntimeManager.StudioSystem.getSoundInfo(key, out soundInfo);
                            if (result != RESULT.OK)
                            {
                                // On a failed lookup props is not written back, so the programmer
                                // sound is left without a sound.
                                break;
                            }

                            Sound newSound;
                            RESULT soundRes = FMODUnity.RuntimeManager.LowlevelSystem.createSound(soundInfo.name_or_data, soundMode | soundInfo.mode, ref soundInfo.exinfo, out newSound);
                            if (soundRes == RESULT.OK)
                            {
                                props.sound = newSound.handle;
                                props.subsoundIndex = soundInfo.subsoundindex;
                                Marshal.StructureToPtr(props, parameterPtr, false);
                            }
                        }

                        break;
                    }
                case EVENT_CALLBACK_TYPE.DESTROY_PROGRAMMER_SOUND:
                    {
                        var props = (PROGRAMMER_SOUND_PROPERTIES)Marshal.PtrToStructure(parameterPtr, typeof(PROGRAMMER_SOUND_PROPERTIES));
                        var sound = new Sound();

                        sound.handle = props.sound;
                        sound.release();
                        finished = true;
                        break;
                    }
                case EVENT_CALLBACK_TYPE.DESTROYED:
                    {
                        finished = true;
                        // This is the last callback for the instance, so the pinned key is freed
                        // here. The handle must not be used after this point.
                        stringHandle.Free();
                        break;
                    }
            }

            // The key comparison stops a callback from an older instance from clearing a newer
            // line. If "a" is playing, then "b" starts, a STOPPED for "a" leaves Playing true
            // because CurrentKey is "b".
            if (finished && CurrentKey == key)
            {
                Playing = false;
            }
            return RESULT.OK;
        }
    }
}
