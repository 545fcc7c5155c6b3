/*
 * Loads one of three soldier prefabs, picked at random, from the Soldiers folder under Resources.
 */
using UnityEngine;

public class ResourcesHelper
{
    public ResourcesHelper(){}
	
	private static string[] soldiers = new string[]{soldier1, soldier2, soldier3};
	
    private const string soldier1 = "SimplePeople_RiotCop_Black";
    private const string soldier2 = "SimplePeople_RiotCop_Brown";
	private const string soldier3 = "SimplePeople_RiotCop_White";

	public static GameObject RandomSoldier()
	{  
		// Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2.
		string soldier = soldiers[Random.Range(0, soldiers.Length)];
		// The as cast yields null if the loaded asset is missing or is not a GameObject.
		return Resources.Load ("Soldiers/" + soldier) as GameObject;
	}
}
