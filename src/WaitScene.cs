/*
 * Loads the named scene at once through SceneManager, with no waiting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaitScene : Singleton<WaitScene>
{
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
