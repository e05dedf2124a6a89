// Stand-in for the iTween tweening component; the game only looks it up by name and destroys it.
public class iTween : UnityEngine.MonoBehaviour { }
