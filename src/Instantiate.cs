/*
 * Spawns the selected level and the finish prefab at the origin in Awake, when LevelIndex is above
 * 0, where level 1 uses lvl[0]. This happens before GameManager.Start looks for the Level, and
 * index 0 spawns nothing.
 */
using UnityEngine;

public class Instantiate : MonoBehaviour {
    public GameObject[] lvl;
    public GameObject finish;

    void Awake()
    {
        if (LevelSelect.LevelIndex > 0)
        {
            Instantiate(lvl[LevelSelect.LevelIndex-1],new Vector3(0,0,0),Quaternion.identity);
            Instantiate(finish, new Vector3(0, 0, 0), Quaternion.identity);
        }
    }
}
