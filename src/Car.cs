/*
 * Drives a car in from carPositions[0] to carPositions[1], drops its chosen customers one at a
 * time, then drives it to carPositions[2] and hides it. When the car is hidden it is reset to the
 * start point and marked as no longer in use. loadCustomers fills customersOutFromCar before a
 * trip, and customerArrivedInCar empties it and sends the car away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Car : MonoBehaviour {

	[Header ("Managers")]
	public CarManager carManager;

	public Customer[] customersInCar;
	public List<Customer> customersOutFromCar;
	[Header ("Positions")]
	public Transform[] carPositions;
	[Header ("Other Variables")]
	public bool isCarInUse;
	public int timerToReachfirstNode;
	public float carReachTime;

	public List<Item> orderItemCar = new List<Item>();


	// Use this for initialization
	void Start () {
		
	}

	public void carIsComming () {

		gameObject.SetActive (true);
		LeanTween.move (gameObject, carPositions [1].position, carReachTime).setOnComplete (() => {
			// The coroutine starts only after the car has stopped, so no customer leaves while the
			// car is still moving.
			StartCoroutine (customersOut());
		});
	}

	IEnumerator customersOut(){
		for (int i = 0; i < customersOutFromCar.Count; i++) {
			customersOutFromCar [i].timeToReachOnFirstNode = timerToReachfirstNode;
			customersOutFromCar [i].customerArriveAtResturent (orderItemCar);
			// With integer arguments the upper bound is excluded, so the gap between customers is
			// 1 or 2 seconds.
			yield return new WaitForSeconds (Random.Range (1, 3));
		}


	}


	public void goBackCar(){
		LeanTween.move (gameObject, carPositions [2].position, carReachTime).setOnComplete (() => {
			gameObject.SetActive(false);
			// The car jumps back to the start point while it is hidden, so the next carIsComming
			// begins from there.
			transform.position = carPositions [0].position;
			isCarInUse = false;
		});
	}

	public void customerArrivedInCar(){
		customersOutFromCar.Clear ();
		goBackCar ();
	}

	public void loadCustomers(){
		
		// The integer range gives 0 to 3, so customersInCar needs at least four entries. Repeated
		// calls can add the same customer more than once.
		int randomCustomerNumber = Random.Range (0, 4);
		Debug.Log ("Random Number of Car customer is "+randomCustomerNumber);
		customersOutFromCar.Add(customersInCar[randomCustomerNumber]);

	}
		

	public void setTimeOfCustomer(int timeOfCustomer){
		
		// This sets the time on every customer in the car, not only on the ones chosen to get out.
		for (int i = 0; i < customersInCar.Length; i++) {
			customersInCar [i].time = timeOfCustomer;
		}
	}
}
