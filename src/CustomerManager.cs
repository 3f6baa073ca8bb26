/*
 * Sits between the customers and GameManager. Seat and table queries and reward or leave reports
 * are passed on to GameManager, while new orders go to the first customer not yet in the
 * restaurant.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomerManager : MonoBehaviour
{
    [Header ("Managers")]
    public GameManager gameManager;
    public Customer[] customer;
	
	
    public bool isAnyTebleFree() {
        return gameManager.anyTableFree();
    }

    public bool isAnyBenchFree()
    {
        return gameManager.anyBenchFree();
    }

    public int whichTableIsFree() {
        return gameManager.whichTableIsFree();
    }

    public void playerReachedOnTable(int tableNumber , GameObject customer)
    {
        gameManager.playerReachedOnTable(tableNumber, customer);
    }

    public void playerReachedOnBench(GameObject customer)
    {
         gameManager.playerReachedOnBench(customer);
    }

    /// <summary>
    /// Only the first bench-seated customer in array order is moved to a table per call.
    /// </summary>
    public void sendCustomerIfSeatedOnBench()
    {
        for(int i = 0; i < customer.Length; i++)
        {
            if(customer[i].isSeatedOnBench)
            {
                customer[i].sendCustomerToTableFromBench();
                break;
            }
        }
    }

    /// <summary>
    /// Reached through GameManager from CarManager.sendCar, so the car loads customers before it is
    /// marked in use.
    /// </summary>
    public void loadCustomerForSendCar(Car car)
    {
        car.loadCustomers();
        car.carIsComming();
    }

    /// <summary>
    /// If every customer is already in the restaurant, the order is given to no one.
    /// </summary>
    public void sendAvailabeCustomer(List<Item> orderList)
    {
        for(int i = 0; i < customer.Length; i++)
        {
            if(customer[i].isInResturent == false)
            {
                customer[i].customerArriveAtResturent(orderList);
                break;
            }
        }
    }

    public void giveRewardToCustomer(float reward)
    {
        gameManager.giveRewardToCustomer(reward);
    }

    public void customerTimeOutAndLeave()
    {
        gameManager.customerTimeOutAndLeave();
    }

    /// <summary>
    /// Sets the same time on each customer; GameManager.Start passes in the level's stored customer
    /// time.
    /// </summary>
    public void setTimeOfCustomer(int timeOfCustomer)
    {
        for(int i = 0; i < customer.Length; i++)
        {
            customer[i].time = timeOfCustomer;
        }
    }
}
