/*
 * Puts a PaternItem on the child Quad's material by setting its main color and choosing a region
 * of the texture through the offset.
 */
using UnityEngine;

public class Patern : MonoBehaviour {

	public PaternItem dataItem;
	
	// Use this for initialization
	void Awake () {
	}

	void Update () {
	
	}

	public void SetPatern(PaternItem data)
	{
		this.dataItem = data;
		this.SetColor(this.dataItem.mainColor);

		gameObject.transform.FindChild("Quad").renderer.material.SetTextureScale("_node_2",new Vector2(0.1f,0.1f));
		// Each offset step moves a quarter of the texture, and the 0.075 inset with a 0.1 scale
		// samples inside that quarter. For example, texOffsetX 2 spans u from 0.575 to 0.675.
		gameObject.transform.FindChild("Quad").renderer.material.SetTextureOffset("_node_2",new Vector2(0.25f * this.dataItem.texOffsetX + 0.075f,0.25f * this.dataItem.texOffsetY + 0.075f));
	}
	public void SetColor(Color color)
	{
		this.gameObject.transform.FindChild("Quad").renderer.material.SetColor("_node_7", color);
	}
}
