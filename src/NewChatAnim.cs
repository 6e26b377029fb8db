using UnityEngine;

public class NewChatAnim : MonoBehaviour {
	
	public Color animColor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reassigned every frame so any change to animColor shows at once. Reading
		// renderer.material gives this object its own material instance.
		gameObject.renderer.material.color = animColor;
	}
}
