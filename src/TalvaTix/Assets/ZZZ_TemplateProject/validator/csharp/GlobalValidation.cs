// Validation of the game-wide data (the GlobalGameSettings asset and its level flow) and of every IValidatable in the loaded scenes.
public static class GlobalValidation
{
    /// <summary>
    /// A missing settings asset is reported and the method returns, because the level-flow check
    /// needs the asset. Otherwise an invalid level flow is reported with the asset as context.
    /// </summary>
    public static void AssertVariableDataIsValid()
    {
        GlobalGameSettings settings = GlobalGameSettings.Resource;
        if (settings == null)
        {
            ValidatorIssue.CreateAndRegisterValidatorIssue("GlobalGameSettings is missing from Resources");
            return;
        }
        if (!settings.IsLevelFlowValid())
            ValidatorIssue.CreateAndRegisterValidatorIssue("GlobalGameSettings has no valid LevelFlow (MainCampaign is empty)", settings);
    }

    public static void ValidateLoadedScenes()
    {
        // The count before the scan lets the log show only this scan's issues. It counts only
        // issues added to Issues, which the default onValidatorIssue handler does.
        int before = ValidatorIssue.Issues.Count;
        // FindObjectsOfType skips inactive objects, so their components are not validated.
        foreach (UnityEngine.MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
        {
            IValidatable validatable = behaviour as IValidatable;
            if (validatable != null)
                validatable.AssertVariableDataIsValid();
        }
        UnityEngine.Debug.Log("Validator: " + (ValidatorIssue.Issues.Count - before) + " issues in the loaded scenes");
    }
}
