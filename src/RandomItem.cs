using UnityEngine;

public class RandomItem : MonoBehaviour
{
    public Item[] items; //array of items that can drop (written in the inspector)

    private int[] item_selection_pool; //pool of items, size is random weights to easier look up and initialize
    private int pool_total; //total of all weight values

    public Item bossDrop; //the definiaed boss drop (written in the inspector)


    // Start is called before the first frame update
    void Start()
    {
        BuildPool(); //grabs the random pool
    }

    //builds the pool for the random rates
    void BuildPool()
    {
        foreach (Item item in items) //goes throug every item in the array
        {
            // pool_total is never reset, so BuildPool must run only once per instance.
            pool_total += item.randomWeight; //adds all the ransom values to the total really all this works off the total value
        }
        item_selection_pool = new int[pool_total]; //makes the pool that long
        int selectionPoolIndex = 0; //initialize first pool index
        for (int i = 0; i < items.Length; i++) //goes through all the items
        {
            for (int j = 0; j < items[i].randomWeight; j++) //goes through the number of times the random weight says
            {
                item_selection_pool[selectionPoolIndex] = i; //gives that selectionpool spot an item of i value
                selectionPoolIndex++; //moves selection pool index along
            }
        }
    }


    public GameObject GetRandomItem()
    {
        // The int Range excludes the max, so the index runs from 0 to pool_total - 1.
        return items[item_selection_pool[Random.Range(0, pool_total)]].obj; //this should return a random item based on the item_selection_pool through 'rng'
    }


    public GameObject BossDrop() //boss drop
    {
        return bossDrop.obj;
    }
}
