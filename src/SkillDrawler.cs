using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// An element of the skill list: the skill's icon, its localized name and a highlight when selected.
/// </summary>
public class SkillDrawler : MonoBehaviour
{
    public Image SkillIcon;
    public Text SkillName;
    public GameObject Selection;

    [HideInInspector]
    public string nameSkill;

    public void Init(Sprite ico, string name, bool selected)
    {
        nameSkill = name;
        SkillIcon.sprite = ico;
        SkillName.text = ScriptLocalization.Get(name);
        Selection.SetActive(selected);
    }

    public void Select()
    {
        Selection.SetActive(true);
    }

    public void Deselect()
    {
        Selection.SetActive(false);
    }
}
