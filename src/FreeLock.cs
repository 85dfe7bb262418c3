/*
 * Shows "Finish 5 levels to unlock" for the default Level 4. The object is destroyed once
 * "level_4" or "level_5" is marked 1, which are keys that GameManager writes on completion.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeLock : MonoBehaviour {

    public int Level = 4;
    public Text text;

    // Use this for initialization
    void Start()
    {
        text.text = "Finish " + (Level + 1) + " levels to unlock";
        if (PlayerPrefs.GetInt("level_"+Level,0)==1 || PlayerPrefs.GetInt("level_" + (Level+1), 0) == 1)
        {
            Destroy(gameObject);
        }
    }
}
