// Stand-in for the ZenvirixCMS ad and CMS service: placements are logged; no ad is ever loaded.
using UnityEngine;

public class ZenvirixCMS
{
	static ZenvirixCMS instance;
	public static ZenvirixCMS Instance { get { return instance ?? (instance = new ZenvirixCMS()); } }

	public void StartCMSAction(string actionName) { Debug.Log("ZenvirixCMS.StartCMSAction " + actionName); }

	public bool IsActionLoaded(string actionName)
	{
		Debug.Log("ZenvirixCMS.IsActionLoaded " + actionName + ": false");
		return false;
	}
}
