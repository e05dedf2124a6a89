/// <summary>
/// Profile AI types (PROFILE_COL.AI_TYPE, the row of LevelData.NPC_AI_NAME) that GameControl
/// spawns as a group or as hostages. The other types: 0 enemy, 2 motorcycle rider, 3 motorcycle
/// gunner, 5 kidnapped hostage, 6 shield, 8 VIP, 9 animal, 10 civilian.
/// </summary>
public enum SPECIAL_NPC_AI
{
	MOTORCYCLE = 1,		// bike, then its rider and gunner
	KIDNAPPED = 4,		// kidnapper, then the hostage he holds
	HOSTAGE = 7,
}
