/*
 * Shows one sticker image from an 8 by 8 texture atlas on this object and keeps its StikerItem;
 * GetDataItem copies the current transform back into that item before returning it.
 */
using UnityEngine;

public class Stiker : MonoBehaviour {

	public StikerItem dataItem;

	private int pozicijaStikeraX;
	private int pozicijaStikeraY;
	void Start () {
	}
	
	void Update () {
	
	}

	public void SetStiker( StikerItem data ){ dataItem = data; SetStiker( dataItem.texOffsetX, dataItem.texOffsetY ); }
	public void SetStikerXML( StikerItem data ) { dataItem = data; SetStiker( dataItem.localPosition, dataItem.localScale, dataItem.localRotation, dataItem.texOffsetX, dataItem.texOffsetY ); }

	public void SetStiker( Vector3 pos, Vector3 scale,Vector3 angles, int indexTexX, int indexTexY)
	{
		this.transform.localScale = scale;
		this.transform.localEulerAngles = angles;
		this.transform.localPosition = pos;

		SetStiker( indexTexX, indexTexY );
	}

	public void SetStiker(int indexTexX, int indexTexY)
	{
		pozicijaStikeraX = indexTexX;
		pozicijaStikeraY = indexTexY;

		renderer.material.SetTextureScale("_node_2",new Vector2(0.125f,0.125f));
		// A scale of 0.125 shows a single atlas cell, and the offset picks it by index: cell (3,
		// 5) starts at (0.375, 0.625).
		renderer.material.SetTextureOffset("_node_2",new Vector2(0.125f * pozicijaStikeraX,0.125f *pozicijaStikeraY));
	}

	public StikerItem GetDataItem()
	{
		// The held item is updated in place, so any holder of it sees the latest placement.
		dataItem.localPosition = this.transform.localPosition;
		dataItem.localRotation = this.transform.localEulerAngles;
		dataItem.localScale = this.transform.localScale;
		return dataItem;
	}
}
