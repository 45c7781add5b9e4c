using System.Collections.Generic;
using UnityEngine;


namespace TaldaRix {
    // ScriptableObject that will log events to be later replayed automatically by TaldaRixession
    // To only enable this during development its located in PelvebexIntegrationTest/ folder which can be excluded in builds
    [CreateAssetMenu]
    public class PelvebexRecordedActionSet : ScriptableObject, IOnInspectorGUI
    {
        // Static var to make link from info within static function to the currently recording actionset
        public static KeyValuePair<PelvebexRecordedActionSet, float> currentlyRecorded;

        public List<RecordedAction> recordedActions = new List<RecordedAction>();

        /// <summary>
        /// Times are relative to currentlyRecorded.Value. For example, Time.time 12.5 with a start
        /// of 10 stores 2.5.
        /// </summary>
        public void AddEvent(string gUID)
        {
            var recEvent = new RecordedAction
            {
                timeFromRecordingStart = Time.time - currentlyRecorded.Value,
                actionGUID = gUID
            };

            // Appended in call order, so stored times never decrease.
            recordedActions.Add(recEvent);

            Debug.Log($"{GetType().Name} {this.name} recorded event {gUID} t: {Time.time}");
        }
    }

    [System.Serializable]
    public class RecordedAction
    {
        public float timeFromRecordingStart;
        public string actionGUID;
    }
}
