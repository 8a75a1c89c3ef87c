using UnityEngine;

/// <summary>
/// A skill prefab under Resources/Skills, found by nameSkill; SkillsManager runs a copy of the
/// chosen one.
/// </summary>
public abstract class SkillBase : MonoBehaviour
{
    public string nameSkill;
    public Sprite icoSkill;
    /// <summary>Longest run of the skill, in seconds.</summary>
    public float duration = 5f;

    public abstract void Activate();
}
