/*
 * Checks the tables for a free one and forwards arriving customers to the right table. It also
 * keeps the list of chairs whose orders are showing. A tapped item is matched against that list to
 * pick the order slot it flies to, and it is passed to the trash when no slot wants it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableManager : MonoBehaviour {

	[Header("Managers")]
	public GameManager gameManager;


	public Table[] table;
	public int tableIsFree;
	public List<Chair> chairsListForOrderItems = new List<Chair>();

	public void assignTable(){
		

	}
		
	/// <summary>
	/// As a side effect, this stores the index of the first free table in tableIsFree. Callers read
	/// that field after a true result, and it is left unchanged when false is returned.
	/// </summary>
	public bool isAnyTableFree(){
		for (int i = 0; i < table.Length; i++) {
			if (table [i].isFree) {
				tableIsFree = i;
				return true;
			}
		}
		return false;
	}

	public void playerReachedOnTable(int tableNumber, GameObject customer){
		table [tableNumber].playerReachedOnTable (customer);
	}

	public void addChairOrderItemInList(Chair chair){
		chairsListForOrderItems.Add (chair);
	}

	public void removechairFromListOfChairs(Chair chair){
		chairsListForOrderItems.Remove (chair);
	}

	public void tapOnItemForServing(GameObject item){
		Debug.Log ("Tap on Item");
		// Chairs are searched in the order their order boxes appeared, and slots in child order.
		// The earliest matching open slot wins.
		for (int i = 0; i < chairsListForOrderItems.Count; i++) {
			for (int j = 0; j < chairsListForOrderItems [i].orderBoxItem.transform.childCount; j++) {
				if (item.GetComponent<Item> ().nameOfItem.Equals (chairsListForOrderItems [i].orderBoxItem.transform.GetChild (j).GetComponent<Item> ().nameOfItem)) {
					// The slot is tagged "Garbage" before the item flies, so a second tap of the
					// same item during the 0.3-second move goes to another slot instead.
					chairsListForOrderItems [i].orderBoxItem.transform.GetChild (j).GetComponent<Item> ().nameOfItem = "Garbage";
					moveItemToOrderList (chairsListForOrderItems [i], item, j);
					return;
				}
			}
		}
		gameManager.trashItem (item);
	}

	void moveItemToOrderList(Chair chair, GameObject item, int itemNumber){
		// Chair.gotFoodAgain runs only once the item has reached the slot's position.
		LeanTween.move (item,chair.orderBoxItem.transform.GetChild(itemNumber).position,0.3f).setOnComplete (()=>{
			chair.gotFoodAgain(item,itemNumber);
		});
	}

}
