using UnityEngine;
using System.Collections;

/// <summary>
/// The clip helpers the interface runs on. Speed 1 plays a clip forward and -1 backward, which is
/// how the Anim* scripts tell in their events which way a clip ran.
/// </summary>
public static class AnimationExtensions
{
	public static void PlayFromStart(this Animation anim, string clip)
	{
		anim[clip].speed = 1;
		anim[clip].time = 0;
		anim.Play(clip);
	}

	public static void PlayFromEnd(this Animation anim, string clip)
	{
		anim[clip].speed = -1;
		anim[clip].time = anim[clip].length;
		anim.Play(clip);
	}

	/// <summary>Parks the clip on its first frame, not playing.</summary>
	public static void SetOnStart(this Animation anim, string clip)
	{
		Park(anim, clip, 0);
	}

	/// <summary>Parks the clip on its last frame, not playing.</summary>
	public static void SetOnEnd(this Animation anim, string clip)
	{
		Park(anim, clip, 1);
	}

	static void Park(Animation anim, string clip, float normalizedTime)
	{
		anim[clip].enabled = true;
		anim[clip].normalizedTime = normalizedTime;
		anim.Sample();
		anim[clip].enabled = false;
	}

	public static IEnumerator PlayFromStartWithWait(Animation anim, string clip, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		anim.PlayFromStart(clip);
	}

	/// <summary>Moves a parked clip by that many frames over a few frames; loop keeps it within the clip.</summary>
	public static IEnumerator Play(this Animation anim, string clip, float frames, float frameCount, bool loop)
	{
		const int steps = 5;
		for (int i = 0; i < steps; i++)
		{
			anim[clip].normalizedTime += frames / frameCount / steps;
			if (loop)
				anim[clip].normalizedTime = Mathf.Repeat(anim[clip].normalizedTime, 1);
			anim.Sample();
			yield return null;
		}
	}

	/// <summary>
	/// Moves a parked scroll row by force frames. The rows sit at even phases of one clip, so a row
	/// that runs past the clip's end comes back at its start with the card that many rows before,
	/// and past the start with the card that many rows on.
	/// </summary>
	public static IEnumerator PlayFrame(this Animation anim, string clip, float force, float frameCount, LoadKartica kartica)
	{
		int shift = Wrap(anim, clip, force, frameCount, RowCount<LoadKartica>(kartica));
		if (shift != 0)
			kartica.MyCurrentCardNum = kartica.MyCurrentCardNum + shift;
		yield break;
	}

	public static IEnumerator PlayFrame(this Animation anim, string clip, float force, float frameCount, ShopKartica kartica)
	{
		int shift = Wrap(anim, clip, force, frameCount, RowCount<ShopKartica>(kartica));
		if (shift != 0)
			kartica.MyCurrentCardNum = kartica.MyCurrentCardNum + shift;
		yield break;
	}

	static int Wrap(Animation anim, string clip, float force, float frameCount, int rows)
	{
		float t = anim[clip].normalizedTime + force / frameCount;
		int shift = 0;
		while (t >= 1) { t -= 1; shift -= rows; }
		while (t < 0) { t += 1; shift += rows; }
		anim[clip].normalizedTime = t;
		anim.Sample();
		return shift;
	}

	static int RowCount<T>(Component kartica) where T : Component
	{
		int rows = 0;
		foreach (Transform row in kartica.transform.parent)
			if (row.GetComponent<T>() != null)
				rows++;
		return rows;
	}
}
