/*
 * Serializable record for one achievement: an ID, its AchievementType, a display name and
 * description, a multiplier tied to a SkillType, and a medal. StorageHelper builds the default set
 * and saves and loads the whole list with BinaryFormatter.
 */
using System;

namespace ClickerCore.Model
{
	[Serializable]
    public class Achievement 
    {
		public Achievement (int id, AchievementType achievementType, string name, double multiplier, SkillType skillType, AchievementMedal medal, string description)
		{
			this.ID = id;
			this.AchievementType = achievementType;
			this.Name = name;
			this.Multiplier = multiplier;
			this.SkillType = skillType;
			this.Medal = medal;
			this.Description = description;
		}
        public int ID { get; set; }
		public AchievementType AchievementType { get; set; }
        public string Name { get; set; }
		public double Multiplier { get; set; }
		public SkillType SkillType { get; set; }
        public AchievementMedal Medal { get; set; }
        public string Description { get; set; }
    }
}
