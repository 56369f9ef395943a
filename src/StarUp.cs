using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the home scene's Main Camera. CoinText is the coin balance text.
/// </summary>
public class StarUp : MonoBehaviour
{
    public Text CoinText;
}
