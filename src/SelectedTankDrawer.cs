/*
 * Fills the labels and image for one tank entity, showing its zero-based upgrade stage as a
 * one-based grade.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedTankDrawer : MonoBehaviour {


    public Text TankName;
    public Image TankImage;
    public Text TankLevel;

    public void Draw(TankEntity te) {
        TankName.text = te.Name;
        TankImage.sprite = te.GetImage();
        TankLevel.text = te.UpgradeStage + 1 + " GRADE";
    }
}
