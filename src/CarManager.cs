/*
 * Hands orders to cars. isCarAvailab finds the first car not in use and stores its index, and
 * sendCar then uses that index, so isCarAvailab must be called first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager : MonoBehaviour {
    [Header ("Managers")]
    public GameManager gameManager;
    public Car[] car;
    [Header("Other Variables")]
    public int availableCarNumber;

	// Use this for initialization
	void Start () {
	
	}
    
    
    public void sendCar(List<Item> orderList)
    {
        // Loads customers and starts the car's arrival before marking it in use. The car keeps the
        // same List instance passed in, not a copy.
        gameManager.loadCustomerForSendCar(car[availableCarNumber]);
        car[availableCarNumber].isCarInUse = true;
        car[availableCarNumber].orderItemCar.Clear();
        car[availableCarNumber].orderItemCar = orderList;
    }


    public bool isCarAvailab()
    {
        for(int i = 0; i < car.Length; i++)
        {
            if(car[i].isCarInUse == false)
            {
                availableCarNumber = i;
                return true;
            }
        }

        return false;
    }

    public void setTimeOfCustomer(int timeOfCustomer)
    {
        for(int i = 0; i < car.Length; i++)
        {
            car[i].setTimeOfCustomer(timeOfCustomer);
        }
    }
}
