/*
 * Turns a pooled pickup into one of the Item entries each time it is enabled. It chooses the index
 * from the current AnimationCurve, which gameSettings swaps as speed rises. A player touch either
 * calls Death for a deadly item, or adds score, shows it and adds money to the round gain; either
 * way the object then deactivates. OnDisable tells the parent objectSpawner so it can refill.
 * Awake computes the score and gold multipliers once from stored upgrades.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemScript : MonoBehaviour {

	public Item[] items;

	SpriteRenderer rend;
	GameObject GM;
	ScoreMenager SM;
	scoreDisplayer SD;
	moneyManager MM;
	objectSpawner OS;

    public AnimationCurve earlyCurve, midCurve, lateCurve;
    [HideInInspector]
    public AnimationCurve currentCurve;

	int currentMoneyValue, currentScoreValue;
    public int overrideValue;

    bool isDeadly;
    public bool overrideRandom;

    public Text MD;

	float scoreMulti = 1, goldMulti = 1;
	public float scoreMultiScale = .25f, goldMultiScale = .25f;

	[System.Serializable]
	public class Item {
		public string name;
		public int scoreValue;
		public Sprite texture;
        public bool canKill;
        public int minMoney, maxMoney;
	}

	public void ChangeItem(int temp) {
		rend.sprite = items[temp].texture;
		currentScoreValue = Mathf.CeilToInt(items[temp].scoreValue * scoreMulti);
		// int Random.Range excludes its max, so the +1 makes maxMoney reachable; the result is
		// scaled and rounded up.
		currentMoneyValue = Mathf.CeilToInt(Random.Range(items[temp].minMoney, items[temp].maxMoney + 1)*goldMulti);
        isDeadly = items[temp].canKill;
	}

	private void OnEnable()
	{
		int temp;
        if (!overrideRandom){
            // The curve maps a uniform 0–1 value to an index, so its shape sets how often each
            // item appears; its output must stay within the items array.
            temp = Mathf.RoundToInt(CurveWeightedRandom(currentCurve));
        }
		else temp = overrideValue;
		ChangeItem(temp);
	}

    private void OnDisable()
    {
        OS.ReduceCount();
    }

    private void OnTriggerEnter2D(Collider2D col) { 
        if (col.tag == "Player")
        {
            if (isDeadly)
            {
                SM.Death();
            }
            else
            {
                SM.AddScore(currentScoreValue);
				SD.SetDisplay(currentScoreValue, transform.position.x, transform.position.y);
                MM.GainMoney(currentMoneyValue);
                MD.text = MM.gain +"$";
            }
            gameObject.SetActive(false);

        }
    }


    private void Awake()
    {
        currentCurve = earlyCurve;

        float temp = 1;
		for (int i = 0; i < PlayerPrefs.GetInt("prestigeUpgrade", 0); i++)
		{
			temp += temp * 0.2f;
		}

		scoreMulti += PlayerPrefs.GetInt("scoreMulti", 0)*scoreMultiScale;
		goldMulti += PlayerPrefs.GetInt("goldMulti", 0) *goldMultiScale;

        rend = GetComponent<SpriteRenderer>();
        GM = GameObject.FindGameObjectWithTag("GameController");
        SM = GM.GetComponent<ScoreMenager>();
        SD = GameObject.FindGameObjectWithTag("ScoreDisplayer").GetComponent<scoreDisplayer>();
        MM = GM.GetComponent<moneyManager>();
        OS = transform.parent.GetComponent<objectSpawner>();

		scoreMulti *= temp;
		goldMulti *= temp;

		// For example, prestige 1, scoreMulti level 2 at .25 and a stored score of 2 give
		// (1+0.5)×1.2×2 = 3.6.
		scoreMulti *= PlayerPrefs.GetInt("score", 1);
    }

    float CurveWeightedRandom(AnimationCurve curve){
        return curve.Evaluate(Random.value);
    }
}
