/*
 * Lets this food item be picked up and dragged. Pressing reveals it under newParent, dragging
 * moves it along with the pointer, and releasing slides it back to originalPosition, after which
 * it returns to oldParent. Contact with a Chair serves a cooked item, and contact with a Trash
 * discards it.
 */
using BitBenderGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CupCake3 : Item {

    void Start(){

    }
    /// <summary>
    /// Only cooked items respond. Chair is matched before Trash, so an object with both components
    /// counts as a chair.
    /// </summary>
    public override void OnTriggerEnter2D(Collider2D other){
        if (other.GetComponent<Chair>() != null && isCooked) {
            other.GetComponent<Chair>().gotFood(this.gameObject);
        } else if ( other.GetComponent<Trash>() != null && isCooked) {
            other.GetComponent<Trash>().trashObject(this.gameObject);
        }
    }
    public override void  OnPointerDown(PointerEventData eventData){
        MobileTouchCamera.Instance.setDragMode(true);
        transform.GetComponent<Animation>().Stop();
        if (isMoveAble) {
            // The size is remembered before SetNativeSize, so the release callback can restore it
            // on an item that is not yet cooked.
            width = transform.GetComponent<RectTransform>().sizeDelta.x;
            hieght = transform.GetComponent<RectTransform>().sizeDelta.y;
            transform.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
            transform.SetParent(newParent.transform);
        }
        if ( !isCooked && isMoveAble) {
            transform.GetComponent<Image>().SetNativeSize();
        }
    }
    public override void OnDrag(PointerEventData eventData){
        if (isMoveAble) {
            Vector3 TransformPosition = Input.mousePosition;
            // For a pointer at (300, 500), the item goes to the world point of screen (300, 520)
            // at 100 units of depth from camra.
            TransformPosition.y += 20f;
            TransformPosition.z += 100;
            transform.position = camra.ScreenToWorldPoint(TransformPosition);
        }
    }
    public override void OnPointerUp(PointerEventData eventData){
        MobileTouchCamera.Instance.setDragMode(false);
        if (isMoveAble) {
            // The reparent runs in the completion callback, once the 0.3 second move ends.
            LeanTween.move(transform.gameObject, originalPosition.transform.position, 0.3f).setOnComplete(()=>{
                if (!isCooked) {
                    transform.GetComponent<Image>().color = new Color(1f,1f,1f,0f);
                    transform.GetComponent<RectTransform>().sizeDelta = new Vector2(width , hieght);
                }
                transform.SetParent(oldParent.transform);
            });
        }
    }
}
