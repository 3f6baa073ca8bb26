/*
 * Tracks the benches and seats an arriving customer on the first free one. A customer who finds no
 * free bench is told so through placementOnSeating(true).
 */
using UnityEngine;

public class BenchManager : MonoBehaviour
{
	[Header ("Managers")]
    public GameManager gameManager;
    public Bench[] bench;
    [Header("Other Variable")]
    public int benchIsFree;

    /// <summary>
    /// Scans in array order and stores the first free index in benchIsFree. When false is returned,
    /// benchIsFree keeps its old value.
    /// </summary>
    public bool isAnyBenchFree()
    {
        for(int i = 0; i < bench.Length; i++)
        {
            if(bench[i].isFree == true)
            {
                benchIsFree = i;
                return true;
            }
        }

        return false;
    }

    public void sitCustomerOnBench(GameObject customer, int number)
    {
       bench[number].sitCustomer(customer);
    }

    public void playerReachedOnBench(GameObject customer)
    {
        bool isSeated = false;
        for(int i = 0; i < bench.Length; i++)
        {
            if(bench[i].isFree)
            {
                bench[i].sitCustomer(customer);
                isSeated = true;
                break;
            }
        }

        if(!isSeated)
        {
            customer.GetComponent<Customer>().placementOnSeating(true);
        }
    }
}
