/// <summary>
/// Names shop property kinds: Attribute 0, Text 1, Skill 2.
/// </summary>
public enum ShopPropertyType
{
	Attribute = 0,
	Text,
	Skill,
};
