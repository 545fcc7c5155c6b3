/*
 * Persists game state in five BinaryFormatter files under Application.persistentDataPath, for
 * gold, buildings, achievements, merchant and prestige, and builds the default data. Each Load
 * method reads its file when it exists and closes the stream in a finally block. When the file is
 * missing or fails to deserialize, it falls back to new defaults; buildings and achievements also
 * fall back when the stored list is empty, and merchant and prestige when the result is null. The
 * Save methods are extension methods that overwrite their file in full. Reset rewrites every file
 * with defaults; CreateBuildings saves what it builds, while the other Create methods only return
 * new objects.
 */
using UnityEngine;
using System.IO;
using ClickerCore.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace ClickerCore
{
	public static class StorageHelper
	{
		/// <summary>
		/// Overwrites all five save files with defaults; buildings.gd is written twice, once inside
		/// CreateBuildings and again here, with the same list.
		/// </summary>
		public static void Reset()
		{
			SaveGold(new Gold());
			SaveBuildings(CreateBuildings());
			SaveAchievements(CreateAchievements());
			SaveMerchant(CreateMerchant());
			SavePrestige(CreatePrestige());
		}

		// LOAD
		public static Gold LoadGold()
		{
			// Starts from an empty Gold, so a missing file yields a balance of 0.
			Gold gold = new Gold();
			if (File.Exists(Application.persistentDataPath + "/gold.gd"))
			{
				BinaryFormatter bf = new BinaryFormatter();
				FileStream fs = File.Open(Application.persistentDataPath + "/gold.gd", FileMode.Open);
				try
				{
					gold = bf.Deserialize(fs) as Gold;
				}
				catch (Exception e)
				{
					// A corrupt or incompatible file is logged and replaced in memory by a zero
					// balance; the file on disk stays as it is until the next save.
					Console.WriteLine("Deserialize Exception: " + e.Message);
					gold = new Gold();
				}
				finally
				{
					// Closing in finally releases the file handle whether deserialization
					// succeeded or threw.
					fs.Close();
				}
			}
			return gold;
		}

		/// <summary>
		/// Returns the stored list, or the thirteen defaults from CreateBuildings when nothing
		/// usable is stored; in that case CreateBuildings also writes them to buildings.gd.
		/// </summary>
		public static List<Building> LoadBuildings()
		{
			List<Building> buildings = new List<Building>();
			if (File.Exists(Application.persistentDataPath + "/buildings.gd"))
			{
				BinaryFormatter bf = new BinaryFormatter();
				FileStream fs = File.Open(Application.persistentDataPath + "/buildings.gd", FileMode.Open);
				try
				{
					buildings = bf.Deserialize(fs) as List<Building>;
				}
				catch(Exception e)
				{
					Console.WriteLine("Deserialize Exception: " + e.Message);
					buildings = new List<Building>();
				}
				finally
				{
					fs.Close();
				}
			}
			// A missing file, a failed read and an empty stored list all leave an empty list here,
			// and each of them leads to the defaults.
			if (buildings.Count <= 0)
			{ 
				//creamos el original 
				buildings = CreateBuildings();
			}

			return buildings;
		}

		/// <summary>
		/// Same pattern as LoadGold, with a new Merchant as the fallback for a missing or
		/// unreadable file.
		/// </summary>
		public static Merchant LoadMerchant()
		{
			Merchant merchant = new Merchant();
			if (File.Exists(Application.persistentDataPath + "/merchant.gd"))
			{
				BinaryFormatter bf = new BinaryFormatter();
				FileStream fs = File.Open(Application.persistentDataPath + "/merchant.gd", FileMode.Open);
				try
				{
					merchant = bf.Deserialize(fs) as Merchant;
				}
				catch (Exception e)
				{
					Console.WriteLine("Deserialize Exception: " + e.Message);
					merchant = new Merchant();
				}
				finally
				{
					fs.Close();
				}
			}

			// Covers a file that deserializes to some type other than Merchant, which the as cast
			// turns into null.
			if (merchant == null)
			{
				merchant = CreateMerchant();
			}
			return merchant;
		}

		/// <summary>
		/// Same pattern as LoadBuildings, but the default achievements returned here are not
		/// written to disk until SaveAchievements is called.
		/// </summary>
		public static List<Achievement> LoadAchievements()
		{
			List<Achievement> achievements = new List<Achievement>();
			if (File.Exists(Application.persistentDataPath + "/achievements.gd"))
			{
				BinaryFormatter bf = new BinaryFormatter();
				FileStream fs = File.Open(Application.persistentDataPath + "/achievements.gd", FileMode.Open);
				try
				{
					achievements = bf.Deserialize(fs) as List<Achievement>;
				}
				catch(Exception e)
				{
					Console.WriteLine("Deserialize Exception: " + e.Message);
					achievements = new List<Achievement>();
				}
				finally
				{
					fs.Close();
				}
			}
			if (achievements.Count <= 0)
			{ 
				//creamos el original 
				achievements = CreateAchievements();
			}

			return achievements;
		}

		public static Prestige LoadPrestige()
		{
			// Unlike the other loaders this starts from null, so the single check at the end
			// covers a missing file, a failed read and a wrong stored type.
			Prestige prestige = null;
			if (File.Exists(Application.persistentDataPath + "/prestige.gd"))
			{
				BinaryFormatter bf = new BinaryFormatter();
				FileStream fs = File.Open(Application.persistentDataPath + "/prestige.gd", FileMode.Open);
				try
				{
					prestige = bf.Deserialize(fs) as Prestige;
				}
				catch(Exception e)
				{
					// No fallback is assigned here; prestige stays null and the check below
					// supplies the defaults.
					Console.WriteLine("Deserialize Exception: " + e.Message);
				}
				finally
				{
					fs.Close();
				}
			}

			// The defaults start at CurrentLevel 1 and are not saved here.
			if (prestige == null)
			{ 
				//creamos el original 
				prestige = CreatePrestige();
			}

			return prestige;
		}

		// SAVE
		public static void SaveBuildings(this List<Building> buildings)
		{
			// File.Create creates or truncates buildings.gd, so each save replaces the whole list
			// rather than appending to it.
			BinaryFormatter bf = new BinaryFormatter();
			FileStream fs = File.Create(Application.persistentDataPath + "/buildings.gd");
			bf.Serialize(fs, buildings);
			fs.Close();	
		}

		/// <summary>
		/// Also called by Gold.Reset; BinaryFormatter writes the private quantity field, so the
		/// balance survives the round trip.
		/// </summary>
		public static void SaveGold(this Gold gold)
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream fs = File.Create(Application.persistentDataPath + "/gold.gd");
			bf.Serialize(fs, gold);
			fs.Close();	
		}

		/// <summary>
		/// Writes the whole list; because this is an extension method, callers can write
		/// achievements.SaveAchievements().
		/// </summary>
		public static void SaveAchievements (this List<Achievement> achievements)
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream fs = File.Create(Application.persistentDataPath + "/achievements.gd");
			bf.Serialize(fs, achievements);
			fs.Close();	
		}

		/// <summary>
		/// Replaces merchant.gd with the full Merchant, including its nested tap-bonus Skill.
		/// </summary>
		public static void SaveMerchant(this Merchant merchant)
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream fs = File.Create(Application.persistentDataPath + "/merchant.gd");
			bf.Serialize(fs, merchant);
			fs.Close();	
		}

		/// <summary>
		/// Replaces prestige.gd with the full Prestige, including its level list and CurrentLevel.
		/// </summary>
		public static void SavePrestige(this Prestige prestige)
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream fs = File.Create(Application.persistentDataPath + "/prestige.gd");
			bf.Serialize(fs, prestige);
			fs.Close();	
		}

		#region CreateData
		/// <summary>
		/// Builds the thirteen default buildings, IDs 1 to 13 in list order, and saves them before
		/// returning, so every call overwrites buildings.gd. Skill arguments are, in order, level,
		/// max level, base power, power multiplier, base upgrade cost and upgrade cost multiplier;
		/// Opponents arguments are quantity, destroyed flag and health.
		/// </summary>
		public static List<Building> CreateBuildings()
		{
			List<Building> buildings = new List<Building>();

			// House costs 0 and starts built, with zero opponents already marked destroyed. Each
			// (float) cast rounds the multiplier to single precision before it widens to the
			// double parameter, so (float)1.35 is stored as about 1.3500000238.
			Building building1 = new Building(1, "House", 0, new Coordinates(0, 0, 0), true, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 5, (float)1.35, 100, (float)1.80), 
				new Skill(0, 100, 5, (float)1.20, 250, (float)1.40), 
				new Opponents(0, true, 0));
			buildings.Add(building1);

			// Big House starts unbuilt at cost 12000 but, like House, has no opponents (quantity
			// 0, destroyed true).
			Building building2 = new Building(2, "Big House", 12000, new Coordinates(30, 0, 0), false, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 100, (float)1.22, 12000, (float)1.4), 
				new Skill(0, 100, 100, (float)1.10, 12000, (float)1.25), 
				new Opponents(0, true, 0));
			buildings.Add(building2);

			// Police and Gym, the two research types, start both skills at level 1 with a max of
			// 100. The GENERAL buildings instead start tap at level 1 of 10 and idle at level 0 of
			// 100.
			Building building3 = new Building(3, "Police", 75000, new Coordinates(60, 0, 0), false, 
				BuildingTypes.SOLDIERS_RESEARCH, 
				new Skill(1, 100, 500, (float)1.15, 68966, (float)1.45), 
				new Skill(1, 100, 750, (float)1.15, 50000, (float)1.50), 
				new Opponents(3, false, 40000));
			buildings.Add(building3);

			Building building4 = new Building(4, "Coffee Shop", 250000, new Coordinates(90, 0, 0), false, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 750, (float)1.20, 250000, (float)1.30), 
				new Skill(0, 100, 500, (float)1.10, 250000, (float)1.25), 
				new Opponents(4, false, 112000));
			buildings.Add(building4);

			Building building5 = new Building(5, "Office", 2250000, new Coordinates(120, 0, 0), false, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 4250, (float)1.15, 2250000, (float)1.31), 
				new Skill(0, 100, 2700, (float)1.10, 2250000, (float)1.25), 
				new Opponents(5, false, 300000));
			buildings.Add(building5);

			Building building6 = new Building(6, "Gym", 10000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.GENERAL_RESEARCH,
				new Skill(1, 100, 100, (float)1.05, 50000000, (float)1.55), 
				new Skill(1, 100, 100, (float)1.05, 40000000, (float)1.45), 
				new Opponents(5, false, 500000));
			buildings.Add(building6);

			Building building7 = new Building(7, "Mall", 25000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 18000, (float)1.15, 25000000, (float)1.32), 
				new Skill(0, 100, 11000, (float)1.10, 25000000, (float)1.25), 
				new Opponents(5, false, 660000));
			buildings.Add(building7);
	
			Building building8 = new Building(8, "Fuel Station", 300000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 80000, (float)1.15, 300000000, (float)1.33), 
				new Skill(0, 100, 52000, (float)1.10, 300000000, (float)1.25), 
				new Opponents(5, false, 1800000));
			buildings.Add(building8);

			// 4000000000 exceeds int.MaxValue, so C# types the literal as long; the larger costs
			// below are long for the same reason.
			Building building9 = new Building(9, "Car Repair", 4000000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 400000, (float)1.15, 4000000000, (float)1.34), 
				new Skill(0, 100, 240000, (float)1.10, 4000000000, (float)1.25), 
				new Opponents(5, false, 4300000));
			buildings.Add(building9);

			Building building10 = new Building(10, "Cinema", 20000000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.ACHIEVEMENTS, 
				new Skill(1, 10, 10000000, (float)1.30, 500000000, (float)1.35), 
				new Skill(0, 100, 7000000, (float)1.35, 400000000, (float)1.35), 
				new Opponents(5, false, 7000000));
			buildings.Add(building10);

			Building building11 = new Building(11, "Barber Shop", 50000000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.GENERAL, 
				new Skill(1, 10, 2000000, (float)1.15, 50000000000, (float)1.35), 
				new Skill(0, 100, 12000000, (float)1.10, 50000000000, (float)1.20), 
				new Opponents(5, false, 11100000));
			buildings.Add(building11);

			// Fire Station's skills cap at level 9999 instead of 10 or 100.
			Building building12 = new Building(12, "Fire Station", 500000000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.BLESSED, 
				new Skill(1, 9999, 10000000, (float)1.30, 500000000000, (float)1.40), 
				new Skill(0, 9999, 50000000, (float)1.35, 500000000000, (float)1.35), 
				new Opponents(5, false, 20000000));
			buildings.Add(building12);
	
			// Town Hall is constructed unbuilt and with opponents not destroyed. Both flags are
			// then set to true, so it starts built and cleared while still recording 5 opponents
			// at 7000000 health.
			Building building13 = new Building(13, "Town Hall", 1000000000000, new Coordinates(150, 0, 0), false, 
				BuildingTypes.PRESTIGE, 
				new Skill(1, 10, 10000000, (float)1.30, 1000000000000, (float)1.35), 
				new Skill(0, 100, 500000, (float)1.35, 400000000, (float)1.35), 
				new Opponents(5, false, 7000000));
			building13.Opponents.Destroyed = true;
			building13.Builded = true;
			buildings.Add(building13);

			// Saving here means both Reset and the fallback in LoadBuildings persist these
			// defaults.
			SaveBuildings(buildings);

			return buildings;
		}

		/// <summary>
		/// Builds the eight default achievements, IDs 1 to 8, each with multiplier 1, no medal and
		/// an empty description; five target IDLE and three target TAP. Only Reset and
		/// LoadAchievements call it.
		/// </summary>
		private static List<Achievement> CreateAchievements()
		{
			List<Achievement> achievements = new List<Achievement>();

			Achievement achievement1 = new Achievement(1, AchievementType.AREA_CLEARED,
				"ZOMBIE FIGHTER", 1, SkillType.IDLE, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement1);

			Achievement achievement2 = new Achievement(2, AchievementType.BUILDINGS_BUILDED,
				"HOUSE-BUILDER", 1, SkillType.TAP, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement2);

			Achievement achievement3 = new Achievement(3, AchievementType.SOLDIERS_UPGRADE,
				"POLICEMAN", 1, SkillType.IDLE, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement3);

			Achievement achievement4 = new Achievement(4, AchievementType.GENERAL_UPGRADE,
				"BODYBUILDER", 1, SkillType.IDLE, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement4);

			Achievement achievement5 = new Achievement(5, AchievementType.BUILDINGS_TAP_UPGRADE,
				"BUILDINGS", 1, SkillType.TAP, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement5);

			Achievement achievement6 = new Achievement(6, AchievementType.BUILDINGS_IDLE_UPGRADE,
				"SURVIVORS", 1, SkillType.IDLE, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement6);

			Achievement achievement7 = new Achievement(7, AchievementType.PRESTIGE,
				"PRESTIGE", 1, SkillType.TAP, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement7);

			Achievement achievement8 = new Achievement(8, AchievementType.QUESTS,
				"QUESTS", 1, SkillType.IDLE, AchievementMedal.NONE, string.Empty);
			achievements.Add(achievement8);

			return achievements;
		}

		/// <summary>
		/// Returns a Merchant in its constructor's default state, the same state LoadMerchant gets
		/// from new Merchant() when the file is missing.
		/// </summary>
		public static Merchant CreateMerchant()
		{
			Merchant merchant = new Merchant();
			return merchant;
		}

		/// <summary>
		/// Builds twelve prestige levels, IDs 1 to 12, whose multiplier equals the level ID; list
		/// order is level order, and the Prestige constructor sets CurrentLevel to 1.
		/// </summary>
		public static Prestige CreatePrestige()
		{
			List<PrestigeLevel> levels = new List<PrestigeLevel>();

			// The arguments are level ID, MaxGold, GemsToUpgrade and multiplier; the int literal
			// for the multiplier converts implicitly to float.
			PrestigeLevel level1 = new PrestigeLevel (1, 10000000000000, 4, 1);
			levels.Add(level1);

			PrestigeLevel level2 = new PrestigeLevel (2, 40000000000000, 7, 2);
			levels.Add(level2);

			PrestigeLevel level3 = new PrestigeLevel (3, 120000000000000, 10, 3);
			levels.Add(level3);

			PrestigeLevel level4 = new PrestigeLevel (4, 250000000000000, 15, 4);
			levels.Add(level4);

			PrestigeLevel level5 = new PrestigeLevel (5, 50000000000000, 20, 5);
			levels.Add(level5);

			PrestigeLevel level6 = new PrestigeLevel (6, 100000000000000, 50, 6);
			levels.Add(level6);

			PrestigeLevel level7 = new PrestigeLevel (7, 200000000000000, 125, 7);
			levels.Add(level7);

			PrestigeLevel level8 = new PrestigeLevel (8, 500000000000000, 250, 8);
			levels.Add(level8);

			PrestigeLevel level9 = new PrestigeLevel (9, 1000000000000000, 500, 9);
			levels.Add(level9);

			PrestigeLevel level10 = new PrestigeLevel (10, 2000000000000000, 1000, 10);
			levels.Add(level10);

			PrestigeLevel level11 = new PrestigeLevel (11, 5000000000000000, 2500, 11);
			levels.Add(level11);

			PrestigeLevel level12 = new PrestigeLevel (12, 10000000000000000, 50000, 12);
			levels.Add(level12);

			Prestige prestige = new Prestige(levels);

			return prestige;
		}
		#endregion
	}
}
