/*
 * Once at start, moves this object's material and those of its direct children to the render queue
 * set in rQueue. Nothing changes if the object itself has no renderer, and grandchildren are left
 * as they are.
 */
using UnityEngine;

public class RenderFrontThanNGUI : MonoBehaviour 
{
	[SerializeField]
	private int rQueue = 4000;
	
	void Start () 
	{
		if( null == GetComponent<Renderer>() || null == GetComponent<Renderer>().material ) return;
		GetComponent<Renderer>().material.renderQueue = rQueue;
		Transform trans = transform;
		for( int i = 0 ; i < trans.childCount ; ++i )
		{
			Renderer childRenderer = trans.GetChild(i).gameObject.GetComponent<Renderer>();
			// Reading Renderer.material gives the renderer its own material instance, so only
			// these objects move queues.
			if( null != childRenderer ) childRenderer.material.renderQueue = rQueue;
		}
	}
}
