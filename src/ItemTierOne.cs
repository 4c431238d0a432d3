/*
 * Item variant carrying one extra integer, nRate, alongside all inherited Item stats.
 */
using UnityEngine;

public class ItemTierOne : Item {
    public int nRate;
}
