/*
 * Shows a food or drink item as a UI image that reacts to pointer events. Clicking an uncooked
 * item clones it and gives the clone to machine.startAnimation. Clicking a cooked item passes it
 * to gameManager.tapOnItemForServe and disables its collider. The drag and trigger handlers here
 * are empty virtual methods that subclasses override. itemsGot hides the item and frees its stool
 * slot.
 */
using BitBenderGames;
using EZObjectPools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Item : MonoBehaviour, IDragHandler,IPointerUpHandler,IPointerDownHandler,IPointerClickHandler
{
    [Header("Manager")]
    public Machines machine;
    public GameManager gameManager;

    [Header("Enumiration")]
    public ItemType itemType;

    [Header("GameObject")]
    public GameObject newParent;
    public GameObject oldParent;
    public GameObject originalPosition;
    public GameObject stool;

    [Header("Other Things")]
    public Camera camra;
    public int stoolPositionNumber;
    public int machinePositionNumber;
    public bool isLocked;
    public bool isMoveAble;
    public bool isCooked;
    public string nameOfItem;
    public Sprite[] imagesToChange;

    public float width;
    public float hieght;

    public void OnPointerClick(PointerEventData eventData)
    {
        Tutorial.instance.offTutorial();
        

        if (!isCooked)
        {
            // Instantiate copies every serialized field, including isCooked and imagesToChange, so
            // the clone starts as an uncooked copy of this item.
            GameObject item = Instantiate(gameObject, transform.position, Quaternion.identity);
            // imagesToChange needs at least two sprites, because index 1 is read here.
            item.GetComponent<UnityEngine.UI.Image>().sprite = item.GetComponent<Item>().imagesToChange[1];
            item.transform.SetParent(machine.transform);
            item.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            item.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
            // Only the clone becomes immovable, and the subclass drag handlers do nothing while
            // isMoveAble is false.
            item.GetComponent<Item>().isMoveAble = false;
            machine.startAnimation(item);
            MobileTouchCamera.Instance.setDragMode(false);
        }
        else
        {
            gameManager.tapOnItemForServe(gameObject);
            // After the hand-off only the collider is turned off; the object stays active and
            // visible.
            GetComponent<BoxCollider2D>().enabled = false;
        }
        

    }
    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
    }
    public void itemsGot()
    {
        // Alpha 0 hides the image but keeps the object active.
        transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
        isMoveAble = false;
        // stool must carry an ItemStool, and stoolPositionNumber picks which slot is freed.
        stool.GetComponent<ItemStool>().doStoolFree(stoolPositionNumber);
    }
}
