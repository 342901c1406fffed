/*
 * Holds StoneObject entries in an untyped ArrayList that AddStone appends to.
 */
using System.Collections;

[System.Serializable]
public class GroupStone 
{
    public ArrayList arraySo;


    public GroupStone()
    {
        arraySo = new ArrayList();
      

    }
    public void AddStone(StoneObject stone)
    {
        arraySo.Add(stone);
    }
}
