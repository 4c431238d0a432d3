/*
 * Defeat panel component holding a list of GameObjects named listReason, with no behaviour of its
 * own.
 */
using UnityEngine;
using System.Collections.Generic;
public class PnlDefeat : MonoBehaviour {
	public List <GameObject> listReason;
}
