using UnityEngine;

[System.Serializable]
public class Item //an item that can drop
{
    public GameObject obj; //the item's object

    public int randomWeight; //how often it drops, against the other items' weights
}
