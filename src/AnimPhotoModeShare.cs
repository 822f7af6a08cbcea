/*
 * EndEvent resets the Animator's "Flag" integer to 0 and moves the object back to a fixed local
 * position.
 */
using UnityEngine;

public class AnimPhotoModeShare : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void EndEvent()
	{
		Debug.Log("Odlazi share");
		gameObject.GetComponent<Animator>().SetInteger("Flag", 0);
		transform.localPosition = new Vector3(-166.6672f, 27.7056f, 8.738018f);
	}
}
