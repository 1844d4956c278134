/*
 * Holds spawn references and the static ToSpawn name that GameController checks.
 */
using UnityEngine;

public class OpponentSpawn : MonoBehaviour {

	[SerializeField]
	private PlayerControl Player;
	[SerializeField]
	private GameObject AI,Punchbag, OnlinePlayer;
	public static string ToSpawn;
	
}
