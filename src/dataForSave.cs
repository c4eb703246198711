/*
 * A serializable record of progress and settings: boss progress, high score, four lives slots,
 * level, sound, music, sign-in, language and tutorial flags.
 */
using UnityEngine;

[System.Serializable]
public class dataForSave {
	
	public int boss_progress;
	public int hi_score;
	public int[] lives = new int[4];
	public int currentLevel;
	
	public bool soundOn;
	public bool musicOn;
	public bool gpgsOn;
	public int language;
	public bool notFirstRun;
    
    public bool tutorialCompleted;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
}
