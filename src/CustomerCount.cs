/*
 * Singleton that writes customer numbers into two Text labels: the total as a plain number, and
 * the current count with a slash after it, so 3 becomes "3/".
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerCount : MonoBehaviour {

    public static CustomerCount _instance;

    public Text totalCustomer;
    public Text customerCount;

    private void Awake() {
        if (_instance == null) {
            _instance = this;
        }
    }

    public void assignTotalCustomer(int totalCutomerFromGameManager)
    {
        totalCustomer.text = totalCutomerFromGameManager.ToString();
    }

    public void assignCustomerCount(int customerCounter)
    {
        customerCount.text = customerCounter.ToString() + "/";
    }

    void Start() {

    }

    void Update() {

    }
}
