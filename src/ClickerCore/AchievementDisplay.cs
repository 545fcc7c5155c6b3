/*
 * Holds the values an achievement screen row needs: identity, type, title, description, skill, the
 * medal held and the next one, and the current and next bonus as whole percents.
 * AchievementsController builds one per stored achievement and later overwrites the medal,
 * increase and description fields in place on each check pass.
 */
namespace ClickerCore
{
    public class AchievementDisplay
    {
        public AchievementDisplay(int achievementID, AchievementType achievementType, AchievementMedal currentMedal, AchievementMedal nextMedal, string title, int currentIncrease, int nextIncrease, SkillType skill, string description)
        {
            this.AchievementID = achievementID;
            this.Type = achievementType;
            this.CurrentMedal = currentMedal;
            this.NextMedal = nextMedal;
            this.Title = title;
            this.CurrentIncrease = currentIncrease;
            this.NextIncrease = nextIncrease;
            this.Skill = skill;
            this.Description = description;
        }

        public int AchievementID
        {
            get;
            set;
        }
        public AchievementType Type
        {
            get;
            set;
        }
        public AchievementMedal CurrentMedal
        {
            get;
            set;
        }
        public AchievementMedal NextMedal
        {
            get;
            set;
        }       
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// Whole-percent bonus of the current multiplier, so a multiplier of 1.1 is stored as 10.
        /// </summary>
        public int CurrentIncrease
        {
            get;
            set;
        }     
        /// <summary>
        /// Extra percent the next medal would add on top of CurrentIncrease, not the next total:
        /// 1.2 after 1.1 gives 10.
        /// </summary>
        public int NextIncrease
        {
            get;
            set;
        }
        public SkillType Skill
        {
            get;
            set;
        }  
        public string Description
        {
            get;
            set;
        }
    }
}
