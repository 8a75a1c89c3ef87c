using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An element of the tank selection list: draws its tank through the SelectedTankDrawer beside it,
/// and a click on its button selects the tank and keeps it as the default one.
/// </summary>
[RequireComponent(typeof(SelectedTankDrawer))]
public class TankPanelDrawer : MonoBehaviour
{
    private int id;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Setup(int id)
    {
        this.id = id;
        GetComponent<SelectedTankDrawer>().Draw(PlayerTank_all.Tank(id).Entity);
    }

    public void OnClick()
    {
        GameManager.SaveData.DefaultTankId = id;
        GameManager.SelectedTank = PlayerTank_all.Tank(id).Entity;
    }
}
