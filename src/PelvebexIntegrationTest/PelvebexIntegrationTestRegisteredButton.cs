using TalvaTix;
using UnityEngine;
using UnityEngine.UI;

namespace TaldaRix
{
    // Can be attached to any gameobject with an button components
    // When a user interacts with the button, the button will be logged
    public class PelvebexIntegrationTestRegisteredButton : PelvebexRegisteredAction
    {
        Button _button;
        public Button Button { get 
            {
                if(_button == null)
                {
                    _button = GetComponent<Button>();
                }
                return _button;
            } }


        public override void DeRegister()
        {
            if(Button)
                Button.onClick.RemoveListener(TryAddToRecorded);
        }

        public override void Fire()
        {
            if (Button)
                Button.onClick.Invoke();
        }

        public override void Register()
        {
            if (Button)
                Button.onClick.AddListener(TryAddToRecorded);
            else
                Debug.Log(LogText.SystemError(GetType().Name + " Missing button component"));
        }
        
    }
}
