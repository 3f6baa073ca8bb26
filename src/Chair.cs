/*
 * Runs one table seat through a full order. sitCustomer walks a customer to the chair and seats
 * them. A coroutine then waits, pops up the order box and fills its slots from the customer's
 * order list. The seat is also registered with the TableManager so that tapped items can reach it.
 * Served items hide their slot, and checkIfAllItemsGot finishes the order once every slot is
 * hidden. Empty slots are tagged "Garbage" so that they never match a real item name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Chair : MonoBehaviour {

	[Header ("Manager")]
	public Table table;

	[Header ("GameObject")]
	public GameObject customerDestinition;
	public GameObject tableChairPosition;
	public GameObject orderBox;
	public GameObject patienceBar; 
	public GameObject orderBoxItem;
	public GameObject customerOnChair;


	public GameObject coinsForAnimation;
	public Transform[] coinsPositions;

	[Header ("Other Variables")]
	public bool isFree;
	public float wait;
	public int readNumber;
	public int sitNumber;
	public int walkNumberForChair;
	public int upNumberForWalkCar;
	public int upNumberForWalkNonCar;
	public int chairDirection;
	public bool isGotFood;


	/// <summary>
	/// The customer walks for wait seconds with walkNumberForChair. The second 0.2-second tween
	/// targets the same point, so it only holds the chairDirection pose briefly before seating. The
	/// first-time tutorial runs once, guarded by a PlayerPrefs flag that is set to 1 right away.
	/// </summary>
	public void sitCustomer(GameObject customer){
		isFree = false;
		table.chairOccupy ();
		customerOnChair = customer;
		customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer, walkNumberForChair);
		LeanTween.move (customer, tableChairPosition.transform.position, wait).setOnComplete(()=>{
			customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer, chairDirection);
			LeanTween.move (customer, tableChairPosition.transform.position, 0.2f).setOnComplete (()=>{
				if(PlayerPrefs.GetInt("TutorialOfShopingRun",0)==0){
					PlayerPrefs.SetInt("TutorialOfShopingRun",1);
					Tutorial.instance.typeWordOnDialogueOfCharacter(table.tableManager.gameManager.textToType[0],0,true);
					Tutorial.instance.MoveHandOnPositionAndClick(table.tableManager.gameManager.machineManager.machine[6].gameObject);

				}
				customer.GetComponent<Customer>().chair= this;
				customer.GetComponent<Customer>().isSeatedOnTable= true;
				customer.GetComponent<Customer>().isSeatedOnBench= false;
				customer.GetComponent<Customer>().isCustomerWaiting = true;
				customer.GetComponent<Canvas>().overrideSorting = false;
				customer.transform.SetParent (transform);
				customer.transform.SetAsFirstSibling ();
				// The customer is snapped to customerDestinition after tweening to
				// tableChairPosition, so the two points can differ.
				customer.transform.position = customerDestinition.transform.position;

				customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer,readNumber); 
				StartCoroutine(doThinkingAndshowOrder(customer));
			});
		});
	}

	/// <summary>
	/// The value goes straight into Image.fillAmount, which Unity clamps to the range 0 to 1.
	/// </summary>
	public void patienceBarRatio(float time){
		patienceBar.GetComponent<UnityEngine.UI.Image>().fillAmount = time;
	}

	public void chairIsFree(){
	
		isFree = true;
		// The slot names are reset at once, before the close animation ends, so items tapped
		// during the animation cannot match this chair.
		changeOrderITemName ();
		table.chairOccupy ();
		closeOrderBox ();
	}

	IEnumerator doThinkingAndshowOrder(GameObject customer){
		// The integer range gives 2, 3 or 4 seconds of thinking before the order appears.
		float randomWait = Random.Range (2, 5);
		yield return new WaitForSeconds (randomWait);
		customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer, sitNumber);
		orderBox.SetActive (true);
		SoundManager._instance.popDownSound (1.0f);
		// The box grows to 1.1 and shrinks back over 0.6 seconds. The chair joins the serving list
		// and the slots are filled only at the end of that animation.
		LeanTween.scale (orderBox, new Vector3 (1.1f, 1.1f, 1.1f), 0.3f).setOnComplete (() => {
			LeanTween.scale (orderBox, Vector3.one, 0.3f).setOnComplete (() => {
					int customerOrderImagesListCount = customer.GetComponent<Customer>().orderListCustomer.Count;
					orderBoxItem.SetActive(true);
					table.tableManager.addChairOrderItemInList(this);
				// The customer's order fills slots 0 to count-1. The order box needs at least as
				// many children as there are items in the order.
				for(int i =0;i<customerOrderImagesListCount;i++){
					orderBoxItem.transform.GetChild (i).gameObject.SetActive (true);
					orderBoxItem.transform.GetChild (i).GetComponent<UnityEngine.UI.Image>().sprite = customer.GetComponent<Customer>().orderListCustomer[i].GetComponent<Item>().imagesToChange[1];
					orderBoxItem.transform.GetChild (i).GetComponent<Item> ().nameOfItem = customer.GetComponent<Customer>().orderListCustomer[i].GetComponent<Item>().nameOfItem;
				}
			});
		});
		// These two lines run right after the tweens start, so the patience timer begins about 0.6
		// seconds before the ordered items show.
		patienceBar.transform.parent.gameObject.SetActive (true);
		customer.GetComponent<Customer>().customerStartedWaiting ();

	}
		

	/// <summary>
	/// The first slot whose name matches the item is renamed "Garbage" and hidden. The break makes
	/// sure one item fills only one slot. If nothing matches, the item is not served, but the
	/// completion check still runs.
	/// </summary>
	public void gotFood(GameObject item){
		
		for (int i = 0; i < orderBoxItem.transform.childCount; i++) {
			if (orderBoxItem.transform.GetChild (i).GetComponent<Item> ().nameOfItem.Equals (item.GetComponent<Item> ().nameOfItem)) {
				Tutorial.instance.offTutorial ();
				isGotFood = true;
				SoundManager._instance.itemThrowSound (1.0f);
				orderBoxItem.transform.GetChild (i).GetComponent<Item> ().nameOfItem = "Garbage";
				orderBoxItem.transform.GetChild (i).gameObject.SetActive (false);
				item.GetComponent<Item> ().itemsGot ();
				BitBenderGames.MobileTouchCamera.Instance.setDragMode (false);
				break;
			}
		}
		checkIfAllItemsGot ();
	}

	/// <summary>
	/// OrderNumber is the child index that TableManager already tagged "Garbage" when it matched
	/// the item, so no name check is repeated here.
	/// </summary>
	public void gotFoodAgain(GameObject item,int OrderNumber){
		isGotFood = true;
		SoundManager._instance.itemThrowSound (1.0f);
		orderBoxItem.transform.GetChild (OrderNumber).gameObject.SetActive (false);
		item.GetComponent<Item> ().itemsGot ();
		BitBenderGames.MobileTouchCamera.Instance.setDragMode (false);
		checkIfAllItemsGot ();
	}

	public void checkIfAllItemsGot(){
		bool gotAll = true;
		for (int i = 0; i < orderBoxItem.transform.childCount; i++) {
			// The order counts as complete only when every slot is inactive and at least one item
			// has been served. For example, with a two-item order and one item served, slot 1 is
			// still active, so the check fails.
			if(orderBoxItem.transform.GetChild(i).gameObject.activeSelf || !(isGotFood)){
				gotAll = false;
				break;
			}
		}
		if (gotAll) {
			// The flag is reset and the chair is removed from the serving list before the customer
			// is told, so a later tap cannot target this finished order.
			isGotFood = false;
			table.tableManager.removechairFromListOfChairs (this);
			closeOrderBox ();

			if (customerOnChair != null) {
				
				customerOnChair.GetComponent<Customer> ().customerHasEatenAll ();
			}
		}
	}

	public void closeOrderBox(){
		SoundManager._instance.popDownSound (1.0f);
		LeanTween.scale (orderBox, new Vector3 (1.1f, 1.1f, 1.1f), 0.3f).setOnComplete (() => {
			LeanTween.scale (orderBox, Vector3.one, 0.3f).setOnComplete (() => {
				orderBox.SetActive (false);
				orderBoxItem.SetActive (false);
				patienceBar.transform.parent.gameObject.SetActive(false);
				// Hiding the box also resets every slot name, so stale names cannot match later
				// items.
				changeOrderITemName ();
				
			});
		});
	}


	/// <summary>
	/// The coin object starts at the chair and hops through coinsPositions one second apart. The
	/// whole animation therefore lasts coinsPositions.Length seconds before it is hidden.
	/// </summary>
	IEnumerator playCoinsAnimation(){
		SoundManager._instance.coinsAddSound (1.0f);
		coinsForAnimation.transform.position = transform.position;
		coinsForAnimation.SetActive (true);
		for (int i = 0; i < coinsPositions.Length; i++) {
			LeanTween.move (coinsForAnimation, coinsPositions [i].position, 1.0f);
			yield return new WaitForSeconds (1.0f);
		}

		coinsForAnimation.SetActive (false);
	}

	public void playPArticles(){
		StartCoroutine (playCoinsAnimation ());
	}

	/// <summary>
	/// Every slot is renamed "Garbage" and hidden, which leaves the order box empty and unmatched.
	/// </summary>
	public	void changeOrderITemName(){
		
		for (int i = 0; i < orderBoxItem.transform.childCount; i++) {
			orderBoxItem.transform.GetChild (i).GetComponent<Item> ().nameOfItem = "Garbage";
			orderBoxItem.transform.GetChild (i).gameObject.SetActive (false);
		}


	}
		
}
