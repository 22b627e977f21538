// Stand-in for the achievements service's receiver, the scene object "SteamManager": it records
// the ids it is sent instead of reporting them to the online store.
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public readonly List<int> unlocked = new List<int>();

    public void UnlockAchievementByMessage(int id) => unlocked.Add(id);
}
