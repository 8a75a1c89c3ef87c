/*
 * Keeps every PlayerTank_object asset found under Resources/AngarTanks in a dictionary keyed by
 * its entity id. TestAllLoaded fills the dictionary once, under a lock, and each accessor calls it
 * before reading. TanksSorted returns a new array ordered by the first required level.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTank_object:ScriptableObject{
	public TankEntity Entity;
    public int UpgradeLevels = 1;
}

static class PlayerTank_all
{
	static Dictionary<int, PlayerTank_object> all;

	static bool PlayerTankLoaded = false;
	static readonly object lockObj = new object();

	static PlayerTank_object[] LoadingTanks
	{
		get
		{
			return Resources.LoadAll<PlayerTank_object>("AngarTanks");
		}
	}

    public static PlayerTank_object[] TanksSorted
    {
        get
        {
            TestAllLoaded();
            // Copying into a new array lets callers reorder the result without touching the
            // dictionary.
            PlayerTank_object[] temp = new PlayerTank_object[all.Values.Count];
            int i = 0;
            foreach (PlayerTank_object itter in all.Values)
            {
                temp[i] = itter;
                i++;
            }

            // Cocktail shaker sort: alternating forward and backward passes move larger
            // NeedLevel[0] values right and smaller ones left until a pass swaps nothing; equal
            // values keep their order.
            bool isChange;
            do
            {
                isChange = false;
                for (int j = 0; j <= temp.Length - 2; j++)
                {
                    if (temp[j].Entity.NeedLevel[0] > temp[j + 1].Entity.NeedLevel[0])
                    {
                        PlayerTank_object tempObj = temp[j];
                        temp[j] = temp[j + 1];
                        temp[j + 1] = tempObj;
                        isChange = true;
                    }
                }
                if (!isChange)
                    break;
                isChange = false;
                for (int j = temp.Length - 2; j >= 0; j--)
                {
                    if (temp[j].Entity.NeedLevel[0] > temp[j + 1].Entity.NeedLevel[0])
                    {
                        PlayerTank_object tempObj = temp[j];
                        temp[j] = temp[j + 1];
                        temp[j + 1] = tempObj;
                        isChange = true;
                    }
                }
            } while (isChange);
            return temp;
        }
    }

	public static PlayerTank_object Tank(int Id)
	{
		TestAllLoaded();
        PlayerTank_object obj;
        if (all.TryGetValue(Id,out obj))
        {
            return obj;
        }
        // Unknown ids give null.
        return null;
	}

	static void TestAllLoaded()
	{
		lock (lockObj)
		{
			if (!PlayerTankLoaded)
			{
				// The flag is set before loading, so later calls never reload, even if loading
				// threw part way.
				PlayerTankLoaded = true;
				if (all != null)
					all.Clear();
				else
					all = new Dictionary<int, PlayerTank_object>();

				foreach (var tank in LoadingTanks)
				{
				    // Two assets with the same Entity.Id make Add throw.
				    all.Add(tank.Entity.Id, tank);
				}
			}
		}
	}

	public static Dictionary<int, PlayerTank_object> List { get {
			TestAllLoaded();
			// Returns the live dictionary, so changes made through it affect every later lookup.
			return all;
		} }

	public static int Count { get { 
			TestAllLoaded(); 
			if (all == null) 
				return -1; 
			return all.Count; } }
}
