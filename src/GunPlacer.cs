/*
 * On Awake this turns the Guns_object asset in weapon into a gun component on the same object,
 * choosing StraightGun, BallisticGun or PlasmaGun by its Type. It sets the gun's Id, calls Init,
 * adds the gun to a WeaponManager found on this object or a parent, and then removes itself. The
 * static GetGun finds a gun asset by id among all Guns_object assets under the Resources folder
 * "Guns", which are loaded once and cached.
 */
using UnityEngine;
using System.Collections.Generic;
public class GunPlacer : MonoBehaviour {

    public Guns_object weapon;
    int GunId;
    private static List<Guns_object> Guns = null;
    private static Guns_object[] LoadingGuns
    {
        get
        {
            return Resources.LoadAll<Guns_object>("Guns");
        }
    }
    private static object lockObj = new object();
    public static Guns_object GetGun(int id)
    {
        // The lock covers only the creation of the cache; the search below runs outside it.
        lock (lockObj)
        {
            if (Guns == null)
            {
                Guns = new List<Guns_object>(LoadingGuns);

            }
        }
        if (Guns == null)
        {
            throw new UnityException("Resources guns null");
        }
                foreach (Guns_object item in Guns)
                {
                    if (item.id == id)
                    {
                        return item;
                    }
                }
                // Reached when no asset has the requested id; if ids repeat, the first match is
                // returned.
                throw new UnityException("Gun not found");
    }

	void Awake () {

        GunId = weapon.id;

        GunBase codeGun=null;
        switch (weapon.Type)
        {
            case GunType.Straight:
            {
                StraightGun StGun = gameObject.AddComponent<StraightGun>();
                StGun.Id = GunId;
                codeGun = StGun;
                break;
            }
            case GunType.Ballistic:
                {
                    BallisticGun BlGun = gameObject.AddComponent<BallisticGun>();
                    BlGun.Id = GunId;
                    codeGun = BlGun;
                    break;
                }
            case GunType.Plasma:
            {
                PlasmaGun PlGun = gameObject.AddComponent<PlasmaGun>();
                PlGun.Id = GunId;
                codeGun = PlGun;
                break;
            }
            case GunType.Laser:
            {
                // Laser and any unlisted type add no gun, so nothing is registered, but this
                // component is still destroyed.
                Debug.LogError("Laser is not implemented");
                break;
            }
            default:
            break;
        
        }
        if (codeGun != null)
        {
            codeGun.Init();
            WeaponManager weaponM = GetComponentInParent<WeaponManager>();
            if (weaponM != null)
            {
                weaponM.guns.Add(codeGun);
            }
        }
        Destroy(this);
    }
}
