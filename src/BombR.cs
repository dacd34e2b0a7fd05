/*
 * Unity component with empty Start and Update hooks; it adds no behaviour.
 */
using UnityEngine;

public class BombR : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
