// Stand-in for NGUI's UICamera: the UI camera, and where a click on a UI object lands.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static List<UICamera> s_List = new List<UICamera>();

    // The UI object under the pointer; the host sets it while a touch is on a UI object.
    public static GameObject hoveredObject;

    // The camera of the first active UICamera, or the main camera when the scene has none.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera uiCamera in s_List)
            {
                if (uiCamera == null) continue;
                Camera cam = uiCamera.GetComponent<Camera>();
                if (cam != null) return cam;
            }
            return Camera.main;
        }
    }

    // True when a UI object is under that screen point.
    public static bool Raycast(Vector3 inPos)
    {
        return hoveredObject != null && hoveredObject.activeInHierarchy;
    }

    // Sends the event to the object's components (OnClick, ...): its UIButton and UIToggle react,
    // and so do the game's own methods of that name.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnEnable()
    {
        s_List.Add(this);
    }

    void OnDisable()
    {
        s_List.Remove(this);
    }
}
