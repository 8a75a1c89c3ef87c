/*
 * Serializable per-level inspector data: display fields, scene name, zone position, obscured
 * rewards, respawn time, tank count, boss and enemy prefabs, and save data.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class LevelEntity
{
    public Sprite Image;
    public LevelType Type;
    public string Name = "LevelName";
    public string SceneName = "level";
    public int Zone = 1;
    public int idInZone = 1;
    public bool Done;

    public ObscuredInt RewardMoney = 0;
    public ObscuredInt RewardTankId = -1;
    public float TimeToRespawn=1.5f;
    public int countTank = 2;
    public GameObject Boss;
    public GameObject newEnemy;
    public GameManager.SaveData.Levels Data;
}
