/*
 * One stage of the game scene: its theme, its level of platforms and its secret path.
 */
using System;
using UnityEngine;

[Serializable]
public struct SceneSetup
{
    public GameObject _Theme;
    public PlatformBuilder _Level;
    public SecretPath _SecretPath;
}
