// Validation of the game-wide data (the GlobalGameSettings asset and its level flow).
public static class GlobalValidation
{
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
}
