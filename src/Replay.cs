/*
 * Declares Replay, a MonoBehaviour with no members.
 */
using UnityEngine;

public class Replay : MonoBehaviour
{
	
}
