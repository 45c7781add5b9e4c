/*
 * Lets a trigger push a list of parameter values onto an audio event option or audio state. Each
 * parameter is handed over in array order, and an empty array changes nothing.
 */
using FMODUnity;
using TalvaTix;

namespace TalvaTix.Audio
{
    public class SetAudioEventOptionParamsAction : TriggerableAction
    {
        public AudioEventOption AudioOption = null;
        public ParamRef[] ParamsToSet;

        public override void TriggerAction(ActorController triggerer = null)
        {
            for (int i = 0; i < ParamsToSet.Length; i++)
            {
                AudioOption.SetEventParameter(ParamsToSet[i]);
            }
        }
    }

    public class SetAudioEventStateParamsAction : TriggerableAction
    {
        public BaseAudioState AudioState;
        public ParamRef[] ParamsToSet;

        public override void TriggerAction(ActorController triggerer = null)
        {
            for (int i = 0; i < ParamsToSet.Length; i++)
            {
                AudioState.SetEventParameter(ParamsToSet[i]);
            }
        }
    }
}
