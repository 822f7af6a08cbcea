using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DoOnMainThread : MonoBehaviour {

	/// <summary>
	/// Other threads enqueue actions here and Update runs them on Unity's main thread.
	/// </summary>
	public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

	// Update is called once per frame
	public void Update () 
	{
		// Drains the whole queue every frame, including actions added while it runs.
		while(DoOnMainThread.ExecuteOnMainThread.Count>0)
			ExecuteOnMainThread.Dequeue().Invoke ();
	}
}
