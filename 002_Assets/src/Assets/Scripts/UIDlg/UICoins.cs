/*
 * Writes a coin count into the first UILabel below this object, looking it up on each call.
 */
using UnityEngine;

//显示金币数
public class UICoins : MonoBehaviour
{
    public void SetCoin(int nCoin)
    {
        GetComponentInChildren<UILabel>(true).text = nCoin.ToString();
    }
}
