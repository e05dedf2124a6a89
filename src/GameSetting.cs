/// <summary>
/// 游戏设置 
/// </summary>
public enum GameSetting
{
    /// <summary>
    /// Implicit numbering runs 0 to 9, ControlMode through CloudSave; inserting one renumbers later
    /// settings.
    /// </summary>
    ControlMode = 0,
    TouchSensitivity,
    SoundVolume,
    EffectLevel,
    TouchShakeLevel,
	MusicVolume,
	RelativeSensitivity,
	RelativeAccuracyLevel,
	Country,
	CloudSave,
};
