// One scene of a LevelInfo; graphics scenes can be unloaded on their own to free memory.
using System;

[Serializable]
public class SubScene
{
    public string Name;
    public bool isGraphicsScene;
}
