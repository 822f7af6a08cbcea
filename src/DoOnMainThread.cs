/*
 * Other threads enqueue actions on the static queue, and each Update drains it, running them in
 * enqueue order on Unity's main thread.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System;

public class DoOnMainThread : MonoBehaviour {

	public static readonly ConcurrentQueue<Action> ExecuteOnMainThread = new ConcurrentQueue<Action>();

	// Update is called once per frame
	public void Update () 
	{
		Action action;
		while(DoOnMainThread.ExecuteOnMainThread.TryDequeue(out action))
			action.Invoke ();
	}
}
