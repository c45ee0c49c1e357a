/*
 * Shows the stored SOUL_POINTS value as a zero-padded label. Start fills it once, and the static
 * Instance lets other code call setSpLabel to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreMainMenu : MonoBehaviour {

	public static BestScoreMainMenu Instance;
	
	Text text;
	int Score;
	string fillScore = string.Empty;  // fill our zeros

	void Awake () {
		Instance = this;
	}
	
	void Start () {
		setSpLabel();
	}
	
	
	public void setSpLabel()
	{
		Score = DataManager.Instance.getData(DataManager.SOUL_POINTS);		
		text = GetComponent<Text>();
		// Only the padding prefix is built here; the number itself is appended after it.
		fillScore = Utils.fillZerosLabel(Score, 5);
		text.text = fillScore + Score;
	}
}
