using UnityEngine;

/// <summary>
/// Chapter replay list that reveals chapter titles up to the player's current level.
/// </summary>
public class Story : MonoBehaviour {

	[SerializeField]
	Transform glide;

	[SerializeField]
	string[] texts;

	[SerializeField]
	UILabel[] labels;

	int revealedLevel = -1;
	int selectNum;

	void OnEnable()
	{
		int level = SingletonMonoBehaviourFast<GameManager>.Instance.getLevel ();
		if (level != revealedLevel) {
			// Fills from the first chapter not yet revealed up to the current level; labels and
			// texts need at least level + 1 entries.
			for(int i = revealedLevel + 1; i <= level; i++)
			{
				labels[i].text = texts[i];
			}
			revealedLevel = level;
		}
	}

	public void SelectStory(string number)
	{
		selectNum = int.Parse (number);
		Debug.Log ("SelectStory : " + number);
		// Chapters beyond the unlocked level are ignored.
		if (selectNum > revealedLevel) {
			return;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto (new GameManager.OnStartFinish (ShowStory));
	}

	void ShowStory ()
	{
		Debug.Log ("Story : ShowStory");
		SingletonMonoBehaviourFast<GameManager>.Instance.ScenarioMessage ("SelectChapterStart", selectNum);
	}

}
