/*
 * Shows the life count on its TextMesh and times the current wave in whole seconds; losing the
 * last life hides the player and sets GameOver, or in a match sets Die and passes the wave and
 * time to GameManager.CheckWinLoseThis.
 */
using UnityEngine;

/// <summary>
/// The player's lives; the last one lost ends the game, or this side of a match.
/// </summary>
public class LifeManager : Singleton<LifeManager>
{
    public int life = 3;
    public bool isDie;
    int wave;
    float timeInWave;

    void Update()
    {
        int w = SingletonGame<LevelManager>.Instance.GetWave();
        if (w != wave)
        {
            wave = w;
            timeInWave = 0;
        }
        timeInWave += Time.deltaTime;
    }

    public void UpdateLife(int life)
    {
        this.life = life;
        GetComponent<TextMesh>().text = life + "";
        // isDie lets the death run only once; a hit at zero or below returns here until
        // Player.Relife clears it.
        if (life > 0 || isDie)
            return;
        isDie = true;
        GameManager game = Singleton<GameManager>.Instance;
        game.player.SetActive(false);
        if (game.multiPlayer)
        {
            GameManager.state = GameManager.State.Die;
            game.CheckWinLoseThis(SingletonGame<LevelManager>.Instance.GetWave(), getTimeInWave());
        }
        else
            GameManager.state = GameManager.State.GameOver;
    }

    public int getTimeInWave()
    {
        return (int)timeInWave;
    }
}
