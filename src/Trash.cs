using UnityEngine;
using BitBenderGames;
/// <summary>
/// Trash.
/// A gameobject which is a trash and it has the functionality for the destroy the object when draggable is thrown in it.
/// </summary>
public class Trash : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
      
    }
	/// <summary>
	/// Moves the trashed object into the trash and then releases it.
	/// </summary>
	/// <param name="trashedObject">Trash object.</param>
	public void trashObject(GameObject trashedObject)
    {
        SoundManager._instance.trashSound(1);
        LeanTween.move(trashedObject, this.transform.position, 0.3f).setOnComplete(delegate ()
        {
            // Drag mode is turned off only after the item has finished moving into the bin.
            MobileTouchCamera.Instance.setDragMode(false);
            trashedObject.GetComponent<Item>().itemsGot();
        });
    }
}
