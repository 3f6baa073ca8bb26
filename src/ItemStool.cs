/*
 * Holds items on a row of slots. sendItemOnStool puts an item into the first free slot and links
 * the item's fields back to this stool. doStoolFree destroys the item in a given slot and reports
 * to the machine. isStoolFree gates placement and is recomputed at the end of every
 * sendItemOnStool call.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemStool : MonoBehaviour,IPointerClickHandler {
    [Header("Managers")]
    public Machines machine;
    [Header("Game Object")]
    public GameObject[] itemOnStool;
    public GameObject[] positions;
    public GameObject chair;
    [Header("Other Variables")]
    public bool isStoolFree;
    public bool[] positionFree;
    public void OnPointerClick(PointerEventData eventData) {
        if (!isStoolFree) {
        }
    }
    public void sendItemOnStool(GameObject item , float scale) {
        if (isStoolFree) {
            for (int i = 0; i < positionFree.Length ; i++) {
                if (positionFree[i]) {
                    positionFree[i] = false;
                    SoundManager._instance.sparcklesSound(1);
                    itemOnStool[i] = item;
                    itemOnStool[i].transform.position = positions[i].transform.position;
                    // The slot index, slot position and stool are stored on the item, so a
                    // released item tweens back to this slot and records which slot it holds.
                    itemOnStool[i].GetComponent<Item>().stoolPositionNumber = i;
                    itemOnStool[i].GetComponent<Item>().originalPosition = positions[i];
                    itemOnStool[i].GetComponent<Item>().stool = this.gameObject;
                    itemOnStool[i].GetComponent<Item>().isMoveAble = true;
                    itemOnStool[i].GetComponent<Item>().oldParent = this.gameObject;
                    itemOnStool[i].transform.SetParent(transform);
                    itemOnStool[i].transform.localScale = new Vector3(scale, scale, scale);
                    itemOnStool[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,1f);
                    itemOnStool[i].GetComponent<Animation>().Play();
                    // A stored 0, or a missing key, means this tutorial step has not run yet.
                    // Writing 1 makes it run once only.
                    if (PlayerPrefs.GetInt("TutorialOfShopingRun2" , 0) == 0) {
                        machine.orderBar.SetActive(false);
                        PlayerPrefs.SetInt("TutorialOfShopingRun2" , 1);
                        Tutorial.instance.typeWordOnDialogueOfCharacter(machine.machineManager.gameManager.textToType[2],0,false);
                        Tutorial.instance.draggingHand(itemOnStool[i] , chair);
                    }
                    // With two free slots, this false is undone by the loop below, which finds
                    // slot 1 still free. Filling the last free slot leaves isStoolFree false.
                    isStoolFree = false;
                    break;
                }
            }
        }
        for (int i = 0; i < positionFree.Length ; i++) {
            if (positionFree[i]) {
                isStoolFree = true;
            }
        }
    }
    public void doStoolFree(int itemNumber) {
        if (itemOnStool[itemNumber] != null) {
            Debug.Log("Deleted.......................................");
            Destroy(itemOnStool[itemNumber]);
            positionFree[itemNumber] = true;
        }
        // This runs even when the slot was already empty, so the machine is told the stool is free
        // either way.
        isStoolFree = true;
        machine.stoolIsFree(true);
    }
}
