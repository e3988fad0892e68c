/*
 * Owns the game and game-over canvases and their texts. PlayerController calls the Update methods
 * after each change to score, coins or bullets, and GameOver swaps which canvas is shown.
 */
using ZALVALIX;
using UnityEngine;
using UnityEngine.UI;

public class UI : Singleton<UI>
{
    public GameObject gameCavas;
    public GameObject gOCanvas;
    public Text scoreText;
    public Text gOScoreText;
    public Text bestScoreText;
    public Text coinText;
    public Text reviveCostText;
    public Text bulletText;

    public Button freeReviveBtn;
    public Button costReviveBtn;

    const string SCORE = "SCORE: ";
    const string BESTSCORE = "BEST SCORE: ";

    public void Pause(bool pause)
    {
        // A time scale of 0 also makes PlayerController.Death return early, because it skips at
        // near-zero time scale.
        Time.timeScale = pause ? 0 : 1;
    }

    public void Start()
    {
        reviveCostText.text = GameConfig.instance.game.reviveCost.ToString();
        UpdateScore();
        UpdateCoin();
    }

    public void UpdateBullet()
    {
        if (bulletText != null)
            bulletText.text = PlayerController.instance.Bullet.ToString();
    }

    public void UpdateButtonState()
    {
        freeReviveBtn.interactable = Monetization.isRewardVideoAvaiable;
        // The free revive follows ad availability; the paid one needs coin of at least reviveCost.
        costReviveBtn.interactable = PlayerController.instance.coin >= GameConfig.instance.game.reviveCost;
    }

    public void UpdateScore()
    {
        gOScoreText.text = SCORE + PlayerController.instance.score.ToString();
        scoreText.text = PlayerController.instance.score.ToString();
        // The best score is saved as soon as the running score passes it, not only at game over.
        if (PlayerController.instance.score > ZALVALIX.PlayerPrefs.GetInt("BestScore",0))
        {
            ZALVALIX.PlayerPrefs.SetInt("BestScore",PlayerController.instance.score);
        }
        bestScoreText.text = BESTSCORE + ZALVALIX.PlayerPrefs.GetInt("BestScore", 0).ToString();
    }

    public void UpdateCoin()
    {
        coinText.text = PlayerController.instance.coin.ToString();
    }

    public void GameOver(bool status)
    {
        // The two canvases are always opposite: true shows game over, false shows the game.
        gameCavas.SetActive(!status);
        gOCanvas.SetActive(status);
    }
}
