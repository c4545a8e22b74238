using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// An empty component with no behaviour.
/// </summary>
public class ReadJSON : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
