/*
 * Shows customer progress in two labels: the entered count, which starts at "0", and the total
 * with a slash in front, so 3 of 10 reads "3" and "/10".
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerUI : MonoBehaviour {
    [Header("Managers")]
    public UiManager uiManager;

    [Header("Variables")]
    public int totalCustomers;
    public int customerEnter;

    [Header("UI Stuff")]
    public Text customerEnterText;
    public Text customerTotalText;

    void Start() {
        customerEnterText.text = "0";
    }

    public void setTotalcustomers(int customers) {
        customerTotalText.text = "/" + customers.ToString();
    }

    public void updateCustomer(int number) {
        // customerEnter counts the calls, while the label shows the number passed in.
        customerEnter = customerEnter + 1;
        customerEnterText.text = number.ToString();
    }
}
