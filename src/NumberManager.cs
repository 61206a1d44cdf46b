/*
 * Draws the game's numeric HUD from sprite digits: the running score (a small copy and a large
 * copy), the money, a three-slot counter, floating gain popups, and the level intro and result
 * panels. Awake builds rows of SpriteRenderer objects, and Start loads the digit sprite sheets
 * from Resources and fills in the starting values, so the Set methods work only once Start has
 * run. Each Set method turns its number into a decimal string and uses each character's digit
 * value as an index into a sprite pool. LeanTween drives the fades and slides, and each tween's
 * completion callback hides or cancels what it showed.
 */
using UnityEngine;
using System;
[System.Serializable]
public class NumberManager : MonoBehaviour
{
    public GameObject scorePanel;
    public SpriteRenderer newRecords;
    public SpriteRenderer seeYouAgain;
    public SpriteRenderer aboutTeam;
    public SpriteRenderer leftTop;
    public SpriteRenderer rightTop;
    public SpriteRenderer rightBottom;
    public SpriteRenderer leftBottom;
    public SpriteRenderer twitterTwBtn;
    public SpriteRenderer twitterJpBtn;
    public SpriteRenderer nextLevel;
    public SpriteRenderer retry;
    public SpriteRenderer closeBtn;
    public SpriteRenderer levelIcon;
    public SpriteRenderer pLevelIcon;
    public SpriteRenderer levelType0;
    public SpriteRenderer levelType1;
    public SpriteRenderer pLevelType0;
    public SpriteRenderer pLevelType1;
    public SpriteRenderer winIcon;
    public GameObject upNumObject;
    /// <summary>
    /// Slots for the score popup: slot 0 holds a fixed prefix sprite and the digits follow from
    /// slot 1; upNumTweenComplete hides slots 0 to 4 only.
    /// </summary>
    public SpriteRenderer[] upNumUnit;
    public GameObject upCoinObject;
    /// <summary>
    /// Slots for the coin popup: slots 0 and 1 hold the sign sprites and the digits start at slot
    /// 2.
    /// </summary>
    public SpriteRenderer[] upCoinUnit;
    /// <summary>
    /// Sprite sheets loaded in Start; positions 0 to 9 are addressed by digit value, and a few
    /// higher positions are used directly by index.
    /// </summary>
    private Sprite[] numbersPool;
    private Sprite[] bigNumbersPool;
    private Sprite[] whiteNumbersPool;
    private SpriteRenderer[] scoreSpriteRenderers;
    private SpriteRenderer[] bigScoreSpriteRenderers;
    private SpriteRenderer[] moneySpriteRenderers;
    private SpriteRenderer[] leftSpriteRenderers;
    /// <summary>
    /// Running score built up by SetScore; it starts at 0, and Start adds GameData.initScore to it.
    /// </summary>
    private int totalScore;
    public virtual void Awake()
    {
        // Saved money, when present, replaces GameData.money before Start passes it to SetMoney.
        if (PlayerPrefs.HasKey("Money")) 
            GameData.money = PlayerPrefs.GetInt("Money");
        // x of the first slot; each loop pass moves it 0.14 to the right, so slot 2 of the score
        // row sits at -1.90, the matching money slot at 0.98 and the matching counter slot at
        // -1.66.
        float left = -2.18F;
        scoreSpriteRenderers = new SpriteRenderer[17];
        bigScoreSpriteRenderers = new SpriteRenderer[17];
        moneySpriteRenderers = new SpriteRenderer[17];
        leftSpriteRenderers = new SpriteRenderer[3];
        for (int index = 0; index < 17; index++)
        {
            GameObject temGameObject = new GameObject();
            GameObject bigTemGameObject = new GameObject();
            GameObject moneyTemGameObject = new GameObject();
            temGameObject.name = ("Score" + index);
            bigTemGameObject.name = ("BigScore" + index);
            moneyTemGameObject.name = ("Money" + index);
            temGameObject.AddComponent(typeof(SpriteRenderer));
            bigTemGameObject.AddComponent(typeof(SpriteRenderer));
            moneyTemGameObject.AddComponent(typeof(SpriteRenderer));
            temGameObject.transform.position = new Vector2(left, 4.97F);
            // Big digits are children of the score panel so they move with it when it slides;
            // SetScore sets their x again.
            bigTemGameObject.transform.parent = scorePanel.transform;
            bigTemGameObject.transform.localPosition = new Vector2(0, 0.8F);
            moneyTemGameObject.transform.position = new Vector2(left + 2.88F, 4.97F);
            scoreSpriteRenderers[index] = ((SpriteRenderer)(temGameObject.GetComponent(typeof(SpriteRenderer))));
            bigScoreSpriteRenderers[index] = ((SpriteRenderer)(bigTemGameObject.GetComponent(typeof(SpriteRenderer))));
            moneySpriteRenderers[index] = ((SpriteRenderer)(moneyTemGameObject.GetComponent(typeof(SpriteRenderer))));
            scoreSpriteRenderers[index].sortingLayerName = "UI";
            bigScoreSpriteRenderers[index].sortingLayerName = "Top";
            bigScoreSpriteRenderers[index].sortingOrder = 4;
            moneySpriteRenderers[index].sortingLayerName = "UI";
            // Small score and money digits start hidden; the Set methods enable only the slots a
            // value fills.
            scoreSpriteRenderers[index].enabled = false;
            moneySpriteRenderers[index].enabled = false;
            // Only three counter slots are made, so SetLeft can show at most three digits.
            if (index < 3)
            {
                GameObject leftTemGameObject = new GameObject();
                leftTemGameObject.name = ("Left" + index);
                leftTemGameObject.AddComponent(typeof(SpriteRenderer));
                leftTemGameObject.transform.position = new Vector2(left + 0.24F, -1.72F);
                leftSpriteRenderers[index] = ((SpriteRenderer)(leftTemGameObject.GetComponent(typeof(SpriteRenderer))));
                leftSpriteRenderers[index].sortingLayerName = "UI";
            }
            left += 0.14F;
        }
    }

    public virtual void Start()
    {
        // The pools load here rather than in Awake, so no other script should call the Set methods
        // before this Start has run.
        numbersPool = Resources.LoadAll<Sprite>("number");
        bigNumbersPool = Resources.LoadAll<Sprite>("bigNumber");
        whiteNumbersPool = Resources.LoadAll<Sprite>("whiteNumber");
        // Resets currentScore, then adds it to totalScore (0 at this point) so the display starts
        // from the initial score.
        GameData.currentScore = GameData.initScore;
        SetScore(GameData.currentScore);
        scoreSpriteRenderers[0].enabled = true;
        moneySpriteRenderers[0].enabled = true;
        // Infinity mode has no level intro: the counter shows pool sprite 12 in all three slots,
        // and the corner and Twitter buttons are shown.
        if (GameData.infinityMode)
        {
            levelIcon.gameObject.SetActive(false);
            leftSpriteRenderers[0].sprite = numbersPool[12];
            leftSpriteRenderers[1].sprite = numbersPool[12];
            leftSpriteRenderers[2].sprite = numbersPool[12];

            leftTop.gameObject.SetActive(true);
            rightTop.gameObject.SetActive(true);
            rightBottom.gameObject.SetActive(true);
            leftBottom.gameObject.SetActive(true);
            twitterTwBtn.gameObject.SetActive(true);
            twitterJpBtn.gameObject.SetActive(true);
        }
        else
        {
            levelIcon.gameObject.SetActive(true);
            pLevelIcon.gameObject.SetActive(true);
            // The counter starts as the digits 1, 0, 0.
            leftSpriteRenderers[0].sprite = numbersPool[1];
            leftSpriteRenderers[1].sprite = numbersPool[0];
            leftSpriteRenderers[2].sprite = numbersPool[0];
            // For levelIndex 0 to 8 the level number is levelIndex + 1 and fits in one digit, so
            // levelIndex 4 shows 5; from 9 on, the fixed digits 1 and 0 are shown instead.
            if (GameData.levelIndex < 9)
            {
                levelType0.gameObject.SetActive(true);
                pLevelType0.gameObject.SetActive(true);
                pLevelType1.gameObject.SetActive(true);
                levelType0.sprite = whiteNumbersPool[GameData.levelIndex + 1];
                pLevelType0.sprite = numbersPool[GameData.levelIndex + 1];
                pLevelType1.sprite = numbersPool[0];

                leftTop.gameObject.SetActive(true);
                rightTop.gameObject.SetActive(true);
                rightBottom.gameObject.SetActive(true);
                leftBottom.gameObject.SetActive(true);
                twitterTwBtn.gameObject.SetActive(true);
                twitterJpBtn.gameObject.SetActive(true);

                LeanTween.alpha(levelType0.gameObject, 0, 2.5F).setEase(LeanTweenType.easeInCubic);
            }
            else
            {
                levelType0.gameObject.SetActive(true);
                levelType1.gameObject.SetActive(true);
                pLevelType0.gameObject.SetActive(true);
                pLevelType1.gameObject.SetActive(true);
                levelType0.sprite = whiteNumbersPool[0];
                levelType1.sprite = whiteNumbersPool[1];
                pLevelType0.sprite = numbersPool[0];
                pLevelType1.sprite = numbersPool[1];

                // The corner and Twitter buttons are hidden from level index 9 on, and
                // WinShowScorePanel keeps them hidden on that level's result.
                leftTop.gameObject.SetActive(false);
                rightTop.gameObject.SetActive(false);
                rightBottom.gameObject.SetActive(false);
                leftBottom.gameObject.SetActive(false);
                twitterTwBtn.gameObject.SetActive(false);
                twitterJpBtn.gameObject.SetActive(false);

                LeanTween.alpha(levelType0.gameObject, 0, 2.5F).setEase(LeanTweenType.easeInCubic);
                LeanTween.alpha(levelType1.gameObject, 0, 2.5F).setEase(LeanTweenType.easeInCubic);
            }
            // All the fades run for 2.5 s, so this callback on the icon tween also clears the
            // level digits.
            LeanTween.alpha(levelIcon.gameObject, 0, 2.5F).setEase(LeanTweenType.easeInCubic).setOnComplete(OnLevelInTweenComplete);
        }
        SetMoney(GameData.money);
    }

    public virtual void OnLevelInTweenComplete()
    {
        // levelType1 is hidden even when it was never shown; the cancels stop any tween still
        // attached to these objects.
        levelIcon.gameObject.SetActive(false);
        levelType0.gameObject.SetActive(false);
        levelType1.gameObject.SetActive(false);
        LeanTween.cancel(levelIcon.gameObject);
        LeanTween.cancel(levelType0.gameObject);
        LeanTween.cancel(levelType1.gameObject);
    }

    /// <summary>
    /// Hides all three counter slots, then writes the value's digits from slot 0: for 42, slots 0
    /// and 1 show 4 and 2 and slot 2 stays hidden. A value of four or more digits runs past the
    /// three slots.
    /// </summary>
    public virtual void SetLeft(int value)
    {
        var numberLenth = value.ToString().Length;
        leftSpriteRenderers[0].enabled = false;
        leftSpriteRenderers[1].enabled = false;
        leftSpriteRenderers[2].enabled = false;
        for (int index = 0; index < numberLenth; index++)
        {
            leftSpriteRenderers[index].sprite = numbersPool[(int.Parse(value.ToString().Substring(index, 1)))];
            leftSpriteRenderers[index].enabled = true;
        }
    }

    /// <summary>
    /// Adds value to the running total rather than replacing it, stores the total in
    /// GameData.currentScore, and redraws both the small row and the centred big row.
    /// </summary>
    public virtual void SetScore(int value)
    {
        totalScore += value;
        GameData.currentScore = totalScore;
        var numberLenth = totalScore.ToString().Length;
        var left = 0.0F;
        // Centres the big digits on x = 0: they are 0.28 apart, so for a three-digit total they
        // sit at -0.28, 0 and 0.28.
        left = left - 0.14F * (numberLenth - 1);
        for (int index = 0; index < 17; index++)
        {
            bigScoreSpriteRenderers[index].transform.localPosition = new Vector2(left, 0.8F);
            bigScoreSpriteRenderers[index].enabled = false;
            left += 0.28F;
        }
        // Writes slots 0 to length-1 of both rows, so a total of 125 puts 1, 2 and 5 in slots 0, 1
        // and 2.
        for (int index = numberLenth; index > 0; index--)
        {
            scoreSpriteRenderers[index - 1].sprite = numbersPool[(int.Parse(totalScore.ToString().Substring(index - 1, 1)))];
            scoreSpriteRenderers[index - 1].enabled = true;
            bigScoreSpriteRenderers[index - 1].sprite = bigNumbersPool[(int.Parse(totalScore.ToString().Substring(index - 1, 1)))];
            bigScoreSpriteRenderers[index - 1].enabled = true;
        }
    }

    /// <summary>
    /// Shows a rising popup of value at upPos: slot 0 gets big sprite 10, the digits follow from
    /// slot 1, and the group moves up one unit over 0.5 s before upNumTweenComplete hides it.
    /// </summary>
    public virtual void SetUpAni(int value, Vector2 upPos)
    {
        var numberLenth = value.ToString().Length;
        // x and y are written in two steps that each read the position again, so z is kept.
        Vector3 position = upNumObject.transform.position;
        position.x = upPos.x + 0.5F;
        upNumObject.transform.position = position;
        position = upNumObject.transform.position;
        position.y = upPos.y;
        upNumObject.transform.position = position;
        upNumUnit[0].sprite = bigNumbersPool[10];
        upNumUnit[0].enabled = true;
        for (int index = 0; index < numberLenth; index++)
        {
            upNumUnit[index + 1].sprite = bigNumbersPool[(int.Parse(value.ToString().Substring(index, 1)))];
            upNumUnit[index + 1].enabled = true;
        }
        LeanTween.moveY(upNumObject, upPos.y + 1, 0.5F).setEase(LeanTweenType.easeOutCubic).setOnComplete(upNumTweenComplete);
    }

    public virtual void upNumTweenComplete()
    {
        LeanTween.cancel(upNumObject);
        // Clears slots 0 to 4, which covers the prefix and up to four digits.
        for (int index = 0; index < 5; index++)
            upNumUnit[index].enabled = false;
    }

    /// <summary>
    /// Works like SetUpAni but with a two-sprite prefix chosen by sign: 0 gives big sprites 10 and
    /// 13, 1 gives 12 and 13, and any other sign writes no prefix. Digits start at slot 2, so the
    /// five slots cleared on completion hold up to three digits.
    /// </summary>
    public virtual void SetCoinUpAni(int sign, int value, Vector2 upPos)
    {
        var numberLenth = value.ToString().Length;
        Vector3 position = upCoinObject.transform.position;
        position.x = upPos.x + 0.5F;
        upCoinObject.transform.position = position;
        position = upCoinObject.transform.position;
        position.y = upPos.y;
        upCoinObject.transform.position = position;
        if (sign == 0)
        {
            upCoinUnit[0].sprite = bigNumbersPool[10];
            upCoinUnit[1].sprite = bigNumbersPool[13];
            upCoinUnit[0].enabled = true;
            upCoinUnit[1].enabled = true;
        }
        else if (sign == 1)
        {
            upCoinUnit[0].sprite = bigNumbersPool[12];
            upCoinUnit[1].sprite = bigNumbersPool[13];
            upCoinUnit[0].enabled = true;
            upCoinUnit[1].enabled = true;
        }
        for (int index = 0; index < numberLenth; index++)
        {
            upCoinUnit[index + 2].sprite = bigNumbersPool[(int.Parse(value.ToString().Substring(index, 1)))];
            upCoinUnit[index + 2].enabled = true;
        }
        LeanTween.moveY(upCoinObject, upPos.y + 1, 0.5F).setEase(LeanTweenType.easeOutCubic).setOnComplete(upCoinTweenComplete);
    }

    public virtual void upCoinTweenComplete()
    {
        LeanTween.cancel(upCoinObject);
        for (int index = 0; index < 5; index++)
            upCoinUnit[index].enabled = false;
    }

    /// <summary>
    /// Hides all 17 money slots, then writes the digits from left to right, so 308 shows 3, 0 and 8
    /// in slots 0 to 2.
    /// </summary>
    public virtual void SetMoney(int value)
    {
        var numberLenth = value.ToString().Length;
        for (int index = 0; index < 17; index++)
            moneySpriteRenderers[index].enabled = false;
        for (int index = numberLenth; index > 0; index--)
        {
            moneySpriteRenderers[index - 1].sprite = numbersPool[(int.Parse(value.ToString().Substring(index - 1, 1)))];
            moneySpriteRenderers[index - 1].enabled = true;
        }
    }

    public virtual void ShowScorePanel()
    {
        // The new-record marker appears only outside infinity mode and only when the total beats
        // the stored high score; this method does not save the score.
        if (!GameData.infinityMode && totalScore > GameData.highScore)
            newRecords.enabled = true;
        nextLevel.gameObject.SetActive(false);
        retry.gameObject.SetActive(true);
        // Slides the panel to y = 0 over 1 s; the later setEase call is the one in effect.
        LeanTween.moveY(scorePanel, 0, 1).setEase(LeanTweenType.easeInCubic).setEase(LeanTweenType.easeOutBounce);
    }

    public virtual void ShowClear()
    {
        winIcon.gameObject.SetActive(true);
        LeanTween.alpha(winIcon.gameObject, 0, 2.5F).setEase(LeanTweenType.easeInCubic).setOnComplete(OnClearTweenComplete);
        // Needs a SoundManager instance in the scene; effect 4 is played through it.
        SoundManager.instance.OnPlaySfx(4);
    }

    public virtual void OnClearTweenComplete()
    {
        // Only cancels the tween; winIcon stays active at the alpha it faded to.
        LeanTween.cancel(winIcon.gameObject);
    }

    public virtual void WinShowScorePanel()
    {
        if (!GameData.infinityMode && totalScore > GameData.highScore)
            newRecords.enabled = true;
        // closeBtn is disabled on every win result.
        closeBtn.enabled = false;
        // From level index 9 on, the panel shows the closing messages with retry and no next
        // level, and the new-record marker set above is turned off again.
        if (GameData.levelIndex >= 9)
        {
            seeYouAgain.gameObject.SetActive(true);
            aboutTeam.gameObject.SetActive(true);

            leftTop.gameObject.SetActive(false);
            rightTop.gameObject.SetActive(false);
            rightBottom.gameObject.SetActive(false);
            leftBottom.gameObject.SetActive(false);
            twitterTwBtn.gameObject.SetActive(false);
            twitterJpBtn.gameObject.SetActive(false);

            nextLevel.gameObject.SetActive(false);
            retry.gameObject.SetActive(true);

            newRecords.enabled = false;
        }
        else
        {
            leftTop.gameObject.SetActive(true);
            rightTop.gameObject.SetActive(true);
            rightBottom.gameObject.SetActive(true);
            leftBottom.gameObject.SetActive(true);
            twitterTwBtn.gameObject.SetActive(true);
            twitterJpBtn.gameObject.SetActive(true);
            nextLevel.gameObject.SetActive(true);
            retry.gameObject.SetActive(false);
        }
        LeanTween.moveY(scorePanel, 0, 1).setEase(LeanTweenType.easeInCubic).setEase(LeanTweenType.easeOutBounce);
    }

    public virtual void ClosePanel()
    {
        // Slides the panel up to y = 12 over 0.5 s.
        LeanTween.moveY(scorePanel, 12, 0.5F).setEase(LeanTweenType.easeInCubic);
    }

    /// <summary>
    /// Score total built by SetScore, including the initial score that Start adds.
    /// </summary>
    public virtual int TotalScore
    {
        get
        {
            return totalScore;
        }
    }

    public virtual void Main()
    {
    }
}
