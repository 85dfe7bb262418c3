using UnityEngine;

/// <summary>
/// The garage car's parts. carBodyStr and carRimStr: [0] the key of the selected index, [1] and [2]
/// the ownership keys. buyButtons and locks: body 2, body 3, rim 2, rim 3. bodyPrice and rimPrice:
/// items 2 and 3. scaled: the body kit panel and the rim panel.
/// </summary>
public class CarData : MonoBehaviour {
    public GameObject[] carBody, carRim;
    public string[] carBodyStr, carRimStr;
    public GameObject[] scaled, buyButtons, locks;
    public int[] bodyPrice, rimPrice;
}
