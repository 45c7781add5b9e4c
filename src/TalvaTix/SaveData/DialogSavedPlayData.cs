// A queued dialogue as saved: the dialogue by technical name and how it was to be played.
using Articy.Pelvebex;
using Articy.Unity;

namespace TalvaTix.SaveData
{
    /// <summary>
    /// Turns a queued DialoguePlayData into plain fields that can be written out, and back again;
    /// the dialogue itself is kept only as its technical name.
    /// </summary>
    public class DialogSavedPlayData
    {
        public string TechnicalName;
        public DialogPlayMode PlayMode;
        public DialogType Type;
        public bool IsWarning;
        public Characters CharacterBranch;

        /// <summary>
        /// A null Dialogue is saved with a null TechnicalName instead of throwing; every other
        /// field is copied as it stands.
        /// </summary>
        public static DialogSavedPlayData FromDialogPlayData(DialoguePlayData playData)
        {
            return new DialogSavedPlayData
            {
                TechnicalName = playData.Dialogue != null ? playData.Dialogue.TechnicalName : null,
                PlayMode = playData.PlayMode,
                Type = playData.Type,
                IsWarning = playData.IsWarning,
                CharacterBranch = playData.CharacterBranch
            };
        }

        public static DialoguePlayData CreatePlayData(DialogSavedPlayData savedData)
        {
            // The dialogue is looked up again by its technical name in the articy database, so an
            // entry depends on that name still existing.
            Dialogue dialogue = ArticyDatabase.GetObject<Dialogue>(savedData.TechnicalName);
            // If no dialogue of that name is found, the method returns null rather than a play
            // request without a dialogue, and a caller rebuilding a queue gets null for that
            // entry.
            if (dialogue == null)
            {
                return null;
            }
            return new DialoguePlayData(dialogue, savedData.PlayMode, savedData.Type, savedData.CharacterBranch) { IsWarning = savedData.IsWarning };
        }
    }
}
