/*
 * Each frame, if no UI object is selected, this selects the EventSystem's first selected object
 * again so controller navigation keeps a focus.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControllerRefocus : MonoBehaviour
{
    void Update()
    {
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            Debug.Log("Reselecting first input");
            EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
        }
    }
}
