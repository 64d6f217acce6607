/*
 * Scrolls the material's main texture, and optionally "_BumpMap", by adding speed per second to
 * the offset on each enabled axis. For example, speed 0.5 advances one full tile every 2 seconds
 * at default tiling.
 */
using UnityEngine;

public class textureScroller : MonoBehaviour {
	private Material mat;
	public Vector2 offset;
	public float speed = 0.5f;
	public bool x = true;
	public bool y = true;
	public bool normalMap;
	
	void Start(){
		mat = this.gameObject.renderer.material;
	}
	void Update () {
		if(y){
			offset.y += speed * Time.deltaTime;
		}
		if(x){
			offset.x += speed * Time.deltaTime;
		}
        mat.mainTextureOffset = offset;
		if(normalMap) mat.SetTextureOffset ("_BumpMap", offset);
	}
}
