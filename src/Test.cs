/*
 * An empty component with no behaviour.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	void Start () 
	{

	}
	
	void Update () 
	{
	
	}
}
