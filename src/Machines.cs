using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of every station. A tap opens its order bar and closes the others; a tap on an open one
/// closes it. A locked station's Image has raycastTarget off until UnlokingItem turns it on.
/// </summary>
public abstract class Machines : MonoBehaviour, IPointerClickHandler
{
    [Header("Managers")]
    public MachineManager machineManager;
    public Item[] items;

    [Header("GameObjects")]
    public GameObject orderBar;
    public GameObject smallOrderBox;
    public GameObject[] smallOrderBoxItems;
    public GameObject[] itemInMachine;
    public GameObject stool;
    public Animator[] animators;

    [Header("Other Variables")]
    public bool toggle;
    public bool isWorking;
    public bool[] itemsInMachineStatus;
    public float scaleOfItem;

    public abstract void startAnimation(GameObject item);

    public abstract void stoolIsFree(bool isFree);

    public void OnPointerClick(PointerEventData eventData)
    {
        if (toggle)
        {
            doOfDialogue();
            toggle = false;
            return;
        }
        orderBar.SetActive(true);
        orderBar.transform.GetChild(0).gameObject.SetActive(true);
        toggle = true;
        machineManager.orderBoxOpenDoOffOtherOpenOderBox(System.Array.IndexOf(machineManager.machine, this));
    }

    public void doOfDialogue()
    {
        orderBar.SetActive(false);
    }
}
