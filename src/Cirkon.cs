/*
 * Shows one rhinestone. SetCirkon copies the mesh of the named child of RhinestonesMesh and sets
 * the base colour, and SetCirkonXML also applies the stored local transform. GetDataItem writes
 * the current transform back before returning the item.
 */
using UnityEngine;

public class Cirkon : MonoBehaviour {

	public CirkonItem dataItem;
	Transform rhinstoneMesh;
	
	void Awake () 
	{
		rhinstoneMesh = GameObject.Find("RhinestonesMesh").transform;
	}

	public void SetCirkon(CirkonItem data)
	{
		dataItem = data;
		
		gameObject.GetComponent<MeshFilter>().mesh = rhinstoneMesh.FindChild(dataItem.mesh).GetComponent<MeshFilter>().mesh;
		gameObject.renderer.material.SetColor("_BaseColor",dataItem.baseColor);
	}

	public void SetCirkonXML(CirkonItem data)
	{
		SetCirkon (data);

		transform.localScale = data.localScale;
		transform.localEulerAngles = data.localRotation;
		transform.localPosition = data.localPosition;
	}

	public CirkonItem GetDataItem()
	{
		// Writes into the same item object it holds, not a copy, so every holder of that reference
		// sees the new transform.
		dataItem.localPosition = transform.localPosition;
		dataItem.localRotation = transform.localEulerAngles;
		dataItem.localScale = transform.localScale;
		
		return dataItem;
	}

	public void StartEvent()
	{
		if(gameObject.animation["Gem se pojavljuje"].speed==-1)
		{
			gameObject.animation.PlayFromStart("Idle Gems");
		}
	}
}
