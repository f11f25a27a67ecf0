/*
 * Plain record for one achievement, filled and saved by AchivementsManager.
 */
using UnityEngine;

public class BombaAchievemnet
{

	public string Description;
	public int Goal;
	public int Progress;
	public string Name;
	public int Prize;
	public string ID;
	public bool inOneGame;
	public bool Done;

}
