/*
 * Keeps one machine dialogue open at a time and moves the camera over it; resetCamera centres the
 * camera back on the main background.
 */
using UnityEngine;

public class MachineManager : MonoBehaviour
{
    [Header ("Managers")]
    public GameManager gameManager;
    public Machines[] machine;
    public GameObject mainBG;
    public Camera camera;
    
	
    public void orderBoxOpenDoOffOtherOpenOderBox(int machineNumber) {
        for(int i = 0; i < machine.Length; i++)
        {
            if(i != machineNumber)
            {
                machine[i].doOfDialogue();
                machine[i].toggle = false;
            }
        }
        zoomCamera(machineNumber);
    }

    public void zoomCamera(int number)
    {
        // Only x and y follow the machine; z is kept so the camera's depth does not change.
        camera.transform.position = new Vector3(machine[number].transform.position.x, machine[number].transform.position.y, camera.transform.position.z);
    }

    public void resetCamera()
    {
        camera.transform.position = new Vector3(mainBG.transform.position.x, mainBG.transform.position.y, camera.transform.position.z);
    }
}
