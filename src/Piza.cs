/*
 * Lets a pizza be dragged. A press halts its Animation and, for a movable pizza, brings it to full
 * opacity under newParent. While dragging it follows the pointer, and on release it tweens to
 * originalPosition over 0.3 seconds and rejoins oldParent. Trigger contact with a Chair or Trash
 * matters only once it is cooked.
 */
using BitBenderGames;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Piza : Item
{

	void Start () {
		
	}

    public override void OnTriggerEnter2D(Collider2D other)
    {
        // When a collider holds both components, only Chair.gotFood runs.
        if (other.GetComponent<Chair>() != null && isCooked)
        {
            other.GetComponent<Chair>().gotFood(gameObject);
        }
        else if (other.GetComponent<Trash>() != null && isCooked)
        {
            other.GetComponent<Trash>().trashObject(gameObject);
        }
    }
    public override void OnPointerDown(PointerEventData eventData)
    {

        MobileTouchCamera.Instance.setDragMode(true);
        transform.GetComponent<Animation>().Stop();
        if (isMoveAble)
        {
            // The size is captured before SetNativeSize, and the release callback restores it for
            // uncooked pizzas.
            width = transform.GetComponent<RectTransform>().sizeDelta.x;
            hieght = transform.GetComponent<RectTransform>().sizeDelta.y;
            transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
            transform.SetParent(newParent.transform);
        }
        if (!isCooked && isMoveAble)
        {
            transform.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            Vector3 mousePos = Input.mousePosition;
            // The offsets put the item 20 pixels above the finger and 100 units from the camera;
            // (120, 200) maps to (120, 220, 100).
            mousePos.y = mousePos.y + 20f;
            mousePos.z = mousePos.z + 100f;
            transform.position = camra.ScreenToWorldPoint(mousePos);
        }
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        MobileTouchCamera.Instance.setDragMode(false);
        if (isMoveAble)
        {
            // The uncooked reset and the reparenting happen in the completion callback, after the
            // move.
            LeanTween.move(transform.gameObject, originalPosition.transform.position, .3f).setOnComplete(()=>
            {
                if (!isCooked)
                {
                    transform.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
                    transform.GetComponent<RectTransform>().sizeDelta = new Vector2(width, hieght);
                }
                transform.SetParent(oldParent.transform);
            });
        }
    }
}
