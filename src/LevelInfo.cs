/*
 * Serializable record naming one level's scene, empty by default.
 */
using System;

[Serializable]
public class LevelInfo
{
    public string SceneName = "";
}
