/*
 * Keeps the ship type and reads or sets the bullet power on PlayerController; while the state is
 * Playing, touching an EBull, Enemy or Stone costs one life through LifeManager.
 */
using UnityEngine;

public class Player : Singleton<Player>
{
    public int typeShip;

    public int GetPower()
    {
        return GetComponent<PlayerController>().levelBull;
    }

    public int GetTypeShip()
    {
        return typeShip;
    }

    public void SetShip(int type, int power)
    {
        typeShip = type;
        GetComponent<PlayerController>().levelBull = power;
    }

    /// <summary>
    /// Back in play with one life.
    /// </summary>
    public void Relife()
    {
        // Clearing isDie first lets a later loss of the last life end the game again.
        Singleton<LifeManager>.Instance.isDie = false;
        Singleton<LifeManager>.Instance.UpdateLife(1);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        if (c.GetComponent<EBull>() != null || c.GetComponent<Enemy>() != null || c.GetComponent<Stone>() != null)
            Singleton<LifeManager>.Instance.UpdateLife(Singleton<LifeManager>.Instance.life - 1);
    }
}
