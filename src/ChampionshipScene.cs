/*
 * Identifies a game scene whose type string is the shared name "Championship".
 */
using UnityEngine;

public class ChampionshipScene : GameScene
{
	public static string SceneName = "Championship";

	public override string SCENE_TYPE
	{
		get { return SceneName; }
	}
}//end of class
