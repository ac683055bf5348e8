/*
 * Copies nRenderQueue into the renderer's sortingOrder once at start, then removes this component.
 * If no renderer is found, it only logs and stays attached.
 */
using UnityEngine;

public class RenderQueueController : MonoBehaviour {

	public int nRenderQueue = 3000;

	void Start () {
        Renderer l_Renderer = null;

        if (GetComponent<ParticleSystem>() != null)
        {
            // Both branches fetch the Renderer on the same GameObject.
            l_Renderer = GetComponent<ParticleSystem>().GetComponent<Renderer>();
        }
        else if (GetComponent<Renderer>() != null)
        {
            l_Renderer = GetComponent<Renderer>();
        }
        else
        {
            l_Renderer = null;
        }

        if (l_Renderer != null)
        {
            l_Renderer.sortingOrder = nRenderQueue;
            Destroy(this);
        }
        else
        {
            Debug.Log("Can not find the target");
        }
	}
}
