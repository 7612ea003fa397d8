using UnityEngine;

/// <summary>
/// A float kept as an asset, such as an enemy's maximum health; initialValue is read when the
/// enemy wakes.
/// </summary>
public class FloatValue : ScriptableObject
{
    public float initialValue;
}
