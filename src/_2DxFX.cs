/*
 * Holds one global flag, ActiveShadow, on by default.
 */
using UnityEngine;

public class _2DxFX : MonoBehaviour
{
	public static bool ActiveShadow = true;
}
