/*
 * Spawn point whose To flags decide which job destinations LoadMap may start from.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour {

	public string From;
	public bool ToParis;
	public bool ToBerlin;
	public bool ToVienna;
	public bool ToMadrid;
	public bool ToRome;


}
