/// <summary>
/// Menu sounds named for the buttons that play them; each value is the SoundIdx cue it plays.
/// </summary>
public enum SoundType
{
	Button = (int)SoundIdx.Button,
	Cancel = (int)SoundIdx.Back,
}
