/*
 * Reserves a bench for one customer, tweens that customer to the bench's destination and then
 * seats them there to wait; benchIsFree only clears the reservation again.
 */
using UnityEngine;

public class Bench : MonoBehaviour {

	[Header("Manager")]
	public BenchManager benchManager;
	[Header("GameObject")]
	public GameObject customerDestinition;

	[Header("Other Variables")]
	public bool isFree;
	public float timeToReach;

	/// <summary>
	/// isFree is cleared before the walk starts, so the bench already counts as taken while the
	/// customer is still on the way. The flags, reparenting and waiting call all run in the tween's
	/// completion callback, after timeToReach seconds. The customer is then placed at the bench's
	/// own position, not at customerDestinition.
	/// </summary>
	public void sitCustomer(GameObject customer){
		isFree = false;
		customer.GetComponent<Customer> ().bench = this;
		LeanTween.move (customer, customerDestinition.transform.position, timeToReach).setOnComplete (()=>{
			customer.GetComponent<Customer>().isSeatedOnBench= true;
			customer.GetComponent<Customer>().isSeatedOnTable= false;
			customer.GetComponent<Customer>().isCustomerWaiting = true;
			customer.GetComponent<Canvas>().overrideSorting = false;
			customer.transform.SetParent (transform);
			// As the first child of the bench, the customer comes before any of the bench's other
			// children in sibling order.
			customer.transform.SetAsFirstSibling ();
			customer.transform.position = transform.position;
			customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer,GameConstants.sitFront); 
			customer.GetComponent<Customer>().customerStartedWaiting ();
		});
	}

	public void benchIsFree(){
		Debug.Log ("Yes");
		isFree = true;
	}
}
