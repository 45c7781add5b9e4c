// The feature classes that articy:draft generates for the project (templates of the characters).
using System;

namespace Articy.Pelvebex.Features
{
    [Serializable]
    public class DefaultBasicCharacterFeatureFeature
    {
    }

    [Serializable]
    public class DefaultExtendedCharacterFeatureFeature
    {
    }
}
