using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// Pannel click.
/// Resets the camera when the panel is clicked.
/// </summary>
public class PannelClick : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// This must be assigned in the Inspector, because every click dereferences it.
    /// </summary>
    public GameManager gameManager;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets the camera when the panel is clicked.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        //when user clicked on pannel to change the position of uisss
        gameManager.machineManager.resetCamera();
    }

}
