using UnityEngine;

/// <summary>
/// The empty Start and Update bodies are the only members this subclass adds.
/// </summary>
public class Eenemy4 : TdEnemy {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
