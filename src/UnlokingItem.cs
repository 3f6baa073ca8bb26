/*
 * A lock button for one machine. A click goes ahead when the item is flagged available under the
 * key made of the object name plus "ItemAvailabletoUnlock", or when isAlreadyAvaliable is set; it
 * disables touch and asks unlockingItemManager to show a dialogue with itemOfPrice. unlockItem and
 * itemHasBeenUnlocked both run commonThings, which unlocks every item of the Machines component,
 * makes its Image take raycasts, shows objectToUnlock and hides this lock. unlockItem also saves
 * the unlocked flag and plays a bounce, once only.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlokingItem : MonoBehaviour {

    [Header("Manager")]
    public UnlockingItemManager unlockingItemManager;

    [Header("GameObjects")]
    public GameObject objectToUnlock;
    public GameObject scriptToExcute;
    public GameObject particles;

    [Header("Other Variables")]
    public int itemOfPrice;
    public bool isUnlockAutometically;
    public bool isAlreadyAvaliable = false;
    public Sprite[] itemImages;


    void Start() {
        transform.GetComponent<Button>().onClick.AddListener(clickOnLockToUnlockItem);
    }

    public void unlockItem() {
        Debug.Log("Hello");
        // The key is built from the GameObject name, so locks that share a name share saved state;
        // once the flag is 1, later calls do nothing.
        if (PlayerPrefs.GetInt(transform.name+"ItemUnlocked" , 0) == 0 )
        {
            commonThings();
            SoundManager._instance.itemUnlockSound(1.0f);
            PlayerPrefs.SetInt(transform.name + "ItemUnlocked", 1);

            // commonThings has just set the scale to one, so this grows to 1.1 over 0.5 s, returns
            // to 1 over 0.3 s, and then turns the particles on.
            LeanTween.scale(objectToUnlock, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(() => {
                LeanTween.scale(objectToUnlock, Vector3.one, 0.3f);
                particles.SetActive(true);
            });
        }
        
    }

    public void clickOnLockToUnlockItem()
    {
        Tutorial.instance.offTutorial();
        if (PlayerPrefs.GetInt(transform.name + "ItemAvailabletoUnlock", 0) == 1 || isAlreadyAvaliable)
        {
            unlockingItemManager.gameManager.disableTouch();
            SoundManager._instance.buttonSound(1.0f);
            unlockingItemManager.selectedItemName = transform.gameObject;
            unlockingItemManager.popInDialogueOfUnlockItem(itemOfPrice);
        }
    }

    public void itemHasBeenUnlocked()
    {
        commonThings();
    }
    public void commonThings()
    {
        for (int i = 0; i < scriptToExcute.GetComponent<Machines>().items.Length; i++)
        {
            scriptToExcute.GetComponent<Machines>().items[i].isLocked = false;
        }
        scriptToExcute.GetComponent<Image>().raycastTarget = true;
        objectToUnlock.SetActive(true);
        // The lock deactivates itself here, and the remaining lines still run in the same call;
        // the particles turned off below are turned back on by unlockItem's tween.
        gameObject.SetActive(false);
        objectToUnlock.transform.localScale = Vector3.one;
        particles.SetActive(false);
    }

    void Update() {

    }
}
