using UnityEngine;



public class PrefCustomer : SpecialComponentBase {

	#region  Variable
	[SerializeField]
	private int prefs_version;
	public string playerPrefKey;
	public string archievermentPrefKey;
	public string characterPrefKey;
	#endregion

	#region Custom Method
	/// <summary>
	/// Reads the stored version before any manager loads, because a reset must happen before the
	/// managers read their keys.
	/// </summary>
	void Awake() {
		int localVersion = 0;
		//retrieve the current prefs_version stored when app was previous launched
		if (PlayerPrefs.HasKey("prefs_version")) {
			localVersion = PlayerPrefs.GetInt("prefs_version");
		}
		//delete old prefs if old prefs found, set new prefs version
		if (localVersion == 0 || localVersion < prefs_version) {
			Debug.Log("reset data");
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("prefs_version", prefs_version);
			PlayerPrefs.Save();
		}
		//if local version is less than update
		if (localVersion < prefs_version) {
			Debug.Log("update data");
		}
		Debug.Log("init");
		// Runs on every launch, after any reset, so the managers start from empty prefs on a first
		// run.
		PlayerBaseManager.Instance.Init(playerPrefKey);
		AchievementBaseManager.Instance.Init(archievermentPrefKey);
		CharacterBaseManager.Instance.Init(characterPrefKey);
	}

    protected override void OnInit() { }
    protected override void OnPlaying() { }
    void Save(){
		PlayerBaseManager.Instance.SaveData();
		AchievementBaseManager.Instance.SaveData();
		CharacterBaseManager.Instance.SaveData();
	}
	void Load(){
		PlayerBaseManager.Instance.LoadData();
		AchievementBaseManager.Instance.LoadData();
		CharacterBaseManager.Instance.LoadData();
	}

	#endregion
}
