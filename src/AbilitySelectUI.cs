/*
 * Builds a horizontal row of skill entries from SkillsManager.getAllSkill, one prefab instance per
 * skill, and keeps one of them marked as selected. Init lays the entries out and selects the
 * first, telling SkillsManager and showing its localized name. Each entry's button then calls
 * OnSelect, which deselects every entry stored by Init before selecting the clicked one, so that
 * list is the state both methods share.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Skills;

public class AbilitySelectUI : MonoBehaviour {
    public Text currSkillText;
    public ScrollRect skillsScroll;
    public Transform skillsScrollContainer;

    public GameObject skillDrawlerPrefab;
    public float skillDrawlerOffset;

    private List<SkillDrawler> skillsDrawlersList = new List<SkillDrawler>();
    void Start () {
        Init();
    }
	
	void Update () {
	
	}

    public void Init()
    {
        float dLen = 0;
        int counter = 0;
        foreach (var skill in SkillsManager.getAllSkill)
        {
            GameObject skillDrawlerGO = Instantiate(skillDrawlerPrefab, skillsScrollContainer.position, skillsScrollContainer.rotation);
            RectTransform skillDrawlerRT = skillDrawlerGO.GetComponent<RectTransform>();
            skillDrawlerRT.SetParent(skillsScrollContainer);
            skillDrawlerRT.localScale = Vector3.one;

            // The first entry's width sets the spacing for every entry: with width 100 and offset
            // 10, entries sit at x = 0, 110, 220. A zero width leaves dLen at 0, so the next entry
            // reads its own width.
            if (dLen == 0)
                dLen = skillDrawlerRT.rect.width;

            skillDrawlerRT.anchoredPosition = new Vector2(counter*(dLen + skillDrawlerOffset), 0);

            var skillInst = skill.Value;

            SkillDrawler skillDraw = skillDrawlerGO.GetComponent<SkillDrawler>();

            skillDraw.Init(skillInst.icoSkill, skillInst.nameSkill, false);

            // The first skill is shown as selected, and SkillsManager is told so.
            if(counter==0)
            {
                SkillsManager.setSkill(skillInst.nameSkill);
                skillDraw.Select();
                currSkillText.text = I2.Loc.ScriptLocalization.Get(skillInst.nameSkill);
            }

            skillsDrawlersList.Add(skillDraw);

            Button btn = skillDrawlerGO.GetComponent<Button>();
            // skillDraw is declared inside the loop body, so each listener captures its own entry
            // rather than the last one.
            btn.onClick.AddListener(()=> { OnSelect(skillDraw); });

            counter++;
        }
    }

    public void OnSelect(SkillDrawler skillDraw)
    {
        for(int i=0;i<skillsDrawlersList.Count;i++)
        {
            skillsDrawlersList[i].Deselect();
        }
        SkillsManager.setSkill(skillDraw.nameSkill);
        skillDraw.Select();
        currSkillText.text = I2.Loc.ScriptLocalization.Get(skillDraw.nameSkill);
    }
}
