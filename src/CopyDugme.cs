/*
 * Draws a scrolling LineRenderer line between the button and the spot where it stood at Start. It
 * also switches between two sprites taken from named objects under its grandparent as the idle
 * clip plays or stops.
 */
using UnityEngine;

public class CopyDugme : MonoBehaviour {

	Sprite spriteStopIdle;
	Sprite spritePlayIdle;
		
	public Vector3 endPosition;

	float offset;
	
	void Start () 
	{
		endPosition = transform.position;
		animation.SetOnStart("CopyPaste in");
		spriteStopIdle = transform.parent.parent.FindChild ("Textura Dugmici_38").GetComponent<SpriteRenderer>().sprite;
		spritePlayIdle = transform.parent.parent.FindChild ("Textura Dugmici_39").GetComponent<SpriteRenderer>().sprite;
	}

	void Update()
	{
		Vector3 A = transform.position; Vector3 B = endPosition;
		float distance = Vector3.Distance(A, B);
		float distX = 0.9f;
		// Scrolls the texture 0.03 per frame and wraps it back into 0..1. For example, 0.99 + 0.03
		// = 1.02 becomes 0.02.
		offset += 0.03f;
		if(offset>1)
		{
			offset--;
		}
  
		gameObject.GetComponent<LineRenderer>().renderer.material.mainTextureOffset = new Vector2(offset,0);
		// The texture repeats 1.5 times per unit of length, so the pattern keeps its size as the
		// line stretches.
		gameObject.GetComponent<LineRenderer>().renderer.material.mainTextureScale = new Vector2(distance*1.5f,1);
		
		// Pulls each end 0.9 units inward so the line does not overlap the buttons; a distance of
		// 0.9 or 0 divides by zero.
		A = Vector3.Lerp (A, B, distX / distance);
		B = Vector3.Lerp (B, A, distX / (distance-distX));
		
	
		gameObject.GetComponent<LineRenderer>().SetPosition(0, A);
		gameObject.GetComponent<LineRenderer>().SetPosition(1, B);
	}

	public void PlayIdle(float time)
	{
		animation["Idle copy"].normalizedTime = time;
		animation["Idle copy"].speed = 1;
		animation.Play("Idle copy");

		gameObject.GetComponent<SpriteRenderer>().sprite = spritePlayIdle;
	}
	
	public void StopIdle()
	{
		animation.SetOnStart("Idle copy");
		gameObject.GetComponent<SpriteRenderer>().sprite = spriteStopIdle;
	}
}
