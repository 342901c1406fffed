using UnityEngine;

/// <summary>
/// The level's score, on the object tagged "Score".
/// </summary>
public class Score : Singleton<Score>
{
    public int score;

    public void AddPoint(int point)
    {
        score += point;
        GetComponent<TextMesh>().text = score + "";
    }
}
