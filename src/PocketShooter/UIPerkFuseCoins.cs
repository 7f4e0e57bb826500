/*
 * Writes a coin amount into the Amount label as plain integer text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
public class UIPerkFuseCoins : MonoBehaviour
{
    public Text Amount;

    public void UpdateAmount(int amount)
    {
        Amount.text = amount.ToString();
    }
}
}
