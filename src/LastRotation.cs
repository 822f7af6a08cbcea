using UnityEngine;

/// <summary>The turn of a placed sticker or rhinestone about its nail's normal.</summary>
public class LastRotation : MonoBehaviour
{
	public float lastRotationPosZ;
}
