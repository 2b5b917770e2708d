using Assets.Scripts.Common;
using UnityEngine;

/// <summary>
/// Holds no behaviour; both Unity message methods are empty.
/// </summary>
public class MultiTopInfoController : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
