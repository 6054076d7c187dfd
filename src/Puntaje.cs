/*
 * Keeps a single-player score and two multiplayer scores, and draws each as digit sprites in UI
 * images. Start reads the "GameMode" preference to choose which display to set up: mode 0 hides
 * the multiplayer group and draws the single score, and mode 1 draws the top and bottom scores.
 * Match and Mismatch change the single score, and MatchTop and MatchBot each add one point to a
 * multiplayer side. After every change the matching redraw method runs again. In every digit
 * array, index 10 is the sprite used for an unused leading place.
 */
using UnityEngine;
using UnityEngine.UI;

public class Puntaje : MonoBehaviour {
    /// <summary>
    /// Digit sprites for the single score, one per digit 0-9, plus index 10 for empty places.
    /// </summary>
    public Sprite[] sprites = new Sprite[11];
    /// <summary>
    /// Digit sprites for the bottom multiplayer score.
    /// </summary>
    public Sprite[] spritesR = new Sprite[11];
    /// <summary>
    /// Digit sprites for the top multiplayer score.
    /// </summary>
    public Sprite[] spritesV = new Sprite[11];

	public Image tenThousad;		//Ten Thousands
	public Image thousand;			//Thousands
	public Image hundred;			//Hundreds
	public Image ten;				//Tens
	public Image one;				//Units

    public Image TopTen;
    public Image TopOne;
    public Image BotTen;
    public Image BotOne;

    public GameObject MultiPlaterScore;

	public double score;
    public double scoreTop;
    public double scoreBot;	
	/// <summary>
	/// Number of matches so far, which makes each reward and penalty grow.
	/// </summary>
	int i;
	/// <summary>
	/// Number of mismatches so far, used to pick the base penalty.
	/// </summary>
	int j;
	double A;
	double M;

	void Start () {
        switch (PlayerPrefs.GetInt("GameMode")){
            case 0:
                MultiPlaterScore.SetActive(false);
                score = 0;
		        i = 0;
		        j = 0;
		        UpdateSpites ();
                break;
            case 1:
                // Clears the single-player units place, which shares the screen with the
                // multiplayer digits.
                this.one.GetComponent<Image>().sprite = sprites[10];
                scoreTop = 0;
		        scoreBot = 0;
		        UpdateMultiPlayerSprites ();
                break;
        }

    }
	
	void Update () {
	
	}

    public void MatchTop()
    {
        scoreTop++;
        UpdateMultiPlayerSprites();
    }

    public void MatchBot()
    {
        scoreBot++;
        UpdateMultiPlayerSprites();
    }

    /// <summary>
    /// Splits each score into a tens and a units digit, e.g. 23 gives 2 and 3. Scores below 10 show
    /// index 10 in the tens place.
    /// </summary>
    void UpdateMultiPlayerSprites()
    {
        
        int tenth;
        int units;

        if (scoreTop >= 0 && scoreTop < 10)
        {
            TopTen.GetComponent<Image>().sprite = spritesV[10];
            TopOne.GetComponent<Image>().sprite = spritesV[(int)scoreTop];
        }
        else if (scoreTop >= 10)
        {
            tenth = (int)scoreTop / 10;
            units = (int)scoreTop - (tenth * 10);
            TopTen.GetComponent<Image>().sprite = spritesV[tenth];
            TopOne.GetComponent<Image>().sprite = spritesV[units];
        }
        if (scoreBot >= 10)
        {
            tenth = (int)scoreBot / 10;
            units = (int)scoreBot - (tenth * 10);
            BotTen.GetComponent<Image>().sprite = spritesR[tenth];
            BotOne.GetComponent<Image>().sprite = spritesR[units];
        }
        else if (scoreBot >= 0)
        {
            BotTen.GetComponent<Image>().sprite = spritesR[10];
            BotOne.GetComponent<Image>().sprite = spritesR[(int)scoreBot];
        }
    }

	/// <summary>
	/// The reward is 100 plus 2.6947 for each earlier match, so the first match adds 100 and the
	/// second adds 102.6947. The counter is raised only after the reward is computed.
	/// </summary>
	public void Match()
    {
        A = 100+i*2.6947;
        i++; score += A;
		UpdateSpites ();
	}

	public void Mismatch()
    {
        // Base penalties, rising with each mismatch. From the seventh mismatch on, the last value,
        // 31, is used.
        int[] a = new int[]{ 4, 5, 8, 12, 17, 23, 31 };	
        if (score>0)
        {
			if (j>=7)
            { M = i * 2.6947 / 7 + a[6]; }
			else
            { M = i* 2.6947 / 7 + a[j]; }
			// The score is floored at zero, so it never becomes negative.
			score = System.Math.Max(score - M, 0);
		} else
		{ 
			score = 0;
		}
		// The mismatch count rises even when the score was already zero.
		j++; UpdateSpites ();
	}

	/// <summary>
	/// Draws the integer part of the score, e.g. 1234.7 shows 1, 2, 3, 4 with the ten-thousands
	/// place empty.
	/// </summary>
	void UpdateSpites(){
		int thousands;
		int hundreds;
		int tenth;
		int units;

        // Any score of 10000 or more is drawn as 10000.
        if (score >= 10000) {
			tenThousad.GetComponentInChildren<Image>().sprite=sprites [1];
			thousand.GetComponentInChildren<Image>().sprite=sprites [0];
			hundred.GetComponentInChildren<Image>().sprite=sprites [0];
			ten.GetComponentInChildren<Image>().sprite=sprites [0];
			one.GetComponentInChildren<Image>().sprite=sprites [0];
		}
        else if (score < 10000 && score >= 1000) {
			tenThousad.GetComponentInChildren<Image>().sprite=sprites [10];
			thousands= (int)score / 1000;
			hundreds= ((int)score - thousands * 1000) / 100;
			tenth= ((int)score - (thousands * 1000 + hundreds * 100))/ 10;
			units= ((int)score - (thousands * 1000 + hundreds * 100 + tenth * 10));
			thousand.GetComponentInChildren<Image>().sprite=sprites [thousands];
			hundred.GetComponentInChildren<Image>().sprite=sprites [hundreds];
			ten.GetComponentInChildren<Image>().sprite=sprites [tenth];
			one.GetComponentInChildren<Image>().sprite=sprites [units];
		}
        else
        if (score < 1000 && score >=100) {
			tenThousad.GetComponentInChildren<Image>().sprite=sprites [10];
			thousand.GetComponentInChildren<Image>().sprite=sprites [10];
			hundred.GetComponentInChildren<Image>().sprite=sprites [10];
			hundreds= (int)score / 100;
			tenth=((int)score - hundreds * 100) / 10;
			units= ((int)score - (hundreds * 100 + tenth * 10));
			hundred.GetComponentInChildren<Image>().sprite=sprites [hundreds];
			ten.GetComponentInChildren<Image>().sprite=sprites [tenth];
			one.GetComponentInChildren<Image>().sprite=sprites [units];
		}
        else 
		if (score < 100 && score >=10) {
			tenThousad.GetComponentInChildren<Image> ().sprite = sprites [10];
			thousand.GetComponentInChildren<Image> ().sprite = sprites [10];
			hundred.GetComponentInChildren<Image> ().sprite = sprites [10];
			tenth = (int)score / 10;	
			units=((int)score -tenth * 10);
			ten.GetComponentInChildren<Image>().sprite=sprites [tenth];
			one.GetComponentInChildren<Image>().sprite=sprites [units];
		}
		else 
		if (score < 10 && score >=0) {
			tenThousad.GetComponentInChildren<Image> ().sprite = sprites [10];
			thousand.GetComponentInChildren<Image> ().sprite = sprites [10];
			hundred.GetComponentInChildren<Image> ().sprite = sprites [10];
			ten.GetComponentInChildren<Image> ().sprite = sprites [10];
			 one.GetComponentInChildren<Image>().sprite=sprites [(int)score];
		}
	}
}
