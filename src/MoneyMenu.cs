/*
 * Displays the given amount as plain integer text on labelMoney.
 */
using UnityEngine;

public class MoneyMenu : MonoBehaviour {
    public UILabel labelMoney;

    public void setMoney(int nMoney)
    {
        labelMoney.text = nMoney + ""; ;
    }
}
