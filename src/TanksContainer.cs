/*
 * Keeps one persistent instance that owns the tank list, indexes the tanks by name on Awake and
 * tracks the selected tank. Selecting a known name raises OnSelectedChanged, while an unknown name
 * only logs an error.
 */
using UnityEngine;
using System.Collections.Generic;

public class TanksContainer : MonoBehaviour
{
    public static TanksContainer i;
    [HideInInspector]
    public TankEntity selectedTank;

    public List<TankEntity> tanks = new List<TankEntity>();
    [HideInInspector]
    public Dictionary<string, TankEntity> tankNames = new Dictionary<string, TankEntity>();

    public delegate void SelectedChanged(TankEntity te);
    public event SelectedChanged OnSelectedChanged;

    void Awake()
    {
        // The first instance becomes the shared one and survives scene loads; any later copy
        // destroys its own object.
        if (!i)
        {
            i = this;
            DontDestroyOnLoad(gameObject);

            // Defaults the selection to the first tank, so the list must not be empty.
            selectedTank = tanks[0];

            tankNames.Clear();
            foreach (var tank in tanks)
            {
                // Dictionary.Add throws on a repeated key, so every tank name must be unique.
                tankNames.Add(tank.Name, tank);
            }
        }
        else Destroy(gameObject);
    }

    public TankEntity GetTankByName(string name)
    {
        TankEntity tankReturn = null;
        if (tankNames.ContainsKey(name))
        {
            tankReturn = tankNames[name];
        }
        return tankReturn;
    }

    public void SelectTankByName(string name)
    {
        if (tankNames.ContainsKey(name))
        {
            selectedTank = tankNames[name];
            if (OnSelectedChanged != null)
            {
                OnSelectedChanged(selectedTank);
            }
        }
        else Debug.LogError(transform.name + "- tanksName not found :" + name, gameObject);
    }

    public void UpgradeSelected()
    {
        selectedTank.Upgrade();
    }


}
