/*
 * Builds random customer orders from the items that are not locked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour {
    [Header ("Manager")]
    public Item[] items;
    public List<Item> itemsCollection = new List<Item>();
    public GameManager gameManager;
	// Use this for initialization
	void Start () {
	
	}

    public List<Item> prepareOrder()
    {
        // The unlocked pool is rebuilt on each call. nameOfItem is overwritten with the item's
        // array index as text, such as "3".
        itemsCollection.Clear();
        List<Item> finalOrder = new List<Item>();
        
            for (int j = 0; j < items.Length; j++)
            {
                items[j].nameOfItem = j.ToString();
                if (!items[j].isLocked)
                    itemsCollection.Add(items[j]);
            }
        

        if (gameManager.levelNumber != 1)
        {
            // Range(1, 3) yields 1 or 2 items, picked with repeats allowed; the pool needs at
            // least one unlocked item.
            int numberOfOrder = UnityEngine.Random.Range(1, 3);
            for (int i = 0; i < numberOfOrder; i++)
            {
                finalOrder.Add(itemsCollection[UnityEngine.Random.Range(0, itemsCollection.Count)]);
            }

            return finalOrder;
        }
        else
        {
            // Level 1 always orders the first unlocked item.
            finalOrder.Add(itemsCollection[0]);
            return finalOrder;
        }
    }
}
