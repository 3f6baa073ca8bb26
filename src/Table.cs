/*
 * Seats arriving customers on a table's chairs, and keeps isFree true while any chair is still
 * free.
 */
using UnityEngine;
/// <summary>
/// Data Holder for Table.
/// </summary>
public class Table : MonoBehaviour
{
    [Header("Manager")]
    public TableManager tableManager;
    public Chair[] chair;
    [Header("Other Variables")]
    public bool isFree;

    /// <summary>
    /// Sets isFree to true if at least one chair is free; if every chair is taken, or there are no
    /// chairs, it becomes false.
    /// </summary>
    public void chairOccupy()
    {
        bool isAnyChairFree = false;
        for (int i = 0; i < chair.Length; i++)
        {
            if (chair[i].isFree == true)
            {
                isFree = true;
                isAnyChairFree = true;
            }
        }
        if (isAnyChairFree == false)
        {
            isFree = false;
        }
        else
        {
            isFree = true;
        }
    }

    public void playerReachedOnTable(GameObject customer) {
        for (int i = 0; i < chair.Length; i++)
        {
            if (chair[i].isFree == true)
            {
                chair[i].sitCustomer(customer);
                return;
            }
        }
        // This line runs only when no chair is free, and the customer's placementOnSeating is then
        // called with true.
        customer.GetComponent<Customer>().placementOnSeating(true);
    }

 }
