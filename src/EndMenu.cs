using UnityEngine;

public class EndMenu : MenuWindow
{
	// Use this for initialization
	void Start () {

        //выключаем кнопку nextLevel, если это последний

        if(!InputManager.i.CheckNextLevel())
            Destroy(NextLevelBtn);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GameObject NextLevelBtn;
}
