/*
 * Each frame copies FillAmout into the sprite material's _Range property; the per-renderer
 * material instance from Renderer.material is destroyed with this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpController : MonoBehaviour {
    private SpriteRenderer spriteRenderer;
    private Material HpMat;
    [Range(0,1)]
    public float FillAmout ;
	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        HpMat = spriteRenderer.material;
       
	}
	
	// Update is called once per frame
	void Update () {

        HpMat.SetFloat("_Range", FillAmout);
    }

    void OnDestroy () {
        if (HpMat != null) {
            Destroy(HpMat);
        }
    }
}
