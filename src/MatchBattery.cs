/*
 * Holds a charge count that MatchStat shows in its on-screen text.
 */
using UnityEngine;


public class MatchBattery : MonoBehaviour {
	public int charges;

}
