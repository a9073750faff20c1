/*
 * Public handlers with no parameters. They wipe all saved PlayerPrefs, raise the static
 * ScoreKeeper.level, or add one to the saved counters for boss kills and movement upgrades.
 */
using UnityEngine;

public class DebugButtons : MonoBehaviour {

    public void Erase()
    {
        PlayerPrefs.DeleteAll();
        print("Player prefs deleted");
    }

    public void DungeonLevelUp()
    {
        ScoreKeeper.level++;
    }

    public void BossKilled()
    {
        PlayerPrefs.SetInt("BossesKilled", PlayerPrefs.GetInt("BossesKilled") + 1);
    }

    public void AddMoveUpgrade()
    {
        // A missing key reads as 0, so the first call stores a bonus of 0.05 and a count of 1.
        PlayerPrefs.SetFloat("BonusMove", PlayerPrefs.GetFloat("BonusMove") + 0.05f);
        PlayerPrefs.SetInt("BonusMoveCount", PlayerPrefs.GetInt("BonusMoveCount") + 1);
    }
}
