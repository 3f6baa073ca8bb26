using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Data holder on gameobjects of Stations.
/// </summary>
public class PopCorn : Machines
{
    // Use this for initialization
    void Start()
    {
       
    }
    /// <summary>
    /// this function is use by item to start the animation of the station and to close the interation with the station 
    /// </summary>
    public override void startAnimation(GameObject item)
    {
        //checks whether the station is in cooking mode or not if not then proceed further else destroy the item(food item)
        if (isWorking == false)
        {
            // Slots whose flag is true are free; the item takes the first free one.
            for (int i = 0; i < itemsInMachineStatus.Length; i++)
            {
                if (itemsInMachineStatus[i])
                {
                    //Reset gameObject visibilty 
                    item.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    // The item is forced to full opacity and a 40 by 40 size, because the arrival
                    // callback later hides it.
                    item.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);

                    //Bool to false after use
                    itemsInMachineStatus[i] = false;

                    //Plays sound
                    SoundManager._instance.itemPlacedSound(1);

                    //save gameObject to the array
                    itemInMachine[i] = item;
                    // The slot index is stored on the item so that stoolIsFree can clear the right
                    // slot and icon later.
                    itemInMachine[i].GetComponent<Item>().machinePositionNumber = i;

                    //Enable animator
                    for (int j = 0; j < animators.Length; j++)
                        animators[j].enabled = true;

                    //Move gameobject (food item) to its final position
                    LeanTween.move(item, this.transform.position, 0.3f).setOnComplete(delegate ()
                    {
                        //change visibility after reach
                        item.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

                        //enbale small order window 
                        smallOrderBox.SetActive(true);

                        // The slot icon is shown only after the move (0.3 s) and both scale steps
                        // (0.2 s each), about 0.7 s after placement.
                        LeanTween.scale(smallOrderBox, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(delegate ()
                        {
                            //Scale down transition
                            LeanTween.scale(smallOrderBox, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete(delegate ()
                            {
                                // dynamically change the small image 
                                smallOrderBoxItems[i].GetComponent<Image>().sprite = itemInMachine[i].GetComponent<Image>().sprite;
                                smallOrderBoxItems[i].GetComponent<Image>().SetNativeSize();
                                smallOrderBoxItems[i].gameObject.SetActive(true);
                            });
                        });
                    });

                    //change bool
                    isWorking = true;
                    StartCoroutine(makingStart(itemInMachine[i], i));
                    // The tween callbacks capture i, so this break must stay here; without it the
                    // loop would advance i before those callbacks run.
                    break;
                }
            }
        }
        else
        {
            // While every slot is busy, any item that is dropped here is thrown away.
            Destroy(item);
        }
        // isWorking stays true only if no slot is free, so the machine then refuses items until a
        // cook finishes.
        for (int i = 0; i < itemsInMachineStatus.Length; i++)
        {
            if (itemsInMachineStatus[i] == true)
            {
                isWorking = false;
            }
        }

        // Once the machine is full, the order bar plays a pop and closes, and toggle is cleared.
        if (isWorking)
        {
            SoundManager._instance.popUpSound(1);
            LeanTween.scale(orderBar, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(delegate ()
            {
                LeanTween.scale(orderBar, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete(delegate ()
                {
                    orderBar.transform.GetChild(0).gameObject.SetActive(false);
                    orderBar.SetActive(false);
                });
            });
            toggle = false;
        }
    }

    /// <summary>
    /// Cooks the item and sends it to the stool when it is free.
    /// </summary>
    /// <returns>IEnumerator.</returns>
    IEnumerator makingStart(GameObject item, int itemNumber)
    {

        // Every item cooks for a fixed 5 seconds, whatever it is.
        yield return new WaitForSeconds(5);
        //Disable animator for animated food ite, unless another item is still cooking
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].enabled = System.Array.Exists(itemInMachine, other => other != null && other != item && !other.GetComponent<Item>().isCooked);
            // Disabling an animator keeps its last animated scale, so the scale is reset to one.
            animators[i].transform.localScale = Vector3.one;
        }
        item.GetComponent<Item>().isCooked = true;
        // If the stool is busy, the cooked item stays in its slot with isCooked set and waits for
        // stoolIsFree.
        if (stool.GetComponent<ItemStool>().isStoolFree == true)
        {
            itemsInMachineStatus[itemNumber] = true;
            smallOrderBoxItems[itemNumber].gameObject.SetActive(false);
            stool.GetComponent<ItemStool>().sendItemOnStool(item, scaleOfItem);
            itemInMachine[itemNumber] = null;
        }
        // This always clears isWorking, so a finished cook reopens the machine even when its item
        // is still waiting.
        smallORderBoxEnableDisAble();
    }

    public override void stoolIsFree(bool isFree)
    {

        if (stool.GetComponent<ItemStool>().isStoolFree == true)
        {
            for (int i = 0; i < itemInMachine.Length; i++)
            {
                // Only cooked items are sent, one per call, because the stool holds a single item.
                if (itemInMachine[i] != null && itemInMachine[i].GetComponent<Item>().isCooked == true)
                {
                    itemsInMachineStatus[itemInMachine[i].GetComponent<Item>().machinePositionNumber] = true;
                    smallOrderBoxItems[itemInMachine[i].GetComponent<Item>().machinePositionNumber].gameObject.SetActive(false);
                    stool.GetComponent<ItemStool>().sendItemOnStool(itemInMachine[i], scaleOfItem);
                    itemInMachine[i] = null;
                    smallORderBoxEnableDisAble();
                    break;
                }
            }
        }
    }

    public void smallORderBoxEnableDisAble()
    {
        bool isAnyIconShown = false;
        isWorking = false;
        for (int i = 0; i < smallOrderBoxItems.Length; i++)
        {
            // The box hides only when no slot icon is still showing.
            if (smallOrderBoxItems[i].activeSelf)
            {
                isAnyIconShown = true;
                break;
            }
        }
        if (isAnyIconShown == false)
        {
            LeanTween.scale(smallOrderBox, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(delegate ()
            {
                LeanTween.scale(smallOrderBox, new Vector3(1f, 1f, 1f), 0.2f).setOnComplete(delegate ()
                {
                    smallOrderBox.SetActive(false);
                });
            });
        }
    }




}
